using System;
using System.Collections;
using System.Drawing;

namespace AddonManager.Interfaces
{
    /// <summary>
    /// Contract every add-on DLL in the Addons folder meets; the add-on manager creates it by the
    /// fixed type name CourierAddons.CourierAddon.
    /// </summary>
    public interface ICourierAddon
    {
        string CourierAddonName { get; }
        string AddonVersion { get; }
        ArrayList SupportedAccountingModules { get; }
        ArrayList SupportedShoppingCartModules { get; }

        void load();
        void unload();
        /// <summary>
        /// Runs once, the first time the add-on is found, to create its tables.
        /// </summary>
        void initialLoad();

        void button_Click(Object sender, EventArgs e);
        void settings_Click(Object sender, EventArgs e);
        void showSettings();

        string menuText { get; }
        string buttonText { get; }
        bool showButton { get; }
        Image buttonImage { get; }

        /// <summary>
        /// Called with the update lists before they go to the shop, and again after.
        /// </summary>
        void onSync(ref ArrayList itemUpdateList, ref ArrayList customerUpdateList, ref ArrayList categoryUpdateList);
        void onEndSync(ref ArrayList itemUpdateList, ref ArrayList customerUpdateList, ref ArrayList categoryUpdateList);
        void onInvoiceImport(ref ArrayList invoiceList);

        void dispose();
        /// <summary>
        /// An invisible add-on shows neither button nor menu entry.
        /// </summary>
        bool invisible();
        void onUpgrade(string version);
        bool worksWithDemo();
    }
}
