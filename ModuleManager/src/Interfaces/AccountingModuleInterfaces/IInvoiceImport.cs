/*
 * Declares an invoice importer whose inputs are write-only: callers set InvoiceRecords and
 * RequireItemLookup, then call importInvoices.
 */
using System.Collections;
using LogicProcessor.Structures;
using SharedTools.StatusTools;
using SharedTools.EventLogger;

namespace ModuleManager.Interfaces.AccountingModuleInterfaces
{
    public interface IInvoiceImport
    {

        ArrayList InvoiceRecords { set; }
        bool RequireItemLookup { set; }

        void importInvoices();

    }

}
