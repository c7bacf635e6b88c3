/*
 * An add-on for the host's ICourierAddon contract that, on each invoice import, sends the number
 * of imported invoices to a web service. It lists QuickBooks Point of Sale and OSCommerce as its
 * supported modules. Most other hooks are empty or return fixed values. onInvoiceImport
 * authenticates, sends one XML request holding the count, and closes the ticket, keeping no state
 * between calls.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Services;
using SharedTools;
using SharedTools.DatabaseTools;
using AddonManager.Logic;
using AddonManager.Interfaces;
using System.Reflection;

namespace CourierAddons
{
    public class CourierAddon : ICourierAddon
    {
        #region ICourierAddon

        public string CourierAddonName
        {
            get
            {
                return "InvoiceAssistant";
            }
        }

        public string AddonVersion
        {
            get
            {
                // Read from the executing assembly's metadata, so the reported version follows the
                // build's assembly version.
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        public ArrayList SupportedAccountingModules
        {
            get
            {
                // A new list is built on every read, so changes a caller makes are not seen by
                // later reads.
                ArrayList list = new ArrayList();
                list.Add("QuickBooks Point of Sale");
                return list;
            }
        }

        public ArrayList SupportedShoppingCartModules
        {
            get
            {
                ArrayList list = new ArrayList();
                list.Add("OSCommerce");
                return list;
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
            // Opens and closes a connection at once; connect has no catch here, so a failure
            // reaches the caller of initialLoad.
            DatabaseConnector dConn = new DatabaseConnector(DatabaseConstants.databaseConnectionString);
            dConn.connect();
            dConn.disconnect();
        }

        public void button_Click(object sender, EventArgs e)
        {
            showSettings();
        }

        public void settings_Click(object sender, EventArgs e)
        {
            showSettings();
        }

        public void showSettings()
        {
        }

        public string menuText
        {
            get
            {
                return "";
            }
        }

        public string buttonText
        {
            get
            {
                return "";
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
                // A fresh 1x1 bitmap is created on every read.
                return new System.Drawing.Bitmap(1, 1);
            }
        }

        public void onSync(ref ArrayList itemUpdateList, ref ArrayList customerUpdateList, ref ArrayList categoryUpdateList)
        {
        }

        /// <summary>
        /// The ref lists are left untouched, so the caller's lists pass through unchanged.
        /// </summary>
        public void onEndSync(ref ArrayList itemUpdateList, ref ArrayList customerUpdateList, ref ArrayList categoryUpdateList) { }
        public void onInvoiceImport(ref ArrayList invoiceList)
        {
            // The outer catch discards every exception, including a null invoiceList, so reporting
            // can never make the import call throw.
            try{
                // Only the count is sent; for three invoices the request is
                // <RecordInvoice><InvoiceTickerUpdate Count="3" /></RecordInvoice>.
                string InvoicesRecorded = @"<RecordInvoice><InvoiceTickerUpdate Count=""" + invoiceList.Count + @""" /></RecordInvoice>";
                WebService ws = new WebService();
                ws.Timeout = 5000;
                // The service account's password is a setting of Courier's config.
                string connectionTicket = ws.authenticate("counter", System.Configuration.ConfigurationManager.AppSettings["InvoiceCounterPassword"]);
                // The finally closes the ticket even when sending throws, before the outer catch
                // discards the error.
                try
                {
                    ws.sendRequestXML(connectionTicket, InvoicesRecorded);
                }
                finally
                {
                    ws.closeConnection(connectionTicket);
                }
            }
            catch
            {
            }
        }
        public void dispose()
        {
        }

        public bool invisible()
        {
            return true;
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
