using System;
using System.IO.Compression; //;aa c;! get the CreateFromDirectory method; z;
using static System.IO.Directory;

/// <summary>
/// Returns 0 on success or 1 with the reason left in z_n.err_s.
/// </summary>
public class ii_zip_l
{
   private ii_z_l z_n; //; c;! reference to ii_z_l instance for messages, etc.;z;
   private int rc = 0; //; c;! return code;z;
   private string name_s = null; //; c;! file name or directory name;z;

   /**;c;
    c! ii_zip_l ;
    c! Constructor ;
    c! Takes an instance of ii_z_l and saves it in z_n;
    ;z;*/
   public ii_zip_l(ii_z_l z_ni)
   {
      z_n = z_ni;
   }

   /**;c;
    c! zip ;
    c! Takes a directory path (i.e. src/ja.01) or a path that ;
    c! ends in ".zip" (i.e. src/jascr.zip).;
    c! ;
    c! The arg name_si is the file or directory name. If the name ends with;
    c! .zip, the file is expanded to a directory with the same name without ;
    c! the .zip part. Otherwise the directory is zipped to name_si + ".zip";
    c! z;
    ;z;*/
   public int zip(string name_si)
   {
      // rc and name_s are reset on every call, so one instance can be reused, but calls must not
      // overlap.
      rc = 0;
      name_s = name_si;

      // The suffix test is made on the lower-cased name, so ".ZIP" also unpacks.
      if (z_n.ends_with_b(z_n.lower_s(name_s), ".zip")) return zip_to_dir();
      else return dir_to_zip();
   }
   private int zip_to_dir()
   {
      var name_next_s = z_n.substring_s( //; c;! The actual path where the files will be exported;z;
         name_s,
         0,
         z_n.length(name_s) - 4 // Remove the trailing ".zip"
      );

      if (z_n.ends_with_b(z_n.upper_s(name_next_s), ".I"))
      {
         z_n.err_s = name_next_s + " is ???.I";
         return 1;
      }
      else
      {
         try
         {
            if (!System.IO.File.Exists(name_s))
            {
               z_n.err_s = "not file (" + name_s + ")";
               return 1;
            }

            // An existing target folder is removed with its contents, since ExtractToDirectory
            // throws if a file it would write already exists.
            if (Exists(name_next_s))
               Delete(name_next_s, true);

            ZipFile.ExtractToDirectory(name_s, name_next_s); //; c;! This does all the work.;z;
            return 0;

         }
         catch (Exception e)
         {
            z_n.err_s = z_n.message_s(e);
            rc = 1;
         }
      }
      return rc;
   }
   private int dir_to_zip()
   {
      var name_next_s = name_s + ".zip";
      try
      {
         if (!Exists(name_s))
         {
            z_n.err_s = "not directory (" + name_s + ")";
            return 1;
         }


         // CreateFromDirectory throws if the archive exists, so any old archive is deleted first.
         if (System.IO.File.Exists(name_next_s))
            System.IO.File.Delete(name_next_s);

         
         ZipFile.CreateFromDirectory(name_s, name_next_s); //; c;! This does all the work.;z;
         return 0;

      }
      catch (Exception e)
      {
         z_n.err_s = z_n.message_s(e);
         rc = 1;
      }
      return rc;
   }

}
