using System;
using System.Data;
using SharedTools.DatabaseTools;

namespace SharedTools.EventLogger
{
    /// <summary>
    /// Records a module's transactions in the Events table of its database and reads the latest
    /// back for the transaction log.
    /// </summary>
    public class EventLogger
    {
        private string connectionString;

        public EventLogger()
        {
        }

        public EventLogger(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void logEvent(string name, string details)
        {
            string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            DatabaseConnector db = new DatabaseConnector(connectionString);
            db.connect();
            db.nonQueryParams("INSERT INTO Events (TransactionName, TransactionDetails, TransactionTime) VALUES (@p0, @p1, @p2)", name, details, time);
            db.disconnect();
        }

        /// <summary>
        /// The newest count events, newest first, with TransactionName, TransactionDetails and
        /// TransactionTime columns.
        /// </summary>
        public DataTable getLastEventResult(int count)
        {
            DataTable result = newTable();
            DatabaseConnector db = new DatabaseConnector(connectionString);
            db.connect();
            foreach (string[] row in db.queryParams("SELECT TransactionName, TransactionDetails, TransactionTime FROM Events ORDER BY ID DESC LIMIT @p0", count))
                result.Rows.Add(row);
            db.disconnect();
            return result;
        }

        private static DataTable newTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("TransactionName");
            table.Columns.Add("TransactionDetails");
            table.Columns.Add("TransactionTime");
            return table;
        }
    }
}
