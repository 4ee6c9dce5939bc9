/*
 * Routes SQL text to one database back end, picked from z_n.db_c on the first call, and logs in
 * with an id and password built from the real/test mode, the user kind and the permission code. On
 * top of that routing it builds and runs DDL: tables, indexes, DSO/DSI storage objects, triggers,
 * functions, procedures and grants. It also reads column, index, dictionary and permission
 * metadata into table_a and index_a and publishes each field's definition as named ii_data_l
 * entries. Most methods first call define_table_b, which splits a qualified table name into the
 * define_table_* fields that later SQL text is built from. Query results land in whichever
 * ArrayList is passed, which is sql_a by default.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

using System.Management;
using System.IO.Compression;

using System.Data.OracleClient;
using MySql.Data;
using IBM.Data.DB2;
using IBM.Data.DB2Types;
using FirebirdSql.Data.FirebirdClient;
using Npgsql;

/// <summary>
/// Signature that each back end's sql method is bound to: result list, option, login id, password,
/// SQL text, and three pass-through strings. The int it returns is passed straight back, and this
/// file treats 0 as success.
/// </summary>
public delegate int sql(ArrayList data_ai, string command_si, string user_id_si, string passwd_si, string sql_si, string file_si, string add_si, string encode_si);
/// <summary>
/// Bound to the chosen back end's close method; sql_close_v calls it with the commit flag.
/// </summary>
public delegate void close_v(int commit_ii);

/// <summary>
/// Holds the chosen back end plus per-call state: login_id_s, real_s, the define_table_* fields and
/// the shared result lists. Every call overwrites these fields, so work on two tables through one
/// instance must not interleave.
/// </summary>
public class  ii_sql_l
{

/// <summary>
/// One field per back end; only the one matching z_n.db_c is ever constructed, by the sql_* setup
/// methods below.
/// </summary>
ii_sql2m_l     sql2m_n;
ii_sql2p_l     sql2p_n;
ii_sql2o_l     sql2o_n;
ii_sql2i_l     sql2i_n;
ii_sql2l_l     sql2l_n;
ii_sql2x_l     sql2x_n;
ii_sql2h_l     sql2h_n;
ii_sql2d_l     sql2d_n;
ii_z_l         z_n;
ii_z_mt_l      z_mt_n;

/// <summary>
/// Both stay null until the first sql call picks a back end and binds them to that back end's
/// methods.
/// </summary>
sql            sql_g = null;
close_v        close_g = null;
/// <summary>
/// 0 means no usable back end yet, so sql() tries setup again and sql_time_s falls back to the
/// local clock. It becomes 1 once setup runs with db_c other than a space, and sql_close_v can set
/// it back.
/// </summary>
int sw_sql = 0;

/// <summary>
/// Offsets into one table_a row. get_table(2) and get_dictionary return 23 values per field in this
/// order, which is why set_table steps by 23. get_table(1) returns only the first 7, so the
/// three-argument create_table steps by 7.
/// </summary>
public readonly int ZZZZZZ_DATA_NAME             =  0;
public readonly int ZZZZZZ_DEFAULT_TYPE          =  1;
public readonly int ZZZZZZ_DEFAULT_LENGTH1       =  2;
public readonly int ZZZZZZ_DEFAULT_LENGTH2       =  3;
public readonly int ZZZZZZ_DEFAULT               =  4;
public readonly int ZZZZZZ_NULL                  =  5;
public readonly int ZZZZZZ_NO                    =  6;
public readonly int ZZZZZZ_TYPE1                 =  7;
public readonly int ZZZZZZ_TYPE2                 =  8;
public readonly int ZZZZZZ_LENGTH1               =  9;
public readonly int ZZZZZZ_LENGTH2               = 10;
public readonly int ZZZZZZ_TITLE                 = 11;
public readonly int ZZZZZZ_MESSAGE               = 12;
public readonly int ZZZZZZ_CHECK                 = 13;
public readonly int ZZZZZZ_CHECK61               = 14;
public readonly int ZZZZZZ_CHECK62               = 15;
public readonly int ZZZZZZ_CHECK63               = 16;
public readonly int ZZZZZZ_CHECK64               = 17;
public readonly int ZZZZZZ_CHECK65               = 18;
public readonly int ZZZZZZ_CHECK66               = 19;
public readonly int ZZZZZZ_DICTIONARY_TYPE       = 20;
public readonly int ZZZZZZ_DICTIONARY_LENGTH1    = 21;
public readonly int ZZZZZZ_DICTIONARY_LENGTH2    = 22;
/// <summary>
/// Filled by define_table_b from a qualified table name and read by almost every DDL and metadata
/// method. Call define_table_b first, or these still describe the previous table.
/// </summary>
string  define_table_top_s       = "";
string  define_table_top2_s      = "";
string  define_table_top_sys_s   = "";
string  define_table_use_s       = "";
string  define_table_real_test_s = "REAL";
string  define_table_mast_work_s = "";
string  define_table_name_s      = "";
string  define_table_user_s      = "";
string  define_table_permission_s= "";
string  define_table_name_user_s = "";
/// <summary>
/// user_s is the comma-separated grantee list that add_user_v builds and grant_sql_v consumes.
/// grant_revoke_s and grant_s are the verb and privilege of the next grant. err_s and db_error_s
/// keep the latest grant failure after z_n's copies are cleared.
/// </summary>
string  usr_s               = "";
string  user_s              = "";
string  grant_revoke_s      = "";
string  grant_s             = "";
string  err_s               = "";
string  db_error_s          = "";
/// <summary>
/// object_kind_s is set through kind_s by create_object, drop_object, grant_permission and
/// grant_all. login_id_s and real_s are set by each sql call.
/// </summary>
string  object_kind_s       = "";
string  login_id_s          = "";
string  real_s              = "";
/// <summary>
/// Static lookup tables built on first use by set_dictionary2 (x) and get_type_short_s (y), then
/// shared by all instances.
/// </summary>
static Dictionary<string, int> x;
static Dictionary<string, int> y;
/// <summary>
/// Type names that take a parenthesised length in define_s and a length value in get_create_s;
/// DECIMAL alone also takes a scale.
/// </summary>
string[] char_decimal_sx = {"CHAR","DECIMAL","VARCHAR","VARCHAR2","NCHAR","NVARCHAR","NVARCHAR2","MCHAR","MVARCHAR"};
/// <summary>
/// The audit column names that set_table recognises. Each position matches the same position in
/// z_value_sx.
/// </summary>
private readonly string[] Z_NAME_SX = {
	"Z_CANCEL"       ,"Z_CANCEL_PERSON","Z_CHANGE"       ,"Z_CHANGE_PERSON",
	"Z_ADD"          ,"Z_ADD_PERSON"   ,"Z_LAST_COMPUTER","Z_LAST_JOB"
};
/// <summary>
/// Set to "1" by set_table when the table has the Z_ column at the same position in Z_NAME_SX;
/// reset to "0" at the start of each set_table call.
/// </summary>
public string[] z_value_sx = {"0","0","0","0","0","0","0","0"};
/// <summary>
/// table_a is replaced, not appended to, by get_table, get_dictionary and get_permission on
/// success. index_a receives get_index rows of three values: index number, position and column
/// name. sql_a is the default result list for sql_usr and sql_dbo_zzzz.
/// </summary>
public ArrayList table_a = new ArrayList();
public ArrayList index_a = new ArrayList();
public ArrayList sql_a = new ArrayList();
public ArrayList types_a = new ArrayList();

/// <summary>
/// Only stores the helpers. No back end exists until the first sql call.
/// </summary>
public    ii_sql_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni)
      {
      z_n    = z_ni;
      z_mt_n = z_mt_ni;
	  }
/// <summary>
/// Runs as the DBO login of REAL with permission ZZZZ, the account the shared dictionary and system
/// views are read with; rows go to sql_a.
/// </summary>
public int sql_dbo_zzzz(string sql_si)
{
    int ret_ii = sql(sql_a, "SQL", "REAL", "DBO", "ZZZZ", sql_si, "", "", "");
    return ret_ii;
	}
public int sql_dbo_zzzz(ArrayList a_ai, string sql_si)
{
    int ret_ii = sql(a_ai, "SQL", "REAL", "DBO", "ZZZZ", sql_si, "", "", "");
    return ret_ii;
	}
/// <summary>
/// Same as sql_dbo_zzzz except that the real/test part of the login comes from z_n.test_s.
/// </summary>
public int sql_dbo_zzzz_real_test(string sql_si)
{
    int ret_ii = sql(sql_a, "SQL", z_n.test_s, "DBO", "ZZZZ", sql_si, "", "", "");
    return ret_ii;
	}
/// <summary>
/// usr_si is a user kind (DBO, INP, OUT) or a login id. The empty permission makes sql() fall back
/// to z_mt_n.sql_permission_s().
/// </summary>
public int sql_usr(string sql_si, string usr_si)
{
    return sql_usr(sql_a, sql_si, usr_si);
	}
public int sql_usr(ArrayList a_ai, string sql_si, string usr_si)
{
    int ret_ii = sql(a_ai, "SQL", z_n.real_test_s, usr_si, "", sql_si, "", "", "");
    return ret_ii;
	}
public int sql(ArrayList a_ai, string usr_si, string sql_si)
{
    int ret_ii = sql(a_ai, "SQL", z_n.real_test_s, usr_si, "", sql_si, "", "", "");
    return ret_ii;
	}
/// <summary>
/// An empty test_si means the current z_n.real_test_s. The permission comes from the running
/// program.
/// </summary>
public int sql_sel(ArrayList a_ai, string usr_si, string test_si, string sql_si)
{
    int ret_ii = sql(a_ai, "SQL", (!z_n.equal_b(test_si, "") ? test_si : z_n.real_test_s), usr_si, z_mt_n.program_n.sql_permission_s, sql_si, "", "", "");
    return ret_ii;
	}
public int sql(ArrayList a_ai, string sql_si, string real_test_si, string usr_si)
{
    int ret_ii = sql(a_ai, "SQL", real_test_si, usr_si, "", sql_si, "", "", "");
    return ret_ii;
	}
/// <summary>
/// Central entry point. It resolves the login, lets set_password_v rewrite the SQL text, builds the
/// back end on first use, then calls it with the resolved password. Returns 9 for empty SQL and 5
/// when setup fails or anything throws; otherwise it returns the back end's own code.
/// </summary>
public int sql(ArrayList a_ai, string option_si, string real_si, string usr_si, string permission_si, string sql_si, 
 string file_si,
 string add_si,
 string encording_si)
{
    // For the three user kinds the login id is derived, not given. real_s is kept so that the
    // password is looked up for that REAL/TEST mode further down.
    if (z_n.equal_b(usr_si, "DBO", "INP", "OUT"))
       {
       login_id_s = get_login_id_s(real_si, usr_si, (!z_n.equal_b(permission_si, "") ? permission_si : z_mt_n.sql_permission_s()));
       real_s     = real_si;
       }
    else
       {
       // Any other usr_si is used as the login id directly. "LOGIN" means the program's login id,
       // or the admin id when that is empty. An empty real_s selects the program's login password
       // later.
       login_id_s = (!z_n.equal_b(usr_si, "LOGIN") ? usr_si : (z_n.equal_b(z_mt_n.program_n.login_id_s, "") ? z_mt_n.db_n.admin_s : z_mt_n.program_n.login_id_s));
       real_s     = "";
       }
    // Empty SQL is rejected only for options that start with SQL; other options may legitimately
    // send no text.
    string option_s = z_n.upper_s(option_si);
    if (z_n.equal_b(sql_si, "")
    && z_n.starts_with_b(option_s, "SQL"))
       {
       z_n.err_s = "sql is null";
       return  9;
       }
    // The text goes through a holder so that set_password_v can replace it; whatever it leaves in
    // the holder is what runs.
    ii_zz_l z_password = new ii_zz_l();
    z_password.s = sql_si;
    z_mt_n.set_password_v(z_password);
    sql_si = z_password.s;

    try
       {
       // Setup runs only while sw_sql is 0. A db_c of space still builds the ODBC back end but
       // leaves sw_sql at 0, so such a call returns 5 "not ready" and the next call repeats setup.
       if (sw_sql == 0)
          {
          if (z_n.  db_c    != ' ')
             {
              // sw_sql is set before the back end is constructed, so an exception from the
              // constructor still leaves it at 1 and later calls skip setup.
              sw_sql = 1;
             }
          // Letter to back end: M MSSQL, O Oracle, I DB2, P PostgreSQL, L MySQL, H HiRDB, D
          // Firebird. Any other letter, including the F that other methods here give their own
          // RDBII_SYSTEM and DSO/DSI handling, goes to ODBC.
          if (z_n.  db_c    == 'M')
              {
              this.sql_mssql();
              }
          else if (z_n.  db_c    == 'O')
              {
              this.sql_oracle();
              }
          else if (z_n.  db_c    == 'I')
              {
              this.sql_ibmdb2();
              }
          else if (z_n.  db_c    == 'P')
              {
              this.sql_postgresql();
              }
          else if (z_n.  db_c    == 'L')
              {
              this.sql_mysql();
              }
          else if (z_n.  db_c    == 'H')
              {
              this.sql_hirdb();
              }
           else if (z_n.  db_c    == 'D')
              {
              this.sql_firebird();
              }
          else
              {
              this.sql_odbc();
              }
          }
       }
    catch (Exception ex)
       {
       // Setup exceptions become code 5, with the db letter prefixed to the message.
       z_n.err_s = "rdbms(" + z_n.db_c + ")" + z_n.message_s(ex);
       return  5;
       }
    if (sw_sql == 0)
       {
       z_n.err_s = "not ready (rdbms)";
       return  5;
       }
    else
       {
       int sql_ret_ii = 0;
       try
          {
          // With real_s set, the stored password is decoded by pwddb_s: any value other than REAL
          // uses the test password and the key "_PASSWORD_" + real_s, for example
          // "_PASSWORD_TEST". Without real_s the program's login password is used.
          string password_s = (!z_n.equal_b(real_s, "") ? ii_password_l.pwddb_s((!z_n.equal_b(real_s, "REAL") ? z_n.password_test_s : z_n.password_real_s), "_PASSWORD_" + real_s, z_n, "OUT") : z_mt_n.program_n.login_password_s);
          sql_ret_ii =  this.sql_g(a_ai, option_si,
                           login_id_s, password_s,
                                       sql_si, file_si, add_si, encording_si);
          }
       catch (Exception ex)
          {
          // A back end exception is reported as 5 with its message in z_n.err_s.
          z_n.err_s = z_n.message_s(ex);
          sql_ret_ii =  5;
          }
       return sql_ret_ii;
	   }
    }

/// <summary>
/// Each setup method builds its back end with the shared helpers and binds sql_g and close_g to
/// that object's methods, so later calls go straight through the delegates.
/// </summary>
private void    sql_mssql()
{
    sql2m_n = new ii_sql2m_l(z_n, z_mt_n);
    sql_g   = new sql(sql2m_n.sql);
    close_g = new close_v(sql2m_n.close_v);
    }
private void    sql_oracle()
{
    sql2o_n = new ii_sql2o_l(z_n, z_mt_n);
    sql_g   = new sql(sql2o_n.sql);
    close_g = new close_v(sql2o_n.close_v);
    }
private void    sql_ibmdb2()
{
    sql2i_n = new ii_sql2i_l(z_n, z_mt_n);
    sql_g   = new sql(sql2i_n.sql);
    close_g = new close_v(sql2i_n.close_v);
    }
private void    sql_postgresql()
{
    sql2p_n = new ii_sql2p_l(z_n, z_mt_n);
    sql_g   = new sql(sql2p_n.sql);
    close_g = new close_v(sql2p_n.close_v);
    }
private void    sql_mysql()
{
    sql2l_n = new ii_sql2l_l(z_n, z_mt_n);
    sql_g   = new sql(sql2l_n.sql);
    close_g = new close_v(sql2l_n.close_v);
    }
/// <summary>
/// Fallback for any db_c letter not matched in sql().
/// </summary>
private void    sql_odbc()
{
    sql2x_n = new ii_sql2x_l(z_n, z_mt_n);
    sql_g   = new sql(sql2x_n.sql);
    close_g = new close_v(sql2x_n.close_v);
    }
private void    sql_hirdb()
{
    sql2h_n = new ii_sql2h_l(z_n, z_mt_n);
    sql_g   = new sql(sql2h_n.sql);
    close_g = new close_v(sql2h_n.close_v);
    }
private void    sql_firebird()
{
    sql2d_n = new ii_sql2d_l(z_n, z_mt_n);
    sql_g   = new sql(sql2d_n.sql);
    close_g = new close_v(sql2d_n.close_v);
    }

/// <summary>
/// The first 8 characters of sql_time_s; the fallback string gives "????????".
/// </summary>
public string  sql_date_s()
{
    return z_n.substring_s(sql_time_s(), 0, 8);
    }
/// <summary>
/// Database clock text. Before any back end is ready it formats the local clock instead.
/// </summary>
public string  sql_time_s()
{
    if (sw_sql == 0)
       {
       return z_n.date_time_s(z_n.date_time_now_s(), 0);
	   }
    // Selects db_n.now17_s from the dual-style source. Each "*" in from_dual_s is replaced by the
    // system name plus the first letter of real_test_s; for example system ABC in REAL mode gives
    // "ABCR". The result is accepted only if at least one row came back and its first value has 8
    // or more characters.
    if (sql_usr("SELECT " + z_mt_n.db_n.now17_s + " "
   + z_n.replace_s(z_mt_n.db_n.from_dual_s, "*", (z_n.system_s + z_n.substring_s(z_n.real_test_s, 0, 1))), z_n.inp_out_s) == 0
     && 0 < z_n.count(sql_a)
     && 8 <= z_n.length((string)z_n.get_n(sql_a, 0)))
       {
       return (string)z_n.get_n(sql_a, 0);
	   }
    // Sixteen question marks signal that no usable time came back.
    return "????????????????";
    }
//-------------------------------------------------
public int create_table(string table_si, string key_si, string data_si, string public_si, string usr_si, string cmd2_s)
{
    int rc_ii = 0;

    // Holders let the helper overload append to the statement, the key list and the separator in
    // place.
    ii_zz_l keys_s = new ii_zz_l();
    ii_zz_l sql_s = new ii_zz_l();
    ii_zz_l sep_s = new ii_zz_l();

    if (!define_table_b(table_si, usr_si))
       {
       return  9;
       }
    sql_s.s = "CREATE TABLE " + table_si + "(";

    if (z_n.equal_b(cmd2_s, "CREATE_TABLE2"))
       {
       sep_s.s = "";
       }
    else
       {
       sql_s.s += z_mt_n.z_create_s();
       sep_s.s = ",";
       }
    if (!z_n.equal_b(key_si, ""))
       {
       // The "K" flag makes the helper also record each column name in keys_s.
       rc_ii =     create_table(sql_s, keys_s, z_n.split_sx(key_si, ','), "K", usr_si, sep_s);
       if (rc_ii != 0)
          {
          return  rc_ii;
          }
       }
    if (!z_n.equal_b(data_si, ""))
       {
       rc_ii =     create_table(sql_s, keys_s, z_n.split_sx(data_si, ','), "", usr_si, sep_s);
       if (rc_ii != 0)
          {
          return  rc_ii;
          }
       }
    // db_n.rd_data_s supplies any storage clause after the column list.
    sql_s.s +=  ") " + z_mt_n.db_n.rd_data_s;
    rc_ii = sql_usr(sql_s.s, usr_si);
    if (rc_ii != 0)
       {
       return  rc_ii;
       }
    // For db_c F the table also needs its sequential DSO and DSI before indexes can be added.
    if (z_n.db_c == 'F')
       {
       rc_ii = f_table_dso_dsi(table_si, usr_si);
       if (rc_ii != 0)
          {
          return  rc_ii;
          }
       }

    // UNIQUE INDEX
    if (!z_n.equal_b(keys_s.s, ""))
       {
       // Index 0 over the key columns; on back ends other than H and F, create_index turns index 0
       // into a PRIMARY KEY constraint.
       rc_ii =     create_index(table_si, "0", keys_s.s, "UNIQUE", usr_si);
       if (rc_ii != 0)
          {
          return  rc_ii;
          }
       }
    return rc_ii;
    }

/// <summary>
/// F storage objects for a new table: a sequential DSO named after define_table_name_s, then a DSI
/// in schema define_table_top2_s. It relies on define_table_b having run and returns the first
/// failing code.
/// </summary>
int f_table_dso_dsi(string table_si, string usr_si)
{
    int rc_ii = 0;
    string sql_s = "CREATE DSO " + define_table_name_s + "DSO"
           + " FROM " + table_si + " TYPE SEQUENTIAL(PAGESIZE(16),ORDER(1))";
    rc_ii = sql_usr(sql_s, usr_si);
    if (rc_ii != 0)
       {
       return  rc_ii;
       }
    sql_s = "CREATE DSI " + define_table_name_s + "DSI DSO " + define_table_name_s + "DSO"
           + " ALLOCATE DATA ON " + define_table_top2_s + " SIZE 400K,FORMAT";
    rc_ii = sql_usr(sql_s, usr_si);
    if (rc_ii != 0)
       {
       return  rc_ii;
       }
    return  0;
    }
/// <summary>
/// Turns a flat token list into column definitions appended to sql_s_ni. Each column takes 2, 3 or
/// 4 tokens, counted from its type token. For example "CODE,C,10,AMT,D,9,2,CNT,I" gives CODE
/// CHAR(10) using 3 tokens, AMT DECIMAL(9,2) using 4 and CNT INT using 2. Each definition is built
/// by define_s with default "*" and null "*".
/// </summary>
int   create_table
(
    ii_zz_l        sql_s_ni,
    ii_zz_l        keys_s_ni,
    
    string[] s_sxi,
    string k_si,
    string usr_si,
    ii_zz_l        sep_s_ni
)
{
    int sxi_i = 0;
    int k_ii  = 0;
    int rc_ii = 0;
    string ret_s = "";
    for (sxi_i = 0; sxi_i < z_n.count(s_sxi); sxi_i += k_ii)
        {
        ArrayList a_ai = new ArrayList();
        string type1_s = "";
        string type2_s = "";
        if (!z_n.equal_b(k_si, ""))
           {
           // Key columns are collected through dot_string_s, in the form later given to
           // create_index.
           keys_s_ni.s +=  (!z_n.equal_b(keys_s_ni.s, "") ? "," : "") + z_n.dot_string_s(s_sxi[sxi_i]);
           }
        // A name with no token after it gets type "", which falls to 2 tokens and then fails the
        // count check below.
        ret_s   =  (sxi_i + 1 >= z_n.count(s_sxi) ? "" : get_type_long_s(z_n.trim_s(s_sxi[sxi_i + 1])));
        if (z_n.equal_b(ret_s, "DECIMAL"))
           {
           k_ii    =  4;
           }
        else if (z_n.equal_b(ret_s, "CHAR",   "VARCHAR", "VARCHAR2",
                                    "NCHAR",  "NVARCHAR","NVARCHAR2",
                                    "MCHAR",  "MVARCHAR"))
           {
           k_ii    =  3;
           }
        else
           {
           k_ii    = 2;
           // A type of "*" takes the type and both lengths from the dictionary row for the column
           // name. The row must return exactly three values, and the column uses only 2 tokens.
           if (z_n.equal_b(ret_s, "*"))
              {
              string sql_s = "SELECT ZZZZZZ_DEFAULT_TYPE,ZZZZZZ_DEFAULT_LENGTH1,ZZZZZZ_DEFAULT_LENGTH2"
                           + " FROM " + m_real_dbo_zzzzzz_s() + "_I_DICTIONARY_TABLE"
                           + " WHERE ZZZZZZ_DATA_NAME=" + z_mt_n.db_n.n_s + "'" + (z_n.trim_s(s_sxi[sxi_i]) ?? "").Replace("'", "''") + "'"
                           + " AND ZZZZZZ_LANG='" + z_n.lang_system_s + "'"
                           + " AND Z_CANCEL=' '"
                           ;
              rc_ii = sql(a_ai, "SQL", "REAL", usr_si, "", sql_s, "", "", "");
              if (rc_ii != 0
              || z_n.count(a_ai) != 3)
                  {
                  z_n.err_s = "not found dictionary (" + s_sxi[sxi_i] + ")";
                  return  5;
                  }
              ret_s   =  ((string)z_n.get_n(a_ai, 0));
              type1_s =  ((string)z_n.get_n(a_ai, 1));
              type2_s =  ((string)z_n.get_n(a_ai, 2));

              sql_s_ni.s +=  sep_s_ni.s + define_s(z_n.dot_string_s(s_sxi[sxi_i]), ret_s, type1_s, type2_s, "*", "*");
              sep_s_ni.s  =  ",";
              continue;
              }
           // A type token that parses as a number is read as a length: the column becomes NCHAR of
           // that length and uses 2 tokens. "NAME,20" gives NAME as NCHAR with length 20, which
           // matches the bare-length form that get_create_s writes for NCHAR.
           z_n.to_int(ret_s, '0', 0, 0);
           if (z_n.return_b)
              {
              ret_s   =  "NCHAR";
              type1_s =  (sxi_i + 1 >= z_n.count(s_sxi) ? "0" : z_n.trim_s(s_sxi[sxi_i + 1]));
              }
           }
        // Stops before reading past the end. For example a trailing "AMT,D,9" needs 4 tokens but
        // only 3 remain.
        if (sxi_i + k_ii > z_n.count(s_sxi))
            {
            z_n.err_s = " define count miss table(" + define_table_name_s + ")";
            return  5;
            }
        if (z_n.equal_b(z_n.trim_s(s_sxi[sxi_i]), ""))
           {
           z_n.err_s = "define_s(" + define_table_name_s + ")["
                         + sxi_i + "]data name is null";
           return  5;
           }
        // The length token must pass to_int's '0' mode and the scale token its '+' mode, otherwise
        // the call fails with code 5 and the offending text in err_s.
        if (2 < k_ii)
            {
            z_n.to_int(z_n.trim_s(s_sxi[sxi_i + 2]), '0', 0, 0);
            if (!z_n.return_b)
                {
                z_n.err_s = "define_s(" + define_table_name_s + ")["
                              + sxi_i + "]not digit or zero("
                              + z_n.trim_s(s_sxi[sxi_i + 2]) + ")";
                return  5;
                }
            type1_s =  z_n.trim_s(s_sxi[sxi_i + 2]);
            }
        if (3 < k_ii)
            {
            z_n.to_int(z_n.trim_s(s_sxi[sxi_i + 3]), '+', 0, 0);
            if (!z_n.return_b)
                {
                z_n.err_s = "define_s(" + define_table_name_s + ")["
                              + sxi_i + "]not digit("
                              + z_n.trim_s(s_sxi[sxi_i + 3]) + ")";
                return  5;
                }
            type2_s =  z_n.trim_s(s_sxi[sxi_i + 3]);
            }
        sql_s_ni.s +=  sep_s_ni.s + define_s(z_n.dot_string_s(s_sxi[sxi_i]), ret_s, type1_s, type2_s, "*", "*");
        sep_s_ni.s  =  ",";
        }
    return 0;
    }


/// <summary>
/// Builds CREATE TABLE from the 7-value rows that get_table(table, 1, usr) leaves in table_a, then
/// recreates the indexes from index_a. Returns 9 for a rejected name, 5 when an index fails, else
/// the CREATE code.
/// </summary>
public int    create_table(string table_si, string public_si, string usr_si)
{
    int   rc_ii = 0;
    string sql_s = "";
    string ix_s  = "";
    string name_s  = "";
    string type_s  = "";
    if (!define_table_b(table_si, usr_si))
       {
       return  9;
       }
    string sep_s = "";
    sql_s = "CREATE TABLE " + table_si + "(";
    // types_a is cleared on each call.
    z_n.clear_v(types_a);
    for (int i_ii = 0; i_ii < z_n.count(table_a); i_ii += 7)
        {
        if (!z_n.equal_b((string)z_n.get_n(table_a, i_ii + ZZZZZZ_NO), ""))
           {
           ix_s     +=  (!z_n.equal_b(ix_s, "")  ? "," : "") + (string)z_n.get_n(table_a, i_ii);
           }
        // Each row's name, type, lengths, default and null flag go to define_s unchanged.
        sql_s +=  sep_s + define_s(                  
                            (string)z_n.get_n(table_a, i_ii + ZZZZZZ_DATA_NAME),   (string)z_n.get_n(table_a, i_ii + ZZZZZZ_DEFAULT_TYPE),
                            (string)z_n.get_n(table_a, i_ii + ZZZZZZ_DEFAULT_LENGTH1), (string)z_n.get_n(table_a, i_ii + ZZZZZZ_DEFAULT_LENGTH2),
                            (string)z_n.get_n(table_a, i_ii + ZZZZZZ_DEFAULT),        (string)z_n.get_n(table_a, i_ii + ZZZZZZ_NULL));
        sep_s     =  ",";
        }
    sql_s    +=  ")";
    rc_ii     =  sql_usr(sql_s, usr_si);
    if (rc_ii != 0)
       {
       return  rc_ii;
       }
    if (z_n.db_c == 'F')
       {
       rc_ii = f_table_dso_dsi(table_si, usr_si);
       if (rc_ii != 0)
          {
          return  rc_ii;
          }
       }
    // Emptied so that the index loop starts with no pending column list.
    ix_s     =  "";

    int ii = 0;
    // Walks index_a three values at a time and gathers column names while the index number stays
    // the same. A new number or the end of the list flushes the gathered index. For example
    // (0,1,A),(0,2,B),(1,1,C) creates index 0 on "A,B" and index 1 on "C".
    while (true)
        {
        if (ii >= z_n.count(index_a) || (ii < z_n.count(index_a) && !z_n.equal_b(name_s, (string)z_n.get_n(index_a, ii))))
            {
            if (!z_n.equal_b(ix_s, "")
            && create_index(table_si, name_s, ix_s, type_s, usr_si) != 0)
                {
                return  5;
                }
            if (ii >= z_n.count(index_a))
                {
                break;
                }
            name_s  =  (string)z_n.get_n(index_a, ii);
            // UNIQUE is decided by the first row of each group: its second value must be "0".
            type_s  =  (!z_n.equal_b((string)z_n.get_n(index_a, ii + 1), "0") ? "" : "UNIQUE");
            ix_s    =  (string)z_n.get_n(index_a, ii + 2);
            }
        else
            {
            ix_s    =  ix_s + "," + (string)z_n.get_n(index_a, ii + 2);
            }
        ii   += 3;
        }
    return rc_ii;
    }
/// <summary>
/// Loads the current table's index columns into index_a, ordered by index number and then position.
/// Outside F it reads the INDEX_VIEW in the system schema, named from the MAST/WORK letter and the
/// permission; for example MAST with ABCD gives ZZZZZZ_M_ABCD_INDEX_VIEW.
/// </summary>
int get_index(string usr_si)
{
    string sql_s = "";
    if (z_n.db_c != 'F')
        {
        sql_s =  link_set_b("SELECT ZZZZZZ_IX,ZZZZZZ_NO,ZZZZZZ_DATA_NAME"
                      + " FROM",
                                  (z_n.db_c != 'L' ? define_table_top_sys_s : z_n.lower_s(define_table_top_sys_s))
                                  + "ZZZZZZ_" + z_n.substring_s(define_table_mast_work_s, 0, 1) + "_" + define_table_permission_s + "_INDEX_VIEW",
                                  "XX", "WHERE ZZZZZZ_NAME='" + define_table_name_s + "'")
              + (z_n.equal_b(define_table_user_s, "") ? "" : " AND ZZZZZZ_USER='" + define_table_user_s + "'")
              + " ORDER BY ZZZZZZ_IX,ZZZZZZ_NO";
        }
    else
        {
        // F has no such view, so the RDBII_SYSTEM catalogs are joined. The index number is the
        // last character of the index DSO name, which f_index_dso_dsi ends with the digit.
        sql_s =  "SELECT SUBSTRING(REVERSE(TRIM(I.INDEX_DSO_NAME)) FROM 1 FOR 1),"
             + "U.ORDINAL_POSITION,"
             + "C.COLUMN_NAME"
             + f_column_view_s()
             + f_index_view_s()
             + " WHERE"
             + " TB.TABLE_NAME='" + define_table_name_s + "'"
             + f_where_db_schema_s()
             + " AND U.ORDINAL_POSITION IS NOT NULL"
             + " ORDER BY 1,2"
             ;
        }
    // On O and H, test mode or a test table is read as the REAL DBO ZZZZ login.
    if (z_n.equal_b(z_n.db_c, 'O', 'H')
    && (!z_n.equal_b(z_n.real_test_s, "REAL")
    ||  !z_n.equal_b(define_table_real_test_s, "REAL")))
       {
       return sql_dbo_zzzz(index_a, sql_s);
       }
    return sql(index_a, "SQL", "REAL", usr_si, "", sql_s, "", "", "");
	}

/// <summary>
/// Assembles "s2 s3 s4 s5". For MSSQL with a four-part s3 the query is wrapped in OPENQUERY on the
/// linked server named by the first part, with quotes doubled. For example "SRV.DB.DBO.V" with
/// alias XX gives SELECT * FROM OPENQUERY(SRV,'... DB.DBO.V XX ...') AS XX.
/// </summary>
public string link_set_b(string s2_si, string s3_si, string s4_si, string  s5_si)
{
    string[] sx = z_n.split_sx(s3_si, '.');
    if (z_n.db_c == 'M'
    &&  z_n.count(sx) == 4)
        {
        return "SELECT *"
             + " FROM"
             + " OPENQUERY(" + sx[0] + ",'"
             + z_n.replace_s(s2_si + " " + sx[1] + (!z_n.equal_b(sx[1], "") ? "." : "") + sx[2] + (!z_n.equal_b(sx[2], "") ? "." : "") + sx[3]
             + " "
             + s4_si
             + " " + s5_si, "'", "''")
             + "') " + (!z_n.equal_b(s4_si, "") ? "AS " : "") + s4_si
        ;
        }
   return   s2_si + " " + s3_si + " " + s4_si + " " + s5_si
   ;
}


/// <summary>
/// define_table_b's result is not checked here. sw_ii selects how many columns get_table reads; any
/// nonzero value also loads the indexes.
/// </summary>
public int get_table(string table_si, int sw_ii, string usr_si)
{
    int rc_ii = 0;
    define_table_b(table_si, usr_si);
    rc_ii = get_table(sw_ii, usr_si);
    if (rc_ii != 0)
        {
        return  rc_ii;
        }
    if (sw_ii != 0)
        {
        rc_ii = get_index(usr_si);
        }
    return rc_ii;
    }
/// <summary>
/// Builds a single-field table_a row in the 23-column layout from the dictionary, so that
/// set_dictionary2 can treat it like a real column. DEFAULT is synthesised by type: (0) for INT,
/// DECIMAL and FLOAT, the database now value for DATETIME and TIMESTAMP, the current date for DATE,
/// otherwise a quoted space. NULL is '0' and NO is a space.
/// </summary>
int get_dictionary(string data_name_si, string usr_si)
{
    int rc_ii = 0;

    ArrayList table_a = new ArrayList();
    string sql_s = "SELECT "
         + "T.ZZZZZZ_DATA_NAME,"
         + "T.ZZZZZZ_DEFAULT_TYPE,"
         + "T.ZZZZZZ_DEFAULT_LENGTH1,"
         + "T.ZZZZZZ_DEFAULT_LENGTH2,"
        + "CASE WHEN T.ZZZZZZ_DEFAULT_TYPE IN('INT','DECIMAL','FLOAT') THEN '(0)'"
         + " WHEN T.ZZZZZZ_DEFAULT_TYPE IN('DATETIME','TIMESTAMP') THEN '" + z_mt_n.db_n.now0_s + "'"
         + " WHEN T.ZZZZZZ_DEFAULT_TYPE IN('DATE') THEN '" + z_mt_n.db_n.now_date_s + "'"
         + " ELSE ''' ''' END,"
         + "'0',"
         + "' ',"
         + "T.ZZZZZZ_TYPE1,T.ZZZZZZ_TYPE2,T.ZZZZZZ_LENGTH1,T.ZZZZZZ_LENGTH2,"
         + "T" + (z_n.equal_b(z_n.lang_s, z_n.lang_system_s) ? "" : "1") + ".ZZZZZZ_TITLE,"
         + "T" + (z_n.equal_b(z_n.lang_s, z_n.lang_system_s) ? "" : "1") + ".ZZZZZZ_MESSAGE,"
         + "T.ZZZZZZ_CHECK,"
         + "T.ZZZZZZ_CHECK61,"
         + "T.ZZZZZZ_CHECK62,"
         + "T.ZZZZZZ_CHECK63,"
         + "T.ZZZZZZ_CHECK64,"
         + "T.ZZZZZZ_CHECK65,"
         + "T.ZZZZZZ_CHECK66,"
         + "T.ZZZZZZ_DEFAULT_TYPE,"   
         + "T.ZZZZZZ_DEFAULT_LENGTH1,"
         + "T.ZZZZZZ_DEFAULT_LENGTH2"
         + " FROM  " + m_real_dbo_zzzzzz_s() + "_I_DICTIONARY_TABLE"
         + " T"
         + (z_n.equal_b(z_n.lang_s, z_n.lang_system_s) ? "" : 
           " LEFT JOIN " + m_real_dbo_zzzzzz_s() + "_I_DICTIONARY_TABLE T1"
         + " ON T1.ZZZZZZ_LANG='" + z_n.lang_s + "'"
         + " AND T1.ZZZZZZ_DATA_NAME=T.ZZZZZZ_DATA_NAME AND T1.Z_CANCEL=' '"
           )
         + " WHERE"
         + " T.ZZZZZZ_LANG='" + z_n.lang_system_s + "'"
         + " AND T.ZZZZZZ_DATA_NAME=" + z_mt_n.db_n.n_s + "'" + (data_name_si ?? "").Replace("'", "''") + "'"
         + " AND T.Z_CANCEL=' '"
         ;
    rc_ii = this.sql(table_a, "SQL", "REAL", usr_si, "", sql_s, "", "", "");
    if (rc_ii != 0)
       {
       return  rc_ii;
       }
    // Relies on the back end setting db_record_cnt; zero rows return 1 and leave the old table_a
    // in place.
    if (z_n.db_record_cnt == 0)
       {
       z_n.db_error_s = z_mt_n.db_n.not_found_s;
       z_n.err_s = "not found dictionary (" + data_name_si + ")";
       return  1;
       }
    // The field is swapped only on success; the local list shadows it until then.
    this.table_a = table_a;
    return  0;
    }
/// <summary>
/// Reads column metadata for the current table in ZZZZZZ_SEQ order (ordinal order on F). sw_ii 0
/// returns name and type; 1 adds both lengths, default, null flag and the index-0 position (7
/// values); 2 adds the dictionary columns for 23 values. It returns 1 when no rows come back.
/// </summary>
int get_table(int sw_ii, string usr_si)
{
    int rc_ii = 0;
    ArrayList table_a = new ArrayList();
    
    bool sw_mssql =  false;
    string[] sx;
    string top_s = define_table_top_sys_s;
    sx     =  z_n.split_sx(top_s, '.');
    // A four-part MSSQL system prefix such as SRV.DB.DBO. means a linked server. The local prefix
    // keeps the database and schema parts, and the whole query is wrapped in OPENQUERY further
    // down.
    if (z_n.db_c == 'M' && z_n.count(sx) == 4)
       {
       sw_mssql = true;
       top_s = sx[1] + (!z_n.equal_b(sx[1], "") ? "." : "") + sx[2] + ".";
       }
    string sql_s;
    if (z_n.db_c != 'F')
        {
        sql_s= "SELECT "
               + "C.ZZZZZZ_DATA_NAME,"
               + "C.ZZZZZZ_DEFAULT_TYPE"
               + (sw_ii != 0 ? (
                 (z_n.db_c == 'P' ? ",CASE WHEN C.ZZZZZZ_DEFAULT_LENGTH1>0 THEN C.ZZZZZZ_DEFAULT_LENGTH1 ELSE COALESCE(T.ZZZZZZ_DEFAULT_LENGTH1,0) END"
                  + ",CASE WHEN C.ZZZZZZ_DEFAULT_LENGTH1>0 THEN C.ZZZZZZ_DEFAULT_LENGTH2 ELSE COALESCE(T.ZZZZZZ_DEFAULT_LENGTH2,0) END" : ",C.ZZZZZZ_DEFAULT_LENGTH1,C.ZZZZZZ_DEFAULT_LENGTH2")
               + ",C.ZZZZZZ_DEFAULT,C.ZZZZZZ_NULL,I.ZZZZZZ_NO") : "")     
               + (sw_ii == 2 ?
                  ",T.ZZZZZZ_TYPE1,T.ZZZZZZ_TYPE2,T.ZZZZZZ_LENGTH1,T.ZZZZZZ_LENGTH2,"
                  + "T" + (z_n.equal_b(z_n.lang_s, z_n.lang_system_s) ? "" : "1") + ".ZZZZZZ_TITLE,"
                  + "T" + (z_n.equal_b(z_n.lang_s, z_n.lang_system_s) ? "" : "1") + ".ZZZZZZ_MESSAGE,"
                  + "T.ZZZZZZ_CHECK,"
                  + "T.ZZZZZZ_CHECK61,"
                  + "T.ZZZZZZ_CHECK62,"
                  + "T.ZZZZZZ_CHECK63,"
                  + "T.ZZZZZZ_CHECK64,"
                  + "T.ZZZZZZ_CHECK65,"
                  + "T.ZZZZZZ_CHECK66,"
                  + "T.ZZZZZZ_DEFAULT_TYPE,"   
                  + "T.ZZZZZZ_DEFAULT_LENGTH1,"
                  + "T.ZZZZZZ_DEFAULT_LENGTH2" 
                  : "")     
               + " FROM "
               + (z_n.db_c != 'L' ? top_s : z_n.lower_s(top_s))
               + "ZZZZZZ_" + z_n.substring_s(define_table_mast_work_s, 0, 1) + "_" + define_table_permission_s + "_COLUMN_VIEW"
               + "  C"
               + (sw_ii != 0 ?
               " LEFT JOIN " + (z_n.db_c != 'L' ? top_s : z_n.lower_s(top_s))
               + "ZZZZZZ_" + z_n.substring_s(define_table_mast_work_s, 0, 1) + "_" + define_table_permission_s + "_INDEX_VIEW"
               + " I ON C.ZZZZZZ_NAME=I.ZZZZZZ_NAME AND C.ZZZZZZ_USER=I.ZZZZZZ_USER AND I.ZZZZZZ_IX='0' AND C.ZZZZZZ_DATA_NAME=I.ZZZZZZ_DATA_NAME"
             : "")
             + (sw_ii ==  2 || z_n.db_c == 'P' ?
             " LEFT JOIN " + m_real_dbo_zzzzzz_s() + "_I_DICTIONARY_TABLE T"
             + " ON"
             + " T.ZZZZZZ_LANG='" + z_n.lang_system_s + "'"
             + " AND T.ZZZZZZ_DATA_NAME=C.ZZZZZZ_DATA_NAME AND T.Z_CANCEL=' '"
             + (z_n.equal_b(z_n.lang_s, z_n.lang_system_s) ? "" :
               " LEFT JOIN " + m_real_dbo_zzzzzz_s() + "_I_DICTIONARY_TABLE T1"
             + " ON T1.ZZZZZZ_LANG='" + z_n.lang_s + "'"
             + " AND T1.ZZZZZZ_DATA_NAME=C.ZZZZZZ_DATA_NAME AND T1.Z_CANCEL=' '"
               )
            : "")
             + " WHERE C.ZZZZZZ_NAME='" + define_table_name_s + "'"
               + (z_n.equal_b(define_table_user_s, "") ? "" : " AND C.ZZZZZZ_USER='" + define_table_user_s + "'")
               + " ORDER BY C.ZZZZZZ_SEQ"
            ;
        if (sw_mssql)
            {
            sql_s= "SELECT * FROM OPENQUERY(" + sx[0] + ",'" + z_n.replace_s(sql_s, "'", "''") + "')";
            }
        }
    else
        {
        // Maps F's two-letter type codes to the type names the rest of this class compares
        // against.
        string get_data_type_s = "CASE C.DATA_TYPE WHEN 'CH' THEN 'CHAR'"
                     + " WHEN 'CV' THEN 'VARCHAR'"
                     + " WHEN 'DE' THEN 'DECIMAL'"
                     + " WHEN 'IN' THEN 'INT'"
                     + " WHEN 'FL' THEN 'FLOAT'"
                     + " WHEN 'DT' THEN 'DATE'"
                     + " WHEN 'TM' THEN 'TIMESTAMP'"
                     + " ELSE C.DATA_TYPE END";
        sql_s =  "SELECT "
             + "C.COLUMN_NAME,"
             + get_data_type_s
             + (sw_ii != 0 ? ",CASE C.DATA_TYPE"
             + " WHEN 'DE' THEN C.NUMERIC_PRECISION"
             + " WHEN 'DT' THEN 8 WHEN 'TM' THEN 17 ELSE CASE WHEN C.DATA_TYPE IN('IN','FL') THEN 9 ELSE C.CHAR_MAX_LENGTH END END,"
             + "CASE C.DATA_TYPE WHEN 'DE' THEN C.NUMERIC_SCALE ELSE 0 END,"
             + "C.DEFAULT_VALUE,CASE C.NULLABLE WHEN 'YES' THEN '1' ELSE '0' END,U.ORDINAL_POSITION" : "")
             + (sw_ii == 2 ?
              ",T.ZZZZZZ_TYPE1,T.ZZZZZZ_TYPE2,T.ZZZZZZ_LENGTH1,T.ZZZZZZ_LENGTH2,"
              + "T" + (z_n.equal_b(z_n.lang_s, z_n.lang_system_s) ? "" : "1") + ".ZZZZZZ_TITLE,"
              + "T" + (z_n.equal_b(z_n.lang_s, z_n.lang_system_s) ? "" : "1") + ".ZZZZZZ_MESSAGE,"
              + "T.ZZZZZZ_CHECK,"
              + "T.ZZZZZZ_CHECK61,"
              + "T.ZZZZZZ_CHECK62,"
              + "T.ZZZZZZ_CHECK63,"
              + "T.ZZZZZZ_CHECK64,"
              + "T.ZZZZZZ_CHECK65,"
              + "T.ZZZZZZ_CHECK66,"
              + "T.ZZZZZZ_DEFAULT_TYPE,"   
              + "T.ZZZZZZ_DEFAULT_LENGTH1,"
              + "T.ZZZZZZ_DEFAULT_LENGTH2" 
              : "")     
             + f_column_view_s()
             + (sw_ii != 0 ? f_index_view_s() : "")
             + (sw_ii == 2  || z_n.db_c == 'P' ?
             " LEFT JOIN " + m_real_dbo_zzzzzz_s() + "_I_DICTIONARY_TABLE T"
             + " ON"
             + " T.ZZZZZZ_LANG='" + z_n.lang_system_s + "'"
             + " AND T.ZZZZZZ_DATA_NAME=C.COLUMN_NAME AND T.Z_CANCEL=' '"
             + (z_n.equal_b(z_n.lang_s, z_n.lang_system_s) ? "" :
               " LEFT JOIN " + m_real_dbo_zzzzzz_s() + "_I_DICTIONARY_TABLE T1"
             + " ON T1.ZZZZZZ_LANG='" + z_n.lang_s + "'"
             + " AND T1.ZZZZZZ_DATA_NAME=C.COLUMN_NAME AND T1.Z_CANCEL=' '"
               )
             : "")
             + " WHERE"
             + " TB.TABLE_NAME='" + define_table_name_s + "'"
             + f_where_db_schema_s()
             + (sw_ii != 0 ? " AND(SUBSTRING(REVERSE(TRIM(I.INDEX_DSO_NAME)) FROM 1 FOR 1)='0' OR I.INDEX_DSO_NAME IS NULL)" : "")
             + " ORDER BY C.ORDINAL_POSITION";
        }
    // Same O/H rule as get_index: test access reads through the REAL DBO ZZZZ login.
    if (z_n.equal_b(z_n.db_c, 'O', 'H')
    &&  (!z_n.equal_b(z_n.real_test_s, "REAL")
    ||  !z_n.equal_b(define_table_real_test_s, "REAL")))
        {
        rc_ii = sql_dbo_zzzz(table_a, sql_s);
        if (rc_ii != 0)
           {
           return  rc_ii;
           }
        }
    else
        {
        rc_ii = sql(table_a, "SQL", "REAL", usr_si, "", sql_s, "", "", "");
        if (rc_ii != 0)
           {
           return  rc_ii;
           }
        }
    if (z_n.db_record_cnt == 0)
       {
       z_n.db_error_s = z_mt_n.db_n.not_found_s;
       z_n.err_s = "not found table (" + define_table_name_s + ")";
       return  1;
       }

    this.table_a = table_a;
    return  0;
    }
/// <summary>
/// FROM clause over the RDBII_SYSTEM database, schema, column and table catalogs, limited to
/// database I_&lt;system&gt; and schema define_table_top2_s. Callers add their own WHERE and repeat
/// the schema filter there.
/// </summary>
public string f_column_view_s()
{
    return " FROM RDBII_SYSTEM.RDBII_DATABASE D"
             + " LEFT JOIN RDBII_SYSTEM.RDBII_SCHEMA S"
             + " ON S.DB_CODE=D.DB_CODE"
             + f_where_db_schema_s()
             + " LEFT JOIN RDBII_SYSTEM.RDBII_COLUMN C"
             + " ON C.DB_CODE=D.DB_CODE"
             + " AND C.SCHEMA_CODE=S.SCHEMA_CODE"
             + " LEFT JOIN RDBII_SYSTEM.RDBII_TABLE TB"
             + " ON TB.DB_CODE=C.DB_CODE"
             + " AND TB.SCHEMA_CODE=C.SCHEMA_CODE"
             + " AND TB.TABLE_CODE=C.TABLE_CODE"
    ;
}

/// <summary>
/// Adds the column-usage and index catalogs; it needs the C alias from f_column_view_s.
/// </summary>
public  string f_index_view_s()
{
    return  " LEFT JOIN RDBII_SYSTEM.RDBII_COLUMN_USAGE U"
                 + " ON U.DB_CODE=C.DB_CODE"
                 + " AND U.SCHEMA_CODE=C.SCHEMA_CODE"
                 + " AND U.TABLE_CODE=C.TABLE_CODE"
                 + " AND U.COLUMN_CODE=C.COLUMN_CODE"
                 + " LEFT JOIN RDBII_SYSTEM.RDBII_INDEX I"
                 + " ON I.DB_CODE=C.DB_CODE"
                 + " AND I.SCHEMA_CODE=C.SCHEMA_CODE"
                 + " AND I.TABLE_CODE=C.TABLE_CODE"
                 + " AND I.INDEX_DSO_CODE=U.OBJECT_CODE"
    ;
}
/// <summary>
/// Begins with AND, so it must follow an existing condition.
/// </summary>
public   string  f_where_db_schema_s()
{
        return " AND D.DB_NAME='I_" + z_n.system_s + "'"
                      + " AND S.SCHEMA_NAME='" + define_table_top2_s + "'";
   }


/// <summary>
/// Replaces table_a with (permission, user) pairs for the current table from the permission table,
/// ordered by permission. grant_all steps through them by 2. On D the permission is cast to
/// VARCHAR(4).
/// </summary>
int get_permission(string usr_si)
{
    int rc_ii = 0;
    ArrayList table_a = new ArrayList();
    string sql_s = "SELECT " + (z_n.db_c != 'D' ? "" : " CAST(") + "ZZZZZZ_PERMISSION" + (z_n.db_c != 'D' ? "" : " AS VARCHAR(4))") + ",ZZZZZZ_USER" + 
                   " FROM " + m_real_dbo_zzzzzz_s() + "_I_PERMISSION_TABLE"
                   + " WHERE ZZZZZZ_NAME=" + z_mt_n.db_n.n_s + "'" + define_table_name_s + "'"
                   + " AND Z_CANCEL=' '"
                   + " ORDER BY 1";
    rc_ii = this.sql(table_a, "SQL", "REAL", usr_si, "", sql_s, "", "", "");
    if (rc_ii != 0)
       {
       return  rc_ii;
       }
    this.table_a = table_a;
    return  0;
    }
/// <summary>
/// Inserts or updates by exact name with a linear search. An update sets the data and replaces an
/// empty type1 with a single space; a new entry keeps type1 as given.
/// </summary>
void set_table_add_v(ArrayList a_ai, string name_si, string data_si, string type1_si)
{
    int sw_ii = 0;

    sw_ii =  0;
    while (z_n.count(a_ai) > sw_ii)
        {
        if (z_n.equal_b(name_si, ((ii_data_l)z_n.get_n(a_ai, sw_ii)).name_s))
           {
           ((ii_data_l)z_n.get_n(a_ai, sw_ii)).data_s = data_si;
           ((ii_data_l)z_n.get_n(a_ai, sw_ii)).type1_s =  (!z_n.equal_b(type1_si, "") ? type1_si : " ");
           return;
           }
        sw_ii++;
    }
    z_n.add_v(a_ai, new ii_data_l(name_si, data_si, type1_si, z_n));
    }
/// <summary>
/// Publishes one field, the 23 values at offset i of table_a, as named entries under prefix
/// name_si. Along the way it clamps lengths and normalises TYPE1 in table_a itself. It also builds
/// the check, list-box and section SQL templates and the brace-delimited DATA and SET records.
/// </summary>
public int set_dictionary2(ArrayList a_ai, int i, string name_si, string usr_s)
{
    // One suffix per column offset, in the same order as the ZZZZZZ_ constants.
    string[] names_sx =
              { "NANE",   "TABLE_TYPE", "TABLE_LENGTH1", "TABLE_LENGTH2", "DEFAULT", "NULL", "NO",
                "TYPE1",  "TYPE2", "LENGTH1", "LENGTH2", "TITLE",
                "MESSAGE",
                "CHECK",     "CHECK61", "CHECK62", "CHECK63", "CHECK64", "CHECK65", "CHECK66",
                "DICTIONARY_TYPE", "DICTIONARY_LENGTH1", "DICTIONARY_LENGTH2"
              };
    int table_length_i= 0;
    int dict_length_i= 0;
    int type_length_i= 0;
    int type_length2_i= 0;
    string create_s = "";
    string check61_s = "";
    string check2_s = "";
    string check_sql_s = "";
    string check_and_sql_s = "";
    string check_etc_s = "";
    string check_table_s = "";
    string check_data_s = "";
    string check_where_s = "";

    // For these check kinds the check text is simply CHECK61 through CHECK66 joined together.
    if (z_n.equal_b((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK), "CHECK", "CHECK1", "CHECK2", "SECTION"))
        {
        check61_s = (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK61) + (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK62)
                  + (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK63) + (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK64)
                  + (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK65) + (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK66);
        }
    else
        {
        // Otherwise CHECK61 names a lookup table. Names starting "?_MP_<job permission>?" are cut
        // to "?_M" plus the rest from index 9; with permission ABCD, "?_MP_ABCD?T" becomes
        // "?_M?T". The program's own table goes through the same rule.
        check_table_s = (!z_n.starts_with_b(z_mt_n.program_n.table_s, "?_MP_" + z_mt_n.program_n.job_permission_s + "?")
                      ? z_mt_n.program_n.table_s : "?_M" + z_n.substring_s(z_mt_n.program_n.table_s, 9));
        check_data_s = (!z_n.starts_with_b((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK61), "?_MP_" + z_mt_n.program_n.job_permission_s + "?")
                      ? (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK61) : "?_M" + z_n.substring_s((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK61), 9));
        // Templates are built only when the lookup table is non-empty and differs from the
        // program's table.
        if (!z_n.equal_b(check_data_s, check_table_s, ""))
            {
            check_where_s = "";
            check_and_sql_s = z_mt_n.check_and_s((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK),
                                   (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK63),
                                   (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK64),
                                   (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK65),
                                   (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK66));
            // LISTBOX lists the distinct CHECK62 values, plus CHECK63 unless LISTBOX1, from live
            // rows. It orders by column 2 for LISTBOX22, otherwise by column 1, and descending
            // when the kind ends in D.
            if (z_n.starts_with_b((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK), "LISTBOX"))
                {
                check61_s = "SELECT DISTINCT ?_X?." + (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK62) + (!z_n.starts_with_b((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK), "LISTBOX1") ? ",?_X?." + (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK63) : "")
                            + " FROM " + check_data_s + " ?_X?" + z_n.new_line_s()
                            + " WHERE ?_X?.Z_CANCEL=' ' " + z_n.new_line_s()
                            + check_and_sql_s + " ORDER BY " + (!z_n.starts_with_b((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK), "LISTBOX22") ? "1" : "2")
                            + (!z_n.ends_with_b((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK), "D") ? "" : " DESC");
                }
            // SECTION1 and SECTION2 look up the row whose CHECK62 equals ?_DATA?. SECTION2 sets
            // CHECK63 from it; SECTION1 only selects a space.
            if (z_n.equal_b((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK), "SECTION1", "SECTION2"))
                {
                check_where_s =  "IF_ERROR_SQL_SET{"
                              + (!z_n.equal_b((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK), "SECTION1") ? "?_SET??_X?." + (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK63) : "")
                              + "}{"
                              + "SELECT DISTINCT "
                              + (!z_n.equal_b((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK), "SECTION1") ? "?_X?." + (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK63) : "' '")
                              + " FROM " + check_data_s + " ?_X?" + z_n.new_line_s()
                              + " WHERE ?_X?." + (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK62) + "='?_DATA?'" + z_n.new_line_s()
                              + check_and_sql_s + " AND ?_X?.Z_CANCEL=' '"
                              + "}"
                              + "ERROR{}"
                              + ";";
                }
            // Any LISTBOX2 kind, LISTBOX22 included, replaces the where template with one that
            // sets CHECK63 from _LIST_BOX_COMMENT.
            if (z_n.starts_with_b((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK), "LISTBOX2"))
                {
                check_where_s =  "SET{"
                              + "?_SET??_X?." + (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK63) + "=_LIST_BOX_COMMENT"
                              + "}"
                              + ";"
                        ;
                }
            }
        }
     // A plain SECTION uses the joined check text as its template.
     if (z_n.equal_b((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK), "SECTION"))
        {
        check_where_s =  z_n.trim_s(check61_s);
        }
    // LENGTH1 is kept only if it is positive and no larger than the dictionary length; FLOAT only
    // replaces 0. With a dictionary length of 10, values 12 and 0 both become 10 and 8 stays 8.
    // For a FLOAT with dictionary length 9, 12 stays 12.
    table_length_i =  z_n.to_int((string)z_n.get_n(table_a, i + ZZZZZZ_LENGTH1), '+', 0, 0);
    dict_length_i  =  z_n.to_int((string)z_n.get_n(table_a, i + ZZZZZZ_DEFAULT_LENGTH1), '+', 0, 0);
    if (z_n.equal_b((string)z_n.get_n(table_a, i + ZZZZZZ_DEFAULT_TYPE), "FLOAT"))
        {
        if (table_length_i == 0)
            {
            table_length_i = dict_length_i;
            }
        }
    else if (table_length_i > dict_length_i || table_length_i == 0)
        {
        table_length_i = dict_length_i;
        }

    bool typed_b = false;
    string type = (string)z_n.get_n(table_a, i + ZZZZZZ_DEFAULT_TYPE);
    // Known types force TYPE1. Date types get E. INT and BIGINT get "-" unless "+", with scale 0.
    // DECIMAL gets "-" unless "+", and its scale is clamped like the length. FLOAT gets F with
    // scale 0.
    if(type != null) {
        if(x == null) {
            Dictionary<string, int> tmp = new Dictionary<string, int>(7);
            tmp.Add("DATETIME", 0);
            tmp.Add("DATE", 0);
            tmp.Add("TIMESTAMP", 0);
            tmp.Add("BIGINT", 1);
            tmp.Add("INT", 1);
            tmp.Add("DECIMAL", 2);
            tmp.Add("FLOAT", 3);
            x = tmp;
        }
        int storedTag;
        if(x.TryGetValue(type, out storedTag)) {
            typed_b = true;
            switch(storedTag) {
                case 0: z_n.set_v(table_a, i + ZZZZZZ_TYPE1, "E");
                break;
                case 1: if(!z_n.equal_b((string)z_n.get_n(table_a, i + ZZZZZZ_TYPE1), "+")) {
                    z_n.set_v(table_a, i + ZZZZZZ_TYPE1, "-");
                }
                    z_n.set_v(table_a, i + ZZZZZZ_LENGTH2, "0");
                    break;
                case 2: if(!z_n.equal_b((string)z_n.get_n(table_a, i + ZZZZZZ_TYPE1), "+")) {
                    z_n.set_v(table_a, i + ZZZZZZ_TYPE1, "-");
                }
                    type_length_i = z_n.to_int((string)z_n.get_n(table_a, i + ZZZZZZ_DEFAULT_LENGTH2), '+', 0, 0);
                    type_length2_i = z_n.to_int((string)z_n.get_n(table_a, i + ZZZZZZ_LENGTH2), '+', 0, 0);
                    // For example, with a dictionary scale of 2, a LENGTH2 of 4 or 0 becomes 2,
                    // while 1 stays.
                    if(type_length2_i > type_length_i || type_length2_i == 0) {
                        type_length2_i = type_length_i;
                        z_n.set_v(table_a, i + ZZZZZZ_LENGTH2, "" + type_length2_i);
                    }
                    break;
                case 3: z_n.set_v(table_a, i + ZZZZZZ_TYPE1, "F");
                    z_n.set_v(table_a, i + ZZZZZZ_LENGTH2, "0");
                    break;
                default:
                break;
            }
        }
    }
          string type1 = (string)z_n.get_n(table_a, i + ZZZZZZ_TYPE1);
    // For any other type a numeric display type (+, -, F) becomes 9 and E becomes T, so a
    // character column never keeps a numeric or date style.
    if(!typed_b && type1 != null) {
        switch(type1) {
        case "+":
        case "-":
        case "F":
            z_n.set_v(table_a, i + ZZZZZZ_TYPE1, "9");
            break;
        case "E":
            z_n.set_v(table_a, i + ZZZZZZ_TYPE1, "T");
            break;
        }
    }
    z_n.set_v(table_a, i + ZZZZZZ_LENGTH1, "" + table_length_i);
    // All 23 values are published as "<prefix><suffix>&<field name>". A lone space is first turned
    // into "" in table_a too, so later reads of the row see "".
    for (int j_ii = 0; 23 > j_ii; j_ii++)
        {
        if (z_n.equal_b((string)z_n.get_n(table_a, i + j_ii), " "))
            {
            z_n.set_v(table_a, i + j_ii, "");
            }
        set_table_add_v(a_ai, name_si + names_sx[j_ii] + "&" + (string)z_n.get_n(table_a, i),
                    (string)z_n.get_n(table_a, i + j_ii), "");
        }
    char type1_c = (z_n.length((string)z_n.get_n(table_a, i + ZZZZZZ_TYPE1)) != 0 ? z_n.get_c((string)z_n.get_n(table_a, i +ZZZZZZ_TYPE1), 0) : ' ');
    char dd_type1_c = (z_n.length((string)z_n.get_n(table_a, i + ZZZZZZ_DEFAULT_TYPE)) != 0 ? z_n.get_c((string)z_n.get_n(table_a, i + ZZZZZZ_DEFAULT_TYPE), 0) : ' ');
    // get_create_s returns text that starts with a comma, which the C& and C2& entries strip. For
    // example DECIMAL 9,2 gives ",D,9,2", so C& is "AMT,D,9,2" and C2& is "D,9,2".
    create_s =  get_create_s(i,
                   type_set_b(i));
    set_table_add_v(a_ai, name_si + "C&" + (string)z_n.get_n(table_a, i + ZZZZZZ_DATA_NAME),
                    (string)z_n.get_n(table_a, i + ZZZZZZ_DATA_NAME) + "," + z_n.substring_s(create_s, 1), "");
    set_table_add_v(a_ai, name_si + "C2&" + (string)z_n.get_n(table_a, i + ZZZZZZ_DATA_NAME),
                    z_n.substring_s(create_s, 1), "");
    // The SQL type text: lengths are added for types starting with C, N, V or D, and a scale for
    // D. VARCHAR 20 gives "VARCHAR(20)".
    set_table_add_v(a_ai, name_si + "C3&" + (string)z_n.get_n(table_a, i + ZZZZZZ_DATA_NAME),
                    (string)z_n.get_n(table_a, i + ZZZZZZ_DEFAULT_TYPE)
                    + (!z_n.equal_b(dd_type1_c, 'C', 'N', 'V', 'D') ? "" :
                       ("(" + (string)z_n.get_n(table_a, i + ZZZZZZ_DEFAULT_LENGTH1) 
                        + (dd_type1_c != 'D' ? "" :
                        ("," + (string)z_n.get_n(table_a, i + ZZZZZZ_DEFAULT_LENGTH2))) 
                        + ")")), "");
    // CHECK and CHECK1 keep their text as SQL checks. CHECK2 and the LISTBOX1 and LISTBOX2 kinds
    // keep theirs, for a list box the generated SELECT, as a second check.
    if (z_n.equal_b((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK), "CHECK", "CHECK1"))
    {
        check_sql_s = z_n.trim_s(check61_s);
    }
    if (z_n.equal_b((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK), "CHECK2") || z_n.starts_with_b((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK), "LISTBOX1") || z_n.starts_with_b((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK), "LISTBOX2"))
    {
        check2_s = z_n.trim_s(check61_s);
    }

    set_table_add_v(a_ai, name_si + "CHECK&" + (string)z_n.get_n(table_a, i + ZZZZZZ_DATA_NAME),
                    check_sql_s, "");
    set_table_add_v(a_ai, name_si + "CHECK1&" + (string)z_n.get_n(table_a, i + ZZZZZZ_DATA_NAME),
                    check_sql_s, "");
    set_table_add_v(a_ai, name_si + "CHECK2&" + (string)z_n.get_n(table_a, i + ZZZZZZ_DATA_NAME),
                    (!z_n.equal_b((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK), "CHECK2") ? "" : check2_s), "");
    set_table_add_v(a_ai, name_si + "SECTION&" + (string)z_n.get_n(table_a, i + ZZZZZZ_DATA_NAME),
                    (!z_n.equal_b((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK), "SECTION") ? "" : check_where_s), "");
    // Length, scale, display type and second type, comma-separated after the clamping above; also
    // published as DEFINE&.
    string set_s = (string)z_n.get_n(table_a, i + ZZZZZZ_LENGTH1) + ","
                   + (string)z_n.get_n(table_a, i + ZZZZZZ_LENGTH2) + "," + (string)z_n.get_n(table_a, i + ZZZZZZ_TYPE1) + "," + (string)z_n.get_n(table_a, i + ZZZZZZ_TYPE2);
    // The LISTBOX2 and SECTION2 kinds also publish CHECK62 with the extra conditions and the
    // live-row filter as LEFT&.
    check_etc_s = (!z_n.starts_with_b((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK), "LISTBOX2")
                   && !z_n.starts_with_b((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK), "SECTION2") ? "" :
                  (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK62) + z_n.new_line_s()
                  +  z_mt_n.check_and_s((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK),
                                (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK63), (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK64),
                                (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK65), (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK66))
                  +  z_n.new_line_s() + " AND ?_X?.Z_CANCEL=' '");
    set_table_add_v(a_ai, name_si + "LEFT&" + (string)z_n.get_n(table_a, i + ZZZZZZ_DATA_NAME),
                    check_etc_s, "");
    // Brace record: {length,scale,type1,type2}{check}{check2}{message}{check kind}{CHECK61 for
    // other kinds}{left text}{{where template}}, followed by the title.
    string get_length_s = "{" + set_s + "}{" + z_n.trim_s(check_sql_s) + "}{" + z_n.trim_s(check2_s)
     + "}{" + (string)z_n.get_n(table_a, i + ZZZZZZ_MESSAGE) + "}{" + (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK) + "}{"
            + (!z_n.equal_b((string)z_n.get_n(table_a, i + ZZZZZZ_CHECK), "SECTION", "CHECK", "CHECK1", "CHECK2") ? (string)z_n.get_n(table_a, i + ZZZZZZ_CHECK61) : "") + "}{" + check_etc_s + "}{"
            + "{" + check_where_s + "}}" + (string)z_n.get_n(table_a, i + ZZZZZZ_TITLE);
    set_table_add_v(a_ai, name_si + "DATA&" + (string)z_n.get_n(table_a, i + ZZZZZZ_DATA_NAME),
                    (string)z_n.get_n(table_a, i + ZZZZZZ_DATA_NAME)
                    + get_length_s, "");
   set_table_add_v(a_ai, name_si + "DATA2&" + (string)z_n.get_n(table_a, i + ZZZZZZ_DATA_NAME),
                    get_length_s, "");
    string set_length_s = "," + (!z_n.equal_b(type1_c, '+', '-') ? "" : (string)z_n.get_n(table_a, i + ZZZZZZ_LENGTH2)) + ","
                + (!z_n.equal_b(type1_c, '+', '-', 'E', 'F', '!') ? (z_n.index(z_n.TYPE1_NCHAR_S, type1_c) != -1 ? "/" : "H") : ((string)z_n.get_n(table_a, i + ZZZZZZ_TYPE1))) + "," + (!z_n.equal_b((string)z_n.get_n(table_a, i + ZZZZZZ_TYPE2), "I", "X") ? (string)z_n.get_n(table_a, i + ZZZZZZ_TYPE2) : "") + "}"
                + (string)z_n.get_n(table_a, i + ZZZZZZ_TITLE);
    // A length of 1 is published as 2 here.
    set_table_add_v(a_ai, name_si + "SET&" + (string)z_n.get_n(table_a, i + ZZZZZZ_DATA_NAME),
                    (string)z_n.get_n(table_a, i + ZZZZZZ_DATA_NAME) + "{" + (!z_n.equal_b((string)z_n.get_n(table_a, i + ZZZZZZ_LENGTH1), "1") ? (string)z_n.get_n(table_a, i + ZZZZZZ_LENGTH1) : "2") + set_length_s, "");
    set_table_add_v(a_ai, name_si + "SET2&" + (string)z_n.get_n(table_a, i + ZZZZZZ_DATA_NAME),
                    (string)z_n.get_n(table_a, i + ZZZZZZ_DATA_NAME) + "{" + set_length_s, "");
    set_table_add_v(a_ai, name_si + "DEFINE&" + (string)z_n.get_n(table_a, i + ZZZZZZ_DATA_NAME),
                    set_s, "");
    return  0;
    }
/// <summary>
/// Loads each comma-separated dictionary name and publishes it under the bare "&amp;" prefix at row
/// offset 0. It stops at the first lookup failure and returns that code, which is 1 when the name
/// is not found.
/// </summary>
public int set_dictionary(ArrayList a_ai, string data_names_si, string usr_si)
{
    int rc_ii  = 0;
    int i= 0;
    string[] data_name_sx = z_n.split_sx(data_names_si, ',');
    for (i = 0; i < z_n.count(data_name_sx); i++)
       {
       rc_ii = get_dictionary(data_name_sx[i], usr_si);
       if (rc_ii != 0)
          {
          return  rc_ii;
		  }
       set_dictionary2(a_ai, 0, "&",usr_s);
       }
    return  0;
    }
/// <summary>
/// Publishes a whole table's field set under "&amp;name." (or "&amp;" for an empty name). This
/// covers all, key and data column lists, work names, create strings, per-field dictionary data, up
/// to 10 index slots and Z_ column flags. sw_ii is 0 from every caller of this version.
/// </summary>
public int set_table(ArrayList a_ai, string name_si, string table_si, string usr_si, int sw_ii = 0)
{
    int rc_ii  = 0;
    int i = 0;
    int index_ii = 0;
    int no_ii = 0;
    int key_ii = 0;
    int data_ii = 0;
    int seq_ii = 0;
    int j= 0;
    int index_length_i= 0;
    string key_length_s = "";
    string all_s = "";
    string all_w_s = "";
    string data_name_s = "";
    string data_create_s = "";
    string data_w_s = "";
    string key_create_s = "";
    string key_w_s = "";
    string work_s = "";
    string type_s = "";
    string short_s = "";
    string create_s = "";
    string ix_unique_s = "";
    string no_s = "";
    string no2_s = "";
    string no3_s = "";
    string ix_s = "";
    // Prefix examples: "" gives "&", while "CUST" and "&CUST" both give "&CUST.".
    if (z_n.equal_b(name_si, ""))
       {
       name_si  =  "&";
       }
    else
       {
       if (!z_n.starts_with_b(name_si, "&"))
          {
          name_si  =  "&" + name_si;
          }
       name_si  =  name_si + ".";
       }
    define_table_b(table_si, usr_si);
    // All 23 columns per field are needed because set_dictionary2 reads the dictionary part of
    // each row.
    rc_ii =     get_table(2, usr_si);
    if (rc_ii != 0)
       {
       return  rc_ii;
       }
    rc_ii =     get_index(usr_si);
    if (rc_ii != 0)
       {
       return  rc_ii;
       }
    set_table_add_v(a_ai, name_si + "TABLE", table_si, "");
    for (j = 0; j < z_n.count(z_value_sx); j++)
        {
        z_value_sx[j] = "0";
        }
    // define
    for (i = 0, j = 1; z_n.count(table_a) > i; i += 23)
        {
        string name_s = (string)z_n.get_n(table_a, i);
        if (z_n.starts_with_b(name_s, "Z_"))
           {
           if ((j = z_n.index(Z_NAME_SX, name_s)) != -1)
               {
               z_value_sx[j] = "1";
               }
           }
        else
            {
            no_ii++;
            all_s +=  (!z_n.equal_b(all_s, "") ? "," : "") + name_s;
            // The dictionary type is used unless the table really has an incompatible type; see
            // type_set_b.
            type_s =  type_set_b(i);
            short_s = get_type_short_s(type_s);
            // Work name examples: DECIMAL scale 2 gives W2.AMT, INT gives W0.CNT, VARCHAR gives
            // WC.NOTE, CHAR gives WC.CODE and NCHAR gives WN.NAME.
            work_s = "W" + (!z_n.equal_b(short_s, "D") ? (!z_n.equal_b(short_s, "I") ? (!z_n.equal_b(short_s, "V") ? z_n.substring_s(short_s, 0, 1) : "C") : "0")
             : (string)z_n.get_n(table_a, i + ZZZZZZ_DEFAULT_LENGTH2)) + "." + name_s;
            all_w_s =  all_w_s + (!z_n.equal_b(all_w_s, "") ? "," : "") + work_s;
            create_s = get_create_s(i, type_s);
            // An empty NO means the column is not in index 0, so it counts as data; otherwise it
            // counts as key. Keys and data are numbered separately, as KEY_1.. and DATA_1...
            if (z_n.equal_b((string)z_n.get_n(table_a, i + ZZZZZZ_NO), ""))
                {
                seq_ii = data_ii = data_ii + 1;
                no2_s = "";
                no_s =  "DATA_";
                data_name_s =  data_name_s + (!z_n.equal_b(data_name_s, "") ? "," : "") + name_s;
                data_create_s =  data_create_s + (!z_n.equal_b(data_create_s, "") ? "," : "") + name_s + create_s;
                data_w_s =  data_w_s + (!z_n.equal_b(data_w_s, "") ? "," : "") + work_s;
                }
            else
                {
// KEY
                seq_ii = key_ii = key_ii + 1;
                no2_s =  "K";
                no_s =  "KEY_";
                key_length_s =  key_length_s + (!z_n.equal_b(key_length_s, "") ? "," : "") + name_s;
                key_create_s =  key_create_s + (!z_n.equal_b(key_create_s, "") ? "," : "") + name_s + create_s;
                key_w_s =  key_w_s + (!z_n.equal_b(key_w_s, "") ? "," : "") + work_s;
                }
            // Runs after create_s is taken; it rewrites this row's TYPE1 and lengths in table_a.
            set_dictionary2(a_ai, i, name_si, usr_s);
            set_table_add_v(a_ai, name_si + "KEY&" + (string)z_n.get_n(table_a, i),
                                  no2_s,
                                  "");
            set_table_add_v(a_ai, name_si + "ALL_" + no_ii,
                                  (string)z_n.get_n(table_a, i),
                                  "");
            set_table_add_v(a_ai, name_si + "WORK_" + no_ii,
                                  work_s,
                                  "");
            set_table_add_v(a_ai, name_si + no_s + seq_ii,
                                  (string)z_n.get_n(table_a, i),
                                  "");
            set_table_add_v(a_ai, name_si + no_s + "KEY_" + seq_ii, no2_s, "");
            set_table_add_v(a_ai, name_si + no_s + "CREATE_" + seq_ii,
                                  (string)z_n.get_n(table_a, i) + create_s,
                                  "");
            set_table_add_v(a_ai, name_si + "C&" + (string)z_n.get_n(table_a, i),
                            (string)z_n.get_n(table_a, i) + "," + z_n.substring_s(create_s, 1), "");
            set_table_add_v(a_ai, name_si + "C2&" + (string)z_n.get_n(table_a, i),
                            z_n.substring_s(create_s, 1), "");
            set_table_add_v(a_ai, name_si + "C3&" + (string)z_n.get_n(table_a, i),
                            type_s
                             + (z_n.get_c(type_s, 0) != 'C' && z_n.get_c(type_s, 0) != 'N' && z_n.get_c(type_s, 0) != 'V' && z_n.get_c(type_s, 0) != 'D' ? ""
                             :
                               ("(" + (string)z_n.get_n(table_a, i + ZZZZZZ_DEFAULT_LENGTH1)
                             + (z_n.get_c(type_s, 0) != 'D' ? "" :
                               ("," + (string)z_n.get_n(table_a, i + ZZZZZZ_DEFAULT_LENGTH2)))
                             + ")")), "");
            }
         }
    set_table_add_v(a_ai, name_si + "ALL", all_s, "");
    set_table_add_v(a_ai, name_si + "WORK", all_w_s, "");
    set_table_add_v(a_ai, name_si + "WORK_DATA", data_w_s, "");
    set_table_add_v(a_ai, name_si + "WORK_KEY", key_w_s, "");
    set_table_add_v(a_ai, name_si + "KEY", key_length_s, "");
    set_table_add_v(a_ai, name_si + "DATA", data_name_s, "");
    set_table_add_v(a_ai, name_si + "KEY_CREATE", key_create_s, "");
    set_table_add_v(a_ai, name_si + "DATA_CREATE", data_create_s, "");
    // index
    for (no3_s = "", ix_s = "", ix_unique_s = "", i = 0, index_ii = -1;
       ; i += 3)
        {
        if (z_n.count(index_a) <= i || !z_n.equal_b(no3_s, (string)z_n.get_n(index_a, i)))
           {
           if (!z_n.equal_b(no3_s, ""))
              {
              index_length_i = z_n.to_int(no3_s);
              while (true)
                  {
                  index_ii++;
                  if (index_length_i <= index_ii)
                      {
                      break;
                      }
                  set_table_add_v(a_ai, name_si + "INDEX_" + index_ii, "", "");
                  set_table_add_v(a_ai, name_si + "INDEX_UNIQUE_" + index_ii, "", "");
                  }//while
              set_table_add_v(a_ai, name_si + "INDEX_" + index_ii, ix_s, "");
              set_table_add_v(a_ai, name_si + "INDEX_UNIQUE_" + index_ii, ix_unique_s, "");
              }
           if (z_n.count(index_a) <= i)
              {
              break;
              }
           no3_s =  (string)z_n.get_n(index_a, i);
           ix_s = ix_unique_s = "";
           }
        if (z_n.equal_b((string)z_n.get_n(index_a, i + 1), "0"))
            {
            ix_unique_s =  "UNIQUE";
            }
        ix_s =  ix_s + (!z_n.equal_b(ix_s, "") ? "," : "") + (string)z_n.get_n(index_a, i + 2);
        }//for
    // Slots up to 9 are always present, empty when unused.
    for(i = index_ii + 1; i < 10; i++)
        {
        set_table_add_v(a_ai, name_si + "INDEX_" + i, "", "");
        set_table_add_v(a_ai, name_si + "INDEX_UNIQUE_" + i, "", "");
        }//for
    set_table_add_v(a_ai, name_si + "ALL_COUNT", "" + no_ii, "+");
    set_table_add_v(a_ai, name_si + "KEY_COUNT", "" + key_ii, "+");
    set_table_add_v(a_ai, name_si + "DATA_COUNT", "" + data_ii, "+");

    // This is the last index number, not a count of indexes: indexes 0 and 2 give 2, and no
    // indexes gives -1.
    set_table_add_v(a_ai, name_si + "INDEX_COUNT", "" + index_ii, "+");
    for (j = 0; j < z_n.count(z_value_sx); j++)
        {
        set_table_add_v(a_ai, name_si + Z_NAME_SX[j], "" + z_value_sx[j], "+");
        }
    return  0;
    }
/// <summary>
/// Choice 1 (cancel) check: another table of table_si's schema that holds every key column
/// (keys_si) and a live row with the current program's key values keeps the row. Returns 1 with
/// err_s naming that table, 0 when none does, or the SQL return code with sw_err set to abort.
/// </summary>
public int table_1(string keys_si, string table_si)
{
    ArrayList a_a = new ArrayList();
    string[] keys_sx = z_n.split_sx(keys_si, ',');
    string in_s = "";
    int rc_ii = 0;
    // Parses table_si so that the view name, user and schema below refer to that table.
    define_table_b(table_si, z_n.inp_out_s);
    for (int i = 0; z_n.count(keys_sx) > i; i++)
        {
        // Each key name is trimmed and quoted with embedded quotes doubled; "A,B" gives 'A','B'.
        in_s += (0 < i ? "," : "") + "'" + z_n.replace_s(z_n.trim_s(keys_sx[i]), "'", "''") + "'";
        }
    // HAVING COUNT(*) equal to the key count keeps only tables that have every key column,
    // assuming each column name occurs once per table.
    rc_ii = sql(a_a, "SQL", "REAL", z_n.inp_out_s, "", z_n.db_c != 'F'
            ? "SELECT C.ZZZZZZ_NAME FROM " + (z_n.db_c != 'L' ? define_table_top_sys_s : z_n.lower_s(define_table_top_sys_s))
            + "ZZZZZZ_" + z_n.substring_s(define_table_mast_work_s, 0, 1) + "_" + define_table_permission_s + "_COLUMN_VIEW C"
            + " WHERE C.ZZZZZZ_DATA_NAME IN(" + in_s + ") AND C.ZZZZZZ_NAME<>'" + define_table_name_s + "'"
            + (z_n.equal_b(define_table_user_s, "") ? "" : " AND C.ZZZZZZ_USER='" + define_table_user_s + "'")
            + " GROUP BY C.ZZZZZZ_NAME HAVING COUNT(*)=" + z_n.count(keys_sx)
            : "SELECT TB.TABLE_NAME" + f_column_view_s() + " WHERE C.COLUMN_NAME IN(" + in_s + ") AND TB.TABLE_NAME<>'" + define_table_name_s + "'"
            + f_where_db_schema_s() + " GROUP BY TB.TABLE_NAME HAVING COUNT(*)=" + z_n.count(keys_sx), "", "", "");
    if (rc_ii != 0)
       {
       z_mt_n.sw_err = z_n.SW_ABORT;
       return  rc_ii;
       }
    // The condition on the current program's key values, joined with AND.
    string where_s = z_mt_n.program_n.sql_data_all_s(" AND ", 'K', 1, "");
    for (int i = 0; z_n.count(a_a) > i; i++)
        {
        // Each candidate is looked up in the same schema prefix. The first one with a live
        // matching row stops the scan.
        rc_ii = sql_usr("SELECT Z_CANCEL FROM " + define_table_top_s + (string)z_n.get_n(a_a, i) + " WHERE" + where_s + " AND Z_CANCEL=' '", z_n.inp_out_s);
        if (rc_ii != 0)
           {
           z_mt_n.sw_err = z_n.SW_ABORT;
           return  rc_ii;
           }
        if (z_n.db_record_cnt != 0)
           {
           z_n.err_s = "used (" + (string)z_n.get_n(a_a, i) + ")";
           return  1;
           }
        }
    return  0;
    }
/// <summary>
/// Expands one-letter codes to SQL type names: "" and C to CHAR, D DECIMAL, I INT, N NCHAR, NV
/// NVARCHAR and F FLOAT. V uses the back end's varchar name and T and E its datetime name. Anything
/// else comes back upper-cased, so "decimal" gives "DECIMAL" and "*" or "10" pass through.
/// </summary>
string get_type_long_s(string type_si)
{
    type_si = z_n.upper_s(type_si);
    if (z_n.equal_b(type_si, "", "C"))
        {
        type_si =  "CHAR";
        }
    else if (z_n.equal_b(type_si, "D"))
        {
        type_si =  "DECIMAL";
        }
    else if (z_n.equal_b(type_si, "I"))
        {
        type_si =  "INT";
        }
    else if (z_n.equal_b(type_si, "V"))
        {
        type_si =  z_mt_n.db_n.sql_varchar_s;
        }
    else if (z_n.equal_b(type_si, "N"))
        {
        type_si =  "NCHAR";
        }
    else if (z_n.equal_b(type_si, "NV"))
        {
        type_si =  "NVARCHAR";
        }
    else if (z_n.equal_b(type_si, "F"))
        {
        type_si =  "FLOAT";
        }
    else if (z_n.equal_b(type_si, "T"))
        {
        type_si =  z_mt_n.db_n.sql_date_time_s;
        }
    else if (z_n.equal_b(type_si, "E"))
        {
        type_si =  z_mt_n.db_n.sql_date_time_s;
        }
    return  type_si;
    }
/// <summary>
/// The reverse of get_type_long_s by exact match. Unknown names and null give "N". NCHAR and MCHAR
/// give N, the varchar family V, the national varchar family NV, DATE stays DATE, and TIMESTAMP and
/// DATETIME give E.
/// </summary>
string get_type_short_s(string type_long_si)
{
    string ret = "N";
    if (type_long_si != null) {
        if (y == null) {
            Dictionary<string, int> tmp = new Dictionary<string, int>(14);
            tmp.Add("CHAR", 0);
            tmp.Add("MCHAR", 1);
            tmp.Add("NCHAR", 1);
            tmp.Add("DECIMAL", 2);
            tmp.Add("INT", 3);
            tmp.Add("FLOAT", 4);
            tmp.Add("VARCHAR", 5);
            tmp.Add("VARCHAR2", 5);
            tmp.Add("MVARCHAR", 6);
            tmp.Add("NVARCHAR2", 6);
            tmp.Add("NVARCHAR", 6);
            tmp.Add("DATE", 7);
            tmp.Add("TIMESTAMP", 8);
            tmp.Add("DATETIME", 8);
            y = tmp;
        }
        int storedTag;
        if (y.TryGetValue(type_long_si, out storedTag)) {
        switch(storedTag) {
        case 0:
            ret = "C";
            break;
        case 1:
            ret = "N";
            break;
        case 2:
            ret = "D";
            break;
        case 3:
            ret = "I";
            break;
        case 4:
            ret = "F";
            break;
        case 5:
            ret = "V";
            break;
        case 6:
            ret = "NV";
            break;
        case 7:
            ret = "DATE";
            break;
        case 8:
            ret = "E";
            break;
        default:
            break;
        }
        }
    }
    
    return ret;
    }

/// <summary>
/// Builds one column definition of the form "NAME TYPE[(len[,scale])] [charset] [DEFAULT d] NOT
/// NULL|nullable text". Date-like and national types are mapped to the back end's own names first.
/// If z_n.type_s classes CHAR as " ", then ("CODE","C","10","","*","*") gives CODE CHAR(10) DEFAULT
/// ' ' NOT NULL.
/// </summary>
string define_s(string name_si, string type_si,
                string length_si, string length2_si,
                string default_si, string null_si)
{
    string ret_s = "";
    string sql_s = "";
    // Common "now" spellings become the back end's now expression before anything else.
    if (z_n.equal_b(z_n.upper_s(default_si), "GETDATE()", "NOW()", "CURRENT TIMESTAMP", "SYSDATE"))
       {
       default_si  =  z_mt_n.db_n.now0_s;
       }
    type_si = get_type_long_s(type_si);
    string short_s = z_n.type_s(type_si);
    if (z_n.equal_b(short_s, "E"))
       {
       if (z_n.equal_b(type_si, "DATE"))
          {
          // Current-date or zero-date defaults turn into "*" so the right now expression is chosen
          // below; MySQL always gets the zero date as its default.
          if (z_n.equal_b(z_n.upper_s(default_si),
                            "GETDATE()", "CURRENT_DATE", "CURRENT DATE", "SYSDATE", "'0001-01-01'"))
             {
             default_si = "*";
             }
          if (z_n.db_c == 'L')
             {
             default_si = "'0001-01-01'";
             }
          }
       else
          {
          // Non-DATE date types become the back end's datetime type; MySQL always defaults them to
          // the zero timestamp.
          type_si = z_mt_n.db_n.sql_date_time_s;
          if (z_n.equal_b(z_n.upper_s(default_si),
                            "GETDATE()", "NOW()", "CURRENT TIMESTAMP", "SYSDATE", "'0001-01-01 00:00:00'"))
             {
             default_si =  "*";
             }
          if (z_n.db_c == 'L')
             {
             default_si = "'0001-01-01 00:00:00'";
             }
          }
       }
    else if (z_n.equal_b(short_s, "/"))
       {
       if (z_n.equal_b(type_si, "NCHAR", "MCHAR"))
          {
          type_si =  z_mt_n.db_n.sql_nchar_s;
          }
       else
          {
          type_si =  z_mt_n.db_n.sql_nvarchar_s;
          }
       // National types on D get a character-set clause, and on DB2 the length is multiplied by
       // db_n.utf8_set; for example, if utf8_set were 3, length 10 would become 30.
       if (z_n.db_c == 'D') {
           sql_s = " " + z_mt_n.db_n.sql_char_set_s + " ";
       }
       if (z_n.db_c == 'I')
          {
          length_si =  z_n.to_string_s(z_n.to_int(length_si) * z_mt_n.db_n.utf8_set);
          }
       }
    else if (z_n.equal_b(short_s, " ") && !z_n.equal_b(type_si, "CHAR"))
       {
       type_si  =  z_mt_n.db_n.sql_varchar_s;
       }
    // A length appears only when the final type name is in char_decimal_sx. A default of " " or ""
    // means no DEFAULT clause. "*" gives now or the current date for date types, 0 for other
    // non-character types, and a quoted space for character types. Only a null flag of "1" allows
    // NULL.
    ret_s =  name_si + " " + type_si
     + (z_n.index(char_decimal_sx, type_si) == -1 ? ""
     : ("(" + length_si + (!z_n.equal_b(type_si, "DECIMAL") ? "" : ("," + length2_si))
     + ")")) + sql_s
     + (!z_n.equal_b(default_si, " ", "") ? (" DEFAULT "
     + (z_n.equal_b(default_si, "*")
        ? (!z_n.equal_b(short_s, " ", "/")
            ? (z_n.equal_b(short_s, "E") ? (z_n.equal_b(type_si, "DATE") ? z_mt_n.db_n.now_date_s : z_mt_n.db_n.now0_s) : "0")
            : "' '") : default_si))
     : "") + " "
     + (!z_n.equal_b(null_si, "1") ? "NOT NULL" : z_mt_n.db_n.sql_null_s);
    return  ret_s;
    }
/// <summary>
/// Produces ",&lt;short code&gt;[,len][,scale]". NCHAR and MCHAR omit the code, so NCHAR 10 is just
/// ",10", the bare-length form the create_table helper reads back as NCHAR.
/// </summary>
string get_create_s(int i_ii, string type_si)
{
    return  (!z_n.equal_b(type_si, "NCHAR", "MCHAR") ? ("," + get_type_short_s(type_si)) : "")
     + (z_n.index(char_decimal_sx, type_si) == -1 ? "" : ("," + z_n.get_n(table_a, i_ii + ZZZZZZ_DEFAULT_LENGTH1)))
     + (!z_n.equal_b(type_si, "DECIMAL") ? "" : ("," + z_n.get_n(table_a, i_ii + ZZZZZZ_DEFAULT_LENGTH2)));
    }
/// <summary>
/// Prefers the dictionary type. It switches to the table's actual type only when the two really
/// differ: NCHAR over CHAR or MCHAR, and NVARCHAR over VARCHAR or MVARCHAR, keep the dictionary
/// type. For example dictionary INT on a DECIMAL column gives DECIMAL.
/// </summary>
string type_set_b(int i_ii)
{
    string true_type_s = (string)z_n.get_n(table_a, i_ii + ZZZZZZ_DEFAULT_TYPE);
    string type_s = (string)z_n.get_n(table_a, i_ii + ZZZZZZ_DICTIONARY_TYPE);
    string type_set_s =  type_s;
    if (!z_n.equal_b(type_s, true_type_s))
        {
        if (z_n.equal_b(type_s, "NCHAR") && z_n.equal_b(true_type_s, "CHAR", "MCHAR"))
            {
            }
        else if (z_n.equal_b(type_s, "NVARCHAR") && z_n.equal_b(true_type_s, "VARCHAR", "MVARCHAR"))
            {
            }
        else
            {
            type_set_s =  true_type_s;
            }
        }
    return  type_set_s;
    }
/// <summary>
/// Creates index 0 to 9 of the current table, named table name plus number; D uses the full
/// table_si. unique_si must be "", UNIQUE or U in any case. Returns 5 on any failure, but back end
/// error o1408 is accepted as done.
/// </summary>
public int create_index(string table_si, string index_si, string keys_si,
                          string unique_si, string usr_si)
{
    string name_s = "";
    string sql_s = "";
    string ret_s = "";
    int   index_ii = 0;
    int   chg_ii = 0;
    // Column names are passed through set_column_names_s before use.
    keys_si = z_mt_n.set_column_names_s(keys_si);
    if (z_n.equal_b(index_si, ""))
       {
       z_n.err_s = "index(" + index_si + ") is null";
       return  5;
       }
    index_ii   =  z_n.to_int(index_si, '+', 0, 1);
    if(!z_n.return_b)
        {
        return  5;
        }
    if (9 < index_ii)
       {
       z_n.err_s = "over (9) index(" + index_si + ")";
       return  5;
       }
    name_s    =  (z_n.db_c != 'D' ? define_table_name_s : table_si) + index_ii;
    if (!z_n.equal_b(z_n.upper_s(unique_si), "", "UNIQUE", "U"))
       {
       z_n.err_s = "not (space or 'UNIQUE')(" + unique_si + ")";
       return  5;
       }
    if (!z_n.equal_b(unique_si, ""))
       {
       unique_si = "UNIQUE";
       }
    chg_ii =  0;
    int i= 0;
    if (z_n.db_c == 'I')
        {
        // DB2 names are "X<number><name padded to 11><i>". The first i from 0 to 9998 not found in
        // SYSIBM.SYSINDEXES is used, and if none is free the call fails.
        for(i = 0; i < 9999; i++)
            {
            name_s = "X" + index_ii + z_n.set_form_length_s(define_table_name_s, 11) + i;
            if (sql_usr("SELECT TBNAME"
                   + " FROM SYSIBM.SYSINDEXES"
                   + " WHERE NAME='" + name_s + "'", usr_si) != 0)
                {
                return  5;
                }
            if (z_n.count(sql_a) == 0)
                {
                chg_ii =  1;
                break;
                }
            }
        if (1 != chg_ii)
            {
            z_n.err_s = "over index name(" + define_table_name_s + ")";
            return  5;
            }
        }
    if (z_n.equal_b(keys_si, ""))
       {
       z_n.err_s = "index keys is null";
       return  5;
       }
       
    if (z_n.db_c != 'F')
    {
       
       // Index 0 becomes the primary key except on H and F, where it is an ordinary unique index.
       if (index_ii == 0 && !z_n.equal_b(z_n.db_c, 'H', 'F'))
           {
           ret_s = "ALTER TABLE " + table_si + " ADD CONSTRAINT " + name_s + " PRIMARY KEY";
           }
       else
           {
           ret_s = "CREATE " + unique_si + (!z_n.equal_b(unique_si, "") ? " " : "") + "INDEX" + " " + name_s + " ON " + table_si;
           }
       // db_n.rd_index_s adds any storage clause after the key list.
       sql_s = ret_s + "(" + keys_si + ")" +  z_mt_n.db_n.rd_index_s;
           
       if (sql_usr(sql_s, usr_si) != 0
        && !z_n.equal_b(z_n.db_error_s, "o1408"))
            {
            return  5;
            }
        }
    else
        {
        if (f_index_dso_dsi(index_ii, keys_si, table_si, usr_si) != 0)
            {
            return  5;
            }
        }
    return  0;
    }

/// <summary>
/// F index storage: a BTREE DSO named table name plus index number, then its DSI in schema
/// define_table_top2_s. Ending the DSO name with the digit is what get_index and get_table read
/// back.
/// </summary>
int f_index_dso_dsi(int ix_si, string keys_si, string table_si, string usr_si)
{
    string sql_s = "CREATE DSO " + define_table_name_s + ix_si + " INDEX ON " + table_si + "(" + keys_si + ")"
                + " TYPE BTREE(PAGESIZE1(16),PAGESIZE2(8),REALIGNMENT)";

    if (sql_usr(sql_s, usr_si) != 0)
        {
        return  5;
    }
    sql_s = "CREATE DSI " + define_table_name_s + ix_si + "DSI"
                + " INDEX DSO " + define_table_name_s + ix_si
                + " ALLOCATE BASE ON " + define_table_top2_s + " SIZE 400K,INDEX ON " + define_table_top2_s + " SIZE 200K";

    if (sql_usr(sql_s, usr_si) != 0)
        {
        return  5;
        }
    return  0;
    }
/// <summary>
/// Runs a CREATE for a view, function, procedure or trigger, with param_si as the body text. On
/// MSSQL it switches to the table's database first and uses the bare name. Returns the first
/// failing code.
/// </summary>
public int create_object(string object_si, string kind_si, string param_si, string public_si, string usr_si)
{
    string sql_s = "";
    int   rc_ii = 0;
    define_table_b(object_si, usr_si);

    object_kind_s = kind_s(kind_si);
    if (z_n.db_c == 'M'
    && (rc_ii = use_on(usr_si)) != 0)
        {
        return  rc_ii;
        }

    string of_s = "";
    if (z_n.equal_b(object_kind_s, "TRIGGER"))
        {
        // Trigger clause built from the back end's templates around the table derived from the
        // trigger name.
        of_s     =  z_mt_n.db_n.o_trig1_s + z_mt_n.sql_n.trig_table_s(object_si) + z_mt_n.db_n.o_trig2_s + (!z_n.equal_b(z_mt_n.db_n.o_trig3_s, "") ? object_si : "") + z_mt_n.db_n.o_trig3_s;
        if (z_n.ends_with_b(object_si, "U"))
            {
            if (z_n.db_c == 'M')
                {
                of_s = z_n.replace_s(of_s, "UPDATE,INSERT,DELETE", "UPDATE");
                }
            else
                {
                of_s = z_n.replace_s(of_s, "UPDATE OR INSERT OR DELETE", "UPDATE");
                }
            }
        if (z_n.ends_with_b(object_si, "I"))
            {
            if (z_n.db_c == 'M')
                {
                of_s = z_n.replace_s(of_s, "UPDATE,INSERT,DELETE", "INSERT");
                }
            else
                {
                of_s = z_n.replace_s(of_s, "UPDATE OR INSERT OR DELETE", "INSERT");
                }
            of_s = z_n.replace_s(of_s, " OLD ROW AS XOLD", "");
            }
        if (z_n.ends_with_b(object_si, "D"))
            {
            if (z_n.db_c == 'M')
                {
                of_s = z_n.replace_s(of_s, "UPDATE,INSERT,DELETE", "DELETE");
                }
            else
                {
                of_s = z_n.replace_s(of_s, "UPDATE OR INSERT OR DELETE", "DELETE");
                }
            of_s = z_n.replace_s(of_s, " NEW ROW AS XNEW", "");
            }
        }
    // PostgreSQL needs a trigger function first; the CREATE TRIGGER that uses it follows after
    // that succeeds.
    if (z_n.equal_b(object_kind_s, "TRIGGER") && z_n.db_c == 'P')
        {
        sql_s = "CREATE FUNCTION "
                    + object_si + "()"
                    + " RETURNS TRIGGER" + " " + param_si
                    ;
        }
        else
        {
    sql_s = "CREATE" + " " + object_kind_s
            + " "  + (z_n.db_c != 'M' ? object_si : define_table_name_s) 
            + " "  + of_s
            + " "  + param_si;
            }

    rc_ii = sql_usr(sql_s, usr_si);
    if (rc_ii != 0)
        {
        return  rc_ii;
        }
    if (z_n.equal_b(object_kind_s, "TRIGGER") && z_n.db_c == 'P')
        {
        sql_s = "CREATE" + " " + "TRIGGER"
            + " "  + define_table_name_s + " " + of_s;
            rc_ii = sql_usr(sql_s, usr_si);
        if (rc_ii != 0)
            {
            return  rc_ii;
            }
        }
    if ((rc_ii = use_off(usr_si)) != 0)
        {
        return  rc_ii;
        }
    return  rc_ii;
    }
/// <summary>
/// Drops a database object. The while loop runs once and only lets the PostgreSQL trigger case skip
/// the generic statement. F adds CASCADE and MSSQL uses the bare name after USE.
/// </summary>
public int drop_object(string object_si, string kind_si, string usr_si)
{
    string sql_s = "";
    int   rc_ii = 0;
    define_table_b(object_si, usr_si);

    object_kind_s = kind_s(kind_si);
    if (z_n.db_c == 'M')
       {
       rc_ii =     use_on(usr_si);
       if (rc_ii != 0)
          {
          return  rc_ii;
          }
       }
    string param_s  =  "";
    while (true)
        {
        if (z_n.equal_b(z_n.db_c, 'P', 'H'))
            {
            // On P and H a function given without a parameter list gets its parameter types from
            // OBJECT_VIEW, or "()" when no row is found.
            if (z_n.equal_b(object_kind_s, "FUNCTION") && !z_n.ends_with_b(object_si, ")"))
                {
                sql_s = "SELECT ZZZZZZ_TYPES"
                        + " FROM " + define_table_top_sys_s + "ZZZZZZ_" + z_n.substring_s(define_table_mast_work_s, 0, 1) + "_" + define_table_permission_s + "_OBJECT_VIEW"
                        + " WHERE ZZZZZZ_NAME='" + define_table_name_s + "'";
                ArrayList a_ai = new ArrayList();
                if (sql_usr(a_ai, sql_s, usr_si) == 0
                && z_n.count(a_ai) > 0)
                    {
                    param_s  =  (string)z_n.get_n(a_ai, 0);
                    }
                else
                    {
                    param_s  =  "()";
                    }
                }
            else  if (z_n.db_c == 'P' && z_n.equal_b(object_kind_s, "TRIGGER"))
                {
                // A PostgreSQL trigger is dropped with its table; NOT_EXIST counts as success
                // before its function is dropped.
                sql_s = "DROP" + " " + object_kind_s + " " + define_table_name_s + " ON " + trig_table_s(object_si);
                rc_ii = sql_usr(	sql_s, usr_si);
                if(z_n.equal_b(z_n.db_i_error_s ,"NOT_EXIST"))
                {
                rc_ii =0;
                }

                
                if (rc_ii != 0)
                {
                    return  rc_ii;
                }
                  sql_s =
                  "DROP FUNCTION " + object_si + "()";
                  break;
                }
            }
        sql_s = "DROP" + " " + object_kind_s + " "
            + (z_n.db_c != 'M' ? object_si + param_s : define_table_name_s)
            + (z_n.db_c != 'F' ? "" : " CASCADE");
        break;
        }//while
    rc_ii = sql_usr(sql_s, usr_si);
    if (rc_ii != 0)
        {
        return  rc_ii;
        }
    rc_ii =     use_off(usr_si);
    if (rc_ii != 0)
        {
        return  rc_ii;
        }
    return  rc_ii;
    }

/// <summary>
/// Tries indexes 0 through 9 and keeps going after failures; it returns 5 if any of them failed.
/// </summary>
public int drop_index(string table_si, int sw_ii, string usr_si)
{
    if (sw_ii == 1)
       {
       define_table_b(table_si, usr_si);
       }
    int   index_ii = 0;
    int   rc_ii = 0;
    for (index_ii = 0; index_ii < 10; index_ii++)
        {
        if (drop_index(table_si, index_ii, 0, usr_si) != 0)
            {
            rc_ii =  5;
            }
        }
    return  rc_ii;
    }
/// <summary>
/// Drops one index. Non-zero numbers, and every number on H, use DROP INDEX; index 0 elsewhere is
/// the primary key, dropped through ALTER TABLE. MSSQL always re-parses the table name first.
/// </summary>
public int drop_index(string table_si, int index_ii, int sw_ii, string usr_si)
{
    string name_s = "";
    string sql_s = "";
    int i_ii;
    int rc_ii = 0;
    if (sw_ii == 1
    ||  z_n.db_c == 'M')
        {
        define_table_b(table_si, usr_si);
        }
    if (z_n.db_c == 'I')
       {
       // DB2 creator: the schema part of table_si, or built as I_<system>_<R|T>_<D|I>_<usr> with D
       // for MAST tables.
       i_ii= z_n.index(table_si, '.');
       if (0 < i_ii)
           {
           name_s = z_n.substring_s(table_si, 0, i_ii);
           }
       else
           {
           name_s = "I_" + z_n.system_s + "_" + z_n.substring_s(define_table_real_test_s, 0, 1) + (z_n.equal_b(define_table_mast_work_s, "MAST") ? "_D_" : "_I_") + usr_si;
           }
       if (sql_usr("SELECT NAME"
              + " FROM SYSIBM.SYSINDEXES"
              + " WHERE TBNAME='" + define_table_name_s + "'"
                + " AND NAME LIKE 'X" + index_ii + "%'"
                + " AND TBCREATOR='" + name_s + "'", usr_si) != 0)
          {
          return  5;
          }
       // If no DB2 index matches X<number>%, there is nothing to drop and the result is 0.
       if (z_n.count(sql_a) == 0)
          {
          return  rc_ii;
          }
       }
    // Name by back end: MSSQL uses name.name+number, DB2 the name found above, MySQL name+number
    // ON the table, others table_si+number. For index 0 MySQL uses DROP PRIMARY KEY, and D drops
    // constraint table_si+"0".
    sql_s = (index_ii != 0 || z_n.db_c == 'H' ? "DROP INDEX"
        + " " + (z_n.db_c != 'M'
                 ? (z_n.db_c != 'I'
                    ? (z_n.db_c != 'L' ? table_si + index_ii : (define_table_name_s + index_ii + " on " + table_si)) 
                   : (string)z_n.get_n(sql_a, 0))
                   : (define_table_name_s + "." + define_table_name_s + index_ii)) 
              : "ALTER TABLE " + (z_n.db_c != 'M' ? table_si : define_table_name_s)
               + (z_n.db_c != 'L' ? " DROP CONSTRAINT"
                 + " " + (z_n.db_c != 'I' ? ((z_n.db_c != 'D' ? define_table_name_s : table_si) + "0") : (string)z_n.get_n(sql_a, 0))
             : " DROP PRIMARY KEY"));
    rc_ii =     use_on(usr_si);
    if (rc_ii != 0)
       {
       return  rc_ii;
       }
    rc_ii =  sql_usr(sql_s, usr_si);
    if (rc_ii != 0)
        {
        return  rc_ii;
        }
    rc_ii =     use_off(usr_si);
    if (rc_ii != 0)
       {
       return  rc_ii;
       }
    return  rc_ii;
    }
/// <summary>
/// Only MSSQL with a database part in the table name switches databases.
/// </summary>
int use_on(string usr_si)
{
    if (z_n.db_c != 'M' || z_n.equal_b(define_table_use_s, ""))
        {
        return  0;
        }
    return  sql_usr("USE" + " " + define_table_use_s, usr_si);
    }
/// <summary>
/// Switches back to I_&lt;system&gt;_&lt;R|T&gt;_M_&lt;job permission&gt;; for example ABC, REAL
/// and ABCD give USE I_ABC_R_M_ABCD.
/// </summary>
int use_off(string usr_si)
{
    if (z_n.db_c != 'M' || z_n.equal_b(define_table_use_s, ""))
        {
        return  0;
        }
    return  sql_usr(" USE I_" + z_n.system_s + "_" + z_n.substring_s(z_n.real_test_s, 0, 1) + "_M_" + z_mt_n.program_n.job_permission_s, usr_si);
    }
/// <summary>
/// Login id: "I" (except DB2), system, first letter of real/test, first letter of the user kind and
/// the permission, joined by db_n.user_sep_s. P and DB2 use lower case. With "_", ABC, REAL, INP
/// and ABCD this gives I_ABC_R_I_ABCD, or abc_r_i_abcd on DB2.
/// </summary>
string get_login_id_s(string real_test_si, string usr_si, string permission_si)
{
    string login_id_s = (z_n.db_c != 'I' ? "I" + z_mt_n.db_n.user_sep_s : "")
                    + z_n.system_s + z_mt_n.db_n.user_sep_s
                    + (0 >= z_n.length(real_test_si) ? "" : z_n.substring_s(real_test_si, 0, 1)) + z_mt_n.db_n.user_sep_s
                    + (0 >= z_n.length(usr_si) ? "" : z_n.substring_s(usr_si, 0, 1))   + z_mt_n.db_n.user_sep_s
                    + permission_si;

    return (!z_n.equal_b(z_n.db_c, 'P', 'I') ? login_id_s : z_n.lower_s(login_id_s));
    }

/// <summary>
/// FUNC gives FUNCTION and TRIG gives TRIGGER. PROC and PROCEDURE give PROCEDURE, except FUNCTION
/// on PostgreSQL. Anything else passes through.
/// </summary>
public string kind_s(string kind_si)
{
    if (z_n.equal_b(kind_si, "FUNC"))
        {
        return  "FUNCTION";
        }
    if (z_n.equal_b(kind_si, "PROCEDURE", "PROC"))
        {
        if (z_n.db_c == 'P')
            {
            return  "FUNCTION";
            }
        return  "PROCEDURE";
        }
    else if (z_n.equal_b(kind_si, "TRIG"))
        {
        return  "TRIGGER";
        }
    return  kind_si;
    }

/// <summary>
/// A first character of G grants the SELECT-style privilege; anything else revokes ALL PRIVILEGES.
/// The grantees are the DBO, INP and OUT logins of one permission, or its LNK login when user_si is
/// non-empty, all in one statement.
/// </summary>
public int grant_permission(string grant_revoke_si, string table_si,
                   string kind_si, string permission_si, string user_si, string usr_si)
{
    ii_zz_l rc_i = new ii_zz_l();

    grant_s   =  "";
    object_kind_s = kind_s(kind_si);
    if (z_n.get_c(grant_revoke_si, 0) == 'G')
        {
        grant_revoke_s = "GRANT";
        grant_s   =  get_grant_s(kind_si, "SELECT");
        }
    else
        {
        grant_revoke_s = "REVOKE";
        grant_s   =  "ALL PRIVILEGES";
        }
    user_s =  "";
    add_user2_permission_v(user_si, permission_si, usr_si);
    grant_sql_v(rc_i, table_si, usr_si);
    if (rc_i.i != 0)
        {
        z_n.err_s      =  err_s;
        z_n.db_error_s =  db_error_s;
        }
    return  rc_i.i;
    }

/// <summary>
/// Tables get db_n.grant_add_s plus the requested privileges, views get it plus SELECT, and any
/// other kind gets EXECUTE.
/// </summary>
string get_grant_s(string kind_si, string grant_si)
{
    if (z_n.equal_b(kind_si, "", "TABLE"))
        {
        return  z_mt_n.db_n.grant_add_s + grant_si;
        }
    else if (z_n.equal_b(kind_si, "SELECT", "VIEW"))
        {
        return  z_mt_n.db_n.grant_add_s + "SELECT";
        }
    return  "EXECUTE";
    }

/// <summary>
/// Grants for a newly created object. Optionally it first revokes from PUBLIC and the LNK logins.
/// Then it grants ALL to the DBO logins, SELECT,INSERT,UPDATE to INP and SELECT to OUT, then PUBLIC
/// or LINK as asked. Last, for non-PUBLIC MAST objects, it grants SELECT to the logins listed in
/// the permission table. Triggers get nothing.
/// </summary>
public int grant_all(string table_si, string kind_si, string public_si, string usr_si, int sw_ii_revoke)
{
    bool permission_err_b = false;
    ii_zz_l rc_ii = new ii_zz_l();
    grant_s   =  "";
    err_s      =  "";
    db_error_s =  "";
    object_kind_s = kind_s(kind_si);

    if (z_n.equal_b(object_kind_s, "TRIGGER"))
        {
        return  0;
        }
    grant_s = "ALL PRIVILEGES";

    // DB2 functions and procedures skip the per-login grants and only get the PUBLIC grant below.
    if (z_n.db_c != 'I' || !z_n.equal_b(object_kind_s, "FUNCTION", "PROCEDURE"))
        {
        if (sw_ii_revoke == 1)
            {
            grant_revoke_s =  "REVOKE";
            if (!z_n.equal_b(public_si, "PUBLIC"))
                {
                user_s =  "PUBLIC" + (z_n.db_c != 'L' ? "" : "@'%'");
                grant_sql_v(rc_ii, table_si, usr_si);
                }
            if (!z_n.equal_b(public_si, "LINK"))
                {
                user_s =  "";
                add_user4_v("LNK", usr_si);
                grant_sql_v(rc_ii, table_si, usr_si);
                }
            }
        }
    grant_revoke_s =  "GRANT";
    user_s =  "";
    grant_s = 	get_grant_s(kind_si, "ALL PRIVILEGES");

    if (z_n.db_c != 'I' || !z_n.equal_b(object_kind_s, "FUNCTION", "PROCEDURE"))
        {
        // add_user4_v adds the ZZZZ permission logins as well as the table's own.
        add_user4_v("DBO", usr_si);
        grant_sql_v(rc_ii, table_si, usr_si);

        grant_s = 	get_grant_s(kind_si, "SELECT,INSERT,UPDATE");
        
        user_s =  "";
        add_user4_v("INP", usr_si);
        grant_sql_v(rc_ii, table_si, usr_si);
        
        grant_s = 	get_grant_s(kind_si, "SELECT");
        
        user_s =  "";
        add_user4_v("OUT", usr_si);
        grant_sql_v(rc_ii, table_si, usr_si);
        }
    if (z_n.equal_b(public_si, "PUBLIC")
    ||  (z_n.db_c == 'I' && z_n.equal_b(object_kind_s, "FUNCTION", "PROCEDURE")))
        {
        user_s =  "PUBLIC";
        grant_sql_v(rc_ii, table_si, usr_si);
        }
    // The loop runs once; break lets the steps after it be skipped.
    while (true)
        {
        if (z_n.db_c != 'I' || !z_n.equal_b(object_kind_s, "FUNCTION", "PROCEDURE"))
            {
            if (z_n.equal_b(public_si, "LINK"))
                {
                user_s =  "";
                add_user4_v("LNK", usr_si);
                grant_sql_v(rc_ii, table_si, usr_si);
                }
            if (z_n.equal_b(public_si, "PUBLIC") || z_n.equal_b(define_table_mast_work_s, "WORK"))
                {
                break;
                }
            // Stops before the per-permission grants if an earlier grant failed; grant_sql_v keeps
            // going after failures, so this is where they end the sequence.
            if (rc_ii.i != 0)
                {
                break;
                }
            if ((rc_ii.i = get_permission(usr_si)) != 0)
               {
               permission_err_b = true;
               break;
               }
            user_s =  "";
            // Each permission row names a permission and a user; an empty user expands to that
            // permission's DBO, INP and OUT logins. grant_s is still SELECT here.
            for (int i_ii = 0; i_ii < z_n.count(table_a); i_ii += 2)
                {
                add_user2_permission_v((string)z_n.get_n(table_a, i_ii + 1),
                ((string)z_n.get_n(table_a, i_ii)),
                usr_si);
                }
            grant_sql_v(rc_ii, table_si, usr_si);
            }//if
        break;
        }//while
    // A get_permission failure leaves its own error in z_n; otherwise the saved grant error is
    // published.
    if (!permission_err_b && rc_ii.i != 0)
        {
        z_n.err_s      =  err_s;
        z_n.db_error_s =  db_error_s;
        }
    return  rc_ii.i;
    }//method

/// <summary>
/// Runs one GRANT or REVOKE for user_s. It skips an empty list, and functions and procedures on H
/// and P. Listed back end codes count as success. A failure stores its code and messages and clears
/// z_n's copies so later statements start clean.
/// </summary>
void grant_sql_v(ii_zz_l rc_ii, string table_si, string usr_si)
{
    if (z_n.equal_b(user_s, "")
     || (z_n.equal_b(z_n.db_c, 'H', 'P') && z_n.equal_b(object_kind_s, "PROCEDURE", "FUNCTION")))
        {
        return;
        }
    int c_i = 0;
    int rc_i = 0;
    if (z_n.db_c == 'L'
    && z_n.equal_b(user_s, "PUBLIC"))
        {
        // For system ABC, LEFT(user,7) matches the I_ABC_R prefix. I_ABC_T is added too for test
        // tables and the shared dictionary table.
        int length_i = (z_n.length(z_n.system_s) + 4);
        sql_usr("SELECT DISTINCT user FROM mysql.user WHERE LEFT(user," + length_i + ") IN('"
              + "I_" + z_n.system_s + "_R'"
              + (!z_n.equal_b(define_table_real_test_s, "REAL")
              || z_n.equal_b(table_si, "i_" + z_n.lower_s(z_n.system_s) + "_r_m_zzzz.ZZZZZZ_I_DICTIONARY_TABLE")
              ?
                 ",'I_" + z_n.system_s + "_T'"
              : "")
              + ")", usr_si);
        // MySQL PUBLIC becomes PUBLIC@'%' plus every matching user at '%', at LOCALHOST and at the
        // server name.
        user_s =  "PUBLIC@'%'";
        for(c_i=0; c_i < z_n.count(sql_a); c_i++)
            {
            user_s +=  "," + (string)z_n.get_n(sql_a, c_i) + "@'%'"
                  + "," + (string)z_n.get_n(sql_a, c_i) + "@'LOCALHOST'"
                  + "," + (string)z_n.get_n(sql_a, c_i) + "@'" + z_n.server_name_s + "'";
            }
        }
    rc_i = use_on(usr_si);
    if (rc_i == 0)
        {
        // DB2 turns a REVOKE ALL PRIVILEGES on a procedure into REVOKE EXECUTE ... RESTRICT. DB2,
        // MySQL and, for grants, D name the routine kind before the object. DB2 puts USER before
        // named grantees, and D puts the kind before trigger and procedure grantees.
        rc_i = sql_usr(grant_revoke_s
      + " " + (z_n.db_c != 'I' || !z_n.equal_b(object_kind_s, "PROCEDURE") || !z_n.equal_b(grant_revoke_s, "REVOKE") || !z_n.equal_b(grant_s, "ALL PRIVILEGES") ? grant_s : "EXECUTE")
                  + " " + "ON"
      + " " + (!z_n.equal_b(z_n.db_c, 'I', 'L') && (z_n.db_c != 'D' || !z_n.equal_b(grant_revoke_s, "GRANT")) || !z_n.equal_b(object_kind_s, "FUNCTION", "PROCEDURE") ? "" : object_kind_s + " ")
                  + (z_n.db_c != 'M' ? table_si : define_table_name_user_s)
                  + " " + (!z_n.equal_b(grant_revoke_s, "GRANT") ? "FROM" : "TO")
                    + (z_n.db_c != 'I' || z_n.equal_b(user_s, "PUBLIC") ? "" : " USER") + (z_n.db_c != 'D' || !z_n.equal_b(object_kind_s, "TRIGGER", "PROCEDURE") ? " " : " " + object_kind_s + " ") + user_s
                    + (z_n.db_c != 'I' || !z_n.equal_b(object_kind_s, "PROCEDURE") || !z_n.equal_b(grant_revoke_s, "REVOKE") || !z_n.equal_b(grant_s, "ALL PRIVILEGES")
                    ? "" :
                      " RESTRICT"), usr_si)
                       ;
                       // use_off runs only after a successful statement.
                       if (rc_i == 0)
           {
           use_off(usr_si);
          }
        }
    if (rc_i != 0 && z_n.equal_b(z_n.db_error_s, "F-3505", "F-3512", "I-556", "L1144", "L1147", "L1403"))
        {
        rc_i =  0;
        z_n.err_s      =  "";
        z_n.db_error_s =  "";
        }
    if (rc_i != 0)
        {
        rc_ii.i = rc_i;
        err_s      =  z_n.err_s;
        db_error_s =  z_n.db_error_s;
        z_n.err_s      =  "";
        z_n.db_error_s =  "";
        }
    }
/// <summary>
/// Adds the ZZZZ permission logins unless the table's permission is ZZZZ itself, then the table's
/// permission logins.
/// </summary>
void add_user4_v(string dbo_inp_out_lnk_si, string usr_si)
{
    if (!z_n.equal_b(define_table_permission_s, "ZZZZ"))
        {
        add_user2_v(dbo_inp_out_lnk_si, "ZZZZ", usr_si);
        }
    add_user2_v(dbo_inp_out_lnk_si, define_table_permission_s, usr_si);
    }
/// <summary>
/// An empty link value means the DBO, INP and OUT logins; anything else means the LNK login.
/// </summary>
void add_user2_permission_v(string lnk_si, string permission_si, string usr_si)
{
    if (z_n.equal_b(lnk_si, ""))
        {
        add_user2_v("DBO", permission_si, usr_si);
        add_user2_v("INP", permission_si, usr_si);
        add_user2_v("OUT", permission_si, usr_si);
        }
    else
        {
        add_user2_v("LNK", permission_si, usr_si);
        }
    }
void add_user2_v(string dbo_inp_out_lnk_si, string usr_si)
{
    add_user2_v(define_table_real_test_s, dbo_inp_out_lnk_si, define_table_permission_s, usr_si);
    }
void add_user2_v(string dbo_inp_out_lnk_si, string permission_si, string usr_si)
{
    add_user2_v(define_table_real_test_s, dbo_inp_out_lnk_si, permission_si, usr_si);
    }
/// <summary>
/// For test tables the REAL logins are added first and then the test ones.
/// </summary>
void add_user2_v(string real_test_si, string dbo_inp_out_lnk_si, string permission_si, string usr_si)
{
    if (!z_n.equal_b(real_test_si, "REAL"))
        {
        add_user_v("REAL", dbo_inp_out_lnk_si, permission_si, usr_si);
        }
    add_user_v(real_test_si, dbo_inp_out_lnk_si, permission_si, usr_si);
    }
/// <summary>
/// Skips the login this session is already using: the same real/test mode, the same first letter of
/// the user kind ("*" when empty) and the same permission. MySQL gets three host forms of each
/// login.
/// </summary>
void add_user_v(string real_test_si, string dbo_inp_out_lnk_si, string permission_si, string usr_si)
{
    if (z_n.equal_b(z_n.real_test_s, real_test_si))
        {
        if (z_n.substring_s(usr_si, 0, 1)
                == (0 >= z_n.length(dbo_inp_out_lnk_si) ? "*" : z_n.substring_s(dbo_inp_out_lnk_si, 0, 1))
        &&  z_mt_n.sql_permission_s() == permission_si)
            {
            return;
            }
        }
    string login_id_s =  get_login_id_s(real_test_si, dbo_inp_out_lnk_si, permission_si);
    user_s =  user_s + (!z_n.equal_b(user_s, "") ? "," : "") + login_id_s;
    if (z_n.db_c == 'L')
        {
        user_s =  user_s + "@'%'," + login_id_s + "@'" + z_n.server_name_s + "'," + login_id_s + "@'LOCALHOST'";
        }
    }

/// <summary>
/// Splits a table name such as DB.SCHEMA.NAME into the define_table_* fields, defaulting to MAST
/// and the current real/test mode. Names ending in _TABLE or 実表 longer than 28 form-length, or any
/// name over 30, return false with err_s set. Parsing still finishes in that case.
/// </summary>
public bool define_table_b(string table_si, string usr_si)
{
    int i_ii = -1;
    int j_ii = -1;
    bool ret_b = true;

    define_table_top_s =  "";
    define_table_top2_s =  "";
    define_table_top_sys_s =  "";
    define_table_use_s = "";
    define_table_name_s =  define_table_name_user_s = table_si;

    define_table_real_test_s =  z_n.real_test_s;
    define_table_user_s =  "";
    define_table_mast_work_s =  "MAST";

    if (!z_n.equal_b(table_si, ""))
       {
       if ((i_ii = z_n.last_index(table_si, '.')) != -1)
           {
           define_table_top_s = z_n.upper_s(z_n.substring_s(table_si, 0, i_ii + 1));
           define_table_top2_s = z_n.upper_s(z_n.substring_s(table_si, 0, i_ii));
           define_table_name_s = z_n.upper_s(z_n.substring_s(table_si, i_ii + 1));
           if (z_n.ends_with_b(z_n.upper_s(define_table_name_s), "_TABLE")
            || z_n.ends_with_b(define_table_name_s, "実表"))
              {
              if (z_n.form_length(define_table_name_s) > 28)
                  {
                  z_n.err_s = "length(form) > 28 (" + define_table_name_s + ")";
                  ret_b  =  false;
                  }
              }
           if (ret_b && z_n.form_length(define_table_name_s) > 30)
              {
              z_n.err_s = "length(form) > 30 (" + define_table_name_s + ")";
              ret_b  =  false;
              }
           define_table_top_sys_s =  define_table_top_s;
           }
       }
    // Names longer than 3 characters take their first 4 as the permission, shorter ones take ZZZZ;
    // the schema forms below can override this.
    define_table_permission_s =  (3 >= z_n.length(define_table_name_s) ? "ZZZZ" : z_n.substring_s(define_table_name_s, 0, 4));
    if (i_ii != -1)
        {
        // The name part after the second-to-last dot is kept as SCHEMA.NAME for MSSQL grants.
        if ((j_ii = z_n.last_index(table_si, '.', i_ii - 1)) != -1)
            {
            define_table_name_user_s = z_n.upper_s(z_n.substring_s(table_si, j_ii + 1));
            }
        }
    string db_s = "M";
    // Schema form I_ABC_R_M_ABCD.DBO. gives permission ABCD, MAST and REAL, with system schema
    // I_ABC_R_M_ZZZZ.DBO.
    if (z_n.ends_with_b(define_table_top_s, ".DBO."))
        {
        if (z_n.length(define_table_top_s) > 13)
           {
           define_table_permission_s =  z_n.substring_s(define_table_top_s, z_n.length(define_table_top_s) -  9, 4);
           define_table_mast_work_s =  (!z_n.equal_b(z_n.get_c(define_table_top_s, z_n.length(define_table_top_s) - 11), 'M')
                            ? "WORK" : "MAST");
           define_table_real_test_s =  (!z_n.equal_b(z_n.get_c(define_table_top_s, z_n.length(define_table_top_s) - 13), 'R')
                            ? "TEST" : "REAL");
           define_table_top_sys_s = z_n.substring_s(define_table_top_s, 0, z_n.length(define_table_top_s) - 11)  + "M_ZZZZ" + z_n.substring_s(define_table_top_s, z_n.length(define_table_top_s) - 5);
           }
        }
     else if (z_n.length(define_table_top_s) > 9)
        {
        if (z_n.equal_b(z_n.get_c(define_table_top_s, z_n.length(define_table_top_s) - 7), 'M', 'W'))
           {
           define_table_permission_s =  z_n.substring_s(define_table_top_s, z_n.length(define_table_top_s) -  5, 4);
           define_table_mast_work_s =  (!z_n.equal_b(z_n.get_c(define_table_top_s, z_n.length(define_table_top_s) -7), 'M')
                            ? "WORK" : "MAST");
           }
        else
           {
           db_s =  "D";
           define_table_user_s =  z_n.substring_s(define_table_top_s, z_n.length(define_table_top_s) -  7, 1);
           if (z_n.equal_b(define_table_user_s, "D"))
                {
                if (3 < z_n.length(define_table_name_s))
                    {
                    define_table_permission_s =  z_n.substring_s(define_table_name_s, 0, 4);
                    }
                else
                    {
                    define_table_permission_s =  "ZZZZ";
                    }
                define_table_mast_work_s =  "MAST";
                }
            else
                {
                define_table_permission_s =  z_n.substring_s(define_table_top_s, z_n.length(define_table_top_s) -  5, 4);
                define_table_mast_work_s =  "WORK";
                }
            }
        define_table_real_test_s =  (!z_n.equal_b(z_n.get_c(define_table_top_s, z_n.length(define_table_top_s) - 9), 'R')
                         ? "TEST" : "REAL");
        define_table_top_sys_s = z_n.substring_s(define_table_top_s, 0, z_n.length(define_table_top_s) - 7)
                      + db_s + "_ZZZZ" + z_n.substring_s(define_table_top_s, z_n.length(define_table_top_s) - 1);
        }
    else if (z_n.equal_b(z_mt_n.db_n.user_sep_s, "") && z_n.length(define_table_top_s) == 9)
        {
        db_s =  "D";
        define_table_user_s =  z_n.substring_s(define_table_top_s, z_n.length(define_table_top_s) -  6, 1);
        if (z_n.equal_b(define_table_user_s, "D"))
            {
            if (3 < z_n.length(define_table_name_s))
                {
                define_table_permission_s =  z_n.substring_s(define_table_name_s, 0, 4);
                }
            else
                {
                define_table_permission_s =  "ZZZZ";
                }
            define_table_mast_work_s =  "MAST";
            }
        else
            {
            define_table_permission_s =  z_n.substring_s(define_table_top_s, z_n.length(define_table_top_s) -  5, 4);
            define_table_mast_work_s =  "WORK";
            }
        define_table_real_test_s =  (!z_n.equal_b(z_n.get_c(define_table_top_s, z_n.length(define_table_top_s) - 7), 'R')
                         ? "TEST" : "REAL");
        define_table_top_sys_s = z_n.substring_s(define_table_top_s, 0, z_n.length(define_table_top_s) - 6)
                      + db_s + "ZZZZ" + z_n.substring_s(define_table_top_s, z_n.length(define_table_top_s) - 1);
        }

    if (z_n.equal_b(define_table_real_test_s, ""))
        {
        define_table_real_test_s =  z_n.real_test_s;
        }
    // The part before the database-level dot is the database that use_on switches to.
    if (0 < j_ii)
        {
        define_table_use_s =  z_n.substring_s(table_si, 0, j_ii);
        }
    // On D the name itself carries everything. RDABCDCUST gives schema RD, permission ABCD, REAL
    // and MAST, with name ABCDCUST.
    if (z_n.db_c == 'D' && 1 < z_n.length(table_si))
        {
        define_table_top_s =  define_table_top2_s = z_n.substring_s(table_si, 0, 2);
        if (5 < z_n.length(table_si))
            {
            define_table_permission_s =  z_n.substring_s(table_si, 2, 4);
            }
        define_table_real_test_s =  (!z_n.equal_b(z_n.get_c(table_si, 0), 'R')
                           ? "TEST" : "REAL");
        define_table_mast_work_s =  (!z_n.equal_b(z_n.get_c(table_si, 1), 'D')
                           ? "WORK" : "MAST");
        define_table_top_sys_s = z_n.substring_s(define_table_top_s, 0, 1) + "D";
        define_table_name_s =  z_n.substring_s(table_si, 2);
        }
    if ((z_n.equal_b(z_n.db_c, 'H', 'O'))
    && z_n.equal_b(define_table_user_s, ""))
        {
        define_table_user_s = "D";
        }
    return ret_b;
    }
/// <summary>
/// Reads KEY2/ETC pairs for key ZZZZZZ_&lt;head&gt;, from the test or real dictionary database as
/// z_n.test_s says, into a_ai. Returns 1 if the query fails.
/// </summary>
public int select_etc(ArrayList a_ai, string head_si)
{
    z_n.clear_v(a_ai);
    if (sql_dbo_zzzz_real_test("SELECT ZZZZZZ_KEY2,ZZZZZZ_ETC FROM"
    + " " + (!z_n.equal_b(z_n.test_s, "REAL") ? m_test_dbo_zzzzzz_s() : m_real_dbo_zzzzzz_s()) + "_ETC_TABLE"
     + " WHERE ZZZZZZ_KEY1='" + "ZZZZZZ_" + (head_si ?? "").Replace("'", "''") + "'"
     + " AND Z_CANCEL=' ' ORDER BY 1") != 0)
        {
        return  1;
        }
    for (int sql_ii = 0; z_n.count(sql_a) > sql_ii; sql_ii += 2)
        {
        z_n.add_v(a_ai, new ii_data_l((string)z_n.get_n(sql_a, sql_ii),
                    (string)z_n.get_n(sql_a, sql_ii + 1), "", z_n));
        // For head "@" the date entry for the current language sets the date order and separator:
        // "D/" gives D and "/", "" gives Y and "-", and an unknown letter gives Y.
        if (z_n.equal_b(head_si, "@")
         && "ZZZZZZ_DATE_" + z_n.lang_s == (string)z_n.get_n(sql_a, sql_ii))
            {
            string date_s = z_n.upper_s((string)z_n.get_n(sql_a, sql_ii + 1));
            z_n.date_ymd_s =   (z_n.length(date_s) <= 0 ? "Y" : z_n.substring_s(date_s, 0, 1));
            if (!z_n.equal_b(z_n.date_ymd_s, "M", "D"))
                {
                z_n.date_ymd_s =  "Y";
                }
            z_n.date_sep_s =   (z_n.length(date_s) <= 1 ? "-" : z_n.substring_s(date_s, 1, 1));
            }
        }
    return  0;
    }

/// <summary>
/// Closes the back end only if one is set up, ignoring close errors. sw_ii becomes the new sw_sql,
/// so 0 makes the next sql call build a fresh back end.
/// </summary>
public void sql_close_v(int commit_ii, int sw_ii)
{
if (sw_sql != 0)
   {
   try
      {
      close_g(commit_ii);
      }
   catch (Exception)
      {
      }
   sw_sql    =  sw_ii;
   }
}
/// <summary>
/// Names the shared REAL DBO ZZZZ database that holds the dictionary, permission and ETC tables;
/// the back end's db_s builds the actual name.
/// </summary>
public string m_real_dbo_zzzzzz_s()
{
    return z_mt_n.db_n.db_s("_MM", "REAL", "DBO", "ZZZZ", "ZZ", z_n.db_c, z_n);
    }
public string m_test_dbo_zzzzzz_s()
{
    return z_mt_n.db_n.db_s("_MM", "TEST", "DBO", "ZZZZ", "ZZ", z_n.db_c, z_n);
    }
/// <summary>
/// Derives a trigger's table name. CUST_TRIG and CUST_TRIGU both give CUST_TABLE, the 引金 suffixes
/// become 実表 in the same way, and any other name gets _TABLE appended.
/// </summary>
public string trig_table_s(string i_s)
{
if (z_n.ends_with_b(i_s, "_TRIG"))
   {
   return z_n.substring_s(i_s, 0, z_n.length(i_s) - 4) + "TABLE";
   }
else if (z_n.ends_with_b(i_s, "_TRIGU") || z_n.ends_with_b(i_s, "_TRIGI") || z_n.ends_with_b(i_s, "_TRIGD"))
   {
   return z_n.substring_s(i_s, 0, z_n.length(i_s) - 5) + "TABLE";
   }
else if (z_n.ends_with_b(i_s, "引金"))
   {
   return z_n.substring_s(i_s, 0, z_n.length(i_s) - 2) + "実表";
   }
else if (z_n.ends_with_b(i_s, "引金U") || z_n.ends_with_b(i_s, "引金I") || z_n.ends_with_b(i_s, "引金D"))
   {
   return z_n.substring_s(i_s, 0, z_n.length(i_s) - 3) + "実表";
   }
else
   {
   return   i_s + "_TABLE";
   }
}    
}
