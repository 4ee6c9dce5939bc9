// Stand-in for the chart and print programs ICHART<os><framework>.EXE and IPRINT<os><framework>.EXE
// (ICHARTU4.EXE, IPRINTU4.EXE under Mono) that the ICHART and IPRINT commands start from <root>/BIN;
// they are not in the project. Not part of the build: setup/postgresql.sh compiles it to both names.
// It takes their call (the mode word, then the files the command wrote) and draws or prints
// nothing: it writes <name>.OUT (ICHARTU4.OUT, IPRINTU4.OUT) beside the first file, or in its own
// folder when it has none, holding the call's arguments and then each file's name and lines.
using System;
using System.IO;

class ii_ichart_iprint_l {
    static void Main(string[] arg_sxi) {
        string exe_s = System.Reflection.Assembly.GetEntryAssembly().Location, dir_s = Path.GetDirectoryName(exe_s);
        foreach (string s in arg_sxi) if (File.Exists(s)) { dir_s = Path.GetDirectoryName(s); break; }
        using (StreamWriter out_n = new StreamWriter(Path.Combine(dir_s, Path.GetFileNameWithoutExtension(exe_s) + ".OUT"))) {
            out_n.WriteLine(string.Join(" ", arg_sxi));
            foreach (string s in arg_sxi)
                if (File.Exists(s)) {
                    out_n.WriteLine("== " + Path.GetFileName(s));
                    foreach (string line_s in File.ReadAllLines(s)) out_n.WriteLine(line_s);
                }
        }
    }
}
