/*
 * Builds a query's FROM entry from a table and alias, prepares an input word by editing, optional
 * trimming, $-substitution and upper-casing, and looks names up in the data, set, work and table
 * lists. Lookups use find_name_i as both start index and found position and leave the match in
 * find_name_data_n, so find_name_i must be set before each search.
 */
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Management;
public partial class ii_program_l {
	bool set_table_b () {
		// An alias starting with S is refused, and an empty one becomes X1.
		if (z_n.starts_with_b(table_alias_s,"S")) {
			z_n.err_s="bad (alias name S..) ("+table_alias_s+")"; return false;
			}
		if (z_n.equal_b(table_alias_s,"")) table_alias_s="X1";
		z_n.add_v(join_alias_my_a,table_alias_s);
		z_n.add_v(join_alias_other_a,"");
		z_n.add_v (join_a,"FROM "+table_s+" "+table_alias_s);
		z_n.add_v (keep_alias_a,table_alias_s);
		z_n.add_v (keep_table_a,table_s);
		if (0!=z_mt_n.sql_n.set_table(table_a,"&"+table_alias_s,z_mt_n.edit_s(table_s),z_n.inp_out_s,0)) return false;
		// A first result of "0" from set_table sets Z_CANCEL_WHERE in sw_a.
		if (z_n.equal_b(z_mt_n.sql_n.z_value_sx[0],"0")) z_mt_n.set_name_data_b(z_n.sw_a,"Z_CANCEL_WHERE","-");
		return true;
		}
	bool data_set_b (ii_zz_l s_ni) {return data_set_b(s_ni,0);}
	bool data_set_b (ii_zz_l s_ni,int sw_ii) {
		ii_zz_l a;
		a=new ii_zz_l(); z_n.prog_word_b(s_ni,"\t"); z_mt_n.edit_b(s_ni,s_ni.s);
		// sw_ii 2 trims before cutting spaces, 1 only cuts spaces, and 0 does neither.
		if (0!=sw_ii) {
			if (2==sw_ii) {s_ni.s=z_n.trim_s(s_ni.s);}
			z_mt_n.space_cut_v(s_ni);
			}
		if (z_n.equal_b(s_ni.s,"")) return true;
		if (!z_mt_n.edit_b(s_ni,s_ni.s)) return false;
		if (z_n.equal_b(s_ni.s,"")) return true;
		// Only a word starting with $ is substituted, but the word is upper-cased either way.
		if ('$'==z_n.get_c(s_ni.s,0)) {if (!set_data_b(s_ni,a,s_ni.s)) return false;}
		s_ni.s=z_n.upper_s(s_ni.s);
		return true;
		}
	public bool exit_b (string s_si,string cmd_si) {
		if (z_n.equal_b(now_kind_s,"SET","DATA","START")) {
			find_name_i=now_cnt;
			// The search starts at now_cnt, so a match there is accepted only for EXIT, and other
			// commands need a later entry.
			if(find_name_b(s_si,now_a)) if(find_name_i!=now_cnt || z_n.equal_b(cmd_si,"EXIT")) {exit_cnt=find_name_i; return true;}
			}
		z_n.err_s="not found (data name) "+cmd_si+"["+s_si+"]"; return false;
		}
	public bool find_name_b (string s_si) {
		/// return true:find / false:not find (set:-1)
		find_name_i=1; find_name_kind_s="DATA"; if (find_name_b(s_si,data_a)) return true;
		find_name_i=0; find_name_kind_s="SET"; if (find_name_b(s_si,set_a)) return true;
		find_name_i=0; find_name_kind_s="WORK"; if (find_name_b(s_si,work_a)) return true;
		find_name_i=0; find_name_kind_s="TABLE"; if (find_name_b(s_si,table_a)) return true;
		return false;
		}
	public bool find_name_b (string s_si,ArrayList a_ai) {
		s_si=z_n.upper_s(s_si);
		// Only the searched name is upper-cased, and a miss leaves find_name_i at -1.
		for (;z_n.count(a_ai)>find_name_i;find_name_i++) {
			if (z_n.equal_b(((ii_data_l)z_n.get_n(a_ai,find_name_i)).name_s,s_si)) {
				find_name_data_n=(ii_data_l)z_n.get_n(a_ai,find_name_i);
				return true;
				}
			}
		find_name_i=-1;	find_name_data_n=null;
		return false;
		}
	public int offset_x_i(int line_ii) {if (1==sw_x_scroll && line_ii>click_set_bottom) return scroll_x_offset; else return 0;}
	public int offset_y_i(int line_ii,int column_ii) {if (1==sw_y_scroll && line_ii>=scroll_y_line_top) return scroll_y_offset; else return 0;}
	public bool set_data_data_b (string name_si,ArrayList a_ai) {
		int c;
		for (c=0; z_n.count(a_ai)>c; c++) {
			if (z_n.equal_b(((ii_data_l)z_n.get_n(a_ai,c)).name_s,name_si)) {
				set_data_data_n=(ii_data_l)z_n.get_n(a_ai,c);
				set_data_data_s=set_data_data_n.data_s;
				// An empty type1_s gives type ' '.
				set_data_type_c=(1>z_n.length(set_data_data_n.type1_s))?' ':z_n.get_c(set_data_data_n.type1_s,0);
				return true;
				}
			}
		set_data_data_n=null;
		set_data_data_s="";set_data_type_c=' ';
		return false;
		}
	public string func_date_s (string si,int sw_date) {
		/// sw_date=0:date_ convert / 1:noconvert
		if (1==sw_date) return si; 
		// With date2 and date3 empty, "x" becomes date1+"x"+date4, and each non-empty middle part
		// adds itself and si again.
		return z_mt_n.db_n.date1_s+si+
				((z_n.equal_b(z_mt_n.db_n.date2_s,""))?"":z_mt_n.db_n.date2_s+si)+
				((z_n.equal_b(z_mt_n.db_n.date3_s,""))?"":z_mt_n.db_n.date3_s+si)+
				z_mt_n.db_n.date4_s;
		}
	public bool set_data_b (ii_zz_l s_ni,ii_zz_l type_c_ni,string s_si) {return set_data_b(s_ni,type_c_ni,s_si,0);}
	public bool set_data_b (ii_zz_l s_ni,ii_zz_l type_c_ni,string s_si,int sw_ii) {
		/// sw=0:data$ <=> s.s / sw=1:type <=> s.s -> (type_c,s.s)
		if (set_data_b(s_ni,type_c_ni,"",s_si,sw_ii)) return true;
		// After a failed direct lookup, names starting with one of these marks fail, and others
		// retry with a $ prefix when program_list_n.a has more than one entry.
		if (z_n.equal_b(z_n.get_c(s_si,0),'$','%','_','#','!','@','^',' ')) return false;
		if (z_n.count(z_mt_n.program_list_n.a)>1) return set_data_b(s_ni,type_c_ni,"$",s_si,sw_ii);
		return false;
		}
	}
