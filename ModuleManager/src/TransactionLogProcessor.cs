/*
 * Shows recent shopping-cart and accounting events in a shared DataGridView. updateTransactionLog
 * merges both plugins' event results into one three-column string table, sorts its view descending
 * by Transaction Date, and hands it to setDataSource. setDataSource moves the work onto the grid's
 * UI thread when needed. setCurrentTransactionLog swaps in the grid to display, and until then
 * updates land on a placeholder grid.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using SharedTools.EventLogger;
using SharedTools.StatusTools;
using SharedTools.ErrorReportingTools;
using LogicProcessor.Structures;
using ModuleManager.Interfaces;
using ModuleManager.Interfaces.AccountingModuleInterfaces;
using ModuleManager;

namespace ModuleManager
{
    public static class TransactionLogProcessor
    {

        /// <summary>
        /// A placeholder that this class never puts on a form. It stays non-null unless
        /// setCurrentTransactionLog is given null.
        /// </summary>
        static DataGridView transactionLog = new DataGridView();

        private delegate void setDataSourceCallBack(BindingSource bSource);
        public static void setDataSource(BindingSource bSource)
        {

            //this makes the call thread safe
            if (TransactionLogProcessor.transactionLog != null)
            {
                // Invoke blocks the calling thread until the UI thread has re-run this method with
                // the same BindingSource.
                if (transactionLog.InvokeRequired == true)
                {
                    setDataSourceCallBack d = new setDataSourceCallBack(TransactionLogProcessor.setDataSource);
                    transactionLog.Invoke(d, new object[] { bSource });
                }

                else
                {
                    transactionLog.DataSource = bSource;
                    // Assumes the grid generated columns named after the merged table's columns.
                    // For a missing name the indexer returns null and the width assignment throws.
                    transactionLog.Columns["Transaction Details"].Width = 230;
                    transactionLog.Columns["Transaction Date"].Width = 120;
                }

            }

        }

        private delegate void setCurrentTransactionLogCallBack(ref DataGridView trxnLog);
        public static void setCurrentTransactionLog(ref DataGridView trxnLog)
        {

            //this makes the call thread safe
            if (TransactionLogProcessor.transactionLog != null)
            {
                // InvokeRequired is checked on the grid being replaced, so the swap runs on that
                // grid's thread.
                if (transactionLog.InvokeRequired == true)
                {
                    setCurrentTransactionLogCallBack d = new setCurrentTransactionLogCallBack(TransactionLogProcessor.setCurrentTransactionLog);
                    transactionLog.Invoke(d, new object[] { trxnLog });
                }

                else
                {
                    transactionLog = trxnLog;
                }

            }

        }

        /// <summary>
        /// Needs ModuleProcessor.shoppingCartModule and accountingModule, and both of their
        /// EventLoggers, to be set, or the first line throws. Each logger's getLastEventResult is
        /// called with 15.
        /// </summary>
        public static void updateTransactionLog()
        {

            //FIRST, merge all the results, datasource should NOT be set until it is done:
            DataTable mergedResults = mergeResults(ModuleProcessor.shoppingCartModule.EventLogger.getLastEventResult(15), ModuleProcessor.accountingModule.EventLogger.getLastEventResult(15));
            // The brackets let the expression name a column that contains spaces. A BindingSource
            // over a DataTable shows its DefaultView, so this sort is what the grid displays.
            mergedResults.DefaultView.Sort = "[" + mergedResults.Columns["Transaction Date"].ColumnName + "] desc";

            BindingSource bSource = new BindingSource();
            bSource.DataSource = mergedResults;

            //call setdatasource which makes it thread safe:
            TransactionLogProcessor.setDataSource(bSource);

        }

        /// <summary>
        /// Copies dTable1's rows and then dTable2's rows into a new table, and both inputs need
        /// TransactionName, TransactionDetails and TransactionTime columns. For example, 3 cart
        /// rows and 2 accounting rows give 5 rows with the cart rows first, before the view sort
        /// reorders them.
        /// </summary>
        private static DataTable mergeResults(DataTable dTable1, DataTable dTable2)
        {

            DataTable merged = new DataTable();
            
            // Columns added by name alone are string columns, so each value, including the date,
            // is stored as its ToString text, and DBNull becomes an empty string.
            merged.Columns.Add("Transaction Type");
            merged.Columns.Add("Transaction Details");
            merged.Columns.Add("Transaction Date");

            for (int a = 0; a < dTable1.Rows.Count; a++)
            {
                merged.Rows.Add(new string[] {dTable1.Rows[a]["TransactionName"].ToString(),
                                                dTable1.Rows[a]["TransactionDetails"].ToString(),
                                                    dTable1.Rows[a]["TransactionTime"].ToString()});
            }

            for (int a = 0; a < dTable2.Rows.Count; a++)
            {
                merged.Rows.Add(new string[] {dTable2.Rows[a]["TransactionName"].ToString(),
                                                dTable2.Rows[a]["TransactionDetails"].ToString(),
                                                    dTable2.Rows[a]["TransactionTime"].ToString()});
            }

            return merged; 

        }

    }

}
