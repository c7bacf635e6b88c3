/*
 * Runs one synchronization pass between the accounting and shopping cart modules, with a signature
 * that lets it serve as a background worker's DoWork handler. When both modules report their
 * needed data, it fetches category, customer and item update lists from the accounting
 * synchronizer and gives them to the cart module to apply. If the invoice setting is on and uses
 * remain, it then sends imported cart orders back to the accounting synchronizer. Otherwise it
 * resets the status display to idle.
 */
using System;
using System.ComponentModel;

namespace Courier
{
    public class Synchronize
    {
        #region Methods

        public void synchronize(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // If either check fails, nothing below runs, including the idle status reset.
            if (ModuleManager.ModuleProcessor.shoppingCartModule.testNeededData()  && ModuleManager.ModuleProcessor.accountingModule.testNeededData())
            {
                ModuleManager.ModuleProcessor.shoppingCartModule.CategoryUpdateList = new System.Collections.ArrayList();
                ModuleManager.ModuleProcessor.shoppingCartModule.CustomerUpdateList = new System.Collections.ArrayList();
                ModuleManager.ModuleProcessor.shoppingCartModule.ItemUpdateList = new System.Collections.ArrayList();

                // This must run before the three synchronizer lists are read on the next lines.
                ModuleManager.ModuleProcessor.accountingModuleSynchronizer.getUpdateObjects();

                ModuleManager.ModuleProcessor.shoppingCartModule.CategoryUpdateList = ModuleManager.ModuleProcessor.accountingModuleSynchronizer.CategoryUpdateList;
                ModuleManager.ModuleProcessor.shoppingCartModule.CustomerUpdateList = ModuleManager.ModuleProcessor.accountingModuleSynchronizer.CustomerUpdateList;
                ModuleManager.ModuleProcessor.shoppingCartModule.ItemUpdateList = ModuleManager.ModuleProcessor.accountingModuleSynchronizer.ItemUpdateList;

                // The onSync and onEndSync hooks run before and after doUpdates, so addons see
                // both edges of the update step.
                AddonManager.Logic.AddonProcessor.onSync();
                ModuleManager.ModuleProcessor.shoppingCartModule.doUpdates();
                AddonManager.Logic.AddonProcessor.onEndSync();

                if ((bool)ModuleManager.ModuleProcessor.accountingModule.CompanySettings[ModuleManager.ModuleProcessor.accountingModule.INVOICESETTING])
                {
                    if (Lic.Tools.SecurityTools.getUsesLeft() > 0)
                    {
                        ModuleManager.ModuleProcessor.shoppingCartModule.doImport();
                        ModuleManager.ModuleProcessor.accountingModuleSynchronizer.InvoiceRecords = ModuleManager.ModuleProcessor.shoppingCartModule.OrderImportList;
                        AddonManager.Logic.AddonProcessor.onInvoiceImport();

                        // The counter drops by the number of imported invoice records. For
                        // example, 10 uses left with 3 records leaves 7. Only the value before
                        // import is tested against zero.
                        Lic.Tools.SecurityTools.setUsesLeft(Lic.Tools.SecurityTools.getUsesLeft() - ModuleManager.ModuleProcessor.accountingModuleSynchronizer.InvoiceRecords.Count);

                        ModuleManager.ModuleProcessor.accountingModuleSynchronizer.doImport(false);
                    }
                }
                else
                {
                    // This branch runs only when the invoice setting is off, so both bars and
                    // labels show "Idle".
                    ModuleManager.ModuleProcessor.shoppingCartModule.StatusHelper.resetCurrentStatusProgressBar();
                    ModuleManager.ModuleProcessor.shoppingCartModule.StatusHelper.resetOverallProgressBar();

                    ModuleManager.ModuleProcessor.shoppingCartModule.StatusHelper.displayCurrentProgress("Idle");
                    ModuleManager.ModuleProcessor.shoppingCartModule.StatusHelper.displayOverallProgress("Idle");
                }
            }
        }

        #endregion
    }
}
