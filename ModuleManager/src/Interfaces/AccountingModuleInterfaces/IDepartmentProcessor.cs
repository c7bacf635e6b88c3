/*
 * Declares a department source. Callers set TimeModified, call getDepartment either plainly or as
 * a BackgroundWorker DoWork handler, and read the results as a Hashtable.
 */
using System;
using System.ComponentModel;
using System.Collections;
using LogicProcessor.Structures;

namespace ModuleManager.Interfaces.AccountingModuleInterfaces
{
    public interface IDepartmentProcessor
    {
        DateTime TimeModified { set; }
        Hashtable DepartmentUpdateList { get; }

        void getDepartment(object sender, DoWorkEventArgs e);
        void getDepartment();
        
    }

}
