using System.Windows.Forms;

namespace AddonManager.Logic
{
    public class DatabaseConstants
    {
        /// <summary>
        /// The host's shared database, where add-ons keep their tables.
        /// </summary>
        public static string databaseConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + @"\courier.mdb;Jet OLEDB:Database Password=";
    }
}
