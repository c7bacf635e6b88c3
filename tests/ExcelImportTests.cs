using System.Collections;
using System.IO;
using CourierAddons.Processors;
using LogicProcessor.Structures;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

public class ExcelImportTests
{
    /// <summary>
    /// An .xls whose sheet "Stock" has a header row and three items.
    /// </summary>
    public static string workbook()
    {
        string file = Path.Combine(Install.Folder, "stock.xls");
        HSSFWorkbook book = new HSSFWorkbook();
        ISheet sheet = book.CreateSheet("Stock");
        object[][] rows = {
            new object[] { "Title", "Cost", "Qty" },
            new object[] { "Lamp", 12.5, 3 },
            new object[] { "Desk", 80, 1 },
            new object[] { "Chair", 35.25, 6 } };
        for (int r = 0; r < rows.Length; r++)
        {
            IRow row = sheet.CreateRow(r);
            for (int c = 0; c < rows[r].Length; c++)
            {
                if (rows[r][c] is string)
                    row.CreateCell(c).SetCellValue((string)rows[r][c]);
                else
                    row.CreateCell(c).SetCellValue(System.Convert.ToDouble(rows[r][c]));
            }
        }
        using (FileStream stream = File.Create(file))
            book.Write(stream);
        return file;
    }

    private static void import(string file)
    {
        ItemProcessor processor = new ItemProcessor();
        processor.ExcelFile = file;
        processor.Workbook = "Stock";
        processor.MappingName = "stock";
        processor.performItemImport(null, null);
    }

    [Fact]
    public void A_worksheet_imports_its_rows_as_items_through_a_saved_mapping()
    {
        Install.fresh();
        AddonManager.Logic.AddonProcessor.loadAddons(true);
        string file = workbook();
        Install.run(Install.Host, "INSERT INTO ExcelImport (MappingID, ExcelField, TypeID) VALUES ('stock', 'Title', 'Item Name'), ('stock', 'Cost', 'Price'), ('stock', 'Qty', 'Quantity on Hand')");

        import(file);

        ArrayList items = Install.rows(Install.Accounting, "SELECT Name, Price, QuantityOnHand FROM Items ORDER BY Price");
        Assert.Equal(3, items.Count);
        Assert.Equal(new[] { "Lamp", "12.5", "3" }, (string[])items[0]);
        Assert.Equal(new[] { "Chair", "35.25", "6" }, (string[])items[1]);
        Assert.Equal(new[] { "Desk", "80", "1" }, (string[])items[2]);

        // An empty file name is refused: nothing more is imported.
        import(string.Empty);
        Assert.Equal("3", Install.value(Install.Accounting, "SELECT COUNT(*) FROM Items"));
    }

    [Fact]
    public void The_import_window_lists_the_workbooks_sheets()
    {
        Install.fresh();
        AddonManager.Logic.AddonProcessor.loadAddons(true);
        CourierAddons.UI.ImportWorkBook window = new CourierAddons.UI.ImportWorkBook();
        window.openFile(workbook());
        System.Windows.Forms.ComboBox sheets = (System.Windows.Forms.ComboBox)typeof(CourierAddons.UI.ImportWorkBook)
            .GetField("cmbSheet", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(window);
        Assert.Equal("Stock", sheets.SelectedItem);
    }

    private static Hashtable row(params string[] pairs)
    {
        Hashtable row = new Hashtable();
        for (int i = 0; i < pairs.Length; i += 2)
            row[pairs[i]] = pairs[i + 1];
        return row;
    }

    [Fact]
    public void Item_rules_keep_defaults_for_unparsable_numbers_and_one_item_per_row()
    {
        ArrayList data = new ArrayList();
        data.Add(row("Item Name", "Lamp", "Price", "cheap", "Quantity on Hand", "2.5", "Quantity on Order", "2.5", "Colour", "red"));
        data.Add(row("Unknown", "x"));
        data.Add(row("Size", "L", "Attribute", "Oak", "UPC", "123", "Packing Code", "B"));

        ArrayList items = new ItemProcessor().createItemsForImport(data, null);

        Assert.Equal(3, items.Count);
        ItemRecord first = (ItemRecord)items[0];
        Assert.Equal("Lamp", first.Name);
        Assert.Equal(0, first.Price);
        Assert.Equal(2.5, first.QuantityOnHand);
        Assert.Equal(0, first.QuantityOnOrder);
        Assert.Equal(string.Empty, ((ItemRecord)items[1]).Name);
        ItemRecord third = (ItemRecord)items[2];
        Assert.Equal("L", third.OptionsList["Size"]);
        Assert.Equal("Oak", third.OptionsList["Attribute"]);
        Assert.Equal("123", third.UpcCode);
        Assert.Equal("B", third.PackingCode);
    }

    [Fact]
    public void Merger_keeps_only_mapped_columns_under_their_item_fields()
    {
        ExcelMergerProcessor merger = new ExcelMergerProcessor();
        merger.ExcelData = new ArrayList(new object[] { row("Title", "Lamp", "Notes", "n/a") });
        Hashtable mapping = new Hashtable();
        mapping["Title"] = "Item Name";
        mapping["Missing"] = "Price";

        Hashtable mapped = (Hashtable)merger.retriveExcelData(mapping)[0];

        Assert.Single(mapped);
        Assert.Equal("Lamp", mapped["Item Name"]);
    }
}
