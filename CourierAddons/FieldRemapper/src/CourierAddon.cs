/*
 * Adds a field-remapping step to the sync by implementing ICourierAddon with a fixed name,
 * supported modules, menu and button text, and a button that opens the MappingSetttings dialog.
 * initialLoad creates the FieldRemapper table and seeds its Enabled row. The dialog edits that
 * table, and onSync reads it. During onSync, when mapping is enabled and the accounting module is
 * QuickBooks Point of Sale, each table row pairs an accounting field (FieldID) with a shopping
 * cart field (MappedTo). Every item in the update list then has that cart property overwritten
 * with the text getMapValue reads from the item's accounting field. The other lifecycle hooks do
 * nothing.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Drawing;
using System.Resources;

using SharedTools.DatabaseTools;

using LogicProcessor.Structures;
using ModuleManager;

using AddonManager.Logic;
using AddonManager.Interfaces;

using CourierAddons.UI;
using CourierAddons.Processor;

namespace CourierAddons
{
    /// <summary>
    /// Of these members only initialLoad and onSync open the database; the dialog opened by
    /// showSettings does its own reads and writes.
    /// </summary>
    public class CourierAddon : ICourierAddon
    {
        public string CourierAddonName
        {
            get
            {
                return "Field Remapper";
            }
        }

        /// <summary>
        /// Reads the version of the assembly that holds this class, so the value follows that
        /// assembly's version rather than a constant.
        /// </summary>
        public string AddonVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }


        /// <summary>
        /// Builds a new one-entry list on every read, so a caller that changes the returned list
        /// does not affect later reads.
        /// </summary>
        public ArrayList SupportedAccountingModules
        {
            get
            {
                ArrayList retVal = new ArrayList();
                retVal.Add("QuickBooks Point of Sale");
                return retVal;
            }
        }

        public ArrayList SupportedShoppingCartModules
        {
            get
            {
                ArrayList retVal = new ArrayList();
                retVal.Add("OSCommerce");
                return retVal;
            }
        }

        /// <summary>
        /// load and unload are empty; the table is set up only in initialLoad.
        /// </summary>
        public void load()
        {

        }

        public void unload()
        {


        }


        /// <summary>
        /// Creates the FieldRemapper table of text pairs and seeds the Enabled row with True, so
        /// mapping starts switched on. onSync and the settings form both index the first result of
        /// a query for that row, so it must exist before either runs.
        /// </summary>
        public void initialLoad()
        {
            DatabaseConnector db;

            db = new DatabaseConnector(DatabaseConstants.databaseConnectionString);

            db.connect();
            
            //Create Tables
            db.nonQuery("CREATE TABLE FieldRemapper ( FieldID Text, MappedTo Text );");
            db.nonQuery("INSERT INTO FieldRemapper (FieldID, MappedTo) VALUES( 'Enabled', 'True' )");


            db.disconnect();
        }


        /// <summary>
        /// The toolbar button and the settings menu entry open the same modal dialog.
        /// </summary>
        public void button_Click(Object sender, EventArgs e)
        {
            showSettings();
        }

        public void settings_Click(Object sender, EventArgs e)
        {
            showSettings();
        }

        public void showSettings()
        {
            MappingSetttings settingsForm = new MappingSetttings();

            // ShowDialog blocks until the form closes; the form saves each change itself, so
            // nothing is read back here.
            settingsForm.ShowDialog();
        }


        /// <summary>
        /// menuText and buttonText give the same label.
        /// </summary>
        public string menuText
        {
            get { return "Item Field Remapper"; }
        }

        public string buttonText
        {
            get { return "Item Field Remapper"; }
        }

        public bool showButton
        {
            get { return true; }
        }


        public Image buttonImage
        {
            // Opens the embedded resource CourierAddons.map.png and builds a new Bitmap on every
            // read.
            get { return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("CourierAddons.map.png")); }
        }

        /// <summary>
        /// Rewrites items in the list in place; the customer and category lists are passed in but
        /// never touched. The finally below closes the connection even when a parse throws.
        /// </summary>
        public void onSync(ref ArrayList itemUpdateList, ref ArrayList customerUpdateList, ref ArrayList categoryUpdateList)
        {
            DatabaseConnector db = new DatabaseConnector(DatabaseConstants.databaseConnectionString);

            db.connect();
            try
            {
                ArrayList enabled = new ArrayList();
                // Each result row arrives as a string array, so [0][0] below is the MappedTo text
                // of the Enabled row.
                db.query("SELECT MappedTo FROM FieldRemapper WHERE FieldID = 'Enabled'", out enabled);

            
                // The string comparison is exact: only the text True turns mapping on, and False
                // or any other text leaves every item unchanged.
                if(((string[])enabled[0])[0] == "True")
                {
                    //Enabled
                    ArrayList mappedFields = new ArrayList();
                    // Each rec holds FieldID at [0], the accounting field to read, and MappedTo at
                    // [1], the item property to write.
                    db.query("SELECT FieldID, MappedTo FROM FieldRemapper WHERE FieldID <> 'Enabled'", out mappedFields);


                    foreach (ItemRecord item in itemUpdateList)
                    {
                        // Mappings run on the same item in the order the query returns them, so a
                        // later mapping that reads a property an earlier one wrote sees the new
                        // value. Example: with Item Number→Name first and Description1→Model
                        // second, Name takes the item number, and Model then takes that same item
                        // number, because Description1 reads Name.
                        foreach (string[] rec in mappedFields)
                        {
                            //QBPOS
                            if (ModuleManager.ModuleProcessor.accountingModule.AccountingModuleName == "QuickBooks Point of Sale")
                            {
                                // The module check repeats for every mapping; with any other
                                // accounting module no property changes, and a MappedTo not listed
                                // below is ignored.
                                switch (rec[1])
                                {
                                    // Shopping Cart ID and Accounting Package ID both overwrite
                                    // the same Id property.
                                    case "Shopping Cart ID":
                                        item.Id = getMapValue(rec[0], item);
                                        break;
                                    case "Accounting Package ID":
                                        item.Id = getMapValue(rec[0], item);
                                        break;
                                    case "Model":
                                        item.Model = getMapValue(rec[0], item);
                                        break;
                                    case "Item Number":
                                        item.ItemNumber = getMapValue(rec[0], item);
                                        break;
                                    case "Name":
                                        item.Name = getMapValue(rec[0], item);
                                        break;
                                    case "Product Page URL":
                                        item.ProductPageURL = getMapValue(rec[0], item);
                                        break;
                                    case "Full Description":
                                        item.FullDescription = getMapValue(rec[0], item);
                                        break;
                                    case "Price":
                                        // Double.Parse throws on text that is not a number, such
                                        // as the "" that getMapValue returns for a field it does
                                        // not know, and that exception leaves onSync.
                                        item.Price = Double.Parse(getMapValue(rec[0], item));
                                        break;
                                    case "Department Name":
                                        item.CategoryCode = getMapValue(rec[0], item);
                                        break;
                                    case "Vendor Name":
                                        item.VendorID = getMapValue(rec[0], item);
                                        break;
                                    case "Thumbnail URL":
                                        item.ThumbnailURL = getMapValue(rec[0], item);
                                        break;
                                    case "Image URL":
                                        item.ImageURL = getMapValue(rec[0], item);
                                        break;
                                    case "Weight":
                                        item.Weight = getMapValue(rec[0], item);
                                        break;
                                    case "Weight Measurement":
                                        item.WeightMeasurement = getMapValue(rec[0], item);
                                        break;
                                    case "Tax Code":
                                        item.TaxCode = getMapValue(rec[0], item);
                                        break;
                                    case "Long Description":
                                        item.LongDescription = getMapValue(rec[0], item);
                                        break;
                                    case "Width":
                                        item.Width = getMapValue(rec[0], item);
                                        break;
                                    case "Height":
                                        item.Height = getMapValue(rec[0], item);
                                        break;
                                    case "Depth":
                                        item.Depth = getMapValue(rec[0], item);
                                        break;
                                    case "Packing Code":
                                        item.PackingCode = getMapValue(rec[0], item);
                                        break;
                                    case "Quantity on Hand":
                                        // Both quantity targets go through Int32.Parse, so a
                                        // mapped Price such as 12.5 gives text that Int32.Parse
                                        // cannot read, and it throws.
                                        item.QuantityOnHand = Int32.Parse(getMapValue(rec[0], item));
                                        break;
                                    case "Quantity on Order":
                                        item.QuantityOnOrder = Int32.Parse(getMapValue(rec[0], item));
                                        break;
                                    case "Publish Product to Web":
                                        // Boolean.Parse accepts True or False in any case, which
                                        // matches what PublishProduct.ToString() produces through
                                        // getMapValue.
                                        item.PublishProduct = Boolean.Parse(getMapValue(rec[0], item));
                                        break;
                                    case "UPC Code":
                                        item.UpcCode = getMapValue(rec[0], item);
                                        break;
                                    case "Alternative Lookup Code":
                                        item.AlternativeLookupUnit = getMapValue(rec[0], item);
                                        break;
                                    case "Time Created":
                                        item.TimeCreated = getMapValue(rec[0], item);
                                        break;
                                    case "Time Modified":
                                        item.TimeModified = getMapValue(rec[0], item);
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                db.disconnect();
            }

        }

        /// <summary>
        /// Turns an accounting field name into the item's current value as text, with numbers and
        /// flags passed through ToString. Description1 reads Name, the same as Name does. Any name
        /// not listed returns an empty string rather than null.
        /// </summary>
        private string getMapValue(string accountingField, ItemRecord itemRecord)
        {
            switch (accountingField)
            {
                case "QBPOS ID":
                    return itemRecord.Id;
                case "Item Number":
                    return itemRecord.ItemNumber;
                case "Name":
                    return itemRecord.Name;
                case "Description1":
                    return itemRecord.Name;
                case "Description2":
                    return itemRecord.Description;
                case "Price":
                    return itemRecord.Price.ToString();
                case "Department Name":
                    return itemRecord.CategoryCode;
                case "Vendor Name":
                    return itemRecord.VendorID;
                case "Weight":
                    return itemRecord.Weight;
                case "Weight Measurement":
                    return itemRecord.WeightMeasurement;
                case "Tax Code":
                    return itemRecord.TaxCode;
                case "Quantity on Hand":
                    return itemRecord.QuantityOnHand.ToString();
                case "Quantity on Order":
                    return itemRecord.QuantityOnOrder.ToString();
                case "Publish Product to Web":
                    return itemRecord.PublishProduct.ToString();
                case "UPC Code":
                    return itemRecord.UpcCode;
                case "Alternative Lookup Code":
                    return itemRecord.AlternativeLookupUnit;
                case "Time Created":
                    return itemRecord.TimeCreated;
                case "Time Modified":
                    return itemRecord.TimeModified;
            }

            return string.Empty;
            


        }

        /// <summary>
        /// The remaining hooks are empty; only onSync does work during a sync.
        /// </summary>
        public void onEndSync(ref ArrayList itemUpdateList, ref ArrayList customerUpdateList, ref ArrayList categoryUpdateList)
        {

        }

        public void onInvoiceImport(ref ArrayList invoiceList)
        {


        }

        public void dispose()
        {

        }

        /// <summary>
        /// invisible and worksWithDemo return constant answers.
        /// </summary>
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

    }
}
