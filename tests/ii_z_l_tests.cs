using System;
using System.Collections;
using Xunit;

// ii_z_l part 1: strings, conversion, dates, paths.
public class ii_z_l_tests {
    ii_z_l z_n = new ii_z_l("TIME");

    [Fact]
    public void to_int_modes_defaults_and_return_b() {
        Assert.Equal(0, z_n.to_int("0", '+', 7, 0));
        Assert.True(z_n.return_b);
        Assert.Equal(7, z_n.to_int("-1", '+', 7, 0));
        Assert.False(z_n.return_b);
        Assert.Equal(-12, z_n.to_int("-12", '-', 0, 0));
        Assert.Equal(30, z_n.to_int("1a", '-', 30, 0));
        Assert.False(z_n.return_b);
        z_n.err_s = "";
        z_n.to_int("0", '0', 0, 0);
        Assert.False(z_n.return_b);
        Assert.Equal("", z_n.err_s);
        z_n.to_int("x", '0', 0, 1);
        Assert.NotEqual("", z_n.err_s);
        Assert.Equal(5, z_n.to_int(" 5 "));
        Assert.Equal(7, z_n.to_int('7'));
        Assert.Equal(65, z_n.to_int("41", 16));
        z_n.to_decimal_d("-1.5", '+', 0, 0);
        Assert.False(z_n.return_b);
        Assert.Equal(-1.5m, z_n.to_decimal_d("-1.5", '-', 0, 0));
        z_n.to_decimal_d("13.5E2", '-', 0, 0);
        Assert.False(z_n.return_b);
        Assert.Equal(1350.0, z_n.to_double_o("13.5E2", 1, 0));
        Assert.Equal(1.0, z_n.to_double_o("x", 1, 0));
        Assert.Equal("1.5", z_n.numeric_revision_s(z_n.to_string_s(1.50m)));
        Assert.Equal("07", z_n.to_string_s(7, 2));
    }

    [Fact]
    public void substring_s_and_get_c_out_of_range() {
        Assert.Equal("REAL", z_n.substring_s("_M_REAL", 3, 4));
        Assert.Equal("AL", z_n.substring_s("_M_REAL", 5, 9));
        Assert.Equal("", z_n.substring_s("AB", 5));
        Assert.Equal("", z_n.substring_s("", 0, 1));
        Assert.Equal('\0', z_n.get_c("AB", 2));
        Assert.Equal('\0', z_n.get_c("", -1));
    }

    [Fact]
    public void split_equal_index_replace() {
        Assert.Equal(new string[] { "K1", "", "K3" }, z_n.split_sx("K1,,K3", ','));
        Assert.Single(z_n.split_sx("", ','));
        Assert.True(z_n.equal_b("B", "A", "B", "C"));
        Assert.False(z_n.equal_b(null, "", "A"));
        Assert.True(z_n.equal_b('M', 'D', 'M'));
        Assert.True(z_n.equal_b(-1, 3, -1));
        Assert.Equal(3, z_n.index("A,B,C", ',', 2));
        Assert.Equal(-1, z_n.index("AB", ',', 9));
        Assert.Equal(1, z_n.index(new string[] { "A", "B" }, "B"));
        Assert.Equal(3, z_n.index_any("%ab+c-", new char[] { '+', '-' }, 1));
        Assert.Equal(1, z_n.last_index("A.B.C", '.', 2));
        Assert.Equal("QTY", z_n.dot_string_s("T.QTY"));
        Assert.Equal("it's", z_n.replace_s("it''s", "''", "'"));
        Assert.Equal("A_B", z_n.replace_s("A-B", '-', '_'));
    }

    [Fact]
    public void form_length_counts_display_width_and_cuts() {
        Assert.Equal(5, z_n.form_length("Aあ\uD842\uDFB7"));
        Assert.Equal(3, z_n.unicode_length("Aあ\uD842\uDFB7"));
        Assert.Equal("Aあ", z_n.set_form_length_s("AあB", 3));
        Assert.Equal("A", z_n.set_form_length_s("AあB", 2));
        Assert.Equal("AB", z_n.set_form_length_s("AB", 200));
        Assert.Equal("あ\uD842\uDFB7", z_n.set_unicode_s("Aあ\uD842\uDFB7", -2, -1, 1));
        Assert.Equal("あ", z_n.set_unicode_s("Aあ\uD842\uDFB7", 2, 1, 0));
    }

    [Fact]
    public void date_formats() {
        DateTime DateTime_n = new DateTime(2024, 1, 31, 12, 34, 56, 789);
        Assert.Equal("20240131123456789", z_n.date_time_s(DateTime_n, 0));
        Assert.Equal(DateTime.Now.ToString("yyyyMMddHH"), z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 10));
        Assert.Equal(17, z_n.length(z_n.date_time_s(z_n.date_time_now_s(), 0)));
        Assert.Equal("235959", z_n.before_one_sec_s("000000"));
        Assert.Equal("2024-01-31 12:34:56", z_n.date_time_edit_s("20240131123456789", 1));
        Assert.Equal("2024-01-31 12:34:56.789", z_n.date_time_edit_s("20240131123456789", 2));
        z_n.date_ymd_s = "D"; z_n.date_sep_s = "/";
        Assert.Equal("31/01/2024", z_n.date_time_edit_s("20240131", 1));
        Assert.Equal("20240229", z_n.date_good_s("29/2/2024", 0));
        Assert.Equal("", z_n.date_good_s("2024/2/30", 0));
        Assert.Equal("20240131123400000", z_n.date_time_good_s("2024-01-31 12:34"));
    }

    [Fact]
    public void dot_dot_check_b_refuses_parent_paths() {
        Assert.True(z_n.dot_dot_check_b("SERVER_GET TMP IV JPN TEST SYS W01 a.csv"));
        Assert.False(z_n.dot_dot_check_b("SHARE/.. x"));
    }

    [Fact]
    public void compare_and_csv() {
        ii_zz_l op_n = new ii_zz_l();
        Assert.Equal(0, z_n.compare(op_n, "10", '+', 1, 0, 0, "9"));
        Assert.Equal(">", op_n.s);
        Assert.Equal(1, z_n.compare(op_n, "10", ' ', 1, 0, 0, "9"));
        Assert.Equal(0, z_n.compare(op_n, "", '-', 0, 1, 0, "0"));
        Assert.Equal(9, z_n.compare(op_n, "A", '-', 0, 1, 0, "0"));
        ii_zz_l sep_n = new ii_zz_l();
        string line_s = z_n.csv_out_s(sep_n, "a,\"b\"", "X.CSV") + sep_n.s + z_n.csv_out_s(sep_n, "c", "X.CSV");
        Assert.Equal("\"a,\"\"b\"\"\",c", line_s);
        ArrayList a_n = new ArrayList();
        z_n.csv_in_v(a_n, line_s, "x.csv");
        Assert.Equal(new object[] { "a,\"b\"", "c" }, a_n.ToArray());
        z_n.csv_in_v(a_n, "a\t\tb", "X.TXT");
        Assert.Equal(3, z_n.count(a_n));
        Assert.Equal(new object[] { "A", "B=(1,2)", "'x,y'" }, z_n.split_comma_a("A, B=(1,2),'x,y'").ToArray());
    }

    [Fact]
    public void check_digits_and_next() {
        Assert.Equal("4901234567894", z_n.jan_s("490123456789"));
        Assert.Equal("4901234567894", z_n.jan_s("4901234567890"));
        Assert.Equal("1234567890125", z_n.digit11_s("123456789012"));
        Assert.Equal("A10", z_n.next_s("A09"));
        Assert.Equal("AA0", z_n.next_s("Z9"));
        Assert.Equal("*AB-1*", z_n.code39_s("ab-1"));
        Assert.Equal("ＡＢ\u3000ガ", z_n.full_size_s("AB ｶﾞ"));
    }
}
