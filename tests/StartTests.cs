using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using AddonManager.Interfaces;
using AddonManager.Logic;
using Xunit;

public class StartTests
{
    private static List<string> texts(Control parent, List<string> found)
    {
        foreach (Control child in parent.Controls)
        {
            found.Add(child.Text);
            texts(child, found);
        }
        return found;
    }

    [Fact]
    public void Main_window_shows_both_modules_the_demo_and_the_addon_buttons()
    {
        Install.fresh();
        Courier.MainWindow window = new Courier.MainWindow();
        window.Show();
        Application.DoEvents();

        List<string> shown = texts(window, new List<string>());
        Assert.Contains("Local Shop", shown);
        Assert.Contains("QuickBooks Point of Sale", shown);
        Assert.Contains("DEMO - 20 uses left", shown);
        Assert.Contains("Import Excel WorkSheet", shown);
        Assert.Contains("Item Field Remapper", shown);
        // The invoice counter is invisible: no button for it.
        Assert.Equal(3, AddonProcessor.addons.Count);
        System.ComponentModel.BackgroundWorker updates = (System.ComponentModel.BackgroundWorker)typeof(Courier.MainWindow)
            .GetField("updates", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(window);
        while (updates.IsBusy)
            Application.DoEvents();
        window.Close();
    }

    [Fact]
    public void Addons_create_their_tables_once_however_often_they_load()
    {
        Install.fresh();
        AddonProcessor.loadAddons(true);
        AddonProcessor.loadAddons(true);

        Assert.Equal(3, AddonProcessor.addons.Count);
        Assert.Equal("1", Install.value(Install.Host, "SELECT COUNT(*) FROM FieldRemapper WHERE FieldID = 'Enabled'"));
        Assert.Equal("3", Install.value(Install.Host, "SELECT COUNT(*) FROM Addons"));
        foreach (ICourierAddon addon in AddonProcessor.addons)
            Assert.NotNull(addon.buttonImage);
    }
}
