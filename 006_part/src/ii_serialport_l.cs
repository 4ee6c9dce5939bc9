/// <summary>
/// Wraps a single System.IO.Ports.SerialPort and reports errors through z_n.err_s instead of
/// exceptions. open_b parses "port,baud,parity,databits,stopbits", defaulting to 9600, NONE, 8 and
/// ONE, and takes an optional encoding name. write_b and read need an open port. Any exception in
/// open, read or write closes the port, so the caller must open it again.
/// </summary>
public class ii_serialport_l
{
    private ii_z_l z_n;
    private System.IO.Ports.SerialPort SerialPort_n = null;
    public string file_s = "";
    public string data_s = "";

    public ii_serialport_l(ii_z_l z_ni)
    {
        z_n = z_ni;
    }

    public bool write_b(string data_si)
    {
        if (null == SerialPort_n)
        {
            z_n.err_s = "not open serialport";
            return (false);
        }
        try
        {
            SerialPort_n.Write(data_si);
        }
        catch (System.Exception e)
        {
            z_n.err_s = e.Message;
            this.close_v();
            return (false);
        }
        return (true);
    }

    /// <summary>
    /// Reads up to i_ii characters into data_s, which can hold fewer characters than requested.
    /// Returns 0 on success, or 5 if the port is not open or the read fails.
    /// </summary>
    public int read(int i_ii)
    {
        if (null == SerialPort_n)
        {
            z_n.err_s = "not open serialport";
            return (5);
        }
        try
        {
            char[] c1_a = new char[i_ii];
            int n_i = SerialPort_n.Read(c1_a, 0, i_ii);
            data_s = new string(c1_a, 0, n_i);
        }
        catch (System.Exception e)
        {
            z_n.err_s = e.Message;
            this.close_v();
            return (5);
        }
        return (0);
    }

    public bool open_b(string s1_si, string s2_si)
    {
        // Only one open port is allowed per instance, and close_v must run before the port is
        // reopened.
        if (null != SerialPort_n)
        {
            z_n.err_s = "alread open serialport";
            return (false);
        }

        string[] s_a = z_n.split_sx(s1_si, ',');
        file_s = s_a[0];

        int baute_rate_i = 9600;
        if (1 < z_n.count(s_a))
        {
            baute_rate_i = z_n.to_int(s_a[1], '-', 0, 1);
            if (!z_n.return_b) return (false);
        }

        System.IO.Ports.Parity Parity_n;
        // The default branches only run when the field exists, because a missing field selects the
        // default name.
        switch (2 < z_n.count(s_a) ? z_n.upper_s(s_a[2]) : "NONE")
        {
            case "EVEN":
                Parity_n = System.IO.Ports.Parity.Even;
                break;
            case "MARK":
                Parity_n = System.IO.Ports.Parity.Mark;
                break;
            case "NONE":
                Parity_n = System.IO.Ports.Parity.None;
                break;
            case "ODD":
                Parity_n = System.IO.Ports.Parity.Odd;
                break;
            case "SPACE":
                Parity_n = System.IO.Ports.Parity.Space;
                break;
            default:
                z_n.err_s = "(Parity=" + s_a[2] + ")(EVEN,MARK,NONE,ODD,SPACE) error";
                return (false);
        }

        int data_bits_i = 8;
        if (3 < z_n.count(s_a))
        {
            data_bits_i = z_n.to_int(s_a[3], '-', 0, 1);
            if (!z_n.return_b) return (false);
        }

        System.IO.Ports.StopBits StopBits_n;
        switch (4 < z_n.count(s_a) ? z_n.upper_s(s_a[4]) : "ONE")
        {
            case "NONE":
                StopBits_n = System.IO.Ports.StopBits.None;
                break;
            case "ONE":
                StopBits_n = System.IO.Ports.StopBits.One;
                break;
            case "ONEPOINTFIVE":
                StopBits_n = System.IO.Ports.StopBits.OnePointFive;
                break;
            case "TWO":
                StopBits_n = System.IO.Ports.StopBits.Two;
                break;
            default:
                z_n.err_s = "(StopBits=" + s_a[4] + ")(NONE,ONE,ONEPOINTFIVE,TWO) Error";
                return (false);
        }

        try
        {
            SerialPort_n = new System.IO.Ports.SerialPort(
            file_s, baute_rate_i, Parity_n, data_bits_i, StopBits_n);
            if (!z_n.equal_b(s2_si, "")) SerialPort_n.Encoding = z_n.Encoding_n(s2_si);
            SerialPort_n.Open();
            // DTR and RTS are raised after the port is opened.
            SerialPort_n.DtrEnable = true;
            SerialPort_n.RtsEnable = true;
        }
        catch (System.Exception e)
        {
            z_n.err_s = e.Message;
            this.close_v();
            return (false);
        }
        return (true);
    }

    /// <summary>
    /// Swallows errors from Close and Dispose and always clears the field, so a later open_b can
    /// succeed.
    /// </summary>
    public void close_v()
    {
        try
        {
            if (null != SerialPort_n)
            {
                SerialPort_n.Close();
                SerialPort_n.Dispose();
            }
        }
        catch (System.Exception)
        {
        }
        SerialPort_n = null;
    }
}
