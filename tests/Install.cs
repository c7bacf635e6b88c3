using System.Collections;
using System.IO;
using System.Windows.Forms;
using ModuleManager;
using SharedTools.DatabaseTools;
using SharedTools.StatusTools;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh install in the folder the tests run from: new databases, the stand-in modules loaded
/// as Courier loads them, and no add-ons.
/// </summary>
public static class Install
{
    public static string Folder { get { return Application.StartupPath; } }
    public static Label ShopCurrent = new Label();
    public static Label ShopOverall = new Label();

    public static void fresh()
    {
        foreach (string db in Directory.GetFiles(Folder, "*.mdb"))
            File.Delete(db);
        Courier.Startup.applySchema(AddonManager.Logic.DatabaseConstants.databaseConnectionString, "courier.sql");
        Courier.Startup.applySchema(Updater.Logic.DatabaseConstants.databaseConnectionString, "fileManager.sql");
        Courier.Startup.loadModules(Path.Combine(Folder, "ShoppingCartModule.dll"), Path.Combine(Folder, "AccountingModule.dll"),
            new StatusHelper(new ProgressBar(), new ProgressBar(), ShopCurrent, ShopOverall), new StatusHelper(new ProgressBar(), null, null, null));
        AddonManager.Logic.AddonProcessor.addons = new ArrayList();
    }

    public static string Shop { get { return ModuleProcessor.shoppingCartModule.DatabaseConnectionString; } }
    public static string Accounting { get { return ModuleProcessor.accountingModule.DatabaseConnectionString; } }
    public static string Host { get { return AddonManager.Logic.DatabaseConstants.databaseConnectionString; } }

    public static void run(string connectionString, string sql, params object[] values)
    {
        DatabaseConnector db = new DatabaseConnector(connectionString);
        db.connect();
        db.nonQueryParams(sql, values);
        db.disconnect();
    }

    public static ArrayList rows(string connectionString, string sql, params object[] values)
    {
        DatabaseConnector db = new DatabaseConnector(connectionString);
        db.connect();
        ArrayList result = db.queryParams(sql, values);
        db.disconnect();
        return result;
    }

    public static string value(string connectionString, string sql, params object[] values)
    {
        ArrayList result = rows(connectionString, sql, values);
        return result.Count == 0 ? null : ((string[])result[0])[0];
    }

    /// <summary>
    /// Two changed items, a customer and a department in the accounting stand-in, and two
    /// open orders of three and one units in the shop stand-in.
    /// </summary>
    public static void seed()
    {
        run(Accounting, "INSERT INTO Items (Id, ItemNumber, Name, Description, Price, QuantityOnHand, Department) VALUES ('A1', '100', 'Mug', 'Blue mug', 4.5, 10, 'D1'), ('A2', '200', 'Cap', 'Red cap', 9, 5, 'D1')");
        run(Accounting, "INSERT INTO Customers (Id, Name, Email) VALUES ('C1', 'Ann', 'ann@example.org')");
        run(Accounting, "INSERT INTO Departments (Code, Name) VALUES ('D1', 'Gifts')");
        run(Shop, "INSERT INTO Orders (OrderId, CustomerId, CustomerName, OrderDate, Total) VALUES ('O1', 'C1', 'Ann', '2026-12-01', 13.5), ('O2', 'C1', 'Ann', '2026-12-02', 9)");
        run(Shop, "INSERT INTO OrderLines (OrderId, ItemId, Quantity, Price) VALUES ('O1', 'A1', 3, 4.5), ('O2', 'A2', 1, 9)");
    }

    public static void sync()
    {
        new Courier.Synchronize().synchronize(null, null);
    }
}
