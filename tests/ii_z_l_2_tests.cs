using System;
using Xunit;

// ii_z_l part 2: the script cursor, errors, types and texts.
public class ii_z_l_2_tests {
    ii_z_l z_n = new ii_z_l("TIME");

    void line_v(string s_si) { z_n.prog_s_n.s = s_si; z_n.prog_n.i = 0; }

    [Fact]
    public void prog_left_b_consumes_exactly_a_matching_prefix() {
        line_v("BEGIN_END");
        Assert.False(z_n.prog_left_b("END"));
        Assert.False(z_n.prog_left_b(""));
        Assert.False(z_n.prog_left_b("BEGIN_END_X"));
        Assert.Equal(0, z_n.prog_n.i);
        Assert.True(z_n.prog_left_b("BEGIN"));
        Assert.Equal(5, z_n.prog_n.i);
        Assert.True(z_n.prog_left_b("_END"));
        Assert.Equal(9, z_n.prog_n.i);
        line_v(" *");
        Assert.False(z_n.prog_left_b("*"));
    }

    [Fact]
    public void prog_word_b_reads_a_field_line() {
        ii_zz_l w_n = new ii_zz_l();
        line_v("DATA={K,A1} QTY {7,2,+}{{A}B}} Quantity");
        Assert.True(z_n.prog_word_b(w_n, "="));
        Assert.Equal("DATA", w_n.s);
        Assert.True(z_n.prog_left_b("{"));
        Assert.True(z_n.prog_word_b(w_n, "}"));
        Assert.Equal("K,A1", w_n.s);
        Assert.Equal('}', z_n.prog_c_n.c);
        Assert.True(z_n.prog_word_b(w_n, "{"));
        Assert.Equal("QTY", w_n.s);
        Assert.True(z_n.prog_word_b(w_n, "}"));
        Assert.Equal("7,2,+", w_n.s);
        // "{{" opens the section text, which runs to the first "}}": the cursor stops just past each
        // delimiter, so a single "}" is kept.
        Assert.True(z_n.prog_left_b("{") && z_n.prog_left_b("{"));
        int start_i = z_n.prog_n.i;
        Assert.True(z_n.prog_word_b(w_n, "}"));
        Assert.False(z_n.prog_left_b("}"));
        Assert.True(z_n.prog_word_b(w_n, "}"));
        Assert.True(z_n.prog_left_b("}"));
        Assert.Equal("A}B", z_n.substring_s(z_n.prog_s_n.s, start_i, z_n.prog_n.i - 2 - start_i));
        // No delimiter: false, the trimmed rest, the cursor on it and a message in err_s.
        z_n.err_s = "";
        Assert.False(z_n.prog_word_b(w_n, "{"));
        Assert.Equal("Quantity", w_n.s);
        Assert.Equal("Quantity", z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i));
        Assert.NotEqual("", z_n.err_s);
    }

    [Fact]
    public void prog_word_b_walks_section_text_across_lines() {
        ii_zz_l w_n = new ii_zz_l();
        z_n.prog_s_n.s = "SET{A=1};\r\nTOP:IF{A=1}; *note*\r\n";
        z_n.prog_n.i = 0;
        string got_s = "";
        while (z_n.prog_word_b(w_n, "{:;*")) {
            got_s += w_n.s + z_n.prog_c_n.c;
            if ('{' == z_n.prog_c_n.c && z_n.prog_word_b(w_n, "}")) got_s += w_n.s + "}";
        }
        Assert.Equal("SET{A=1};TOP:IF{A=1};*note*", got_s);
        Assert.Equal("", w_n.s);
    }

    [Fact]
    public void word_b_reads_from_a_position_and_keeps_quoted_text_whole() {
        ii_zz_l w_n = new ii_zz_l(), i_n = new ii_zz_l(), c_n = new ii_zz_l();
        i_n.i = 4;
        Assert.True(z_n.word_b(w_n, i_n, c_n, "WC1[ 2 ; 3]", ";]", 1));
        Assert.Equal("2", w_n.s);
        Assert.Equal(';', c_n.c);
        Assert.Equal(8, i_n.i);
        i_n.i = 0;
        Assert.True(z_n.word_b(w_n, i_n, c_n, "A='x,y}'+B}", "+,}", 1));
        Assert.Equal("A='x,y}'", w_n.s);
        Assert.Equal('+', c_n.c);
        z_n.err_s = "";
        Assert.False(z_n.word_b(w_n, i_n, c_n, "A='x,y}'+B", "=", 1));
        Assert.NotEqual("", z_n.err_s);
    }

    [Fact]
    public void message_s_joins_an_error_and_its_causes_on_one_line() {
        Assert.Equal("a / b c", z_n.message_s(new Exception("a", new Exception("b\r\nc"))));
    }

    [Fact]
    public void type_s_classes_column_types() {
        Assert.Equal(" ", z_n.type_s("VARCHAR2"));
        Assert.Equal("/", z_n.type_s("NVARCHAR"));
        Assert.Equal("/", z_n.type_s("MCHAR"));
        Assert.Equal("E", z_n.type_s("TIMESTAMP"));
        Assert.Equal("-", z_n.type_s("DECIMAL"));
        Assert.Contains(z_n.type_s("NCHAR"), z_n.TYPE1_NCHAR_S);
    }

    [Fact]
    public void lang_find_s_gives_a_text_or_its_name() {
        z_n.lang_a.Add("1START_0=Next");
        Assert.Equal("Next", z_n.lang_find_s("START_0"));
        Assert.Equal("STOP_1", z_n.lang_find_s("STOP_1"));
    }
}
