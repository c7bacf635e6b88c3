// STAND-IN: the accounting module is a separate product that talks to a point-of-sale program.
// This small replacement keeps the point-of-sale data (items, customers, departments, invoices) in
// an SQLite file (accounting.mdb) next to Courier.exe. Only what Courier calls is here.
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using ModuleManager.Interfaces;
using SharedTools.DatabaseTools;
using SharedTools.EventLogger;
using SharedTools.StatusTools;

namespace AccountingModules
{
    public class AccountingModule : IAccountingModule
    {
        private ArrayList companySettings = new ArrayList();

        public int INVOICESETTING { get { return 0; } }
        public string AccountingModuleName { get { return "QuickBooks Point of Sale"; } }
        public string AccountingPackageName { get { return "Point of Sale stand-in"; } }
        public ArrayList SupportedVersions { get { return new ArrayList(new string[] { "1.0" }); } }
        public string ModuleVersion { get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); } }

        public StatusHelper StatusHelper { get; set; }
        public EventLogger EventLogger { get; set; }
        public bool ImportAllowed { set { } }

        /// <summary>
        /// Index INVOICESETTING holds whether web orders are imported, as a boxed bool.
        /// </summary>
        public ArrayList CompanySettings { get { return companySettings; } set { companySettings = value; } }

        public string DatabaseConnectionString
        {
            get { return connectionString(); }
        }

        internal static string connectionString()
        {
            return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + @"\accounting.mdb;";
        }

        /// <summary>
        /// A check box that switches the import of web orders.
        /// </summary>
        public Form SettingsScreen
        {
            get
            {
                Form form = new Form();
                form.Text = "Accounting Settings";
                CheckBox importOrders = new CheckBox();
                importOrders.Text = "Import web orders";
                importOrders.AutoSize = true;
                importOrders.Checked = companySettings.Count > 0 && (bool)companySettings[INVOICESETTING];
                importOrders.CheckedChanged += delegate { saveImportSetting(importOrders.Checked); };
                form.Controls.Add(importOrders);
                return form;
            }
        }

        public bool initialSetup()
        {
            Store.run(delegate(DatabaseConnector db)
            {
                db.nonQuery("CREATE TABLE IF NOT EXISTS Settings (ID Integer PRIMARY KEY, ImportInvoices YESNO, LastRun Text, ServerName Text, CompanyName Text, Version Text)");
                db.nonQuery("INSERT OR IGNORE INTO Settings (ID, ImportInvoices, LastRun) VALUES (0, 1, '')");
                db.nonQuery("CREATE TABLE IF NOT EXISTS Items (Id Text PRIMARY KEY, ItemNumber Text, Name Text, Description Text, Price Double, QuantityOnHand Double, QuantityOnOrder Integer, Department Text, Vendor Text, Modified YESNO DEFAULT 1)");
                db.nonQuery("CREATE TABLE IF NOT EXISTS Customers (Id Text PRIMARY KEY, Name Text, Email Text, Modified YESNO DEFAULT 1)");
                db.nonQuery("CREATE TABLE IF NOT EXISTS Departments (Code Text PRIMARY KEY, Name Text, Modified YESNO DEFAULT 1)");
                db.nonQuery("CREATE TABLE IF NOT EXISTS Vendors (Id Text PRIMARY KEY, Name Text)");
                db.nonQuery("CREATE TABLE IF NOT EXISTS Invoices (Id Integer PRIMARY KEY, OrderId Text, Customer Text, Total Double, Imported Text)");
                db.nonQuery("CREATE TABLE IF NOT EXISTS InvoiceLines (InvoiceId Integer, ItemId Text, Quantity Integer, Price Double)");
            });
            return true;
        }

        public bool testNeededData()
        {
            loadSettings();
            return companySettings.Count > INVOICESETTING;
        }

        public bool testCompanyDataConnection()
        {
            return System.IO.File.Exists(Application.StartupPath + "/accounting.mdb");
        }

        public void loadSettings()
        {
            companySettings = new ArrayList();
            Store.run(delegate(DatabaseConnector db)
            {
                ArrayList rows = db.queryParams("SELECT ImportInvoices FROM Settings WHERE ID = 0");
                if (rows.Count > 0)
                    companySettings.Add(bool.Parse(((string[])rows[0])[0]));
            });
        }

        public void saveSettings(string serverName, string companyName, string version)
        {
            Store.run(delegate(DatabaseConnector db)
            {
                db.nonQueryParams("UPDATE Settings SET ServerName = @p0, CompanyName = @p1, Version = @p2 WHERE ID = 0", serverName, companyName, version);
            });
        }

        private void saveImportSetting(bool import)
        {
            Store.run(delegate(DatabaseConnector db)
            {
                db.nonQueryParams("UPDATE Settings SET ImportInvoices = @p0 WHERE ID = 0", import);
            });
            loadSettings();
        }

        public void showWizard()
        {
            SettingsScreen.ShowDialog();
        }

        public void markRecordModified(string id)
        {
            Store.run(delegate(DatabaseConnector db)
            {
                db.nonQueryParams("UPDATE Items SET Modified = 1 WHERE Id = @p0", id);
            });
        }

        public DateTime getLastRun()
        {
            DateTime lastRun = DateTime.MinValue;
            Store.run(delegate(DatabaseConnector db)
            {
                ArrayList rows = db.queryParams("SELECT LastRun FROM Settings WHERE ID = 0");
                if (rows.Count > 0)
                    DateTime.TryParse(((string[])rows[0])[0], out lastRun);
            });
            return lastRun;
        }

        public void onUpgrade(string version)
        {
            // The updater calls this on an instance of its own, which has no event logger yet.
            new EventLogger(DatabaseConnectionString).logEvent("Upgrade", "Accounting module upgraded to " + version);
        }
    }

    /// <summary>
    /// Opens accounting.mdb for one piece of work.
    /// </summary>
    internal static class Store
    {
        internal static void run(Action<DatabaseConnector> work)
        {
            DatabaseConnector db = new DatabaseConnector(AccountingModule.connectionString());
            db.connect();
            try
            {
                work(db);
            }
            finally
            {
                db.disconnect();
            }
        }
    }
}
