/*
 * Holds the state of one program level: the constructor sets its defaults, and the methods build
 * SQL column lists, resolve data names in earlier levels, work out simple integer expressions,
 * scan the program text for sign switches, run sections and check the version entries. The methods
 * share state through the fields of this class, through `z_n` (program text, cursor, error text)
 * and through `z_mt_n` (program list, database prefixes). Failures set `z_n.err_s` and then return
 * `false` or 0, so callers must read `err_s` right after a failed call.
 */
using System.Collections;
using System.Windows.Forms;

public partial class ii_program_l
{	
	/// <summary>
	/// Sets `now_n` first, so anything `z_mt_n` reads while building the text sees this item; a
	/// blank `select_s` falls back to an alias built from `name_s`, and otherwise the trimmed
	/// select text is edited.
	/// </summary>
	private string select_s(ii_data_l i_n)
	{
		now_n = i_n;
		return (z_n.equal_b(z_n.trim_s(i_n.select_s), "")
					? z_mt_n.set_alias_column_name_s(i_n.name_s)
					: z_mt_n.edit_s(z_n.trim_s(i_n.select_s)));
	}

	/// <summary>
	/// Builds the column part of an INSERT or UPDATE from `o_insert_update_sx`; `si` picks the
	/// form, and any `si` starting with `_O_INSERT` gets the parenthesised INSERT shape.
	/// </summary>
	private string o_insert_update_s( string si )
	{
		string s = "";
		string s1 = "";
		string s2 = "";

		for ( int i = 0; i < z_n.count( o_insert_update_sx ); i++ )
		{
			s = z_mt_n.db_n.o_ws_s;
			// A `W.` or `F.` prefix (either case) is cut off and written back into the array, so a
			// later call sees the bare name and uses the default `o_ws_s` prefix.
			if ( z_n.starts_with_b( z_n.upper_s( o_insert_update_sx[i] ), "W." ) )
				o_insert_update_sx[i] = z_n.substring_s( o_insert_update_sx[i], 2);
			else if ( z_n.starts_with_b( z_n.upper_s( o_insert_update_sx[i] ), "F." ) )
			{
				o_insert_update_sx[i] = z_n.substring_s( o_insert_update_sx[i], 2);
				s = z_mt_n.db_n.o_fs_s;
			}
			// For example, entries `W.A` and `F.B` give s1 `(A,B` and s2 ` VALUES(` + `o_ws_s` +
			// `A,` + `o_fs_s` + `B`; UPDATE gives `SET A=` + `o_ws_s` + `A,B=` + `o_fs_s` + `B`.
			if ( z_n.starts_with_b( si, "_O_INSERT" ) )
			{
				s1 = s1 + ( z_n.equal_b( s1, "" ) ? "(": "," ) + o_insert_update_sx[i];
				s2 = s2 + ( z_n.equal_b( s2, "" ) ? " VALUES(": "," ) + s + o_insert_update_sx[i];
			}
			else
				s1 = s1 + (z_n.equal_b(s1, "") ? "SET " : ",")
							+ o_insert_update_sx[i]
							+ "="
							+ s + o_insert_update_sx[i];
		}

		// Only these three exact values append extra items, each after a comma; with an empty
		// array, s1 then begins with that comma.
		if ( z_n.equal_b( si, "_O_UPDATE_ADD" ) )
			s1 = s1 + "," + z_mt_n.z_update_s( "ADD", "", "" );
		else if ( z_n.equal_b( si, "_O_UPDATE_CHANGE" ) )
			s1 = s1 + "," + z_mt_n.z_update_s( "CHANGE", "", "" );
		else if ( z_n.equal_b( si, "_O_INSERT" ) )
		{
			s1	= s1 + "," + z_mt_n.z_insert_name_s();
			s2	= s2 + "," + z_mt_n.z_insert_value_s();
		}
		// Both parentheses are closed only for INSERT forms; update forms return s1 alone.
		return s1 + ( z_n.starts_with_b( si, "_O_INSERT" ) ? ")" + s2 + ")": "" );
	}
	
	/// <summary>
	/// Returns false so a caller can set the error and leave in one `return` statement.
	/// </summary>
	private bool set_data_err_b( string s_si )
	{
		z_n.err_s = "not found (data name) (" + s_si + ") ";
		return false;
	}
	
	private bool set_data_err2_b( string property_s )
	{
		z_n.err_s = "not found (property name) (" + property_s + ") ";
		return false;
	}
	
	//------------
	//	INP (2+)|->|+| -	REM SW_WORK	(2-)|<-|-|
	//		|-|A
	//		|->|B|
	//		|<-|C|
	//	D (= 2-)
	//-------------
	private int sw_check_b( int i_ii, string s1_si, string s2_si )
	{
		// Returns 0 unless the `i_ii` characters at the program cursor all exist and none is `=`;
		// then spaces are skipped, and the first other character decides. A `+` or `-` moves the
		// cursor and returns 1 or 2, while anything else returns 0. For example, with `i_ii` 2,
		// text `AB -` and `prog_left_b` false for both names, i is 1, the cursor moves 1+1+2 = 4
		// and the result is 2.
		int i = 0;

		for ( i = 0; i < i_ii; i++ )
		{
			if ( z_n.length( z_n.prog_s_n.s ) <= z_n.prog_n.i + i || '=' == z_n.get_c( z_n.prog_s_n.s, z_n.prog_n.i + i ) )
				return 0;
		}
		char c = ' ';
		for ( i = 0; z_n.prog_n.i + i_ii + i < z_n.length( z_n.prog_s_n.s ); i++ )
		{
			if ( z_n.equal_b( z_n.get_c( z_n.prog_s_n.s, z_n.prog_n.i + i_ii + i ), ' ' ) )
				continue;
			
			if ( z_n.equal_b( c = z_n.get_c( z_n.prog_s_n.s, z_n.prog_n.i + i_ii + i ), '+', '-' ) )
			{
				// `s2_si` is tested only when it is not empty; a match moves the cursor past the
				// sign count alone, without `i_ii`, and reverses the meaning of the sign.
				if ( z_n.prog_left_b(  s1_si )
						|| !z_n.equal_b( s2_si, "" ) && z_n.prog_left_b( s2_si ) )
				{
					z_n.prog_n.i += 1 + i;
					return '+' == c ? 2 : 1;
				}
				z_n.prog_n.i += 1 + i + i_ii;
				return '-' == c ? 2 : 1;
			}
			break;
		}
		return 0;
	}
	
	/// <summary>
	/// Clears the three `set_data_*` results before the search, so a miss leaves them empty.
	/// </summary>
	private bool set_old_data_data_b( string name_si )
	{
		set_data_data_n = null;
		set_data_data_s = "";
		set_data_type_c = ' ';
		if ( 0 < z_n.length( name_si ) )
		{
			// With only the current level in the list there is nothing earlier to search, and the
			// result is true.
			if ( 1 == z_n.count( z_mt_n.program_list_n.a )  )
				return true;
			// Starts at count-2 to skip the newest, current level and walks back to the oldest,
			// checking data, set, work and table lists of each level in that order. The first hit
			// wins.
			for ( int i = z_n.count( z_mt_n.program_list_n.a ) - 2; 0 <= i; i-- )
			{
				// `&.` names are bound to each level's alias: `&.COL` at a level whose alias is
				// `X1` becomes `&X1.COL`.
				string s_s = z_n.starts_with_b( name_si, "&." )
								? "&" + ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).table_alias_s + z_n.substring_s( name_si, 1 )
								: name_si;
				if ( set_data_data_b( s_s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).data_a ) )
					return true;
				if ( set_data_data_b( s_s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).set_a ) )
					return true;
				if ( set_data_data_b( s_s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).work_a ) )
					return true;
				if ( set_data_data_b( s_s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).table_a ) )
					return true;
			}
		}
		return false;
	}

	public ii_program_l( ii_z_l z_ni, ii_z_mt_l z_mt_ni, ii_program_l program_ni )
	{
		z_n = z_ni;
		z_mt_n = z_mt_ni;

		find_char_s = "";
		find_char_not_s = "";
		find_char_last_s = "";
		find_char_last_not_s = "";
		find_count_s = "";
		find_string_s = "";
		find_string_not_s = "";
		find_string_last_s = "";
		find_string_last_not_s = "";
		restore_db_s = "";
		
		o_into_s = "";
		
		o_sql_s = "";
		o_where_s =  "";
		
		continue_s = "";
		
		// Both string arrays have nine slots.
		text_sx = new string[9];
		opt_org_sx = new string[9];
		
		sw_esc_b = true;
		sw_click_program_b = false;
		
		sw_resize_b = false;
		
		sw_set_input_b = false;
		sw_set_key_input_b = false;
		sw_security_b = false;
		
		sw_text_b = true;
		
		sw_x_scroll = 0;
		scroll_x_offset = 0;
		scroll_x_offset_now = 0;
		scroll_y_offset = 0;
		scroll_y_offset_now = 0;
		
		line_cnt = 0;
		line_default = 0;
		line_offset = 1;
		
		column_cnt = 0;
		
		sw_y_scroll = 0;
		sw_msg = -1;
		skip_cnt = -1;
		y_maximum = 0;
		y_largechange = 0;
		
    file_record_cnt = 0;
    file_column_cnt = 0;
		order_count = 0;
		output_record_cnt = 0;
		output_column_cnt = 0;
		
		sql_record_cnt_ix = new int[6];
		sql_cnt_ix = new int[6];
		sql_column_cnt_ix = new int[6];
		
		sw_sql_ix = new int[6];
		// Only four of the six slots are set here; new int arrays already hold zero.
		sw_sql_ix[C_0] = sw_sql_ix[C_1] = sw_sql_ix[C_2] = sw_sql_ix[C_3] = 0;
		
		w_data_dummy_s_n = new ii_zz_l();
		
		program_s = "";
		wmi_s = "";
		code_s = "1";
		date_s = "";
		date_good_s = "";
		date_time_good_s ="";
		code39_s = "";
		digit11_s = "";
		jan_s = "";
		full_size_s = "";
		login_password_s = "";
		login_id_s = "";
		page_s = "";
		table_s = "";
		// `X1` is the default alias that `&.` names resolve to in `set_old_data_data_b`.
		table_alias_s = "X1";
		table_edit_s = "";
		program_name_key_s = "";
		program_name_key_sep_s = "";
		program_name_data_s = "";
		program_name_data_sep_s = "";
		data_all_s = "";
		data_all_sql_s = "";
		edit_s = "";
		date_time_s = "";
		edit_error_s = "";
		having_s = "";
		environment_s = "";
		space_s = "";
		space_erase_s = "";
		next_s = "";
		where_and_s = "WHERE";
		order_by_s = "ORDER BY ";
		group_by_s = "GROUP BY ";
		cube_rollup_s = "";
		program_permission_s = "ZZZY";
		upper_s = "";
		lower_s = "";
		o_o_s = "";
		arg_s = "";
		sql_permission_s = "ZZZZ";
		job_permission_s = "ZZZZ";
		job_permission_default_s = "ZZZZ";
		join_cmd_s = "";
		join_table_s = "";
		join_key_s = "";
		join_on_s = "";
		modori_now_kind_s = "";
		url_s = "";
		
     	set_a = new ArrayList();
     	data_a = new ArrayList();
     	work_a = new ArrayList();
     	etc_a = new ArrayList();
     	form_a = new ArrayList();
     	form_data_a = new ArrayList();
     	
     	name_a = new ArrayList();
     	name_start_a = new ArrayList();
	 	name_end_a = new ArrayList();
     	
     	save_now_a = new ArrayList();
     	now_a = new ArrayList();
     	
     	Font_name_a = new ArrayList();
     	font_a = new ArrayList();
     	
     	sql0_a = new ArrayList();
     	sql1_a = new ArrayList();
     	sql2_a = new ArrayList();
     	sql3_a = new ArrayList();
     	
     	msg_a = new ArrayList();

		table_a = new ArrayList();
		join_alias_my_a = new ArrayList();
		join_alias_other_a = new ArrayList();
		join_key_my_a = new ArrayList();
		join_key_othor_a = new ArrayList();
		join_a = new ArrayList();
		keep_table_a = new ArrayList();
		keep_alias_a = new ArrayList();

	START = 0;
	PERSON = 0;
	PASSWORD = 1;
				
		//%BEGIN	
		BEGIN		= 0;
		STOP_BEFORE	= 1;
		STOP_AFTER	= 2;
		END		= 3;
	
	//%SQL
		SQL	= 4;
	COLOR	= 5;
	JUDGE = 6;

		z_n.err11_s = "";
		z_n.err21_s = "";
		// Two read and two write slots per level; `ii_program_list_l.del_last_v` closes these same
		// two slots when this level is removed.
		for ( int i = 0; i < 2; i++ )
		{
			read_nx[i] = new ii_read_l( z_n );
			write_nx[i] = new ii_write_l( z_n );
			serialport_nx[i] = null;
		}
		dir_n = new ii_dir_l( z_n );
		dir_dir_n = new ii_dir_l( z_n );
		section_n = new ii_section_l( z_n, z_mt_n );

		//--- %BEGIN
		z_n.add_v( etc_a, new ii_data_l(" BEGIN", z_n) );
	}
	
	public bool compute_b( ii_zz_l i_ni, string s_si )
	{
		char[] c_sx = {'+','-','*','/','%'};
		int i		= 0;
		int i1		= 0;
		int i2		= 0;
		string[] s_sx = { "", "" };
		ii_zz_l s		= new ii_zz_l();
		ii_zz_l s_n		= new ii_zz_l();

		// Any sign counts as the operator, so `-5` splits into an empty left name and `5`.
		if ( -1 != ( i = z_n.index_any( s_si, c_sx ) ) )
		{
			if ( -1 != z_n.index_any( z_n.substring_s( s_si, i + 1 ), c_sx ) )
			{
				z_n.err_s = "only one (+-*/%)";
				return false;
			}

			// Both operands are read into the same `s`, so the left text must be turned into an
			// integer before the right lookup overwrites it.
			s_sx = z_n.split_sx( s_si, z_n.get_c( s_si, i ) );

			if ( !set_data_b( s, s_n, s_sx[0] ) )
			{
				z_n.err_s = "not found (data name) (" + s_sx[0] + ") ";
				return false;
			}

			i1 = z_n.to_int(z_n.trim_s(s.s), '-', 0, 0);
			if (!z_n.return_b)
			{
				z_n.err_s = "not numeric (" + z_n.trim_s(s.s) + ")";
				return false;
			}

			if ( !set_data_b( s, s_n, s_sx[1] ) )
			{
				z_n.err_s = "not found (data name) (" + s_sx[1] + ") ";
				return false;
			}

			i2 = z_n.to_int(z_n.trim_s(s.s), '-', 0, 0);
			if (!z_n.return_b)
			{
				z_n.err_s = "not numeric (" + z_n.trim_s(s.s) + ")";
				return false;
			}
			// With '/' or '%' and a zero right value, the compute is refused.
			if (0 == i2 && ('/' == z_n.get_c(s_si, i) || '%' == z_n.get_c(s_si, i)))
			{
				z_n.err_s = "zero divide (" + s_si + ")";
				return false;
			}
			// For example, `A/B` with 7 and 2 gives 3 (integer division), and `A-B` with 3 and 7
			// gives -4, which the sign check below refuses.
			if ('+' == z_n.get_c(s_si, i))
				i1 += i2;
			else if ('-' == z_n.get_c(s_si, i))
				i1 -= i2;
			else if ('*' == z_n.get_c(s_si, i))
				i1 *= i2;
			else if ('%' == z_n.get_c(s_si, i))
				i1 %= i2;
			else
				i1 /= i2;
		}
		else
		{
			if ( !set_data_b( s, s_n, s_si ) )
			{
				z_n.err_s = "not found (data name) (" + s_si + ") ";
				return false;
			}

			i1 = z_n.to_int(z_n.trim_s(s.s), '-', 0, 0);
			if (!z_n.return_b)
			{
				z_n.err_s = "not numeric (" + z_n.trim_s(s.s) + ")";
				return false;
			}
		}
		if ( 0 > i1 )
		{
			z_n.err_s = "not plus (" + s_si + "=" + i1 + ")";
			return false;
		}
		i_ni.i = i1;
		return true;
	}

	/// <summary>
	/// Runs one section with `etc_a` as the current list and the given kind and count, then puts
	/// the previous kind, list and count back.
	/// </summary>
	public int section( string kind_si, int cnt_ii )
	{
		int i = 0;

		save_now_kind_s = now_kind_s;
		save_now_a = now_a;
		save_now_cnt = now_cnt;
		now_kind_s = kind_si;
		now_a = etc_a;
		now_cnt = cnt_ii;
		// A trace line is written only when the kind differs from the last traced one.
		if ( !z_n.equal_b( section_nld_kind_s, now_kind_s ) )
		{
			z_mt_n.trace_v( 0, "*=(" + z_n.to_string_s( z_n.count( z_mt_n.program_list_n.a ) ) + "," + now_kind_s + ")=*" );
			section_nld_kind_s = now_kind_s;
		}
		// `set_s` is `S` only while a SET section runs.
		z_n.set_s = z_n.equal_b( now_kind_s, "SET" ) ? "S" : "";
		i = section_n.section(modori_prog);
		// The saved resume point is passed once, then reset; a result of -2 in `sw_program`
		// records the cursor and kind so the next call can resume there.
		modori_prog = 0;
	    if (-2 == z_n.sw_program)
	    {
		    modori_prog = z_n.prog_n.i;
			modori_now_kind_s = kind_si;
	    }
		now_kind_s = save_now_kind_s;
		now_a = save_now_a;
		now_cnt = save_now_cnt;
		return i;
	}

	public void set_line_column_v()
	{
		line = line_start + line_offset * (line_cnt - 1);
		column = column_offset * (column_cnt - 1);
	}
	
	/// <summary>
	/// Both init steps must succeed before the version entries in `fix_a` are checked; any failure
	/// returns false with `err_s` set.
	/// </summary>
	public bool read_etc_b()
	{
		find_name_i = 0;
		int i = 0;
		if ( ! z_mt_n.init_sw_b() )
			return false;
		if ( ! z_mt_n.init_fix_b() )
			return false;
		
		if ( !find_name_b( "ZZZZZZ_VERSION1", z_n.fix_a ) )
		{
			z_n.err_s = "not found (data name) (@ZZZZZZ_VERSION1)";
			return false;
		}
		i = z_n.to_int( find_name_data_n.data_s, '+', 0, 0 );
		if ( !z_n.return_b )
		{
			z_n.err_s = "not numeric (@ZZZZZZ_VERSION1)";
			return false;
		}
		// `VERSION1` must match exactly.
		if ( i != ii_version_l.VERSION1 )
		{
			z_n.err_s = "not equal (@ZZZZZZ_VERSION1(" + i + ") != " + ii_version_l.VERSION1 + ")";
			return false;
		}
		//new job version
		if( !z_n.equal_b( z_n.job_s, "ZZZZ010511", "ZZZZ010531", "ZZZZ010121", "ZZZZ010137" ) )
		{
			if ( !find_name_b( "ZZZZZZ_VERSION2", z_n.fix_a ) )
			{
				z_n.err_s = "not found (data name) (@ZZZZZZ_VERSION2)";
				return false;
			}
			i = z_n.to_int( find_name_data_n.data_s, '+', 0, 0 );
			if ( !z_n.return_b )
			{
				z_n.err_s = "not numeric (@ZZZZZZ_VERSION2)";
				return false;
			}
			if ( i > ii_version_l.VERSION2 )
			{
				z_n.err_s = "over (version) (@ZZZZZZ_VERSION2(" + i + ") > "
							+ ii_version_l.VERSION2 + ") old version ok (ZZZZ010121,ZZZZ010137,ZZZZ010511,ZZZZ010531)";
				return false;
			}
		}
		return true;
	}	
}
