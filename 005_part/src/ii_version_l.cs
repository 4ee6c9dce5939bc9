public class ii_version_l {
    public static readonly int VERSION2 = 1;
    public static readonly int VERSION1 = 21;
    public static readonly int VERSION_PRINT = 10;
    public static readonly int VERSION_CHART = 1;
    public static bool version_b(string[] arg_sxi, ii_z_l z_ni) {
        return true;
    }
}
