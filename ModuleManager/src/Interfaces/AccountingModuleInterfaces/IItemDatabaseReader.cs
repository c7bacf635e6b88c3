/*
 * Declares reads of item data as untyped lists, plus an overload that takes a DataTable and an
 * OleDb adapter and returns a DataTable.
 */
using System.Collections;
using System.Data;
using System.Data.OleDb;

namespace ModuleManager.Interfaces.AccountingModuleInterfaces
{
    public interface IItemDatabaseReader
    {

        ArrayList getItemsForUpdate();
        ArrayList getAllItems();
        ArrayList getAllItemsConverted();
        DataTable getAllItems(DataTable dataResults, OleDbDataAdapter dAdapter);
        
    }

}
