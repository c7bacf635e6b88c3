namespace SharedTools.ExcelTools
{
    using System.Collections;
    using System.Data;
    using System.Data.OleDb;

    using SharedTools.DatabaseTools;
    
    public static class ExcelReader
    {
        ///<summary>
        /// Open an Excel File and return its contents
        ///</summary>
        ///<param name="excelFile">Excel File</param>
        ///<param name="workBookName">Excel spreadsheet name</param>
        ///<param name="noHeader">The original function was based upon the first row being a header, <br>This doesnt have to be the case and therefore the noHeader bool was added.
        ///When noHeader is true the reader starts reading from the first row of data (NOT Headers).</br></param>
        ///<returns>Returns arraylist of rows from the spreadhseet, each row is a hashtable where the column name is the key and the value is the value returned from the spreadsheet</returns>
        
        public static ArrayList openExcelFile(string excelFile, string workBookName, bool noHeader)
        {

            ArrayList rowList = new ArrayList();

            // A null file name or sheet name gets past these checks; only "" returns an empty
            // list.
            if (excelFile != "")
            {
                if (workBookName != "")
                {
                    string connectionString = string.Empty;

                    // HDR=No makes the provider name the columns F1, F2 and so on and return the
                    // first row as data.
                    if (noHeader)
                        connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + excelFile +
                                       ";Extended Properties=\"Excel 8.0;HDR=No\"";
                    else
                        connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + excelFile +
                                       ";Extended Properties=Excel 8.0;";

                    DatabaseConnector db = new DatabaseConnector(connectionString);
                    db.connect();

                    // Sheet names cannot contain ']', so strip it to keep the name inside the brackets
                    string sheetName = (workBookName ?? string.Empty).Replace("]", string.Empty);

                    // The trailing "$" addresses the whole worksheet by name in Jet's Excel SQL.
                    string queryString = "SELECT * FROM [" + sheetName + "$]";
                    db.query(queryString, out rowList, true);
                    db.disconnect();
                    return rowList;
                }
            }

            return new ArrayList();
        }

        ///<summary>
        /// Loops over a spreadsheet's worksheets and returns a string of names of sheets
        ///</summary>
        ///<param name="excelFile">Excel File</param>
        ///<returns>Returns an array of strings of sheet names</returns>

        public static string[] getExcelSheetNames(string excelFile)
        {
            OleDbConnection objConn = null;
            DataTable dt = null;

            try
            {
                // Connection String
                string connString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + excelFile +
                                    ";Extended Properties=Excel 8.0;";

                // Jet's OLE DB provider does not run on Mono: the workbook is read through
                // ExcelDataReader, and each sheet is listed as Jet named it, "Sheet1$".
                dt = new DataTable();
                dt.Columns.Add("TABLE_NAME");
                using (System.IO.FileStream stream = System.IO.File.OpenRead(excelFile))
                using (ExcelDataReader.IExcelDataReader reader = ExcelDataReader.ExcelReaderFactory.CreateReader(stream))
                {
                    do
                    {
                        dt.Rows.Add(reader.Name + "$");
                    } while (reader.NextResult());
                }

                if (dt == null)
                {
                    return null;
                }

                string[] excelSheets = new string[dt.Rows.Count];
                int i = 0;

                // Add the sheet name to the string array.
                foreach (DataRow row in dt.Rows)
                {
                    excelSheets[i] = row["TABLE_NAME"].ToString();
                    i++;
                }

                return excelSheets;
            }
            catch (System.Exception ex)
            {

                // Any failure returns null instead of an empty array, so callers must check for
                // null.
                return null;
            }
            finally
            {
                // Clean up.
                if (objConn != null)
                {
                    objConn.Close();
                    objConn.Dispose();
                }

                if (dt != null)
                {
                    dt.Dispose();
                }
            }
        }
    }
}
