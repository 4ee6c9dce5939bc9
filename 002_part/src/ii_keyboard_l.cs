using System;
using System.Collections;

public class ii_keyboard_l {
}
