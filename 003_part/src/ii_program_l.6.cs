public partial class ii_program_l {
	/// <summary>
	/// Turns the pending JOIN settings into one clause and appends it to join_a. For example, LEFT2
	/// with keys A to B gives "LEFT OUTER JOIN t x" followed by "ON x.A=y.B", with no cancel
	/// filter.
	/// </summary>
	private void join_after_v() {
		string and_sq_s=" ON  ";
		// Each non-blank entry replaces the other-side key at the same position, and blank entries
		// keep the old one. For example, "K1,,K3" changes positions 0 and 2 only.
		sx=z_n.split_sx(join_key_s,',');
		for (i=0;i<z_n.count(sx);i++) {
			if (!z_n.equal_b(z_n.trim_s(sx[i]),"")) {
				z_n.remove_v(join_key_othor_a,i);
				z_n.insert_v(join_key_othor_a,i,z_n.trim_s(sx[i]));
			}
		}
		// Only the most recently added alias pair is used. The alias lists are not cleared
		// afterwards.
		j=z_n.count(join_alias_my_a)-1;
		string wk_s=(string)z_n.get_n(join_alias_my_a,j);
		// A trailing "2" is stripped from the keyword, and it also turns off the Z_CANCEL filter.
		w_s_n.s=z_n.ends_with_b(join_cmd_s,"2") ? z_n.substring_s(join_cmd_s,0,z_n.length(join_cmd_s)-1) : join_cmd_s;
		// COMMA gives a plain ", table alias" with no ON clause. INNER stays INNER JOIN, and any
		// other keyword gets OUTER added.
		w_s_n.s=(z_n.equal_b(join_cmd_s,"COMMA") ? ",":w_s_n.s+(!z_n.equal_b(w_s_n.s,"INNER") ? " OUTER":"")+" JOIN ")+join_table_s+" "+wk_s+z_n.new_line_s();
		if (!z_n.equal_b(join_cmd_s,"COMMA")) {
			for (i=0;i<z_n.count(join_key_my_a);i++) {
				// Keys are paired by position, so join_key_my_a[i] is matched with
				// join_key_othor_a[i].
				w_s_n.s=w_s_n.s+and_sq_s+(string)z_n.get_n(join_alias_my_a,j)+"."+(string)z_n.get_n(join_key_my_a,i)+"="+(string)z_n.get_n(join_alias_other_a,j)+"."+(string)z_n.get_n(join_key_othor_a,i)+z_n.new_line_s();
				// The first condition starts with ON and every later one with AND. With no keys,
				// the first condition that follows is the one that opens ON.
				and_sq_s=" AND ";
			}
			if (!z_n.equal_b(z_n.trim_s(join_on_s),"")) {
				// The parentheses keep any OR inside the extra condition from binding with the
				// surrounding ANDs.
				w_s_n.s=w_s_n.s+and_sq_s+"("+join_on_s+")"+z_n.new_line_s();
				and_sq_s=" AND ";
			}
			// Filters out cancelled rows on the alias at index j of join_alias_my_a. When there
			// are neither keys nor an extra condition, this filter alone forms the ON clause.
			if (!z_n.ends_with_b(join_cmd_s,"2")) {
				w_s_n.s=w_s_n.s+and_sq_s+(string)z_n.get_n(join_alias_my_a,j)+".Z_CANCEL=' '"+z_n.new_line_s();
			}
		}
		z_n.add_v(join_a,w_s_n.s);
		// This clears the settings for the next JOIN. join_table_s and the aliases are left as
		// they are.
		join_cmd_s="";
		join_key_s="";
		join_on_s="";
		z_n.clear_v(join_key_my_a);
		z_n.clear_v(join_key_othor_a);
	}
}
