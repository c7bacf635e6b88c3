using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AddonManager.Interfaces;
using AddonManager.Logic;
using Lic.Logic;
using ModuleManager;
using SharedTools.StatusTools;

namespace Courier
{
    /// <summary>
    /// The main window: the chosen modules, their progress, the add-on buttons, the Sync command
    /// and the transaction log.
    /// </summary>
    public class MainWindow : Form
    {
        private ComboBox shoppingCartModules = new ComboBox();
        private ComboBox accountingModules = new ComboBox();
        private Label licence = new Label();
        private FlowLayoutPanel addonButtons = new FlowLayoutPanel();
        private ToolStripMenuItem addonMenu = new ToolStripMenuItem("Add-ons");
        private Button sync = new Button();
        private DataGridView transactionLog = new DataGridView();
        private StatusHelper shoppingCartStatus;
        private StatusHelper accountingStatus;
        private Hashtable shoppingCartDlls;
        private Hashtable accountingDlls;
        private int licenceState;
        private BackgroundWorker updates = new BackgroundWorker();

        public MainWindow()
        {
            Text = "Courier";
            ClientSize = new Size(720, 520);

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem settings = new ToolStripMenuItem("Settings");
            settings.DropDownItems.Add("Shop Settings", null, delegate { ModuleProcessor.shoppingCartModule.showSettings(); });
            settings.DropDownItems.Add("Accounting Settings", null, delegate { ModuleProcessor.accountingModule.SettingsScreen.ShowDialog(this); });
            menu.Items.Add(settings);
            menu.Items.Add(addonMenu);
            MainMenuStrip = menu;

            TableLayoutPanel layout = new TableLayoutPanel();
            layout.Dock = DockStyle.Fill;
            layout.ColumnCount = 2;
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            shoppingCartModules.DropDownStyle = accountingModules.DropDownStyle = ComboBoxStyle.DropDownList;
            shoppingCartModules.Width = accountingModules.Width = 300;
            addRow(layout, "Shop module:", shoppingCartModules);
            addRow(layout, "Accounting module:", accountingModules);
            addRow(layout, "Licence:", licence);
            shoppingCartStatus = addStatus(layout, "Shop:");
            accountingStatus = addStatus(layout, "Accounting:");
            sync.Text = "Sync";
            sync.Click += sync_Click;
            addRow(layout, string.Empty, sync);
            addonButtons.AutoSize = true;
            addonButtons.Dock = DockStyle.Fill;
            addRow(layout, "Add-ons:", addonButtons);
            transactionLog.Dock = DockStyle.Fill;
            transactionLog.ReadOnly = true;
            transactionLog.AllowUserToAddRows = false;
            layout.Controls.Add(transactionLog);
            layout.SetColumnSpan(transactionLog, 2);
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            Controls.Add(layout);
            Controls.Add(menu);

            Load += MainWindow_Load;
        }

        private static void addRow(TableLayoutPanel layout, string caption, Control control)
        {
            Label label = new Label();
            label.Text = caption;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            control.AutoSize = control is Label || control is Button;
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.Controls.Add(label);
            layout.Controls.Add(control);
        }

        private StatusHelper addStatus(TableLayoutPanel layout, string caption)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.Dock = DockStyle.Fill;
            panel.Height = 30;
            ProgressBar current = new ProgressBar();
            ProgressBar overall = new ProgressBar();
            Label currentText = new Label();
            Label overallText = new Label();
            currentText.AutoSize = overallText.AutoSize = true;
            currentText.Text = overallText.Text = "Idle";
            panel.Controls.AddRange(new Control[] { current, currentText, overall, overallText });
            addRow(layout, caption, panel);
            return new StatusHelper(current, overall, currentText, overallText);
        }

        private void MainWindow_Load(object sender, EventArgs e)
        {
            shoppingCartDlls = ModuleProcessor.detectShoppingCartModules();
            accountingDlls = ModuleProcessor.detectAccountingModules();
            fill(shoppingCartModules, shoppingCartDlls, "ShoppingCartModule");
            fill(accountingModules, accountingDlls, "AccountingModule");
            if (shoppingCartModules.SelectedItem == null || accountingModules.SelectedItem == null)
            {
                licence.Text = "No shop or accounting module found next to Courier.exe";
                sync.Enabled = false;
                return;
            }
            shoppingCartModules.SelectedIndexChanged += module_Changed;
            accountingModules.SelectedIndexChanged += module_Changed;
            module_Changed(this, EventArgs.Empty);

            BackgroundWorker heartbeat = new BackgroundWorker();
            heartbeat.DoWork += delegate { Lic.HeartBeat.HeartBeat.heartbeat(); };
            heartbeat.RunWorkerAsync();
            updates.DoWork += Updater.Tools.Updater.checkForUpdates;
            updates.RunWorkerAsync();
        }

        /// <summary>
        /// Lists the detected modules, selecting the one the Settings table names, else the first.
        /// </summary>
        private static void fill(ComboBox box, Hashtable modules, string setting)
        {
            ArrayList names = new ArrayList(modules.Keys);
            names.Sort();
            box.Items.AddRange(names.ToArray());
            string chosen = System.Configuration.settingsHandler.getSetting(setting);
            box.SelectedItem = names.Contains(chosen) ? chosen : (names.Count > 0 ? names[0] : null);
        }

        private void module_Changed(object sender, EventArgs e)
        {
            System.Configuration.settingsHandler.saveSetting("ShoppingCartModule", (string)shoppingCartModules.SelectedItem);
            System.Configuration.settingsHandler.saveSetting("AccountingModule", (string)accountingModules.SelectedItem);
            Startup.loadModules((string)shoppingCartDlls[shoppingCartModules.SelectedItem], (string)accountingDlls[accountingModules.SelectedItem], shoppingCartStatus, accountingStatus);
            licenceState = Startup.checkLicence();
            showLicence();
            AddonProcessor.loadAddons(licenceState == Constants.VALID_DEMO);
            showAddons();
            DataGridView log = transactionLog;
            TransactionLogProcessor.setCurrentTransactionLog(ref log);
            TransactionLogProcessor.updateTransactionLog();
        }

        private void showLicence()
        {
            if (licenceState == Constants.VALID_DEMO)
                licence.Text = "DEMO - " + Lic.Tools.SecurityTools.getUsesLeft() + " uses left";
            else if (licenceState == Constants.VALID_LICENSE)
                licence.Text = "Registered";
            else
                licence.Text = "This copy is locked, expired or not licensed for this computer";
            sync.Enabled = licenceState != Constants.INVALID;
        }

        /// <summary>
        /// A button for each add-on that shows one and is not invisible, and a menu entry for each
        /// add-on that is not invisible.
        /// </summary>
        private void showAddons()
        {
            addonButtons.Controls.Clear();
            addonMenu.DropDownItems.Clear();
            foreach (ICourierAddon addon in AddonProcessor.addons)
            {
                if (addon.invisible())
                    continue;
                addonMenu.DropDownItems.Add(addon.menuText, null, addon.settings_Click);
                if (!addon.showButton)
                    continue;
                Button button = new Button();
                button.Text = addon.buttonText;
                button.AutoSize = true;
                button.TextImageRelation = TextImageRelation.ImageBeforeText;
                button.Image = addon.buttonImage;
                button.Click += addon.button_Click;
                addonButtons.Controls.Add(button);
            }
        }

        private void sync_Click(object sender, EventArgs e)
        {
            sync.Enabled = false;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new Synchronize().synchronize;
            worker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs done)
            {
                if (done.Error != null)
                    MessageBox.Show(done.Error.Message, "Sync failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                TransactionLogProcessor.updateTransactionLog();
                showLicence();
            };
            worker.RunWorkerAsync();
        }
    }
}
