/*
 * Plugs an Excel worksheet import into the host add-on manager by implementing its add-on
 * interface. Properties report a fixed name, menu and button text, the supported accounting and
 * shopping cart modules, and a version read from this assembly. Both the toolbar button and the
 * settings entry open the ImportWorkBook dialog. initialLoad creates the ExcelImport table that
 * holds field mappings, while the sync, invoice, upgrade and lifecycle hooks leave their arguments
 * untouched and do nothing.
 */
using System;
using System.Collections;

namespace CourierAddons
{
	/// <summary>
	/// Basic interface class for connecting to CourierSync program
	/// </summary>
	public class CourierAddon : AddonManager.Interfaces.ICourierAddon
	{       
        #region ICourierAddon Members

        public string CourierAddonName
        {
            get
            {
                return "Excel Import";
            }
        }

        public string AddonVersion
        {
            get
            {
                // GetExecutingAssembly returns the assembly containing this code, so the version
                // reported is the add-on's own and not the host program's.
                return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        public System.Collections.ArrayList SupportedAccountingModules
        {
            get 
            {
                // A new list is built on every read, so a caller that adds to or clears the
                // returned list does not affect later reads.
                System.Collections.ArrayList supportedAccountingSoftwareProducts = new System.Collections.ArrayList();
                supportedAccountingSoftwareProducts.Add("QuickBooks Point of Sale");
                return supportedAccountingSoftwareProducts;
            }
        }

        public System.Collections.ArrayList SupportedShoppingCartModules
        {
            get 
            {
                System.Collections.ArrayList supportedShoppingCarts = new System.Collections.ArrayList();
                supportedShoppingCarts.Add("OSCommerce");
                return supportedShoppingCarts;
            }
        }

        public void load()
        {

        }

        public void unload()
        {

        }

        public void initialLoad()
        {
            // Opens a connection with the host's shared connection string and creates the mapping
            // table. It has an auto-increment ID primary key and text columns MappingID,
            // ExcelField and TypeID, then disconnects.
            SharedTools.DatabaseTools.DatabaseConnector conn = new SharedTools.DatabaseTools.DatabaseConnector(AddonManager.Logic.DatabaseConstants.databaseConnectionString);

            conn.connect();

            conn.nonQuery("CREATE TABLE ExcelImport ( ID AUTOINCREMENT, MappingID Text, ExcelField Text, TypeID Text, PRIMARY KEY (ID));");
            
            conn.disconnect();
        }

        /// <summary>
        /// The button and the settings entry both route to showSettings, so either one opens the
        /// same import dialog.
        /// </summary>
        public void button_Click(object sender, System.EventArgs e)
        {
            showSettings();
        }

        public void settings_Click(object sender, System.EventArgs e)
        {
            showSettings();
        }

        public void showSettings()
        {
            UI.ImportWorkBook importWorkBook = new CourierAddons.UI.ImportWorkBook();
            // ShowDialog is modal, so this call blocks until the user closes the workbook dialog.
            importWorkBook.ShowDialog();
        }

        public string menuText
        {
            get 
            {
                return "Import Excel WorkSheet";
            }
        }

        public string buttonText
        {
            get
            {
                return "Import Excel WorkSheet";
            }
        }

        public bool showButton
        {
            get 
            {
                return true;
            }
        }

        public System.Drawing.Image buttonImage
        {
            get
            {
                // A new Bitmap is created on each read. The manifest name must match the embedded
                // image exactly, because a missing resource gives a null stream that the Bitmap
                // constructor rejects.
                return new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("ExcelImport.excelimport.png"));
            }
        }

        public void onSync(ref System.Collections.ArrayList itemUpdateList, ref System.Collections.ArrayList customerUpdateList, ref System.Collections.ArrayList categoryUpdateList)
        {
        }

        public void onEndSync(ref System.Collections.ArrayList itemUpdateList, ref System.Collections.ArrayList customerUpdateList, ref System.Collections.ArrayList categoryUpdateList)
        {
        }

        public void onInvoiceImport(ref System.Collections.ArrayList invoiceList)
        {
        }


        public void dispose()
        {

        }

        public bool invisible()
        {
            return false;
        }

        public void onUpgrade(string version)
        {
           
        }

        public bool worksWithDemo()
        {
            return true;
        }

        #endregion
    }
}
