using System.Data;
using Lic.Logic;
using ModuleManager;
using Xunit;

public class SyncTests
{
    [Fact]
    public void Sync_moves_changes_to_the_shop_and_imports_its_orders_while_uses_are_left()
    {
        Install.fresh();
        Assert.Equal(Constants.VALID_DEMO, Courier.Startup.checkLicence());
        Install.seed();

        Install.sync();

        Assert.Equal("Mug", Install.value(Install.Shop, "SELECT Name FROM Items WHERE Id = 'A1'"));
        Assert.Equal("Cap", Install.value(Install.Shop, "SELECT Name FROM Items WHERE Id = 'A2'"));
        Assert.Equal("Ann", Install.value(Install.Shop, "SELECT Name FROM Customers WHERE Id = 'C1'"));
        Assert.Equal("Gifts", Install.value(Install.Shop, "SELECT Name FROM Categories WHERE Code = 'D1'"));
        Assert.Equal("2", Install.value(Install.Accounting, "SELECT COUNT(*) FROM Invoices"));
        Assert.Equal("7", Install.value(Install.Accounting, "SELECT QuantityOnHand FROM Items WHERE Id = 'A1'"));
        Assert.Equal("True", Install.value(Install.Shop, "SELECT Imported FROM Orders WHERE OrderId = 'O1'"));
        Assert.Equal(18, Lic.Tools.SecurityTools.getUsesLeft());

        DataTable shopLog = ModuleProcessor.shoppingCartModule.EventLogger.getLastEventResult(15);
        DataTable accountingLog = ModuleProcessor.accountingModule.EventLogger.getLastEventResult(15);
        Assert.Equal("Order Export", shopLog.Rows[0]["TransactionName"]);
        Assert.Equal("Invoice Import", accountingLog.Rows[0]["TransactionName"]);

        // The orders are imported once: a second sync finds none open.
        Install.sync();
        Assert.Equal("2", Install.value(Install.Accounting, "SELECT COUNT(*) FROM Invoices"));
        Assert.Equal(18, Lic.Tools.SecurityTools.getUsesLeft());
    }

    [Fact]
    public void With_the_invoice_setting_off_the_shop_is_updated_and_shows_idle()
    {
        Install.fresh();
        Courier.Startup.checkLicence();
        Install.seed();
        Install.run(Install.Accounting, "UPDATE Settings SET ImportInvoices = 0");
        Install.ShopCurrent.Text = "busy";

        Install.sync();

        Assert.Equal("Mug", Install.value(Install.Shop, "SELECT Name FROM Items WHERE Id = 'A1'"));
        Assert.Equal("0", Install.value(Install.Accounting, "SELECT COUNT(*) FROM Invoices"));
        Assert.Equal("Idle", Install.ShopCurrent.Text);
        Assert.Equal("Idle", Install.ShopOverall.Text);
        Assert.Equal(20, Lic.Tools.SecurityTools.getUsesLeft());
    }

    [Fact]
    public void No_orders_are_imported_once_the_uses_run_out()
    {
        Install.fresh();
        Courier.Startup.checkLicence();
        Install.seed();
        Lic.Processes.Commands.setUses(0);

        Install.sync();

        Assert.Equal("0", Install.value(Install.Accounting, "SELECT COUNT(*) FROM Invoices"));
        Assert.Equal("False", Install.value(Install.Shop, "SELECT Imported FROM Orders WHERE OrderId = 'O1'"));
        Assert.Equal("Mug", Install.value(Install.Shop, "SELECT Name FROM Items WHERE Id = 'A1'"));
    }

    [Fact]
    public void Transaction_log_merges_the_events_of_both_modules()
    {
        Install.fresh();
        ModuleProcessor.shoppingCartModule.EventLogger.logEvent("Shop Update", "1 item");
        ModuleProcessor.accountingModule.EventLogger.logEvent("Item Import", "2 items");
        System.Windows.Forms.Form form = new System.Windows.Forms.Form();
        System.Windows.Forms.DataGridView grid = new System.Windows.Forms.DataGridView();
        form.Controls.Add(grid);
        form.Show();
        ModuleManager.TransactionLogProcessor.setCurrentTransactionLog(ref grid);

        ModuleManager.TransactionLogProcessor.updateTransactionLog();

        Assert.Equal(2, grid.Rows.Count - (grid.AllowUserToAddRows ? 1 : 0));
        form.Close();
    }
}
