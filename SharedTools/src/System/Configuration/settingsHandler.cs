/*
 * Keeps application settings as columns of the single row with ID 0 in a Settings table of a Jet
 * OLE DB database file in the startup folder. Each public method opens its own DatabaseConnector,
 * runs one statement and disconnects, so no connection is shared between calls. Connect and
 * disconnect errors are discarded, while a failing statement disconnects and rethrows to the
 * caller.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using SharedTools.DatabaseTools;

namespace System.Configuration {
    /*!
     * \brief Stores and retreives settings in the settings database.
     */
    public class settingsHandler {
        /// <summary>
        /// Built once from the startup path, so the database file is always looked up next to the
        /// running application.
        /// </summary>
        private static string SETTINGSCONNECTIONSTRING = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath
            + "\\courier.mdb;Jet OLEDB:Database Password=";
        /*!
         * Utility function to save settings to the database for persistent settings storage
         */
        public static void saveSetting(string key, string value) {
            DatabaseConnector dbConnector = new DatabaseConnector(SETTINGSCONNECTIONSTRING);
            
            try {
                //first connect to the database
                dbConnector.connect();
            }
            catch (Exception e) {

            }
            // The key becomes a bracketed column name and the value goes in as parameter @p0, so
            // key Port gives UPDATE Settings SET [Port] = @p0 WHERE ID = 0.
            string query = "UPDATE Settings SET " + quoteIdentifier(key) + " = @p0 WHERE ID = 0";

            try {
                dbConnector.nonQueryParams(query, value);
            }
            catch (Exception e) {
                dbConnector.disconnect();
                // Disconnect first, then rethrow with the original stack trace.
                throw;
            }
            try {
                dbConnector.disconnect();
            }
            catch (Exception e) {

            }
        }

        /*!
         * Utility function to retreive a setting from the database
         */
        public static string getSetting(string key) {
            DatabaseConnector dbConnector = new DatabaseConnector(SETTINGSCONNECTIONSTRING);
            ArrayList returnValues = new ArrayList();
            
            try {
                //first connect to the database
                dbConnector.connect();
            }
            catch (Exception e) {

            }
            string query = "SELECT " + quoteIdentifier(key) + " FROM Settings WHERE ID = 0";

            try {
                dbConnector.query(query, out returnValues);
            }
            catch (Exception e) {
                dbConnector.disconnect();
                throw;
            }
            try {
                dbConnector.disconnect();
            }
            catch (Exception e) {

            }
            // Only the first cell of the first row is read; a missing row and a null cell both
            // give an empty string.
            if (returnValues.Count > 0) {
                string[] r = (string[])returnValues[0];
                if (r[0] == null)
                    r[0] = "";
                return r[0];
            } else
                return "";
        }

        public static Hashtable getSettings(ArrayList keys) {
            DatabaseConnector dbConnector = new DatabaseConnector(SETTINGSCONNECTIONSTRING);
            ArrayList returnValues = new ArrayList();
            Hashtable settings = new Hashtable();
            try {
                //first connect to the database
                dbConnector.connect();
            }
            catch (Exception e) {

            }
            string query = "SELECT ";
            // Keys are joined with commas and a trailing space before FROM, so keys A and B give
            // SELECT [A], [B] FROM Settings WHERE ID = 0.
            for (int i = 0; i < keys.Count; i++) {
                query = query + quoteIdentifier(Convert.ToString(keys[i]));
                if ((i + 1) < keys.Count)
                    query += ", ";
                else
                    query += " ";
            }
            query += "FROM Settings WHERE ID = 0";
            try {
                dbConnector.query(query, out returnValues);
            }
            catch (Exception e) {
                dbConnector.disconnect();
                throw;
            }


            try {
                dbConnector.disconnect();
            }
            catch (Exception e) {

            }
            // No row gives an empty table rather than null.
            if (returnValues == null || returnValues.Count == 0)
                return settings;
            string[] r = (string[])returnValues[0];
            for (int i = 0; i < r.Length; i++) {
                // Cells are paired with keys by position, in select list order; a repeated key
                // makes Hashtable.Add throw.
                settings.Add(keys[i], r[i]);
            }
            return settings;
        }

        /// <summary>
        /// Doubles each single and double quote, so O'Neil becomes O''Neil.
        /// </summary>
        public static string escapeCharacters(string text) {
            //'
            text = Regex.Replace(text, "'", "''");
            text = Regex.Replace(text, "\"", "\"\"");
            return text;
        }

        private static string quoteIdentifier(string key) {
            if (string.IsNullOrEmpty(key))
                return "";
            // Every closing bracket is removed so the key cannot end the bracketed name early: a]b
            // becomes [ab]; null or empty gives an empty string.
            return "[" + key.Replace("]", "") + "]";
        }






    }
}
