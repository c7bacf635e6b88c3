// STAND-IN: the web-shop module is a separate product that talks to a live web shop. This small
// replacement keeps the shop's catalogue, customers and orders in an SQLite file (shop.mdb) next to
// Courier.exe, so a sync really moves records in and out of it. Only what Courier calls is here.
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using LogicProcessor.Structures;
using ModuleManager.Interfaces;
using SharedTools.DatabaseTools;
using SharedTools.EventLogger;
using SharedTools.StatusTools;

namespace ShoppingCartModules
{
    public class ShoppingCartModule : IShoppingCartModule
    {
        private ArrayList itemUpdateList = new ArrayList();
        private ArrayList categoryUpdateList = new ArrayList();
        private ArrayList customerUpdateList = new ArrayList();
        private ArrayList orderImportList = new ArrayList();

        public string LoginID { get; set; }
        public string LoginPassword { get; set; }
        public ArrayList ItemUpdateList { get { return itemUpdateList; } set { itemUpdateList = value; } }
        public ArrayList CategoryUpdateList { get { return categoryUpdateList; } set { categoryUpdateList = value; } }
        public ArrayList CustomerUpdateList { get { return customerUpdateList; } set { customerUpdateList = value; } }
        public ArrayList OrderImportList { get { return orderImportList; } set { orderImportList = value; } }

        public string ShoppingCartModuleName { get { return "Local Shop"; } }
        public string ShoppingCartName { get { return "Local Shop"; } }
        public string ModuleVersion { get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); } }
        public bool requireItemLookup { get { return false; } }
        public string webServiceFileSubFix { get { return "_shop"; } }

        public StatusHelper StatusHelper { get; set; }
        public EventLogger EventLogger { get; set; }

        public string DatabaseConnectionString
        {
            get { return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + @"\shop.mdb;"; }
        }

        /// <summary>
        /// Creates the shop's own tables; tables already there are kept.
        /// </summary>
        public bool initialSetup()
        {
            run(delegate(DatabaseConnector db)
            {
                db.nonQuery("CREATE TABLE IF NOT EXISTS Items (Id Text PRIMARY KEY, ItemNumber Text, Name Text, Description Text, Price Double, Quantity Double, Category Text)");
                db.nonQuery("CREATE TABLE IF NOT EXISTS Customers (Id Text PRIMARY KEY, Name Text, Email Text)");
                db.nonQuery("CREATE TABLE IF NOT EXISTS Categories (Code Text PRIMARY KEY, Name Text)");
                db.nonQuery("CREATE TABLE IF NOT EXISTS Orders (OrderId Text PRIMARY KEY, CustomerId Text, CustomerName Text, OrderDate Text, Total Double, Imported YESNO DEFAULT 0, AccountingID Text)");
                db.nonQuery("CREATE TABLE IF NOT EXISTS OrderLines (OrderId Text, ItemId Text, Quantity Integer, Price Double)");
                db.nonQuery("CREATE TABLE IF NOT EXISTS Login (LoginID Text, LoginPassword Text)");
                db.nonQuery("CREATE TABLE IF NOT EXISTS WebServiceFiles (Name Text PRIMARY KEY, Version Text)");
            });
            return true;
        }

        public bool testNeededData()
        {
            return System.IO.File.Exists(Application.StartupPath + "/shop.mdb");
        }

        /// <summary>
        /// Stores the update lists that the sync handed over.
        /// </summary>
        public void doUpdates()
        {
            StatusHelper.displayCurrentProgress("Sending updates to the shop");
            StatusHelper.SetCurrentProgressLimit(itemUpdateList.Count + customerUpdateList.Count + categoryUpdateList.Count);
            run(delegate(DatabaseConnector db)
            {
                foreach (ItemRecord item in itemUpdateList)
                {
                    db.nonQueryParams("INSERT OR REPLACE INTO Items (Id, ItemNumber, Name, Description, Price, Quantity, Category) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                        item.Id, item.ItemNumber, item.Name, item.Description, item.Price, item.QuantityOnHand, item.CategoryCode);
                    StatusHelper.IncrimentCurrentProgress(1);
                }
                foreach (Hashtable customer in customerUpdateList)
                {
                    db.nonQueryParams("INSERT OR REPLACE INTO Customers (Id, Name, Email) VALUES (@p0, @p1, @p2)", customer["ID"], customer["Name"], customer["Email"]);
                    StatusHelper.IncrimentCurrentProgress(1);
                }
                foreach (Hashtable category in categoryUpdateList)
                {
                    db.nonQueryParams("INSERT OR REPLACE INTO Categories (Code, Name) VALUES (@p0, @p1)", category["Code"], category["Name"]);
                    StatusHelper.IncrimentCurrentProgress(1);
                }
            });
            EventLogger.logEvent("Shop Update", itemUpdateList.Count + " items, " + customerUpdateList.Count + " customers, " + categoryUpdateList.Count + " categories");
            StatusHelper.displayCurrentProgress("Shop updated");
        }

        /// <summary>
        /// Hands the orders not yet imported to OrderImportList.
        /// </summary>
        public void doImport()
        {
            orderImportList = new ArrayList();
            foreach (XmlNode order in getInvoiceList(string.Empty).SelectNodes("/Orders/Order"))
            {
                XmlDocument single = new XmlDocument();
                single.AppendChild(single.ImportNode(order, true));
                orderImportList.Add(processXMLOrder(single));
            }
            EventLogger.logEvent("Order Export", orderImportList.Count + " orders handed to accounting");
        }

        /// <summary>
        /// The orders not yet imported, as &lt;Orders&gt;&lt;Order&gt;&lt;Line/&gt;&lt;/Order&gt;&lt;/Orders&gt;.
        /// </summary>
        public XmlDocument getInvoiceList(string lastSyncID)
        {
            XmlDocument list = new XmlDocument();
            XmlElement root = list.CreateElement("Orders");
            list.AppendChild(root);
            run(delegate(DatabaseConnector db)
            {
                foreach (string[] order in db.queryParams("SELECT OrderId, CustomerId, CustomerName, OrderDate, Total FROM Orders WHERE Imported = 0 ORDER BY OrderId"))
                {
                    XmlElement node = list.CreateElement("Order");
                    string[] names = { "ID", "CustomerID", "Customer", "Date", "Total" };
                    for (int i = 0; i < names.Length; i++)
                        node.SetAttribute(names[i], order[i]);
                    foreach (string[] line in db.queryParams("SELECT ItemId, Quantity, Price FROM OrderLines WHERE OrderId = @p0", order[0]))
                    {
                        XmlElement lineNode = list.CreateElement("Line");
                        lineNode.SetAttribute("Item", line[0]);
                        lineNode.SetAttribute("Quantity", line[1]);
                        lineNode.SetAttribute("Price", line[2]);
                        node.AppendChild(lineNode);
                    }
                    root.AppendChild(node);
                }
            });
            return list;
        }

        public OrderRecord processXMLOrder(XmlDocument orderXML)
        {
            XmlElement node = orderXML.DocumentElement;
            OrderRecord order = new OrderRecord();
            order.OrderId = node.GetAttribute("ID");
            order.CustomerId = node.GetAttribute("CustomerID");
            order.CustomerName = node.GetAttribute("Customer");
            order.OrderDate = node.GetAttribute("Date");
            order.Total = double.Parse(node.GetAttribute("Total"));
            foreach (XmlElement line in node.SelectNodes("Line"))
            {
                ItemRecord item = new ItemRecord();
                item.Id = line.GetAttribute("Item");
                item.QuantityOnOrder = int.Parse(line.GetAttribute("Quantity"));
                item.Price = double.Parse(line.GetAttribute("Price"));
                order.Items.Add(item);
            }
            return order;
        }

        public void saveLastInvoice(string orderID, bool success, string accountingID)
        {
            run(delegate(DatabaseConnector db)
            {
                db.nonQueryParams("UPDATE Orders SET Imported = @p0, AccountingID = @p1 WHERE OrderId = @p2", success, accountingID, orderID);
            });
        }

        public bool testAccount(string username, string password)
        {
            bool found = false;
            run(delegate(DatabaseConnector db)
            {
                found = db.queryParams("SELECT LoginID FROM Login WHERE LoginID = @p0 AND LoginPassword = @p1", username, password).Count > 0;
            });
            return found;
        }

        public void loadSettings()
        {
            run(delegate(DatabaseConnector db)
            {
                ArrayList login = db.queryParams("SELECT LoginID, LoginPassword FROM Login");
                if (login.Count > 0)
                {
                    LoginID = ((string[])login[0])[0];
                    LoginPassword = ((string[])login[0])[1];
                }
            });
        }

        public Hashtable getWebServiceFileVersions()
        {
            Hashtable versions = new Hashtable();
            run(delegate(DatabaseConnector db)
            {
                foreach (string[] file in db.queryParams("SELECT Name, Version FROM WebServiceFiles"))
                    versions[file[0]] = file[1];
            });
            return versions;
        }

        public void onUpgrade(string version)
        {
            // The updater calls this on an instance of its own, which has no event logger yet.
            new EventLogger(DatabaseConnectionString).logEvent("Upgrade", "Shop module upgraded to " + version);
        }

        public void showSettings()
        {
            MessageBox.Show("The shop's data is kept in " + Application.StartupPath + "/shop.mdb", ShoppingCartModuleName);
        }

        public void storeIP(string ip) { }
        public void testInvoiceImportconnection() { }
        public void sendPortAndIPToServer(string port, string IP) { }
        public void sendIPToServer(string IP) { }

        private void run(Action<DatabaseConnector> work)
        {
            DatabaseConnector db = new DatabaseConnector(DatabaseConnectionString);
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
