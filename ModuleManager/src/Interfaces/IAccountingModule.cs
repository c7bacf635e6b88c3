/*
 * Declares the contract an accounting package plugin meets: identity and version data, shared
 * status and event-logging helpers, company settings, a settings form, and setup, test and upgrade
 * hooks. ModuleProcessor finds implementations by this interface's name and creates
 * AccountingModules.AccountingModule from the matching DLL.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using SharedTools.StatusTools;
using SharedTools.EventLogger;

namespace ModuleManager.Interfaces
{
    public interface IAccountingModule
    {

        int INVOICESETTING { get; }
        string AccountingModuleName { get; }
        string DatabaseConnectionString { get; }
        string AccountingPackageName { get; }
        ArrayList SupportedVersions { get; }
        string ModuleVersion { get; }

        StatusHelper StatusHelper { get; set; }
        EventLogger EventLogger { get; set; }

        Form SettingsScreen { get; }
        
        ArrayList CompanySettings { get; set; }

        void loadSettings();
        bool testCompanyDataConnection();
        void saveSettings(string serverName, string companyName, string version);
        void showWizard();
        void markRecordModified(string id);
        DateTime getLastRun();
        
        bool initialSetup();
        bool testNeededData();
        void onUpgrade(string version);

        /// <summary>
        /// Write-only, so callers can switch imports on or off but cannot read the current state
        /// back.
        /// </summary>
        bool ImportAllowed { set; }

    }
}
