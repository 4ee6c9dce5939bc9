using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Threading;


[System.ComponentModel.RunInstaller(true)]
public class installer : System.Configuration.Install.Installer {

    private System.ServiceProcess.ServiceInstaller service;
    private System.ServiceProcess.ServiceProcessInstaller process;

    public installer() {
        process = new System.ServiceProcess.ServiceProcessInstaller();
        service= new System.ServiceProcess.ServiceInstaller();

        // Service will run under system account
        process.Account = ServiceAccount.LocalSystem;

        service.StartType = ServiceStartMode.Automatic;
        service.ServiceName = "ixsrvc_l";

        Installers.Add(service);
        Installers.Add(process);
    }
}


public class ixsrvc_l : System.ServiceProcess.ServiceBase {
    private ii_z_l z_n;
    private server_l server_n;
    private System.Threading.Thread Thread_6_n;
    private System.Threading.Thread Thread_4_n;
    private s0_l s0_6_n;
    private s0_l s0_4_n;
    private System.ComponentModel.Container components = null;

    public ixsrvc_l() {
        z_n = new ii_z_l("SRVC");
        server_n = new server_l();
        components = new System.ComponentModel.Container();
        this.AutoLog = false;
        this.ServiceName = z_n.service_name_s;
        server_n.log_file(0, "Begin", z_n);
        try {
            s0_6_n = new s0_l(z_n, server_n, 6);
            Thread_6_n = new System.Threading.Thread(new System.Threading.ThreadStart(s0_6_n.go_v));
        } catch (System.Exception ne6) {
            server_n.log_file(9, "Thread(6)new thread" + z_n.message_s(ne6), z_n);
        }

        try {
            s0_4_n = new s0_l(z_n, server_n, 4);
            Thread_4_n = new System.Threading.Thread(new System.Threading.ThreadStart(s0_4_n.go_v));
        } catch (System.Exception ne4) {
            server_n.log_file(9, "Thread(4)new thread" + z_n.message_s(ne4), z_n);
        }
    }

    public static void Main() {
        System.ServiceProcess.ServiceBase[] ServicesToRun;

        ServicesToRun = new System.ServiceProcess.ServiceBase[] { new ixsrvc_l() };

        System.ServiceProcess.ServiceBase.Run(ServicesToRun);
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing_bi) {
        if (disposing_bi) if (components != null) components.Dispose();
        base.Dispose(disposing_bi);
    }

    protected override void OnStop() {
        server_n.log_file(1, "Stop", z_n);

        try {
            s0_6_n.abort();
            Thread_6_n.Abort();
        } catch (System.Exception ne6) {
            server_n.log_file(9, "Abort(6)" + z_n.message_s(ne6), z_n);
        }

        try {
            s0_4_n.abort();
            Thread_4_n.Abort();
        } catch (System.Exception ne4) {
            server_n.log_file(9, "Abort(4)" + z_n.message_s(ne4), z_n);
        }

    }


    protected override void OnStart(string[] args) {
        // Start a child thread for doing some work..
        z_n.sleep_v(3000);
        server_n.log_file(1, "Start", z_n);

        try {
            Thread_6_n.Start();
        } catch (System.Exception ne6) {
            server_n.log_file(9, "Start(6)" + z_n.message_s(ne6), z_n);
        }

        try {
            Thread_4_n.Start();
        } catch (System.Exception ne4) {
            server_n.log_file(9, "Start(4)" + z_n.message_s(ne4), z_n);
        }

    }


}

class server_thread_l {
    byte zero_y;
    byte[] get_yx;
    byte[] put_yx;
    int get_length;
    int put_length = 1;

    // http://msdn.microsoft.com/en-us/library/system.net.sockets.socket.aspx
    System.Net.Sockets.Socket Socket_n = null;
    ii_z_l z_n;
    server_l server_n;
    ii_socket_l socket_n;

    public server_thread_l(System.Net.Sockets.Socket Socket_ni, ii_z_l z_ni, server_l server_ni) {
        Socket_n = Socket_ni;
        z_n = z_ni;
        server_n = server_ni;

        get_yx = new byte[z_n.BUFFER_SIZE + 2];
        put_yx = new byte[z_n.BUFFER_SIZE + 2];
        zero_y = 0x30;
        put_yx[0] = zero_y;
        socket_n = new ii_socket_l();

    }


    public void go_v() {
        string proc_s = ""; // python2,1,1  or  python2
        string name_s; // pythone , SHARE.xxx, TMP.stk
        string file_s = ""; // 20120115_1021573.csv
        int rc = 0; // -1:terminate  0:bat_exist 1:i/o-error
        int get_count;
        System.Exception er1;
        int i, space;
        string get_s;

        while (true) {
            try {
                get_count = Socket_n.Receive(get_yx, z_n.BUFFER_SIZE + 2, System.Net.Sockets.SocketFlags.None);
            } catch (System.Exception re) {
                er1 = re;
                z_n.err_s = "receive/" + z_n.message_s(er1);
                rc = 1;   // input/output error
                break;
            }

            get_s = z_n.to_utf8_s(get_yx, 1, get_count - 1);

            if (z_n.length(get_s) < 15) {
                z_n.err_s = "Password error(Length)";
                rc = -1;
                break;
            }

            string temp_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 8, 6);
            int j0;

            for (j0 = 0; 10 > j0; temp_s = z_n.before_one_sec_s(temp_s), j0++)
                if (z_n.equal_b(z_n.substring_s(get_s, 0, 15),
                                 ii_password_l.pwd15_server_name_s(z_n, z_n.substring_s(get_s, 15) + temp_s)))
                    break;

            if (!(10 > j0)) {
                z_n.err_s = "Password error";
                rc = -1;
                break;
            }
            get_s = z_n.substring_s(get_s, 16);

            if (!(z_n.dot_dot_check_b(get_s))) {
                z_n.err_s = "../ found";
                rc = -1;
                break;
            }

            if (!(zero_y == get_yx[0])) {
                z_n.err_s = z_n.substring_s(get_s, 1);
                rc = -1;
                break;
            }


            string[] get_sx = z_n.split_sx(get_s, ' ');

            if (z_n.count(get_sx) < 7) {
                z_n.err_s = z_n.substring_s(get_s, 1);
                rc = -1;
                break;
            }

            proc_s = get_sx[0];
            name_s = get_sx[1];
            z_n.lang_system_s = get_sx[3];
            z_n.test_s = get_sx[4];
            z_n.system_s = get_sx[5];

            string bat_s = get_sx[6];

            if (7 < z_n.count(get_sx))
                file_s = get_sx[7];


            if (!z_n.equal_b(proc_s, "SERVER_BAT")) {
                string path_s = z_n.get_tmp_path_s(z_n.dir_s, "TIME")
                                + file_s;

                if (z_n.equal_b(proc_s, "SERVER_GET") && !z_n.equal_b(name_s, "TMP"))
                    path_s = (!(z_n.starts_with_b(name_s, "SHARE")) ? z_n.server_file_path_s()
                                + z_n.dir_s +
                                name_s + "_" + z_n.test_s : z_n.server_i_file_path_s()
                                + z_n.dir_s + name_s)
                                + z_n.dir_s + file_s;

                if ('U' == z_n.os_c)
                    path_s = z_n.replace_s(path_s, '\\', '/');
                else
                    path_s = z_n.replace_s(path_s, '/', '\\');


                if (z_n.equal_b(proc_s, "SERVER_GET")) {
                    rc = socket_n.read(Socket_n, path_s, z_n);
                    break;
                }


                // SERVER_PUT or SERVER_I
                try {
                    Socket_n.Send(put_yx, put_length, System.Net.Sockets.SocketFlags.None);
                } catch (System.Exception se) {
                    er1 = se;
                    z_n.err_s = "Send/" + z_n.message_s(er1);
                    rc = 1;   // input/output error
                    break;
                }

                rc = socket_n.write(Socket_n, path_s, z_n);
                break;
            }

            space = i = 0;
            for (; z_n.length(get_s) > i && 2 > space; i++)
                if (' ' == z_n.get_c(get_s, i)) space++;

            if (!(0 == (rc = z_n.server_bat(bat_s, name_s + " " + z_n.substring_s(get_s, i)))))
                rc = -1;

            break;
        }

        if (-1 == rc  || z_n.equal_b(proc_s, "SERVER_PUT", "SERVER_BAT")) {
            if (-1 == rc) {
                string err_s = "9" + z_n.err_s;
                put_yx = z_n.to_utf8_yx(err_s);
                put_length = put_yx.Length;
            }

            try {
                Socket_n.Send(put_yx, put_length, System.Net.Sockets.SocketFlags.None);
            } catch (System.Exception se2) {
                er1 = se2;
                z_n.err_s = "send2/" + z_n.message_s(er1);
                rc = 1;   // input/output error
            }
        }

        Socket_n.Shutdown(System.Net.Sockets.SocketShutdown.Both);

        try {
            Socket_n.Close();
        } catch (System.Exception ) {
        }

        if (1 == rc && !z_n.equal_b(z_n.err_s, ""))
            server_n.log_file(9, z_n.err_s, z_n);
    }

}

class s0_l {

    ii_z_l z_n;
    server_l server_n;
    int ip46;
    Thread t;

    System.Net.Sockets.Socket Socket_n = null;

    public s0_l(ii_z_l z_ni, server_l server_ni, int ip46_i) {
        z_n = z_ni;
        server_n = server_ni;
        ip46 = ip46_i;
    }

    public void go_v() {
        try {
            System.Net.IPEndPoint en;
            en = new System.Net.IPEndPoint(4 == ip46 ? System.Net.IPAddress.Any : System.Net.IPAddress.IPv6Any, 
                 z_n.SERVICE_PORT_NO);
            Socket_n = new System.Net.Sockets.Socket(en.Address.AddressFamily, 
            System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
            Socket_n.ExclusiveAddressUse = false;
            Socket_n.Bind(en);
            // http://msdn.microsoft.com/en-us/library/system.net.sockets.socket.listen.aspx
            Socket_n.Listen(2147483647);    // Maximum length of the pending connections queue=INT_MAX
        } catch(System.Exception se3) {
            server_n.log_file(9, "Socket(" + ip46 + ")Listen/" + z_n.message_s(se3), z_n);
            return;
        }

        while (true) {
            try {
                System.Net.Sockets.Socket handleSocket = Socket_n.Accept();
                server_thread_l st = new server_thread_l(handleSocket, z_n, server_n);
                t = new Thread(new ThreadStart(st.go_v));
                t.Start();
            } catch (System.Exception se4) {
                server_n.log_file(9, "Socket(" + ip46 + ")start/" + z_n.message_s(se4), z_n);
            }
        }
    }

    public void abort() {
        try {
            Socket_n.Shutdown(System.Net.Sockets.SocketShutdown.Both);
            Socket_n.Close();
            t.Abort();
        } catch (System.Exception )  {
        }
    }

}


class server_l {

    public server_l() {
    }
    public void log_file(int i_ii, string error_si, ii_z_l z_ni) {
        z_ni.log_file_v(i_ii, z_ni.service_name_s + (9 == i_ii ? " Error " : " ") + error_si, z_ni.service_name_s + ".TXT");
    }
}


public class ii_dir_l {
    ii_z_l z_n;
    int sw = 0;
    char dir_file_c;
    int cnt = 0;
    int dir = 0;
    string[] dir_file_sx;
    public string dir_file_s = "";
    public string last_write_time_s = "";

    public ii_dir_l(ii_z_l z_ni) {
        z_n = z_ni;
    }

    //---------------------------------------------------------
    public bool next_b() {
	    if (0== sw || cnt >= z_n.count(dir_file_sx)) {
            close_v();
            return false;
        }

        dir_file_s = z_n.substring_s(dir_file_sx[cnt], dir);
        last_write_time_s = z_n.date_time_s(System.IO.Directory.GetLastWriteTime(dir_file_sx[cnt]), 0);
        cnt++;
        return true;
    }
    //---------------------------------------------------------
    public bool open_b(string dir_si, char dir_file_ci) {
        dir_file_c = dir_file_ci;
        close_v();

	    if (0 == z_n.length(dir_si) || z_n.get_c(z_n.dir_s, 0) != z_n.get_c(dir_si, z_n.length(dir_si) - 1))
            dir_si += z_n.dir_s;
        dir = z_n.length(dir_si);

        try {
            if ('F' == dir_file_c)
                dir_file_sx = System.IO.Directory.GetFiles(dir_si, "*");
            else
                dir_file_sx = System.IO.Directory.GetDirectories(dir_si, "*");
        } catch (System.Exception e) {
	        z_n.err_s=z_n.message_s(e);
	        return false;
	    }

        sw = 1;
        return true;
    }

    //---------------------------------------------------------
    public void close_v() {
        if (0 != sw) {
            cnt = 0;
            sw = 0;
            dir = 0;
            dir_file_sx.Initialize();
            dir_file_s = "";
            last_write_time_s = "";
        }
    }
}

class ii_password_l {
    public static string pwd15_setup_s(ii_z_l z_ni, string i_s) {
        return pwd15_s("Z0" + z_ni.setup_s + "9A", z_ni.setup_s + "A90Z", i_s, z_ni);
    }

    public static string pwd15_server_name_s(ii_z_l z_ni, string i_s) {
        return pwd15_s("SERVER_SALT_PLACEHOLDER", z_ni.server_name_s, i_s, z_ni);
    }

    public static string pwd15_s(string work1_si, string work2_si, string s_si, ii_z_l z_ni) {

        int[] work1_i = new int[15], s_i = new int[15], work2_i = new int[15], pwd_i = new int[15];
        int i, k;
        int mod0 = 9;
        int mod1 = 15;
        int mod2 = 5;
        int plus = 0;

        char[] pwd_c = new char[15];
        work1_si += "WORK1_SALT_PLACEHOLDER";
        s_si += "S_SALT_PLACEHOLDER";
        work2_si += "WORK2_SALT_PLACEHOLDER";

        k = i = plus = 0;
        for (; z_ni.length(s_si) > k; i++, k++) {
            if (9 < i) { i = 0; plus = 1; }
            s_i[i] = z_ni.get_c(s_si, k) * (i + 1) * (k + 2) * (0 == plus ? i : s_i[i] + 2);
            mod0 += s_i[i] * (k + 3);
        }

        i = k = 0;
        for (; 15 > i; i++, k++) {
            if (!(z_ni.length(work1_si) > k)) k = 0;
            work1_i[i] = z_ni.get_c(work1_si, k) * (i + 4) * (k + 5);
            mod1 += work1_i[i] * (k + 6);
        }

        i = k = 0;
        for (; 15 > i; i++, k++) {
            if (!(z_ni.length(work2_si) > k)) k = 0;
            work2_i[i] += z_ni.get_c(work2_si, k) * (i + 7) * (k + 8);
            mod2 += work2_i[k] - i - k;
        }

        i = 0;
        while (15 > i) {
            k = 0;
            for (; 15 > k; k++) {
                pwd_i[i] = (int)(work1_i[k] * (mod0 + k) / 5 - s_i[k] * (mod1 + i) / 6 + work2_i[k] * (mod2 + i + k) / 7);
                mod0 += s_i[k] * (-i - k + 3);
                mod2 += work2_i[k] * (i - k + 4);
                mod1 += work1_i[k] * (i + k + 5);
            }
            i++;
        }

        i = 0;
        for (; 15 > i; i++) {
            pwd_i[i] = (pwd_i[i] & 255) >> 1;
            if (32 > pwd_i[i]) pwd_i[i] += 32;
            if (127 == pwd_i[i]) pwd_i[i] = 0 < i ? pwd_i[i - 1] : 126;
        }

        i = 0;
        for (; 15 > i; i++) {
            pwd_c[i] = (char)pwd_i[i];
            if ('\\'==pwd_c[i]) pwd_c[i] = 'y';
        }

        return new string(pwd_c);
    }

    // A sign-in password: 16 chars, as ZZZZZZ_PASSWORD is compared after padding to 16.
    public static string pwd_s(string person_si, string setup_si, string password_si, ii_z_l z_ni) {
        return z_ni.pad_end_s(pwd15_s(person_si, setup_si, "PWD_SALT_PLACEHOLDER" + password_si, z_ni), 16);
    }

    // The 64-char setup key: its first 15 chars are the check of the other 49. "OK" or "NG".
    public static string pwd64_s(string s64_si, ii_z_l z_ni) {
        return z_ni.equal_b(z_ni.substring_s(s64_si, 0, 15), pwd15_setup_s(z_ni, "PWD64_SALT_PLACEHOLDER" + z_ni.substring_s(s64_si, 15))) ? "OK" : "NG";
    }

    // The option file's check field: 15 chars from the setup key, "32", then 15 chars checking
    // fields 0-9 and the key part. Field 0 is written from lang_s and read into lang_system_s.
    public static string pwd32set_s(string s64_si, ii_z_l z_ni) {
        return pwd32_s(pwd15_setup_s(z_ni, "PWD32_SALT_PLACEHOLDER" + s64_si), z_ni.lang_s, z_ni);
    }

    public static bool pwd32check_b(string s32_si, ii_z_l z_ni) {
        return 32 == z_ni.length(s32_si) && z_ni.equal_b(s32_si, pwd32_s(z_ni.substring_s(s32_si, 0, 15), z_ni.lang_system_s, z_ni));
    }

    static string pwd32_s(string key_si, string lang_si, ii_z_l z_ni) {
        return key_si + "32" + pwd15_s(key_si, z_ni.setup_s, "PWD32_SALT_PLACEHOLDER\t" + lang_si + "\t" + z_ni.server_name_s + "\t" + z_ni.system_s
            + "\t" + z_ni.db_soft_s + "\t" + z_ni.setup_s + "\t" + z_ni.instance_s + "\t" + z_ni.system_name_s + "\t" + z_ni.password_real_s
            + "\t" + z_ni.password_test_s + "\t" + z_ni.password_link_s, z_ni);
    }

    // A database password for the option file, keyed by its name (_PASSWORD_REAL, ...): "IN"
    // gives 4 hex digits a char, each char XORed with the name's pwd15 chars; "OUT" reverses it.
    public static string pwddb_s(string s_si, string name_si, ii_z_l z_ni, string in_out_si) {
        string key_s = pwd15_s("DB_SALT_PLACEHOLDER", z_ni.upper_s(name_si), "", z_ni);
        string s_so = "";
        int i, k, c;
        if (z_ni.equal_b(in_out_si, "IN")) {
            for (i = 0; z_ni.length(s_si) > i; i++)
                s_so += (z_ni.get_c(s_si, i) ^ (z_ni.get_c(key_s, i % 15) * (i + 1) & 0xffff)).ToString("X4");
            return s_so;
        }
        for (i = 0; z_ni.length(s_si) / 4 > i; i++) {
            for (c = k = 0; 4 > k; k++) {
                if (0 > z_ni.hex(z_ni.get_c(s_si, i * 4 + k))) return "";
                c = c * 16 + z_ni.hex(z_ni.get_c(s_si, i * 4 + k));
            }
            s_so += (char)(c ^ (z_ni.get_c(key_s, i % 15) * (i + 1) & 0xffff));
        }
        return s_so;
    }

}



public class ii_socket_l {
    public int read(System.Net.Sockets.Socket Socket_ni, string file_si, ii_z_l z_ni) {
        System.IO.FileStream FileStream_u = null;
        System.IO.BinaryReader BinaryReader_u = null;

        byte[] get_yx = new byte[z_ni.BUFFER_SIZE+2];
        byte[] put_yx = new byte[z_ni.BUFFER_SIZE+2];
        byte zero_y = 0x30;     // 0
        put_yx[0] = zero_y;  // 0 tense
        int get_count;
        int put_length=1;

        int rc = 0;
        bool eof_b = false;

        try {
            FileStream_u = System.IO.File.Open(file_si, System.IO.FileMode.Open, System.IO.FileAccess.Read, 
            System.IO.FileShare.Read);
            BinaryReader_u = new System.IO.BinaryReader(FileStream_u);
        } catch (System.Exception er1) {
            z_ni.err_s = z_ni.message_s(er1);
            rc = -1;  // i/o error terminate
            eof_b = true;
        }

        while (!(eof_b)) {
            try {
                put_length = BinaryReader_u.Read(put_yx, 1, z_ni.BUFFER_SIZE)+1;
            } catch (System.Exception er1) {
                z_ni.err_s = z_ni.message_s(er1);
                rc = -1;  // i/o error terminate
                break;
            }

            try {
                Socket_ni.Send(put_yx, put_length, System.Net.Sockets.SocketFlags.None);
                get_count = Socket_ni.Receive(get_yx, z_ni.BUFFER_SIZE + 2, System.Net.Sockets.SocketFlags.None);
            } catch (System.Exception er1) {
                z_ni.err_s = z_ni.message_s(er1);
                rc = 1;   // input/output error
                break;
            }

            if (!(zero_y == get_yx[0])) {    // 2tigau response
                if (1 < get_count) 
                    z_ni.err_s = z_ni.to_utf8_s(get_yx, 1, get_count - 1);
                else 
                    z_ni.err_s = "";
                rc = 1;
                break;
            }

            if (1 == put_length) {   // eof  500byte>1040byte
                break;     //  Normal end complete  works OK
            }
        }

        try {
            if (null != BinaryReader_u) BinaryReader_u.Close();
            if (null != FileStream_u) FileStream_u.Close();
        } catch (System.Exception ) {
        }

        return rc;
    }

    //-----------------------------------------------------------------------------
    public int write(System.Net.Sockets.Socket Socket_ni, string file_si, ii_z_l z_ni) {
        System.IO.FileStream FileStream_u = null;
        System.IO.BinaryWriter BinaryWriter_u = null;

        byte[] get_yx = new byte[z_ni.BUFFER_SIZE + 2];
        byte[] put_yx = new byte[z_ni.BUFFER_SIZE + 2];
        byte zero_y = 0x30;     // 0
        put_yx[0] = zero_y;  // 0 tense
        int get_count;
        int put_length = 1;

        int rc = 0;
        bool open_flag = false;

        // 0 or 9xxx or 5:eof
        while (0 == rc) {

            //Send/Receive
            try {
                get_count = Socket_ni.Receive(get_yx, z_ni.BUFFER_SIZE + 2, System.Net.Sockets.SocketFlags.None);
            } catch (System.Exception er1) {
                z_ni.err_s = z_ni.message_s(er1);
                rc = 1;   // input/output error
                break;
            }

            if (!(zero_y == get_yx[0])) {    // 2tigau response
                if (1 < get_count)
                    z_ni.err_s = z_ni.to_utf8_s(get_yx, 1, get_count - 1);
                else
                    z_ni.err_s = "";
                rc = 1;
                break;
            }

            if (null == FileStream_u) {
                try {
                    FileStream_u = new System.IO.FileStream(file_si, System.IO.FileMode.Create, 
                        System.IO.FileAccess.Write, System.IO.FileShare.Read);
                    BinaryWriter_u = new System.IO.BinaryWriter(FileStream_u);
                } catch (System.Exception er1) {
                    z_ni.err_s = z_ni.message_s(er1);
                    rc = -1;  // i/o error terminate
                    break;
                }
                open_flag = true;
            }

            if (!(1 < get_count))  // eof  500byte>1040byte
                break;      //  Normal end complete  works OK

            try {
                BinaryWriter_u.Write(get_yx, 1, get_count - 1);    // tense のスコア分とずらす
            } catch (System.Exception er1) {
                z_ni.err_s = z_ni.message_s(er1);
                rc = -1;  // i/o error terminate
                break;
            }

            try {
                Socket_ni.Send(put_yx, put_length, System.Net.Sockets.SocketFlags.None);
            } catch (System.Exception er1) {
                z_ni.err_s = z_ni.message_s(er1);
                rc = 1;   // input/output error
                break;
            }
        }

        try {
            if (null != BinaryWriter_u) BinaryWriter_u.Close();
            if (null != FileStream_u) FileStream_u.Close();

            if ((0 != rc) && open_flag) z_ni.delete_file_b(file_si, "");    // can't use absolute path on servei
        } catch (System.Exception ) {
        }

        return rc;
    }

#if !SRVC
    //-----------------------------------------------------------------------------
    // SERVER_GET/SERVER_PUT/SERVER_BAT: one request to the service of server_name_s (the service build has no ii_z_mt_l)
    public int client(string proc_si, string name_si, string data_si, ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
        string text_s = " " + proc_si + " " + name_si + z_mt_ni.bat_param_s() + data_si;
        int rc;

        System.Net.Sockets.Socket Socket_n = open_n(z_ni.server_name_s, z_ni.SERVICE_PORT_NO,
            ii_password_l.pwd15_server_name_s(z_ni, text_s + z_ni.substring_s(z_ni.date_time_s(z_ni.date_time_now_s(), 0), 8, 6))
            + text_s, z_ni);

        if (null == Socket_n) return 5;

        if (z_ni.equal_b(proc_si, "SERVER_GET")) {
            if (0 == (rc = write(Socket_n, z_mt_ni.get_tmp_file_s(data_si), z_ni)))
                rc = put_i(Socket_n, "0", z_ni);    // eof answer
        } else if (0 == (rc = answer_i(Socket_n, z_ni)) && z_ni.equal_b(proc_si, "SERVER_PUT"))
            rc = read(Socket_n, z_mt_ni.get_tmp_file_s(data_si), z_ni);

        close_v(Socket_n);
        return 0 == rc ? 0 : 5;
    }
#endif

    //-----------------------------------------------------------------------------
    // SEND{nn}{to}{text}: to the screen program of computer to_si ("":server_name_s), see receive_b
    public int send(string no_si, string to_si, string text_si, ii_z_l z_ni) {
        System.Net.Sockets.Socket Socket_n = open_n(z_ni.equal_b(to_si, "") ? z_ni.server_name_s : to_si,
            z_ni.SERVICE_PORT_NO + 1, no_si + "\t" + z_ni.system_s + "\t" + z_ni.person_s + "\t" + z_ni.lang_s
            + "\t" + z_ni.job_s + "\t" + z_ni.computer_s + "\t" + text_si, z_ni);

        if (null == Socket_n) return 5;

        int rc = answer_i(Socket_n, z_ni);

        close_v(Socket_n);
        return 0 == rc ? 0 : 5;
    }

    //-----------------------------------------------------------------------------
    ii_z_l z_n = null;
    System.Net.Sockets.Socket receive_Socket_n = null;

    // screen program: SEND's messages fill z_n.receive_* (receive_sw_s:nn last)
    public bool receive_b(ii_z_l z_ni) {
        z_n = z_ni;

        try {
            receive_Socket_n = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork,
                System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
            receive_Socket_n.Bind(new System.Net.IPEndPoint(System.Net.IPAddress.Any, z_n.SERVICE_PORT_NO + 1));
            receive_Socket_n.Listen(10);
        } catch (System.Exception er1) {
            z_n.err_s = "receive/" + z_n.message_s(er1);
            return false;
        }

        Thread Thread_n = new Thread(new ThreadStart(receive_go_v));
        Thread_n.IsBackground = true;
        Thread_n.Start();
        return true;
    }

    void receive_go_v() {
        byte[] get_yx = new byte[z_n.BUFFER_SIZE + 2];
        System.Net.Sockets.Socket Socket_n;
        int get_count, i, k;

        while (true) {
            try {
                Socket_n = receive_Socket_n.Accept();
            } catch (System.Exception ) {
                return;
            }

            try {
                get_count = Socket_n.Receive(get_yx, z_n.BUFFER_SIZE + 2, System.Net.Sockets.SocketFlags.None);
                string get_s = z_n.to_utf8_s(get_yx, 1, get_count - 1);
                string[] get_sx = z_n.split_sx(get_s, '\t');

                if (0x30 != get_yx[0] || z_n.count(get_sx) < 7) {
                    put_i(Socket_n, "9receive error", z_n);
                } else {
                    for (i = k = 0; 6 > k; k++) i += z_n.length(get_sx[k]) + 1;
                    z_n.receive_system_s = get_sx[1];
                    z_n.receive_person_s = get_sx[2];
                    z_n.receive_lang_s = get_sx[3];
                    z_n.receive_job_s = get_sx[4];
                    z_n.receive_computer_name_s = get_sx[5];
                    z_n.receive_s = z_n.substring_s(get_s, i);
                    z_n.receive_sw_s = get_sx[0];
                    put_i(Socket_n, "0", z_n);
                    if (2 == z_n.sw_beep) z_n.beep_v();     // RECEIVE_BEEP
                }
            } catch (System.Exception ) {
            }
            close_v(Socket_n);
        }
    }

    // a new or closed program: the message not yet taken is dropped
    public void receive_cancel() {
        if (null != z_n) z_n.receive_sw_s = "";
    }

    //-----------------------------------------------------------------------------
    System.Net.Sockets.Socket open_n(string host_si, int port_i, string text_si, ii_z_l z_ni) {
        System.Net.Sockets.Socket Socket_n;

        try {
            Socket_n = new System.Net.Sockets.TcpClient(host_si, port_i).Client;
        } catch (System.Exception er1) {
            z_ni.err_s = "connect(" + host_si + ")/" + z_ni.message_s(er1);
            return null;
        }

        if (0 == put_i(Socket_n, "0" + text_si, z_ni)) return Socket_n;
        close_v(Socket_n);
        return null;
    }

    // '0'+text, or '9'+error text
    int put_i(System.Net.Sockets.Socket Socket_ni, string text_si, ii_z_l z_ni) {
        byte[] put_yx = z_ni.to_utf8_yx(text_si);

        try {
            Socket_ni.Send(put_yx, put_yx.Length, System.Net.Sockets.SocketFlags.None);
        } catch (System.Exception er1) {
            z_ni.err_s = "send/" + z_ni.message_s(er1);
            return 1;
        }
        return 0;
    }

    // '0' or "9"+error text
    int answer_i(System.Net.Sockets.Socket Socket_ni, ii_z_l z_ni) {
        byte[] get_yx = new byte[z_ni.BUFFER_SIZE + 2];
        int get_count;

        try {
            get_count = Socket_ni.Receive(get_yx, z_ni.BUFFER_SIZE + 2, System.Net.Sockets.SocketFlags.None);
        } catch (System.Exception er1) {
            z_ni.err_s = "receive/" + z_ni.message_s(er1);
            return 1;
        }

        if (0 < get_count && 0x30 == get_yx[0]) return 0;
        z_ni.err_s = 1 < get_count ? z_ni.to_utf8_s(get_yx, 1, get_count - 1) : "no answer";
        return 1;
    }

    void close_v(System.Net.Sockets.Socket Socket_ni) {
        try {
            Socket_ni.Shutdown(System.Net.Sockets.SocketShutdown.Both);
            Socket_ni.Close();
        } catch (System.Exception ) {
        }
    }
}


public class ii_write_l {
    string record_end_s;
    ii_z_l z_n;

    public string file_s = "";
    System.IO.FileStream FileStream_n = null;
    System.IO.StreamWriter StreamWriter_n = null;

    private readonly string UNIX_RECORD_END_S = "\n";
    private readonly string WINDOWS_RECORD_END_S = "\r\n";


    public ii_write_l(ii_z_l z_ni) {
        z_n = z_ni;
    }

    //---------------------------------------------------------------
    public bool write_b(string data_si) {
        if (null == FileStream_n) {
            z_n.err_s = "not open write";
            return false;
        }

        try {
            StreamWriter_n.Write(data_si + record_end_s);
        } catch (System.Exception e) {
            z_n.err_s = z_n.message_s(e);
            close_v();
            return false;
        }

        return true;
    }


    //------------------------------------------------------
    public bool open_b(string file_si, string append_si, string encoding_si) {

        string[] encodings_sx = z_n.split_sx(encoding_si, ',');
        string write_line_s = "";

        if (1 < z_n.count(encodings_sx)) {
            encoding_si = z_n.trim_s(encodings_sx[0]);
            write_line_s = z_n.trim_s(z_n.upper_s(encodings_sx[1]));
        }

        if (null != FileStream_n) {
            z_n.err_s = "already open write";
            return false;
        }

        record_end_s = (((z_n.equal_b(write_line_s, "") && 'W' != z_n.os_c) || z_n.equal_b(write_line_s, "U"))
            ? UNIX_RECORD_END_S : WINDOWS_RECORD_END_S);


        file_s = file_si;

        System.Text.Encoding Encoding_u;

        Encoding_u = z_n.Encoding_n(z_n.equal_b(encoding_si, "/") ? "" : encoding_si);

        if (null == Encoding_u) {
            z_n.err_s = "Bad Encoding(" + encoding_si + ")";
            return false;
        }

        try {

            FileStream_n = System.IO.File.Open(file_s, 
                z_n.equal_b(append_si, "ADD") ? System.IO.FileMode.Append:
                    z_n.equal_b(append_si, "OT") ? System.IO.FileMode.Create : System.IO.FileMode.CreateNew, 
                    System.IO.FileAccess.Write, 
                    System.IO.FileShare.Read);

            if (z_n.equal_b(encoding_si, "") || (z_n.equal_b(encoding_si, "/") && 'W' != z_n.os_c))
                StreamWriter_n = new System.IO.StreamWriter(FileStream_n);
            else
                StreamWriter_n = new System.IO.StreamWriter(FileStream_n, Encoding_u);
            // Each record reaches the file as write_b writes it, so a full disk fails that write and
            // nothing is left for close_v, which ignores errors.
            StreamWriter_n.AutoFlush = true;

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
            if (null != StreamWriter_n) StreamWriter_n.Close();
        } catch (System.Exception ) {
        }

        try {
            if (null != FileStream_n) FileStream_n.Close();
        } catch (System.Exception ) {
        }

        StreamWriter_n = null;
        FileStream_n = null;
    }
}
