/*
 * Declares what an accounting synchronizer exposes: read-only untyped lists of item, customer and
 * category updates, a read-write invoice record list, a write-only item-lookup flag, and calls to
 * gather update objects and run an import.
 */
using System.Collections;

namespace ModuleManager.Interfaces.AccountingModuleInterfaces
{
    public interface IAccountingModuleSynchronizer
    {

        ArrayList ItemUpdateList { get;  }
        ArrayList CustomerUpdateList { get; }
        ArrayList CategoryUpdateList {get;}
        ArrayList InvoiceRecords { set; get; }

        bool RequireItemLookup { set; }

        void getUpdateObjects();
        void doImport(bool quiet);

    }

}
