using SharedTools.ErrorReportingTools;
using System.IO;
using System.Windows.Forms;
using System.Data.OleDb;

namespace SharedTools.DatabaseTools
{
    public static class DatabaseMaintenance
    {
        public static bool backupDatabase(string file)
        {
            try
            {
                // The copy goes to the current working directory under the source's base name with
                // a .cdb extension, overwriting any earlier backup; a failure returns false.
                File.Copy(file, Path.GetFileNameWithoutExtension(file) + ".cdb", true);
            }catch
            { return false; }
            return true;
        }

        public static void restoreDatabase(string file, bool keepOld)
        {
            if (keepOld)
                File.Copy(Path.GetFileNameWithoutExtension(file) + ".mdb", Path.GetFileNameWithoutExtension(file) + ".old", true);
            // Overwrites the .mdb in the working directory, so when keepOld is set the .old copy
            // above must run first.
            File.Copy(file, Path.GetFileNameWithoutExtension(file) + ".mdb", true);
        }
    }
}
