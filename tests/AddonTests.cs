using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AddonManager.Logic;
using Xunit;

public class AddonTests
{
    private static object field(object form, string name)
    {
        return form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    private static void call(object form, string name, params object[] arguments)
    {
        form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, arguments);
    }

    [Fact]
    public void A_mapping_saved_in_the_remapper_window_renames_synced_items_until_it_is_switched_off()
    {
        Install.fresh();
        Courier.Startup.checkLicence();
        AddonProcessor.loadAddons(true);
        Install.seed();

        CourierAddons.UI.MappingSetttings window = new CourierAddons.UI.MappingSetttings();
        window.Show();
        DataGridView grid = (DataGridView)field(window, "dataGridView1");
        DataGridViewRow mapping = new DataGridViewRow();
        mapping.CreateCells(grid, "Description1", "Name");
        int row = grid.Rows.Add(mapping);
        call(window, "dataGridView1_CellEndEdit", grid, new DataGridViewCellEventArgs(1, row));
        grid.Rows[row].Cells["AccountingField"].Value = "Description2";
        call(window, "dataGridView1_CellEndEdit", grid, new DataGridViewCellEventArgs(0, row));

        // A half-filled row is never saved; removing it leaves the rows below it mapped.
        DataGridViewRow half = new DataGridViewRow();
        half.CreateCells(grid, "Price", null);
        int unsaved = grid.Rows.Add(half);
        call(window, "dataGridView1_CellEndEdit", grid, new DataGridViewCellEventArgs(0, unsaved));
        DataGridViewRow model = new DataGridViewRow();
        model.CreateCells(grid, "Item Number", "Model");
        call(window, "dataGridView1_CellEndEdit", grid, new DataGridViewCellEventArgs(1, grid.Rows.Add(model)));
        grid.Rows.RemoveAt(unsaved);
        Assert.Equal("Model", Install.value(Install.Host, "SELECT MappedTo FROM FieldRemapper WHERE FieldID = 'Item Number'"));
        grid.Rows.RemoveAt(unsaved);
        window.Hide();
        Assert.Equal("0", Install.value(Install.Host, "SELECT COUNT(*) FROM FieldRemapper WHERE FieldID IN ('Description1', 'Item Number')"));
        Assert.Equal("Name", Install.value(Install.Host, "SELECT MappedTo FROM FieldRemapper WHERE FieldID = 'Description2'"));
        Assert.Equal("True", Install.value(Install.Host, "SELECT MappedTo FROM FieldRemapper WHERE FieldID = 'Enabled'"));

        Install.sync();
        Assert.Equal("Blue mug", Install.value(Install.Shop, "SELECT Name FROM Items WHERE Id = 'A1'"));

        window = new CourierAddons.UI.MappingSetttings();
        window.Show();
        Assert.True(((CheckBox)field(window, "chkEnabled")).Checked);
        ((CheckBox)field(window, "chkEnabled")).Checked = false;
        window.Hide();
        ModuleManager.ModuleProcessor.accountingModule.markRecordModified("A1");

        Install.sync();
        Assert.Equal("Mug", Install.value(Install.Shop, "SELECT Name FROM Items WHERE Id = 'A1'"));
    }

    [Fact]
    public void The_invoice_counter_sends_the_count_of_imported_orders_to_the_web_service()
    {
        Install.fresh();
        Courier.Startup.checkLicence();
        AddonProcessor.loadAddons(true);
        Install.seed();
        string log = Path.Combine(Path.Combine(Install.Folder, "vendor"), "invoices.log");
        File.Delete(log);

        Install.sync();

        Assert.Equal("Count=2\n", File.ReadAllText(log));
    }
}
