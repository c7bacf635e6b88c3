/*
 * Gathers the file name, password and integer indexes for an Access database, and builds the Jet
 * OLE DB connection string that opens it.
 */
using System.Data.OleDb;
using System.Windows.Forms;

namespace Updater.Logic
{
    public class DatabaseConstants
    {
        public const string DATABASENAME = "fileManager.mdb";
        public const string DATABASE_PASSWORD = "<DATABASE_PASSWORD>";


        public const int UPGRADE_ID = 0;
        public const int UPGRADE_MODULEFILE = 1;
        public const int UPGRADE_TEMPFILE = 2;
        public const int UPGRADE_RESTARTNOW = 3;
        public const int UPGRADE_EXECUTENOW = 4;

        public const int FILE_ID = 0;
        public const int FILE_FILE = 1;
        public const int FILE_VERSION = 2;

        

        /// <summary>
        /// Built once, when the class is first used, from the startup folder; the file name is
        /// written out here rather than taken from DATABASENAME, so both must change together.
        /// </summary>
        public static string databaseConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + @"\fileManager.mdb;Jet OLEDB:Database Password="+DATABASE_PASSWORD;



    }
}
