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

    public string path_s(params string[] parts_sx) { return Path.Combine(drive_s, "I", Path.Combine(parts_sx)); }

    public void Dispose() {
        try { process_n.Kill(); process_n.WaitForExit(5000); } catch (Exception) { }
    }
}

public class service_tests : IClassFixture<service_fixture> {
    service_fixture f_n;
    public service_tests(service_fixture f_ni) { f_n = f_ni; }

    [Fact]
    public void put_then_get_gives_the_same_bytes() {
        byte[] data_yx = new byte[3000];
        new Random(7).NextBytes(data_yx);
        using (Socket s = f_n.open("SERVER_PUT TMP IV JPN TEST SYS W01 put.bin")) {
            Assert.Equal("0", service_fixture.answer_s(s));
            for (int i = 0; data_yx.Length > i; i += 1000) {
                byte[] chunk_yx = new byte[1001];
                chunk_yx[0] = 0x30;
                Array.Copy(data_yx, i, chunk_yx, 1, 1000);
                s.Send(chunk_yx);
                Assert.Equal("0", service_fixture.answer_s(s));
            }
            s.Send(new byte[] { 0x30 });
            Assert.Equal("0", service_fixture.answer_s(s));
        }
        Assert.Equal(data_yx, File.ReadAllBytes(f_n.path_s("TMP", "TIME", "put.bin")));

        Directory.CreateDirectory(f_n.path_s("PAY_TEST"));
        File.WriteAllBytes(f_n.path_s("PAY_TEST", "get.bin"), data_yx);
        foreach (string name_s in new string[] { "TMP IV JPN TEST SYS W01 put.bin", "PAY IV JPN TEST SYS W01 get.bin" }) {
            MemoryStream got_n = new MemoryStream();
            using (Socket s = f_n.open("SERVER_GET " + name_s)) {
                byte[] get_yx = new byte[2048];
                while (true) {
                    int n = s.Receive(get_yx);
                    Assert.Equal(0x30, get_yx[0]);
                    got_n.Write(get_yx, 1, n - 1);
                    s.Send(new byte[] { 0x30 });
                    if (1 == n) break;
                }
            }
            Assert.Equal(data_yx, got_n.ToArray());
        }
    }

    [Fact]
    public void bat_runs_the_batch_with_its_arguments() {
        File.WriteAllText(f_n.path_s("BIN", "echo2.sh"), "echo \"$@\" > \"$I_DRIVE/I/bat.txt\"\n");
        using (Socket s = f_n.open("SERVER_BAT echo2 IV JPN TEST SYS W01 a1 a2"))
            Assert.Equal("0", service_fixture.answer_s(s));
        Assert.Contains("a1 a2", File.ReadAllText(f_n.path_s("bat.txt")));
    }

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
