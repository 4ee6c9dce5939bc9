using System;
using System.Collections;

public partial class ii_z_l {
    public ii_z_l(string main_program_si) {
    }
}
