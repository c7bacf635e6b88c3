/*
 * Holds the application's plugin state in static fields and finds plugins by scanning the DLLs in
 * the executable's folder. Each of the four detect methods loads every *.dll there and looks for a
 * public type implementing IShoppingCartModule or IAccountingModule, matched by interface name. It
 * then creates an instance of a fixed class name from that file, and only files where this works
 * are returned. The Hashtable variants map each module's reported name to its file path, while the
 * list variants return just the paths. Any failure on a file makes the scan skip that file without
 * reporting it.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using SharedTools.EventLogger;
using SharedTools.StatusTools;
using SharedTools.ErrorReportingTools;
using LogicProcessor.Structures;
using ModuleManager.Interfaces;
using ModuleManager.Interfaces.AccountingModuleInterfaces;
using ModuleManager;

namespace ModuleManager
{
    public static class ModuleProcessor
    {

        /// <summary>
        /// Created on first use of the class and shared by every caller in the process.
        /// </summary>
        public static SharedTools.EventLogger.EventLogger eventLogger = new EventLogger();
        public static ErrorReporter errorReporter = new ErrorReporter();

        /// <summary>
        /// Global slots for the active plugins and their processors. Nothing in this class assigns
        /// them, so they stay null until set elsewhere.
        /// TransactionLogProcessor.updateTransactionLog reads accountingModule and
        /// shoppingCartModule.
        /// </summary>
        public static IAccountingModule accountingModule;
        public static IAccountingModuleSynchronizer accountingModuleSynchronizer;
        public static ICustomerProcessor accountingModuleCustomerProcessor;
        public static IDepartmentProcessor accountingModuleDepartmentProcessor;
        public static IInvoiceImport accountingModuleInvoiceImport;
        public static IItemProcessor accountingModuleItemProcessor;
        public static IVendorProcessor accountingModuleVendorProcessor;
        public static IItemDatabaseReader accountingModuleDataBaseReader;
        public static IInvoiceQue accountingModuleInvoiceQue;

        public static IShoppingCartModule shoppingCartModule;
        
        /// <summary>
        /// Returns a table from module name to DLL path. For example, if a.dll and b.dll both
        /// report "Cart", only the file that comes first in the directory listing is kept.
        /// </summary>
        public static System.Collections.Hashtable detectShoppingCartModules()
        {

            System.Collections.Hashtable modules = new System.Collections.Hashtable();
            Type type;

            // Searches only the executable's own folder, not its subfolders.
            string[] files = System.IO.Directory.GetFileSystemEntries(Application.StartupPath + "\\", "*.dll");

            for (int a = 0; a < files.Length; a++)
            {

                // Any exception here, whether from loading, listing types, creating the instance
                // or reading its name, ends work on this file and moves on to the next one.
                try
                {

                    // LoadFrom keeps the assembly loaded in the process even when it turns out to
                    // hold no plugin. GetTypes throws if any type in the file cannot be loaded,
                    // which drops the whole file.
                    Assembly asm = Assembly.LoadFrom(files[a]);

                    foreach (Type t in asm.GetTypes())
                    {

                        if (t.IsPublic)
                        {

                            if (t.Attributes != (TypeAttributes.Abstract))
                            {

                                // Matches the interface by simple name, ignoring case because of
                                // the true argument, so a same-named interface from any assembly
                                // qualifies.
                                type = t.GetInterface("IShoppingCartModule", true);

                                if (type != null)
                                {

                                    // The instance comes from the fixed class name, not from t.
                                    // This runs that class's constructor, and if the class is
                                    // absent the call throws and the file is skipped.
                                    ObjectHandle handle = Activator.CreateInstanceFrom(files[a], "ShoppingCartModules.ShoppingCartModule");
                                    // If the object does not implement this IShoppingCartModule,
                                    // the as cast yields null and reading ShoppingCartModuleName
                                    // throws, so the file is skipped.
                                    IShoppingCartModule ourClass = handle.Unwrap() as IShoppingCartModule;

                                    // Also keeps Hashtable.Add from throwing on a duplicate key
                                    // when several types in one file match.
                                    if (!modules.ContainsKey(ourClass.ShoppingCartModuleName))
                                    {
                                        modules.Add(ourClass.ShoppingCartModuleName, files[a]);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (System.Exception e)
                { }
            }

            return modules;

        }

        /// <summary>
        /// Runs the same scan as detectShoppingCartModules but returns file paths. A file qualifies
        /// once ShoppingCartModules.ShoppingCartModule can be created and unwrapped from it.
        /// </summary>
        public static ArrayList detectShoppingCartModulesList()
        {

            ArrayList modules = new ArrayList();
            Type type;

            string[] files = System.IO.Directory.GetFileSystemEntries(Application.StartupPath + "\\", "*.dll");

            for (int a = 0; a < files.Length; a++)
            {

                try
                {

                    Assembly asm = Assembly.LoadFrom(files[a]);

                    foreach (Type t in asm.GetTypes())
                    {

                        if (t.IsPublic)
                        {

                            if (t.Attributes != (TypeAttributes.Abstract))
                            {

                                type = t.GetInterface("IShoppingCartModule", true);

                                if (type != null)
                                {

                                    ObjectHandle handle = Activator.CreateInstanceFrom(files[a], "ShoppingCartModules.ShoppingCartModule");
                                    IShoppingCartModule ourClass = handle.Unwrap() as IShoppingCartModule;

                                    // Lists a path once even when several public types in that
                                    // file match.
                                    if (!modules.Contains(files[a]))
                                    {
                                        modules.Add(files[a]);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (System.Exception e)
                { }
            }

            return modules;

        }

        /// <summary>
        /// Accounting counterpart of detectShoppingCartModulesList: it matches IAccountingModule,
        /// creates AccountingModules.AccountingModule, and returns the paths of the files where
        /// that works.
        /// </summary>
        public static ArrayList detectAccountingModulesList()
        {

            ArrayList modules = new ArrayList();
            Type type;

            string[] files = System.IO.Directory.GetFileSystemEntries(Application.StartupPath + "\\", "*.dll");

            for (int a = 0; a < files.Length; a++)
            {

                try
                {

                    Assembly asm = Assembly.LoadFrom(files[a]);

                    foreach (Type t in asm.GetTypes())
                    {

                        if (t.IsPublic)
                        {

                            if (t.Attributes != (TypeAttributes.Abstract))
                            {

                                type = t.GetInterface("IAccountingModule", true);

                                if (type != null)
                                {

                                    ObjectHandle handle = Activator.CreateInstanceFrom(files[a], "AccountingModules.AccountingModule");
                                    IAccountingModule ourClass = handle.Unwrap() as IAccountingModule;

                                    if (!modules.Contains(files[a]))
                                    {
                                        modules.Add(files[a]);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (System.Exception e)
                { }
            }

            return modules;

        }

        /// <summary>
        /// Accounting counterpart of detectShoppingCartModules: it maps each AccountingModuleName
        /// to the first DLL path that reports it.
        /// </summary>
        public static System.Collections.Hashtable detectAccountingModules()
        {

            System.Collections.Hashtable modules = new System.Collections.Hashtable();
            Type type;

            string[] files = System.IO.Directory.GetFileSystemEntries(Application.StartupPath + "\\", "*.dll");

            for (int a = 0; a < files.Length; a++)
            {

                try
                {

                    Assembly asm = Assembly.LoadFrom(files[a]);

                    foreach (Type t in asm.GetTypes())
                    {

                        if (t.IsPublic)
                        {

                            if (t.Attributes != (TypeAttributes.Abstract))
                            {

                                type = t.GetInterface("IAccountingModule", true);

                                if (type != null)
                                {

                                    ObjectHandle handle = Activator.CreateInstanceFrom(files[a], "AccountingModules.AccountingModule");
                                    IAccountingModule ourClass = handle.Unwrap() as IAccountingModule;

                                    if (!modules.ContainsKey(ourClass.AccountingModuleName))
                                    {
                                        modules.Add(ourClass.AccountingModuleName, files[a]);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (System.Exception e)
                { }
            }

            return modules;

        }

    }

}
