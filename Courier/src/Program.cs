using System;
using System.Windows.Forms;

namespace Courier
{
    public static class Program
    {
        /// <summary>
        /// Creates the program's databases where they are missing, installs updates downloaded on
        /// the last run, records the installed versions and opens the main window.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Startup.applySchema(AddonManager.Logic.DatabaseConstants.databaseConnectionString, "courier.sql");
            Startup.applySchema(Updater.Logic.DatabaseConstants.databaseConnectionString, "fileManager.sql");
            Updater.Tools.Updater.processUpdates();
            Updater.Tools.Updater.checkUpdates();
            Application.Run(new MainWindow());
        }
    }
}
