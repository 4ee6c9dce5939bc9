using System;
using System.Collections;

public partial class ii_z_l {
}
