using System;
using System.Collections;

public class ii_paint_list_l {
}
