/*
 * Declares the contract for a shopping-cart plugin: login credentials, read-write lists of items,
 * categories, customers and orders, identity data, shared status and logging helpers, and calls
 * for settings, connection tests, invoice retrieval and IP reporting. ModuleProcessor finds
 * implementations by this interface's name and creates ShoppingCartModules.ShoppingCartModule from
 * the matching DLL.
 */
using System.Collections;
using System.Xml;
using LogicProcessor.Structures;
using System.Data.OleDb;
using System.Windows.Forms;
using SharedTools.StatusTools;
using SharedTools.EventLogger;

namespace ModuleManager.Interfaces
{
    public interface IShoppingCartModule
    {

        string LoginID { set; get; }                
        string LoginPassword { set; get; }          
                                          
        ArrayList ItemUpdateList { set; get; }
        ArrayList CategoryUpdateList { set; get; }
        ArrayList CustomerUpdateList { set; get; }         
        ArrayList OrderImportList { set; get; }

        string ShoppingCartModuleName { get; }
        string ShoppingCartName { get; }
        string ModuleVersion { get; }
        /// <summary>
        /// This member is read-only and lower-case, unlike the write-only RequireItemLookup on
        /// IAccountingModuleSynchronizer and IInvoiceImport.
        /// </summary>
        bool requireItemLookup { get; }
 
        StatusHelper StatusHelper { get;  set; }
        EventLogger EventLogger { get; set; }
  
        void doUpdates();
        void doImport();
        void showSettings();
        void loadSettings();
        bool testAccount(string username, string password);
        /// <summary>
        /// getInvoiceList takes the last synchronized ID and returns XML, and processXMLOrder takes
        /// an order document and returns an OrderRecord.
        /// </summary>
        XmlDocument getInvoiceList(string lastSyncID);        
        void storeIP(string ip);
        string DatabaseConnectionString { get; }
        void saveLastInvoice(string orderID, bool success, string accountingID);
        LogicProcessor.Structures.OrderRecord processXMLOrder(XmlDocument orderXML);
        void testInvoiceImportconnection();
        void sendPortAndIPToServer(string port, string IP);
        void sendIPToServer(string IP);
        bool initialSetup();
        bool testNeededData();
        void onUpgrade(string version);
        Hashtable getWebServiceFileVersions();

        string webServiceFileSubFix { get; } 

    }

}
