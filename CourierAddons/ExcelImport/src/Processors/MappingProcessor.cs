using System.Collections;
using SharedTools.DatabaseTools;
using AddonManager.Logic;

namespace CourierAddons.Processors
{
    /// <summary>
    /// Saved mappings live in the ExcelImport table: one row per spreadsheet column (ExcelField)
    /// and the item field it feeds (TypeID), grouped by the mapping's name (MappingID).
    /// </summary>
    public static class MappingProcessor
    {
        /// <summary>
        /// The named mapping as column header -> item field; empty for an unknown name.
        /// </summary>
        public static Hashtable loadMappingData(string mappingName)
        {
            Hashtable mapping = new Hashtable();
            DatabaseConnector db = new DatabaseConnector(DatabaseConstants.databaseConnectionString);
            db.connect();
            foreach (string[] row in db.queryParams("SELECT ExcelField, TypeID FROM ExcelImport WHERE MappingID = @p0 ORDER BY ID", mappingName))
                mapping[row[0]] = row[1];
            db.disconnect();
            return mapping;
        }

        /// <summary>
        /// Stores the mapping under the name, replacing one saved before under it.
        /// </summary>
        public static void saveMappingData(string mappingName, Hashtable mapping)
        {
            DatabaseConnector db = new DatabaseConnector(DatabaseConstants.databaseConnectionString);
            db.connect();
            db.nonQueryParams("DELETE FROM ExcelImport WHERE MappingID = @p0", mappingName);
            foreach (DictionaryEntry column in mapping)
                db.nonQueryParams("INSERT INTO ExcelImport (MappingID, ExcelField, TypeID) VALUES (@p0, @p1, @p2)", mappingName, column.Key, column.Value);
            db.disconnect();
        }

        public static ArrayList getMappingNames()
        {
            ArrayList names = new ArrayList();
            DatabaseConnector db = new DatabaseConnector(DatabaseConstants.databaseConnectionString);
            db.connect();
            foreach (string[] row in db.queryParams("SELECT DISTINCT MappingID FROM ExcelImport ORDER BY MappingID"))
                names.Add(row[0]);
            db.disconnect();
            return names;
        }
    }
}
