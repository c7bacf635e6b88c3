/*
 * Declares a customer source. Callers set export filters, an export type and a modification time,
 * call getCustomerList either directly or as a BackgroundWorker DoWork handler, and read
 * CustomerUpdateList.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace ModuleManager.Interfaces.AccountingModuleInterfaces
{
    public interface ICustomerProcessor
    {

        ArrayList CustomerUpdateList { get; }
        ArrayList ExportFilters { set; }
        int ExportType { set; }
        DateTime TimeModified { set; }

        void getCustomerList();
        void getCustomerList(object sender, DoWorkEventArgs e);

    }

}
