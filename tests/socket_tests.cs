using Xunit;

// SEND and the screen program's receiving side, on this machine's name (loopback).
public class socket_tests {
    [Fact]
    public void send_reaches_the_receiving_program_or_ends_with_an_error() {
        ii_z_l z_n = new ii_z_l("TIME"), z_r = new ii_z_l("MENU");
        ii_socket_l socket_n = new ii_socket_l(), receive_n = new ii_socket_l();
        z_n.system_s = "SYS"; z_n.person_s = "P1"; z_n.lang_s = "JA"; z_n.job_s = "ZTST500101";

        Assert.Equal(5, socket_n.send("99", "", "BEGIN", z_n));     // nobody receives yet
        Assert.Contains("connect(" + z_n.server_name_s + ")", z_n.err_s);

        Assert.True(receive_n.receive_b(z_r));
        Assert.Equal(0, socket_n.send("07", z_n.computer_s, "A B\tC", z_n));
        Assert.Equal(new string[] { "07", "A B\tC", "SYS", "P1", "JA", "ZTST500101", z_n.computer_s },
            new string[] { z_r.receive_sw_s, z_r.receive_s, z_r.receive_system_s, z_r.receive_person_s,
                           z_r.receive_lang_s, z_r.receive_job_s, z_r.receive_computer_name_s });
        receive_n.receive_cancel();
        Assert.Equal("", z_r.receive_sw_s);
    }
}
