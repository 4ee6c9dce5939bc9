public class ii_read_l {
    ii_z_l z_n;
    System.IO.FileStream FileStream_n = null;
    System.IO.StreamReader StreamReader_n = null;

    public string file_s = "";
    public string data_s = "";

    public ii_read_l(ii_z_l z_ni) {
        z_n = z_ni;
    }

    //---------------------------------------------------------------
    public int read() {
        if (null == FileStream_n) {
            z_n.err_s = "not open read";
            return 5;
        }

        try {
            while (true) {
                data_s = StreamReader_n.ReadLine();

                if (null == data_s) {
                    data_s = "";
                    return 1;
                }

                if (1 == z_n.length(data_s) && 26 == z_n.get_c(data_s, 0)) continue;

                break;
            }
        } catch (System.Exception e) {
            z_n.err_s = z_n.message_s(e);
            close_v();
            return 5;
        }

        return 0;
    }

    //------------------------------------------------------
    public bool open_b(string file_si, string encoding_si) {
        if (null != FileStream_n) {
            z_n.err_s = "already open read";
            return false;
        }

        file_s = file_si;

        try {
            System.Text.Encoding Encoding_u;

            Encoding_u = z_n.Encoding_n(z_n.equal_b(encoding_si, "/") ? "" : encoding_si);

            if (null == Encoding_u) {
                z_n.err_s = "Bad Encoding(" + encoding_si + ")";
                return false;
            }

            FileStream_n = System.IO.File.Open(file_s,
                                                System.IO.FileMode.Open,
                                                System.IO.FileAccess.Read,
                                                System.IO.FileShare.ReadWrite);

            if (z_n.equal_b(encoding_si, "") || 
                (z_n.equal_b(encoding_si, "/") && 'W' != z_n.os_c))
                StreamReader_n = new System.IO.StreamReader(FileStream_n);
            else
                StreamReader_n = new System.IO.StreamReader(FileStream_n, Encoding_u);

        } catch (System.Exception e) {
            z_n.err_s = z_n.message_s(e);
            close_v();
            return false;
        }

        return true;
    }

    //-------------------------------
    public void close_v() {
        try {
            if (null != StreamReader_n) StreamReader_n.Close();
        } catch (System.Exception ) {
        }

        try {
            if (null != FileStream_n) FileStream_n.Close();
        } catch (System.Exception ) {
        }

        StreamReader_n = null;
        FileStream_n = null;
    }

}
