/*
 * Declares item processing with write-only inputs (TimeModified, ItemRecordsToImport) and a
 * readable ItemRecordsToUpdate. importItems and getItemsList each have a plain form and a
 * BackgroundWorker DoWork form.
 */
using System;
using System.Collections;
using System.ComponentModel;
using SharedTools.EventLogger;


namespace ModuleManager.Interfaces.AccountingModuleInterfaces
{
    public interface IItemProcessor
    {

        DateTime TimeModified { set; }
        ArrayList ItemRecordsToUpdate  { get; }
        ArrayList ItemRecordsToImport  { set; }

        void importItems(object sender, DoWorkEventArgs e);
        void importItems();
        void updateItemDB();
        
        void getItemsList();
        void getItemsList(object sender, DoWorkEventArgs e);
        
    }

}
