// STAND-IN: the accounting module's synchronizer and processors (see AccountingModule.cs). They
// read and write accounting.mdb; a record changed since the last sync has Modified set.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using LogicProcessor.Structures;
using ModuleManager;
using ModuleManager.Interfaces.AccountingModuleInterfaces;
using SharedTools.DatabaseTools;

namespace AccountingModules
{
    /// <summary>
    /// Gathers the changed records through the processors and imports the shop's orders.
    /// </summary>
    public class AccountingModuleSynchronizer : IAccountingModuleSynchronizer
    {
        private ArrayList itemUpdateList = new ArrayList();
        private ArrayList customerUpdateList = new ArrayList();
        private ArrayList categoryUpdateList = new ArrayList();

        public ArrayList ItemUpdateList { get { return itemUpdateList; } }
        public ArrayList CustomerUpdateList { get { return customerUpdateList; } }
        public ArrayList CategoryUpdateList { get { return categoryUpdateList; } }
        public ArrayList InvoiceRecords { get; set; }
        public bool RequireItemLookup { set { } }

        public void getUpdateObjects()
        {
            ModuleProcessor.accountingModuleItemProcessor.getItemsList();
            itemUpdateList = ModuleProcessor.accountingModuleItemProcessor.ItemRecordsToUpdate;
            ModuleProcessor.accountingModuleItemProcessor.updateItemDB();

            ModuleProcessor.accountingModuleCustomerProcessor.getCustomerList();
            customerUpdateList = ModuleProcessor.accountingModuleCustomerProcessor.CustomerUpdateList;

            ModuleProcessor.accountingModuleDepartmentProcessor.getDepartment();
            categoryUpdateList = new ArrayList();
            foreach (DictionaryEntry department in ModuleProcessor.accountingModuleDepartmentProcessor.DepartmentUpdateList)
            {
                Hashtable category = new Hashtable();
                category["Code"] = department.Key;
                category["Name"] = department.Value;
                categoryUpdateList.Add(category);
            }
            Store.run(delegate(DatabaseConnector db)
            {
                db.nonQueryParams("UPDATE Settings SET LastRun = @p0 WHERE ID = 0", DateTime.Now.ToString("s"));
            });
        }

        public void doImport(bool quiet)
        {
            ModuleProcessor.accountingModuleInvoiceImport.InvoiceRecords = InvoiceRecords;
            ModuleProcessor.accountingModuleInvoiceImport.importInvoices();
        }
    }

    public class ItemProcessor : IItemProcessor
    {
        private ArrayList itemRecordsToUpdate = new ArrayList();
        private ArrayList itemRecordsToImport = new ArrayList();

        public DateTime TimeModified { set { } }
        public ArrayList ItemRecordsToUpdate { get { return itemRecordsToUpdate; } }
        public ArrayList ItemRecordsToImport { set { itemRecordsToImport = value; } }

        /// <summary>
        /// Adds the items as new point-of-sale items, marked modified so the next sync sends them.
        /// </summary>
        public void importItems()
        {
            Store.run(delegate(DatabaseConnector db)
            {
                foreach (ItemRecord item in itemRecordsToImport)
                {
                    string id = item.Id == string.Empty ? Guid.NewGuid().ToString("N") : item.Id;
                    db.nonQueryParams("INSERT OR REPLACE INTO Items (Id, ItemNumber, Name, Description, Price, QuantityOnHand, QuantityOnOrder, Department, Modified) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, 1)",
                        id, item.ItemNumber, item.Name, item.Description, item.Price, item.QuantityOnHand, item.QuantityOnOrder, item.CategoryCode);
                    ModuleProcessor.accountingModule.StatusHelper.IncrimentCurrentProgress(1);
                }
            });
            ModuleProcessor.accountingModule.EventLogger.logEvent("Item Import", itemRecordsToImport.Count + " items imported");
        }

        public void importItems(object sender, DoWorkEventArgs e) { importItems(); }

        /// <summary>
        /// Lists the items modified since the last sync.
        /// </summary>
        public void getItemsList()
        {
            itemRecordsToUpdate = ItemDatabaseReader.readItems("WHERE Modified = 1");
        }

        public void getItemsList(object sender, DoWorkEventArgs e) { getItemsList(); }

        /// <summary>
        /// Marks the listed items as sent.
        /// </summary>
        public void updateItemDB()
        {
            Store.run(delegate(DatabaseConnector db)
            {
                foreach (ItemRecord item in itemRecordsToUpdate)
                    db.nonQueryParams("UPDATE Items SET Modified = 0 WHERE Id = @p0", item.Id);
            });
        }
    }

    public class ItemDatabaseReader : IItemDatabaseReader
    {
        public ArrayList getItemsForUpdate() { return readItems("WHERE Modified = 1"); }
        public ArrayList getAllItems() { return readItems(string.Empty); }
        public ArrayList getAllItemsConverted() { return readItems(string.Empty); }
        public DataTable getAllItems(DataTable dataResults, OleDbDataAdapter dAdapter) { return dataResults; }

        internal static ArrayList readItems(string where)
        {
            ArrayList items = new ArrayList();
            Store.run(delegate(DatabaseConnector db)
            {
                foreach (string[] row in db.queryParams("SELECT Id, ItemNumber, Name, Description, Price, QuantityOnHand, QuantityOnOrder, Department, Vendor FROM Items " + where + " ORDER BY Id"))
                {
                    ItemRecord item = new ItemRecord();
                    item.Id = row[0];
                    item.ItemNumber = row[1];
                    item.Name = row[2];
                    item.Description = row[3];
                    item.Price = row[4] == string.Empty ? 0 : double.Parse(row[4]);
                    item.QuantityOnHand = row[5] == string.Empty ? 0 : double.Parse(row[5]);
                    item.QuantityOnOrder = row[6] == string.Empty ? 0 : int.Parse(row[6]);
                    item.CategoryCode = row[7];
                    item.VendorID = row[8];
                    item.PublishProduct = true;
                    items.Add(item);
                }
            });
            return items;
        }
    }

    public class CustomerProcessor : ICustomerProcessor
    {
        private ArrayList customerUpdateList = new ArrayList();

        public ArrayList CustomerUpdateList { get { return customerUpdateList; } }
        public ArrayList ExportFilters { set { } }
        public int ExportType { set { } }
        public DateTime TimeModified { set { } }

        /// <summary>
        /// Lists the customers modified since the last sync, each a Hashtable of ID, Name and
        /// Email, and marks them as sent.
        /// </summary>
        public void getCustomerList()
        {
            customerUpdateList = new ArrayList();
            Store.run(delegate(DatabaseConnector db)
            {
                foreach (string[] row in db.queryParams("SELECT Id, Name, Email FROM Customers WHERE Modified = 1"))
                {
                    Hashtable customer = new Hashtable();
                    customer["ID"] = row[0];
                    customer["Name"] = row[1];
                    customer["Email"] = row[2];
                    customerUpdateList.Add(customer);
                }
                db.nonQuery("UPDATE Customers SET Modified = 0");
            });
        }

        public void getCustomerList(object sender, DoWorkEventArgs e) { getCustomerList(); }
    }

    public class DepartmentProcessor : IDepartmentProcessor
    {
        private Hashtable departmentUpdateList = new Hashtable();

        public DateTime TimeModified { set { } }
        public Hashtable DepartmentUpdateList { get { return departmentUpdateList; } }

        public void getDepartment()
        {
            departmentUpdateList = new Hashtable();
            Store.run(delegate(DatabaseConnector db)
            {
                foreach (string[] row in db.queryParams("SELECT Code, Name FROM Departments WHERE Modified = 1"))
                    departmentUpdateList[row[0]] = row[1];
                db.nonQuery("UPDATE Departments SET Modified = 0");
            });
        }

        public void getDepartment(object sender, DoWorkEventArgs e) { getDepartment(); }
    }

    public class VendorProcessor : IVendorProcessor
    {
        private Hashtable vendorList = new Hashtable();

        public Hashtable VendorList { get { return vendorList; } }

        public void getVendors()
        {
            vendorList = new Hashtable();
            Store.run(delegate(DatabaseConnector db)
            {
                foreach (string[] row in db.queryParams("SELECT Id, Name FROM Vendors"))
                    vendorList[row[1]] = row[0];
            });
        }

        public void getVendors(object sender, DoWorkEventArgs e) { getVendors(); }

        public string getVendorID(string vendorName)
        {
            getVendors();
            return (string)vendorList[vendorName] ?? string.Empty;
        }
    }

    /// <summary>
    /// Records each shop order as an invoice, takes the sold quantities off hand and tells the
    /// shop which invoice took the order.
    /// </summary>
    public class InvoiceImport : IInvoiceImport
    {
        private ArrayList invoiceRecords = new ArrayList();

        public ArrayList InvoiceRecords { set { invoiceRecords = value; } }
        public bool RequireItemLookup { set { } }

        public void importInvoices()
        {
            foreach (OrderRecord order in invoiceRecords)
            {
                string invoiceId = string.Empty;
                Store.run(delegate(DatabaseConnector db)
                {
                    db.nonQueryParams("INSERT INTO Invoices (OrderId, Customer, Total, Imported) VALUES (@p0, @p1, @p2, @p3)", order.OrderId, order.CustomerName, order.Total, DateTime.Now.ToString("s"));
                    invoiceId = ((string[])db.queryParams("SELECT last_insert_rowid()")[0])[0];
                    foreach (ItemRecord line in order.Items)
                    {
                        db.nonQueryParams("INSERT INTO InvoiceLines (InvoiceId, ItemId, Quantity, Price) VALUES (@p0, @p1, @p2, @p3)", invoiceId, line.Id, line.QuantityOnOrder, line.Price);
                        db.nonQueryParams("UPDATE Items SET QuantityOnHand = QuantityOnHand - @p0, Modified = 1 WHERE Id = @p1", line.QuantityOnOrder, line.Id);
                    }
                });
                ModuleProcessor.shoppingCartModule.saveLastInvoice(order.OrderId, true, invoiceId);
            }
            ModuleProcessor.accountingModule.EventLogger.logEvent("Invoice Import", invoiceRecords.Count + " orders recorded");
        }
    }

    /// <summary>
    /// Holds orders waiting for a later import.
    /// </summary>
    public class InvoiceQue : IInvoiceQue
    {
        private ArrayList que = new ArrayList();

        public void addToQue(OrderRecord orderRecord) { que.Add(orderRecord); }
        public void setupQue() { que = new ArrayList(); }
    }
}
