using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using SharedTools.Cryptographytools;
using SharedTools.DatabaseTools;
using SharedTools.ErrorReportingTools;
using SharedTools.ExcelTools;
using SharedTools.StringTools;
using Xunit;

public class SharedToolsTests
{
    private static string temp()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>
    /// Serves the given pages on a loopback port for as long as the test runs.
    /// </summary>
    private static string serve(Hashtable pages)
    {
        int port = 18100 + new Random().Next(800);
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(delegate()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = listener.GetContext();
                byte[] page = Encoding.UTF8.GetBytes((string)pages[context.Request.Url.AbsolutePath] ?? string.Empty);
                context.Response.StatusCode = pages.ContainsKey(context.Request.Url.AbsolutePath) ? 200 : 404;
                context.Response.OutputStream.Write(page, 0, page.Length);
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return "http://127.0.0.1:" + port;
    }

    [Fact]
    public void Settings_are_saved_and_read_back_through_the_settings_database()
    {
        Install.fresh();
        System.Configuration.settingsHandler.saveSetting("ShoppingCartModule", "O'Brien \"Shop\"");
        System.Configuration.settingsHandler.saveSetting("AccountingModule", "Ledger");

        Assert.Equal("O'Brien \"Shop\"", System.Configuration.settingsHandler.getSetting("ShoppingCartModule"));
        Hashtable both = System.Configuration.settingsHandler.getSettings(new ArrayList(new[] { "ShoppingCartModule", "AccountingModule" }));
        Assert.Equal("Ledger", both["AccountingModule"]);
        Assert.ThrowsAny<Exception>(() => System.Configuration.settingsHandler.getSetting("NoSuchColumn"));
        Assert.ThrowsAny<Exception>(() => System.Configuration.settingsHandler.saveSetting("NoSuchColumn", "x"));
        Assert.ThrowsAny<Exception>(() => System.Configuration.settingsHandler.getSettings(new ArrayList(new[] { "NoSuchColumn" })));
    }

    [Fact]
    public void Connector_reads_yes_no_as_jet_did_and_reports_failures()
    {
        DatabaseConnector db = new DatabaseConnector(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(temp(), "t.mdb") + ";Jet OLEDB:Database Password=");
        db.connect();
        db.nonQuery("CREATE TABLE T ( ID AUTOINCREMENT, Flag YESNO, Name Text, PRIMARY KEY (ID))");
        db.nonQuery("INSERT INTO T (Flag, Name) VALUES (True, NULL)");
        db.nonQuery("INSERT INTO T (Flag, Name) VALUES (False, 'b')");
        ArrayList rows;
        db.query("SELECT * FROM T ORDER BY ID", out rows);
        ArrayList named;
        db.query("SELECT Flag, Name FROM T ORDER BY ID", out named, true);

        Assert.Equal(new[] { "1", "True", "" }, (string[])rows[0]);
        Assert.Equal(new[] { "2", "False", "b" }, (string[])rows[1]);
        Assert.Equal("b", ((Hashtable)named[1])["Name"]);
        Assert.False(db.nonQuery("INSERT INTO Missing VALUES (1)", true));
        Assert.ThrowsAny<Exception>(() => db.nonQuery("INSERT INTO Missing VALUES (1)"));
        db.disconnect();
    }

    [Fact]
    public void Excel_reader_reads_sheets_with_and_without_a_header()
    {
        Install.fresh();
        string file = ExcelImportTests.workbook();

        Assert.Equal(new[] { "Stock$" }, ExcelReader.getExcelSheetNames(file));
        ArrayList rows = ExcelReader.openExcelFile(file, "Stock", false);
        Assert.Equal(3, rows.Count);
        Assert.Equal("Lamp", ((Hashtable)rows[0])["Title"]);
        ArrayList raw = ExcelReader.openExcelFile(file, "Stock", true);
        Assert.Equal(4, raw.Count);
        Assert.Equal("Title", ((Hashtable)raw[0])["F1"]);
        Assert.Equal("3", ((Hashtable)raw[1])["F3"]);
        Assert.Empty(ExcelReader.openExcelFile(string.Empty, "Stock", false));
        Assert.Null(ExcelReader.getExcelSheetNames(Path.Combine(temp(), "none.xls")));
    }

    [Fact]
    public void Crypto_round_trips_and_hashes()
    {
        foreach (CryptographicAlgorithms algorithm in Enum.GetValues(typeof(CryptographicAlgorithms)))
        {
            Cryptographer crypto = new Cryptographer(algorithm);
            string secret = crypto.Encrypt("pay 20 to Ann");
            Assert.DoesNotContain("Ann", secret);
            Assert.Equal("pay 20 to Ann", crypto.Decrypt(secret));
            Assert.Equal("Café Müller", crypto.Decrypt(crypto.Encrypt("Café Müller")));
            Assert.Throws<FormatException>(() => crypto.Decrypt("ZZ"));
        }
        PersistentCryptographer first = new PersistentCryptographer();
        PersistentCryptographer second = new PersistentCryptographer();
        second.Key = first.Key;
        second.IV = first.IV;
        Assert.Equal("shared", second.Decrypt(first.Encrypt("shared")));
        Assert.Equal("CE1473CF80C6B3FDA8E3DFC006ADC315", Cryptographer.MD5Hash("abc"));
        Assert.Equal("0F", Cryptographer.ByteToString(15));
        Assert.Null(Cryptographer.ByteStringArrayToArrayOfBytes("ABC"));
    }

    [Fact]
    public void Crypted_settings_persist_without_plain_text()
    {
        System.Configuration.CriptedLocal.file = Path.Combine(temp(), "settings.dat");
        System.Configuration.CriptedLocal.AppSettings["password"] = "hunter2";

        Assert.Equal("hunter2", System.Configuration.CriptedLocal.AppSettings["password"]);
        Assert.Null(System.Configuration.CriptedLocal.AppSettings["other"]);
        Assert.DoesNotContain("hunter2", File.ReadAllText(System.Configuration.CriptedLocal.file));
    }

    [Fact]
    public void Error_reports_go_to_the_local_log_or_to_the_smtp_server()
    {
        ErrorReporter reporter = new ErrorReporter();
        string log = Path.Combine(Application.StartupPath, "ErrorLog");
        if (Directory.Exists(log))
            Directory.Delete(log, true);

        reporter.logLocal(new InvalidOperationException("disk full"), Constants.LOGEXTENDED);
        string local = File.ReadAllText(Path.Combine(log, "ErrorLog-0.txt"));
        Assert.Contains("disk full", local);
        Assert.Contains("OS: ", local);

        reporter.submitLog("no mail set", Constants.LOGSIMPLE);
        Assert.Contains("username was blank", File.ReadAllText(Path.Combine(log, "ErrorLog.txt")));

        TcpListener smtp = new TcpListener(IPAddress.Loopback, 2525);
        smtp.Start();
        string received = null;
        Thread server = new Thread(delegate()
        {
            using (TcpClient client = smtp.AcceptTcpClient())
            {
                StreamReader reader = new StreamReader(client.GetStream());
                StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                writer.WriteLine("220 test");
                StringBuilder data = new StringBuilder();
                bool inData = false;
                for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                {
                    if (inData)
                    {
                        if (line == ".") { inData = false; writer.WriteLine("250 ok"); continue; }
                        data.AppendLine(line);
                    }
                    else if (line.StartsWith("DATA")) { inData = true; writer.WriteLine("354 go"); }
                    else if (line.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                    else if (line.StartsWith("EHLO")) writer.WriteLine("250 test");
                    else writer.WriteLine("250 ok");
                }
                received = data.ToString();
            }
        });
        server.Start();
        reporter.SmtpServer = "127.0.0.1";
        reporter.EmailUserName = "courier";
        reporter.EmailTo = "support@example.org";
        reporter.EmailPort = 2525;
        reporter.submitLog("mailed error", Constants.LOGSIMPLE);
        server.Join(10000);
        smtp.Stop();
        Assert.Contains("mailed error", received);

        SharedTools.ErrorReportingTools.Processors.ReportingHandler handler = new SharedTools.ErrorReportingTools.Processors.ReportingHandler();
        handler.SmtpServer = "127.0.0.1";
        handler.EmailUserName = "courier";
        handler.EmailTo = "support@example.org";
        handler.EmailPort = 2525;
        Assert.False(handler.sendEmailReport("nobody listens"));
    }

    [Fact]
    public void Database_backup_and_restore_work_in_the_current_folder()
    {
        string folder = temp();
        string current = Environment.CurrentDirectory;
        Environment.CurrentDirectory = folder;
        try
        {
            File.WriteAllText(Path.Combine(folder, "shop.mdb"), "v1");
            DatabaseMaintenance.backupDatabase(Path.Combine(folder, "shop.mdb"));
            File.WriteAllText(Path.Combine(folder, "shop.mdb"), "v2");

            DatabaseMaintenance.restoreDatabase(Path.Combine(folder, "shop.cdb"), true);

            Assert.Equal("v1", File.ReadAllText(Path.Combine(folder, "shop.mdb")));
            Assert.Equal("v2", File.ReadAllText(Path.Combine(folder, "shop.old")));
            DatabaseMaintenance.restoreDatabase(Path.Combine(folder, "shop.cdb"), true);
            Assert.Equal("v1", File.ReadAllText(Path.Combine(folder, "shop.old")));
            Assert.False(DatabaseMaintenance.backupDatabase(Path.Combine(folder, "missing.mdb")));
        }
        finally
        {
            Environment.CurrentDirectory = current;
        }
    }

    [Fact]
    public void Image_lists_find_jpegs_and_gifs_in_subfolders()
    {
        string folder = temp();
        Directory.CreateDirectory(Path.Combine(folder, "a/b"));
        Directory.CreateDirectory(Path.Combine(folder, "c"));
        foreach (string file in new[] { "top.jpg", "top.txt", "c/leaf.gif", "a/b/deep.jpg" })
            File.WriteAllText(Path.Combine(folder, file), "x");

        Assert.Single(SharedTools.FileTools.FileReader.getImageFilesListNoSubs(folder));
        ArrayList all = SharedTools.FileTools.FileReader.getImageFilesList(folder);
        Assert.Equal(3, all.Count);
    }

    [Fact]
    public void Image_lists_keep_the_images_of_a_subfolder_that_has_subfolders()
    {
        string folder = temp();
        Directory.CreateDirectory(Path.Combine(folder, "vans/old"));
        foreach (string file in new[] { "vans/kx204.jpg", "vans/old/kx100.gif" })
            File.WriteAllText(Path.Combine(folder, file), "x");

        ArrayList all = SharedTools.FileTools.FileReader.getImageFilesList(folder);
        Assert.Equal(2, all.Count);
        Assert.Contains(all.ToArray(), file => ((string)file).EndsWith("kx204.jpg"));
    }

    [Fact]
    public void Images_resize_into_the_box_and_rotate_their_bounds()
    {
        Bitmap source = new Bitmap(100, 50);
        source.SetResolution(96, 96);
        Bitmap resized = SharedTools.ImageTools.ImageManipulator.resizeImage(source, 40, 40);
        Assert.Equal(new Size(40, 40), resized.Size);

        Bitmap rotated = SharedTools.ImageTools.ImageManipulator.RotateImage(source, 90);
        Assert.InRange(rotated.Width, 50, 51);
        Assert.InRange(rotated.Height, 100, 101);
    }

    [Fact]
    public void Images_resize_a_jpeg_that_has_no_resolution()
    {
        string file = Path.Combine(temp(), "photo.jpg");
        new Bitmap(100, 50).Save(file, System.Drawing.Imaging.ImageFormat.Jpeg);
        Image photo = Image.FromFile(file);

        Bitmap resized = SharedTools.ImageTools.ImageManipulator.resizeImage(photo, 40, 40);
        Assert.Equal(new Size(40, 40), resized.Size);
    }

    private static XmlDocument feed()
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml("<rdf:RDF xmlns:rdf='http://www.w3.org/1999/02/22-rdf-syntax-ns#' xmlns='http://purl.org/rss/1.0/'>"
            + "<item><title>Red bike $250</title><link>http://a</link></item>"
            + "<item><title>Blue bike $80</title><link>http://b</link></item>"
            + "<item><title>Red car $900</title><link>http://c</link></item></rdf:RDF>");
        return doc;
    }

    [Fact]
    public void Rss_search_matches_keywords_and_price_tags()
    {
        ArrayList url, title;
        Assert.True(SharedTools.RSSTools.RSSReader.searchFor(feed(), "BIKE", out url, out title));
        Assert.Equal(new object[] { "http://a", "http://b" }, url.ToArray());

        Assert.True(SharedTools.RSSTools.RSSReader.searchFor(feed(), new ArrayList(new[] { "red", "bike" }), out url, out title));
        Assert.Equal(new object[] { "Red bike $250" }, title.ToArray());

        Assert.True(SharedTools.RSSTools.RSSReader.searchFor(feed(), new ArrayList(new[] { "bike" }), out url, out title, new ArrayList(new[] { "[>100]" })));
        Assert.Equal(new object[] { "http://a" }, url.ToArray());
        SharedTools.RSSTools.RSSReader.searchFor(feed(), new ArrayList(new[] { "bike" }), out url, out title, new ArrayList(new[] { "[<100]" }));
        Assert.Equal(new object[] { "http://b" }, url.ToArray());
        SharedTools.RSSTools.RSSReader.searchFor(feed(), new ArrayList(new[] { "r" }), out url, out title, new ArrayList(new[] { "[car]" }));
        Assert.Equal(new object[] { "http://c" }, url.ToArray());
        Assert.False(SharedTools.RSSTools.RSSReader.searchFor(feed(), "boat", out url, out title));
        Assert.False(SharedTools.RSSTools.RSSReader.searchFor(feed(), new ArrayList(new[] { "red", "boat" }), out url, out title));
        Assert.False(SharedTools.RSSTools.RSSReader.searchFor(feed(), new ArrayList(new[] { "red", "boat" }), out url, out title, new ArrayList(new[] { "[car]" })));

        XmlDocument unpriced = feed();
        unpriced.DocumentElement.FirstChild.FirstChild.InnerText = "Red bike, ask";
        Assert.False(SharedTools.RSSTools.RSSReader.searchFor(unpriced, new ArrayList(new[] { "bike" }), out url, out title, new ArrayList(new[] { "[>100]" })));
        Assert.Empty(url);
        SharedTools.RSSTools.RSSReader.searchFor(unpriced, new ArrayList(new[] { "bike" }), out url, out title, new ArrayList(new[] { "[<100]" }));
        Assert.Equal(new object[] { "http://b" }, url.ToArray());
    }

    [Fact]
    public void Rss_feed_and_crawler_read_local_pages()
    {
        Hashtable pages = new Hashtable();
        pages["/feed.rdf"] = feed().OuterXml;
        string site = serve(pages);
        pages["/index.html"] = "<a href='" + site + "/a.html'>a</a> <a href='" + site + "/b.html'>b</a>";
        pages["/a.html"] = "page a, see " + site + "/b.html";
        pages["/b.html"] = "page b";

        ArrayList url, title;
        Assert.True(SharedTools.RSSTools.RSSReader.searchFor(SharedTools.RSSTools.RSSReader.getRssFeed(site + "/feed.rdf"), "car", out url, out title));

        Hashtable got = new Hashtable();
        SharedTools.NetTools.WebCrawler crawler = new SharedTools.NetTools.WebCrawler(site + "/index.html", "test");
        crawler.gotPage += delegate(Hashtable page) { foreach (DictionaryEntry entry in page) got[entry.Key] = entry.Value; };
        crawler.startCrawl();

        Assert.Equal(2, got.Count);
        Assert.Equal("page b", got[site + "/b.html"]);

        Hashtable loaded = Hashtable.Synchronized(new Hashtable());
        crawler = new SharedTools.NetTools.WebCrawler(site + "/index.html", "test");
        crawler.gotPage += delegate(Hashtable page) { foreach (DictionaryEntry entry in page) loaded[entry.Key] = entry.Value; };
        typeof(SharedTools.NetTools.WebCrawler).GetMethod("Crawler_Load", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(crawler, new object[] { null, EventArgs.Empty });
        for (int wait = 0; wait < 50 && loaded.Count < 2; wait++)
            Thread.Sleep(100);
        Assert.Equal(2, loaded.Count);
    }

    [Fact]
    public void Natural_sort_compares_digit_runs_by_value()
    {
        string[] names = { "file10", "File2", "file1", "", "_x" };
        Array.Sort(names, StringLogicalComparer.Compare);
        Assert.Equal(new[] { "", "_x", "file1", "File2", "file10" }, names);

        DataGridView grid = new DataGridView();
        grid.Columns.Add("Name", "Name");
        foreach (string name in new[] { "v10", "v9", "v100" })
            grid.Rows.Add(name);
        grid.AllowUserToAddRows = false;
        ArrayList rows = new ArrayList(grid.Rows);
        rows.Sort(new NumericComparer(SortOrder.Descending, 0));
        Assert.Equal("v100", ((DataGridViewRow)rows[0]).Cells[0].Value);
        Assert.Equal("v9", ((DataGridViewRow)rows[2]).Cells[0].Value);
    }

    [Fact]
    public void Text_tools_extract_phones_emails_and_urls()
    {
        object[] phones = TextTools.extractPhonenumbers("<body>call (123)456-7890 now</body>\nor five five five 123 4567").ToArray();
        Assert.Contains("(123)456-7890", phones);
        Assert.Contains("5551234567", phones);
        Assert.Contains("a@b.org", TextTools.extractEmailAddress("<a href=\"mailto:&#97;&#64;&#98;&#46;&#111;&#114;&#103;\">x</a>").ToArray());
        Assert.Contains("bob@example.com", TextTools.extractEmailAddress("write to bob@example.com").ToArray());
        Assert.Equal(new object[] { "ann@example.org", "ann@example.org" }, TextTools.extractEmailAddress("<a href=\"mailto:ann@example.org\">Ann</a>").ToArray());
        Assert.Contains("a@b.org", TextTools.extractEmailAddress("<a href=\"mailto:&#x61;@b&#46;org\">x</a>").ToArray());
        Assert.Contains("5551234567", TextTools.extractTextNumber("Phone: 555-123-4567").ToArray());
        Assert.Equal("AB", TextTools.convertASCIItoText("&#65;&#66;"));
        Assert.Equal(new object[] { "http://example.org/a?b=1", "ftp://files.example.org/x" }, TextTools.extractURLs("see http://example.org/a?b=1 and ftp://files.example.org/x.").ToArray());
    }

    [Fact]
    public void Text_tools_find_plain_email_addresses_wherever_they_stand()
    {
        Assert.Equal(new object[] { "lars@depot.example.com", "ops@depot.info" }, TextTools.extractEmailAddress("ask lars@depot.example.com today, or ops@depot.info.").ToArray());
    }

    [Fact]
    public void Text_tools_extract_dates_in_the_order_written()
    {
        Assert.Equal(new object[] { "2026-12-18", "18 Dec 2026" }, TextTools.extractDates("Pickup 2026-12-18, invoice dated 18 Dec 2026.").ToArray());
        Assert.Equal(new object[] { "18/12/2026", "12.18.26", "December 18, 2026", "3 March" }, TextTools.extractDates("Due 18/12/2026 (US 12.18.26), paid December 18, 2026 or by 3 March; ref 1-2/3").ToArray());
        Assert.Empty(TextTools.extractDates("No date here, only 42 items at 1.5 each."));
    }

    [Fact]
    public void Text_tools_convert_hex_and_escape()
    {
        Assert.Equal("FF", TextTools.IntToHex(255));
        Assert.Equal("0", TextTools.IntToHex(0));
        Assert.Equal("00FF", TextTools.IntToHex(255, 4));
        Assert.Equal("#0AFF00", TextTools.ColorToHex(Color.FromArgb(10, 255, 0)));
        Assert.Equal("a &amp; b &lt;c&gt; 5 percent", TextTools.XMLSafe("a & b <c> 5%"));
        Assert.Equal("O''Brien &amp; co", TextTools.escapeCharacters("O'Brien & co"));
        Assert.Equal("ab", TextTools.TruncString("  abc ", 2));
        Assert.Equal(0, TextTools.GetDoubleFromString("n/a"));
        Assert.Equal("a<b>\"c\"&d", DatabaseHelpers.reinstateResrved(DatabaseHelpers.escapeCharacters("a<b>\"c\"&d")));
        Assert.Equal("&apos;", DatabaseHelpers.reinstateResrved(DatabaseHelpers.escapeCharacters("&apos;")));
    }

    [Fact]
    public void Xml_walker_builds_documents_and_encodes_xpath_literals()
    {
        Assert.Equal("concat('it',\"'\",'s','')", SharedTools.XMLTools.SmartXmlWalker.XPathEncode("it's"));
        Assert.Equal("concat('plain','')", SharedTools.XMLTools.SmartXmlWalker.XPathEncode("plain"));

        SharedTools.XMLTools.SmartXmlWalker walker = new SharedTools.XMLTools.SmartXmlWalker("Orders");
        walker.WalkToNew("Order", "first").SetAttribute("ID", "1");
        walker.StepBack();
        walker.WalkToNew("Order", "second");
        Assert.Equal("<Orders><Order ID=\"1\">first</Order><Order>second</Order></Orders>", walker.document.OuterXml);
        Assert.Equal("second", SharedTools.XMLTools.SmartXmlWalker.GetNodeValue(walker.document, "/Orders/Order[2]/text()"));

        walker = new SharedTools.XMLTools.SmartXmlWalker("Orders");
        walker.WalkTo("o:Order", "urn:orders").WalkTo("o:Line", "urn:orders");
        walker.StepBack();
        walker.WalkTo("o:Order", "urn:orders").WalkTo("o:Line");
        walker.StepBack();
        walker.WalkTo("Note", "urn:notes");
        walker.StepBack();
        walker.WalkTo("Note", "urn:notes");
        Assert.Equal("<Orders><o:Order xmlns:o=\"urn:orders\"><o:Line /></o:Order><Note xmlns=\"urn:notes\" /></Orders>", walker.document.OuterXml);

        walker = new SharedTools.XMLTools.SmartXmlWalker();
        SharedTools.XMLTools.SmartXmlWalker.WalkThroughXmlReader(XmlReader.Create(new StringReader("<p>Call <b>now</b> please</p>")), walker);
        Assert.Equal("<p>Call <b>now</b> please</p>", walker.document.OuterXml);
    }

    [Fact]
    public void Sms_gateways_are_looked_up_by_carrier()
    {
        SharedTools.SMSTools.SMSLibrary.cellSMS.Clear();
        SharedTools.SMSTools.SMSLibrary.setupSMS();
        Assert.Equal("@mobile.att.net", SharedTools.SMSTools.SMSLibrary.cellSMS["AT&T PCS"]);
        foreach (string gateway in SharedTools.SMSTools.SMSLibrary.cellSMS.Values)
            Assert.Matches("^[^@ ]*@[^@ ]+$", gateway);
    }

    [Fact]
    public void Timer_fires_the_set_number_of_times_and_fader_shows_the_form()
    {
        SharedTools.TimeTools.AdvancedTimer timer = new SharedTools.TimeTools.AdvancedTimer();
        timer.TimerLength = 1;
        timer.TimerFireTimes = 2;
        timer.TimerIndex = 7;
        ArrayList fired = new ArrayList();
        timer.timeup += delegate(object source, SharedTools.TimeTools.timerEventArgs arg) { fired.Add(arg.timerIndex); };
        timer.startTimer();
        DateTime end = DateTime.Now.AddSeconds(3);
        while (DateTime.Now < end)
            Application.DoEvents();
        Assert.Equal(new object[] { 7, 7 }, fired.ToArray());
        timer.startTimer();
        end = DateTime.Now.AddSeconds(3);
        while (DateTime.Now < end)
            Application.DoEvents();
        Assert.Equal(new object[] { 7, 7, 7, 7 }, fired.ToArray());

        SharedTools.FormTools.Fader fader = new SharedTools.FormTools.Fader();
        fader.Frm = new Form();
        fader.WindowFadeIn(20, 0.25f);
        end = DateTime.Now.AddSeconds(2);
        while (DateTime.Now < end)
            Application.DoEvents();
        Assert.True(fader.frm.Visible);
        Assert.True(fader.frm.Opacity > 0.9);
        Assert.True(fader.fadeComplete);
        fader.frm.Close();
    }
}
