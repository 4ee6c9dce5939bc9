using Xunit;

// The parser (fetch_b) and section rules that time jobs rest on, through scripts the runner runs
// (TEST, ONE) against PostgreSQL; each script writes what it found to OUT.TXT.
public class ixtime_rule_tests : IClassFixture<ixtime_db_fixture> {
    ixtime_db_fixture f_n;
    public ixtime_rule_tests(ixtime_db_fixture f_ni) { f_n = f_ni; }

    [Fact]
    public void if_takes_its_operators_numbers_as_numbers_and_commas_as_or() {
        f_n.script_v("RULE500101",
            "=SET{W0A=5,W0B=10,WCA='ABCDEF',WCB='9'};",
            "=WRITE1_OPEN{OUT.TXT}{OT}{UTF-8};",
            "=IF{W0A=5}WRITE1{'EQ'};", "=IF{W0A<W0B}WRITE1{'LT'};", "=IF{W0A>W0B}WRITE1{'GT'};",
            "=IF{W0A<>W0B}WRITE1{'NE'};", "=IF{W0A<=5}WRITE1{'LE'};", "=IF{W0A>=6}WRITE1{'GE'};",
            "=IF{W0A!=5}WRITE1{'!EQ'};", "=IF{W0A!<5}WRITE1{'!LT'};", "=IF{W0A!>4}WRITE1{'!GT'};",
            "=IF{W0B>9}WRITE1{'NUMBER'};", "=IF{WCB>'10'}WRITE1{'TEXT'};",
            "=IF{WCA/'ABC'}WRITE1{'STARTS'};", "=IF{WCA%'DEF'}WRITE1{'ENDS'};",
            "=IF{WCA!/'ABC'}WRITE1{'!STARTS'};", "=IF{WCA!%'XYZ'}WRITE1{'!ENDS'};",
            "=IF{W0A=1,W0A=5}WRITE1{'OR'};", "=IF_NOT{W0A=5}WRITE1{'NOT'};",
            "=WRITE1_CLOSE{};");
        Assert.Equal("EQ\nLT\nNE\nLE\n!LT\nNUMBER\nTEXT\nSTARTS\nENDS\n!ENDS\nOR\n", f_n.read_s("OUT.TXT"));
    }

    [Fact]
    public void repeat_counts_its_lines_and_copy_takes_a_name_block_or_an_etc_body() {
        f_n.sql_s("DELETE FROM " + ixtime_db_fixture.m_s + "_ETC_TABLE WHERE ZZZZZZ_KEY1='ZZZZZZ_COPY' AND ZZZZZZ_KEY2 LIKE 'RULECOPY %'");
        f_n.sql_s("INSERT INTO " + ixtime_db_fixture.m_s + "_ETC_TABLE(ZZZZZZ_KEY1,ZZZZZZ_KEY2,ZZZZZZ_ETC) VALUES('ZZZZZZ_COPY',@p0,@p1),('ZZZZZZ_COPY',@p2,@p3)",
            "RULECOPY                 00020", "=WRITE1{'E2'};", "RULECOPY                 00010", "=WRITE1{'E1'};");
        f_n.script_v("RULE500102",
            "=WRITE1_OPEN{OUT.TXT}{OT}{UTF-8};",
            "NAME=PAIR", "=WRITE1{'P'};", "NAME=",
            "REPEAT=3", "=WRITE1{'R##'};", "2+=WRITE1{'TWO'};", "COPY=PAIR", "REPEAT=0",
            "COPY=@RULECOPY",
            "=WRITE1_CLOSE{};");
        Assert.Equal("P\nR1\nP\nR2\nTWO\nP\nR3\nP\nE1\nE2\n", f_n.read_s("OUT.TXT"));
    }

    [Fact]
    public void set_joins_and_appends_compute_goes_left_to_right_and_rounds_or_cuts() {
        f_n.script_v("RULE500103",
            "=SET{WCA='AB'+'CD',W0A=7,WCB=WCA};", "=SET{WCB+='EF'};",
            "=COMPUTE{W0B=W0A+3,*=2};", "=COMPUTE{W0A*=3,W0C=W0A%4};",
            "=COMPUTE{W2D=2/3};", "=COMPUTE_CUT{W2E=2/3};", "=COMPUTE{W0F=W2D+0};",
            "=SET{_UPPER='ab'+WCA};", "=SET{WCU=_UPPER};",
            "=WRITE1_OPEN{OUT.TXT}{OT}{UTF-8};", "=WRITE1{WCA,WCB,W0A,W0B,W0C,W2D,W2E,W0F,WCU};", "=WRITE1_CLOSE{};");
        Assert.Equal("ABCD\tABCDEF\t21\t20\t1\t0.67\t0.66\t1\tABABCD\n", f_n.read_s("OUT.TXT"));
    }

    [Fact]
    // The INSERT runs as the TEST INP login, which only GRANT gives rights on the new table.
    public void the_sql_commands_build_postgresql_statements() {
        f_n.script_v("RULE500104",
            "=DBO_DROP_TABLE{?_M?_RULE_TABLE};", "=DBO_DROP_TABLE{?_M?_RULE2_TABLE};",
            "=DBO_CREATE_TABLE{?_M?_RULE_TABLE}{WCKEY,C,4}{W0CNT,D,7,0,WCNOTE,VARCHAR,20};",
            "=DBO_CREATE_TABLE{?_M?_RULE2_TABLE}{WCKEY,C,4}{W0CNT,D,7,0,WCNOTE,VARCHAR,20};",
            "=DBO_GRANT{?_M?_RULE_TABLE}{}{PUBLIC};", "=DBO_GRANT{?_M?_RULE2_TABLE}{}{PUBLIC};",
            "=DBO_SQL{INSERT INTO ?_M?_RULE2_TABLE(WCKEY,W0CNT,WCNOTE) VALUES('K1',1,'OLD'),('K9',9,'GONE')};",
            "=SET{WCKEY='K1',W0CNT=3,WCNOTE='O''NEIL'};", "=INSERT{?_M?_RULE_TABLE}{WCKEY,W0CNT,WCNOTE};",
            "=SET{WCKEY='K2',W0CNT=4};", "=INSERT{?_M?_RULE_TABLE}{WCKEY,W0CNT,WCNOTE};",
            "=UPDATE{?_M?_RULE_TABLE}{W0CNT,WCNOTE}{S.W0CNT*10,'UPD'}{?_M?_RULE_TABLE S WHERE S.WCKEY=O.WCKEY AND O.WCKEY='K2'};",
            "=SQL_SET{W0N}{SELECT SUM(W0CNT) FROM ?_M?_RULE_TABLE};",
            "=SQL_FILE{.CSV}{OT}{}{SELECT WCKEY,W0CNT,WCNOTE FROM ?_M?_RULE_TABLE ORDER BY WCKEY};",
            "=DBO_REPLACE_ALL{?_M?_RULE2_TABLE}{?_M?_RULE_TABLE}{WCKEY}{W0CNT,WCNOTE}{}{};",
            "=WRITE1_OPEN{OUT.TXT}{OT}{UTF-8};", "=WRITE1{W0N};", "=WRITE1_CLOSE{};");
        Assert.Equal("43\n", f_n.read_s("OUT.TXT"));
        Assert.Equal("K1,3,O'NEIL\nK2,40,UPD\n", f_n.read_s("RULE5001040000.CSV"));
        Assert.Equal("K1\t (TIME)\tRULE500104\nK2\t (TIME)\tRULE500104",
            f_n.sql_s("SELECT WCKEY,Z_ADD_PERSON,Z_LAST_JOB FROM " + ixtime_db_fixture.test_s + "_RULE_TABLE ORDER BY 1"));
        Assert.Equal("K1\t3\tO'NEIL\tFalse\nK2\t40\tUPD\tFalse\nK9\t9\tGONE\tTrue",
            f_n.sql_s("SELECT WCKEY,W0CNT,WCNOTE,Z_CANCEL<>' ' FROM " + ixtime_db_fixture.test_s + "_RULE2_TABLE ORDER BY 1"));
    }
}
