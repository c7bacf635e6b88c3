using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using AddonManager.Interfaces;
using SharedTools.DatabaseTools;

namespace AddonManager.Logic
{
    /// <summary>
    /// Loads the add-ons of the Addons folder and passes the sync's lists through them.
    /// </summary>
    public static class AddonProcessor
    {
        public static ArrayList addons = new ArrayList();

        /// <summary>
        /// Creates CourierAddons.CourierAddon from every DLL in Addons. An add-on not yet listed in
        /// the Addons table runs initialLoad once and is listed; under the demo licence only an
        /// add-on whose worksWithDemo is true is loaded. A DLL that fails is skipped.
        /// </summary>
        public static void loadAddons(bool demo)
        {
            addons = new ArrayList();
            string folder = Path.Combine(Application.StartupPath, "Addons");
            if (!Directory.Exists(folder))
                return;
            string[] files = Directory.GetFiles(folder, "*.dll");
            Array.Sort(files);
            foreach (string file in files)
            {
                try
                {
                    ICourierAddon addon = (ICourierAddon)Activator.CreateInstanceFrom(file, "CourierAddons.CourierAddon").Unwrap();
                    if (demo && !addon.worksWithDemo())
                        continue;
                    DatabaseConnector db = new DatabaseConnector(DatabaseConstants.databaseConnectionString);
                    db.connect();
                    bool installed = db.queryParams("SELECT Name FROM Addons WHERE Name = @p0", addon.CourierAddonName).Count > 0;
                    db.disconnect();
                    if (!installed)
                    {
                        addon.initialLoad();
                        db.connect();
                        db.nonQueryParams("INSERT INTO Addons (Name, Version) VALUES (@p0, @p1)", addon.CourierAddonName, addon.AddonVersion);
                        db.disconnect();
                    }
                    addon.load();
                    addons.Add(addon);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Hands the shop's update lists to every add-on before the shop gets them.
        /// </summary>
        public static void onSync()
        {
            ArrayList items = ModuleManager.ModuleProcessor.shoppingCartModule.ItemUpdateList;
            ArrayList customers = ModuleManager.ModuleProcessor.shoppingCartModule.CustomerUpdateList;
            ArrayList categories = ModuleManager.ModuleProcessor.shoppingCartModule.CategoryUpdateList;
            foreach (ICourierAddon addon in addons)
                addon.onSync(ref items, ref customers, ref categories);
            ModuleManager.ModuleProcessor.shoppingCartModule.ItemUpdateList = items;
            ModuleManager.ModuleProcessor.shoppingCartModule.CustomerUpdateList = customers;
            ModuleManager.ModuleProcessor.shoppingCartModule.CategoryUpdateList = categories;
        }

        public static void onEndSync()
        {
            ArrayList items = ModuleManager.ModuleProcessor.shoppingCartModule.ItemUpdateList;
            ArrayList customers = ModuleManager.ModuleProcessor.shoppingCartModule.CustomerUpdateList;
            ArrayList categories = ModuleManager.ModuleProcessor.shoppingCartModule.CategoryUpdateList;
            foreach (ICourierAddon addon in addons)
                addon.onEndSync(ref items, ref customers, ref categories);
        }

        /// <summary>
        /// Hands the imported orders to every add-on before the accounting import records them.
        /// </summary>
        public static void onInvoiceImport()
        {
            ArrayList invoices = ModuleManager.ModuleProcessor.accountingModuleSynchronizer.InvoiceRecords;
            foreach (ICourierAddon addon in addons)
                addon.onInvoiceImport(ref invoices);
            ModuleManager.ModuleProcessor.accountingModuleSynchronizer.InvoiceRecords = invoices;
        }
    }
}
