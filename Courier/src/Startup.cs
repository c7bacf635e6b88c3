using System;
using System.IO;
using System.Windows.Forms;
using Lic.Logic;
using Lic.Processes;
using ModuleManager;
using ModuleManager.Interfaces;
using ModuleManager.Interfaces.AccountingModuleInterfaces;
using SharedTools.DatabaseTools;
using SharedTools.EventLogger;
using SharedTools.StatusTools;

namespace Courier
{
    /// <summary>
    /// What the program sets up before the window works: the databases, the modules and the
    /// licence state.
    /// </summary>
    public static class Startup
    {
        /// <summary>
        /// Runs each statement of schema/file against the database; a table already there is kept.
        /// </summary>
        public static void applySchema(string connectionString, string file)
        {
            DatabaseConnector db = new DatabaseConnector(connectionString);
            db.connect();
            foreach (string statement in File.ReadAllText(Path.Combine(Path.Combine(Application.StartupPath, "schema"), file)).Split(';'))
            {
                if (statement.Trim() != string.Empty)
                    db.nonQuery(statement, true);
            }
            db.disconnect();
        }

        /// <summary>
        /// Creates the chosen modules, the synchronizer and processors of the accounting DLL, and
        /// sets every ModuleProcessor field; each module gets its status helper and an event log in
        /// its own database.
        /// </summary>
        public static void loadModules(string shoppingCartDll, string accountingDll, StatusHelper shoppingCartStatus, StatusHelper accountingStatus)
        {
            ModuleProcessor.shoppingCartModule = (IShoppingCartModule)create(shoppingCartDll, "ShoppingCartModules.ShoppingCartModule");
            ModuleProcessor.accountingModule = (IAccountingModule)create(accountingDll, "AccountingModules.AccountingModule");
            ModuleProcessor.accountingModuleSynchronizer = (IAccountingModuleSynchronizer)create(accountingDll, "AccountingModules.AccountingModuleSynchronizer");
            ModuleProcessor.accountingModuleCustomerProcessor = (ICustomerProcessor)create(accountingDll, "AccountingModules.CustomerProcessor");
            ModuleProcessor.accountingModuleDepartmentProcessor = (IDepartmentProcessor)create(accountingDll, "AccountingModules.DepartmentProcessor");
            ModuleProcessor.accountingModuleInvoiceImport = (IInvoiceImport)create(accountingDll, "AccountingModules.InvoiceImport");
            ModuleProcessor.accountingModuleItemProcessor = (IItemProcessor)create(accountingDll, "AccountingModules.ItemProcessor");
            ModuleProcessor.accountingModuleVendorProcessor = (IVendorProcessor)create(accountingDll, "AccountingModules.VendorProcessor");
            ModuleProcessor.accountingModuleDataBaseReader = (IItemDatabaseReader)create(accountingDll, "AccountingModules.ItemDatabaseReader");
            ModuleProcessor.accountingModuleInvoiceQue = (IInvoiceQue)create(accountingDll, "AccountingModules.InvoiceQue");

            IShoppingCartModule shop = ModuleProcessor.shoppingCartModule;
            IAccountingModule accounting = ModuleProcessor.accountingModule;
            shop.StatusHelper = shoppingCartStatus;
            accounting.StatusHelper = accountingStatus;
            applySchema(shop.DatabaseConnectionString, "module.sql");
            applySchema(accounting.DatabaseConnectionString, "module.sql");
            shop.EventLogger = new EventLogger(shop.DatabaseConnectionString);
            accounting.EventLogger = new EventLogger(accounting.DatabaseConnectionString);
            shop.initialSetup();
            accounting.initialSetup();
            shop.loadSettings();
            accounting.loadSettings();
        }

        private static object create(string dll, string typeName)
        {
            return Activator.CreateInstanceFrom(dll, typeName).Unwrap();
        }

        /// <summary>
        /// Runs the licence tests: VALID_DEMO for a demo, VALID_LICENSE for a registered key on
        /// this computer, INVALID when either fails or the copy is locked, expired or broken.
        /// </summary>
        public static int checkLicence()
        {
            bool demo = Tests.demoVersion();
            bool valid = Tests.validKey() && Tests.checkComputer();
            if (Tests.locked() || Tests.expired() || Tests.brokenSystem())
                return Constants.INVALID;
            if (demo)
                return Constants.VALID_DEMO;
            return valid && Tests.registered() ? Constants.VALID_LICENSE : Constants.INVALID;
        }
    }
}
