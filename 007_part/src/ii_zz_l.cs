using System;

/*;c;
 c! ii_zz_l ;
 c! ;
 c! In general, this class holds no objects, except fields that have true;
 c! values at the moment they are returned. The exception is the temporary;
 c! fields for literals.;
 c!   ;
 c! The lexer sets f_e (buf_e, buf_s), which determines what is set in this;
 c! object (x_e, x_f). Then the parser sets c (changed from what the lexer;
 c! left it as). (this overwrites -, *, etc.;
 c! The caller (usually parser) sets s or i for identifiers and literals to;
 c! keep re-calling these functions to a minimum; each time the lexer lexes a;
 c! new object, it sets s and i to 0 or "";
 c! ;
 c! This will allow deferred use of token properties for testability, by;
 c! creating a second instance that holds the lex values, while this class;
 c! instance holds the most recent token lexed (or scanned -- consumed);
 c! z;
 ;z;*/
public class ii_zz_l
{
   /*;c;
    c! c;
    c! Character value of token (%, &, ;, etc.);
    c! z;
    ;z;*/
   public char c = ' ';

   /*;c;
    c! d;
    c! Int and float values are set in here;
    c! z;
    ;z;*/
   public decimal d = 0;

   /*;c;
    c! o;
    c! Object type;
    c!   str;
    c!   int;
    c!   flt;
    c!   other;
    c! z;
    ;z;*/
   public double o = 0;

   /*;c;
    c! f;
    c! Num (after negative sign, if any);
    c! z;
    ;z;*/
   public float f = 0;

   /*;c;
    c! i;
    c! i_spt_l values;
    c! -1 = scan failed;
    c!  0 = txt (char);
    c!  1 = ;
    c!  2 =rep;
    c!  3 =c;
    c!  4 =abort;
    c! z;
    ;z;*/
   public int i = 0;

   /*;c;
    c! s;
    c! ;
    c! Identifiers and char (not in quotes) end up here;
    c! z;
    ;z;*/
   public string s="";

   /*;c;
    c! ii_zz_l();
    c! Constructor ;
    z;
    ;z;*/
   public ii_zz_l()
   {
   }
}
