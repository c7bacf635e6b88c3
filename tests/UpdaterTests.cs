using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.CSharp;
using SharedTools.FtpTools;
using SharedTools.StatusTools;
using Xunit;

public class UpdaterTests
{
    private static string Store { get { return Path.Combine(Install.Folder, "vendor/updates.vendor.example"); } }
    private static string Installed { get { return Path.Combine(Install.Folder, "Addons/TestAddon.dll"); } }
    private static string Marker { get { return Path.Combine(Install.Folder, "upgraded.txt"); } }

    /// <summary>
    /// Compiles an add-on of the given version whose onUpgrade writes the version it gets.
    /// </summary>
    private static void addon(string version, string file)
    {
        string members = "public string CourierAddonName { get { return \"Test Addon\"; } } public string AddonVersion { get { return \"" + version + "\"; } }"
            + " public System.Collections.ArrayList SupportedAccountingModules { get { return null; } } public System.Collections.ArrayList SupportedShoppingCartModules { get { return null; } }"
            + " public void load() {} public void unload() {} public void initialLoad() {} public void button_Click(object s, System.EventArgs e) {} public void settings_Click(object s, System.EventArgs e) {}"
            + " public void showSettings() {} public string menuText { get { return \"\"; } } public string buttonText { get { return \"\"; } } public bool showButton { get { return false; } }"
            + " public System.Drawing.Image buttonImage { get { return null; } } public void onSync(ref System.Collections.ArrayList i, ref System.Collections.ArrayList c, ref System.Collections.ArrayList g) {}"
            + " public void onEndSync(ref System.Collections.ArrayList i, ref System.Collections.ArrayList c, ref System.Collections.ArrayList g) {} public void onInvoiceImport(ref System.Collections.ArrayList l) {}"
            + " public void dispose() {} public bool invisible() { return true; } public bool worksWithDemo() { return true; }"
            + " public void onUpgrade(string v) { System.IO.File.WriteAllText(\"" + Marker + "\", v); }";
        CompilerParameters options = new CompilerParameters(new[] { "System.dll", "System.Drawing.dll", Path.Combine(Install.Folder, "ModuleManager.dll") }, file);
        CompilerResults result = new CSharpCodeProvider().CompileAssemblyFromSource(options,
            "[assembly: System.Reflection.AssemblyVersion(\"" + version + "\")] namespace CourierAddons { public class CourierAddon : AddonManager.Interfaces.ICourierAddon { " + members + " } }");
        Assert.Empty(result.Errors);
    }

    [Fact]
    public void A_newer_addon_is_downloaded_installed_at_the_next_start_and_upgraded()
    {
        Install.fresh();
        foreach (string file in new[] { Installed, Marker, Path.Combine(Store, "TestAddon.dll"), "/VendorFiles/TestAddon.dll" })
            File.Delete(file);
        addon("1.0.0.0", Installed);
        // A native DLL beside the program has no assembly version and is passed over.
        File.WriteAllBytes(Path.Combine(Install.Folder, "native.dll"), new byte[] { 0x4D, 0x5A, 0, 0 });
        Updater.Tools.Updater.checkUpdates();
        File.Delete(Path.Combine(Install.Folder, "native.dll"));
        Assert.Equal("1.0.0.0", Install.value(Updater.Logic.DatabaseConstants.databaseConnectionString, "SELECT Version FROM Files WHERE File = 'TestAddon.dll'"));

        // The same version on offer changes nothing.
        addon("1.0.0.0", Path.Combine(Store, "TestAddon.dll"));
        Updater.Tools.Updater.checkForUpdates(null, null);
        Assert.Equal("0", Install.value(Updater.Logic.DatabaseConstants.databaseConnectionString, "SELECT COUNT(*) FROM Upgrade"));
        Assert.False(File.Exists("/VendorFiles/TestAddon.dll"));

        addon("2.0.0.0", Path.Combine(Store, "TestAddon.dll"));
        Updater.Tools.Updater.checkForUpdates(null, null);
        Assert.Equal("1", Install.value(Updater.Logic.DatabaseConstants.databaseConnectionString, "SELECT COUNT(*) FROM Upgrade"));
        Assert.Equal("1.0.0.0", AssemblyName.GetAssemblyName(Installed).Version.ToString());

        Updater.Tools.Updater.processUpdates();
        Assert.Equal("0", Install.value(Updater.Logic.DatabaseConstants.databaseConnectionString, "SELECT COUNT(*) FROM Upgrade"));
        Updater.Tools.Updater.checkUpdates();

        Assert.Equal("2.0.0.0", AssemblyName.GetAssemblyName(Installed).Version.ToString());
        Assert.Equal("2.0.0.0", File.ReadAllText(Marker));
        Assert.Equal("2.0.0.0", Install.value(Updater.Logic.DatabaseConstants.databaseConnectionString, "SELECT Version FROM Files WHERE File = 'TestAddon.dll'"));
        File.Delete(Installed);
    }

    [Fact]
    public void A_failed_download_or_install_keeps_no_lost_upgrade()
    {
        Install.fresh();
        Updater.Tools.Updater.file missing = new Updater.Tools.Updater.file();
        missing.filename = "missing.dll";
        missing.downloadLocation = "ftp://vendor:vendor@127.0.0.1:2121/updates.vendor.example/missing.dll";
        missing.fileToUpdate = Path.Combine(Install.Folder, "missing.dll");
        missing.restartRequired = missing.executeRequired = "0";
        typeof(Updater.Tools.Updater).GetMethod("downloadNewFiles", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new System.Collections.ArrayList { missing } });
        Assert.Equal("0", Install.value(Updater.Logic.DatabaseConstants.databaseConnectionString, "SELECT COUNT(*) FROM Upgrade"));

        string downloaded = Path.Combine(Install.Folder, "downloaded.dll");
        File.WriteAllText(downloaded, "new");
        Install.run(Updater.Logic.DatabaseConstants.databaseConnectionString, "INSERT INTO Upgrade (ModuleFile, TempFile, RestartNow, ExecuteNow, SystemFile) VALUES (@p0, @p1, 0, 0, 0)",
            Path.Combine(Install.Folder, "no-such-folder/module.dll"), downloaded);
        Updater.Tools.Updater.processUpdates();
        Assert.Equal("1", Install.value(Updater.Logic.DatabaseConstants.databaseConnectionString, "SELECT COUNT(*) FROM Upgrade"));
        File.Delete(downloaded);
    }

    [Fact]
    public void Downloader_fetches_a_module_file_byte_for_byte()
    {
        byte[] data = new byte[10000];
        new System.Random(7).NextBytes(data);
        File.WriteAllBytes(Path.Combine(Store, "module.bin"), data);
        string target = Path.Combine(Install.Folder, "module.bin");
        ProgressBar progress = new ProgressBar();
        StatusHelper status = new StatusHelper(progress, null, null, null);
        status.SetCurrentProgressLimit(20000);

        Assert.True(CourierModuleInstaller.Tools.Downloader.downloadfile(status, "ftp://vendor:vendor@127.0.0.1:2121/updates.vendor.example/module.bin", target));
        Assert.Equal(data, File.ReadAllBytes(target));
        Assert.Equal(10000, progress.Value);

        Assert.False(CourierModuleInstaller.Tools.Downloader.downloadfile(status, "ftp://vendor:vendor@127.0.0.1:2121/updates.vendor.example/missing.bin", target));
    }

    [Fact]
    public void FtpClient_uploads_the_source_file_to_the_target_folder()
    {
        string source = Path.Combine(Install.Folder, "service_shop.php");
        File.WriteAllText(source, "<?php echo 1;");
        FtpSettings settings = new FtpSettings();
        settings.Host = "127.0.0.1";
        settings.Port = 2121;
        settings.Username = settings.Password = "vendor";
        settings.TargetFolder = "webservice";
        settings.SourceFile = source;
        settings.Passive = true;
        FtpClient client = new FtpClient();
        object result = null;
        client.RunWorkerCompleted += delegate(object s, System.ComponentModel.RunWorkerCompletedEventArgs e) { result = e.Error == null ? e.Result : e.Error; };

        client.RunWorkerAsync(settings);
        while (result == null)
            Application.DoEvents();

        Assert.Equal(true, result);
        Assert.Equal("<?php echo 1;", File.ReadAllText(Path.Combine(Install.Folder, "vendor/webservice/service_shop.php")));
    }

    [Fact]
    public void Web_service_files_update_when_newer_or_missing_with_the_shops_suffix()
    {
        Install.fresh();
        System.Collections.Hashtable current = new System.Collections.Hashtable();
        current["orders_shop.php"] = "1.0";
        current["items_shop.php"] = "2.0";
        System.Collections.Hashtable available = parse("<WebServiceFiles>"
            + "<File Name='orders_shop.php' Version='1.1' FileLocation='a' /><File Name='items_shop.php' Version='2.0' FileLocation='b' />"
            + "<File Name='new_shop.php' Version='1.0' FileLocation='c' /><File Name='other.php' Version='1.0' FileLocation='d' /></WebServiceFiles>");

        System.Collections.ArrayList update = Updater.Tools.Updater.getWebServiceFilesToUpdate(available, current);

        update.Sort();
        Assert.Equal(new object[] { "a", "c" }, update.ToArray());
    }

    private static System.Collections.Hashtable parse(string xml)
    {
        return (System.Collections.Hashtable)typeof(Updater.Tools.Updater).GetMethod("parseAvailableWebServiceData", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { xml });
    }
}
