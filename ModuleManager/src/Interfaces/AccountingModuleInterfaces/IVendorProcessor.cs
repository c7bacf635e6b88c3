/*
 * Declares a vendor source: getVendors, either plain or as a BackgroundWorker DoWork handler, with
 * results exposed as a Hashtable, plus a lookup from vendor name to ID.
 */
using System.ComponentModel;
using System.Collections;
using LogicProcessor.Structures;

namespace ModuleManager.Interfaces.AccountingModuleInterfaces
{
    public interface IVendorProcessor
    {

        Hashtable VendorList { get; }

        void getVendors(object sender, DoWorkEventArgs e);
        void getVendors();
        
        string getVendorID(string vendorName);

    }

}
