using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Xunit;

// The file-transfer service as the README starts it (mono-service), spoken to on loopback.
public class service_fixture : IDisposable {
    public readonly string drive_s = Path.Combine(Path.GetTempPath(), "ii_srvc_" + Guid.NewGuid().ToString("N"));
    public readonly ii_z_l z_n;
    Process process_n;

    public service_fixture() {
        Environment.SetEnvironmentVariable("I_DRIVE", drive_s);
        z_n = new ii_z_l("TIME");
        port_free_v(z_n.SERVICE_PORT_NO);
        Directory.CreateDirectory(Path.Combine(drive_s, "I", "BIN"));
        string exe_s = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ii_z_l).Assembly.CodeBase).LocalPath), "ixsrvc.exe");
        ProcessStartInfo info_n = new ProcessStartInfo("mono-service", "--no-daemon -l:" + drive_s + "/srvc.lock " + exe_s);
        info_n.UseShellExecute = false;
        info_n.EnvironmentVariables["I_DRIVE"] = drive_s;
        process_n = Process.Start(info_n);
        for (int i = 0; 100 > i; i++) {
            try { using (TcpClient c = new TcpClient("127.0.0.1", z_n.SERVICE_PORT_NO)) return; } catch (SocketException) { System.Threading.Thread.Sleep(200); }
        }
        throw new Exception("service did not start");
    }

    // One request: the status byte '0', the key over the text and the time, a space, the fields.
    public Socket open(string fields_s, string key_s = null) {
        string rest_s = " " + fields_s;
        if (null == key_s) key_s = ii_password_l.pwd15_server_name_s(z_n, rest_s + DateTime.Now.ToString("HHmmss"));
        Socket socket_n = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        socket_n.Connect("127.0.0.1", z_n.SERVICE_PORT_NO);
        byte[] text_yx = Encoding.UTF8.GetBytes(key_s + rest_s);
        byte[] put_yx = new byte[text_yx.Length + 1];
        put_yx[0] = 0x30;
        text_yx.CopyTo(put_yx, 1);
        socket_n.Send(put_yx);
        return socket_n;
    }

    public static string answer_s(Socket socket_n) {
        byte[] get_yx = new byte[2048];
        int n = socket_n.Receive(get_yx);
        return Encoding.UTF8.GetString(get_yx, 0, n);
    }

    // Waits while another test run on this machine holds the port (two minutes at most).
    public static void port_free_v(int port_ii) {
        for (int i = 0; 120 > i; i++) {
            try { TcpListener listener_n = new TcpListener(System.Net.IPAddress.Any, port_ii); listener_n.Start(); listener_n.Stop(); return; }
            catch (SocketException) { System.Threading.Thread.Sleep(1000); }
        }
        Assert.True(false, "port " + port_ii + " is held by another program: rerun");
    }

    public string path_s(params string[] parts_sx) { return Path.Combine(drive_s, "I", Path.Combine(parts_sx)); }

    public void Dispose() {
        try { process_n.Kill(); process_n.WaitForExit(5000); } catch (Exception) { }
    }
}

public class service_tests : IClassFixture<service_fixture> {
    service_fixture f_n;
    public service_tests(service_fixture f_ni) { f_n = f_ni; }

    [Fact]
    public void bad_requests_are_refused_and_logged() {
        using (Socket s = f_n.open("SERVER_GET TMP IV JPN TEST SYS W01 x", "ABCDEFGHIJKLMNO"))
            Assert.Equal("9Password error", service_fixture.answer_s(s));
        using (Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)) {
            s.Connect("127.0.0.1", f_n.z_n.SERVICE_PORT_NO);
            s.Send(Encoding.UTF8.GetBytes("0short"));
            Assert.Equal("9Password error(Length)", service_fixture.answer_s(s));
        }
        using (Socket s = f_n.open("SERVER_GET TMP IV JPN TEST SYS W01 ../etc/passwd"))
            Assert.Equal("9../ found", service_fixture.answer_s(s));
        using (Socket s = f_n.open("SERVER_GET TMP IV JPN TEST SYS W01 missing.bin"))
            Assert.StartsWith("9", service_fixture.answer_s(s));
        Assert.Contains("ixsrvc_l Start", File.ReadAllText(f_n.path_s("TMP", "SRVC", "ixsrvc_l.TXT")));
    }
}
