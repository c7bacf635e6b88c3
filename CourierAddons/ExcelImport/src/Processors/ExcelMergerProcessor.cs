using System;
using System.Collections;

namespace CourierAddons.Processors
{
    /// <summary>
    /// Holds the rows of one worksheet and renames their columns to item fields by a mapping.
    /// </summary>
    public class ExcelMergerProcessor
    {
        private ArrayList excelData = new ArrayList();

        /// <summary>
        /// The worksheet's rows, each a Hashtable keyed by column header.
        /// </summary>
        public ArrayList ExcelData
        {
            get { return excelData; }
            set { excelData = value; }
        }

        /// <summary>
        /// Reads the worksheet; an empty file or sheet name gives no rows.
        /// </summary>
        public ArrayList openExcelFile(string excelFile, string workbook)
        {
            return SharedTools.ExcelTools.ExcelReader.openExcelFile(excelFile, workbook, false);
        }

        /// <summary>
        /// One Hashtable per row, keyed by the item field each mapped column feeds
        /// (mapping: column header -> item field). Columns the mapping does not name are left out.
        /// </summary>
        public ArrayList retriveExcelData(Hashtable mapping)
        {
            ArrayList rows = new ArrayList();
            foreach (Hashtable row in excelData)
            {
                Hashtable mapped = new Hashtable();
                foreach (DictionaryEntry column in mapping)
                {
                    if (row.ContainsKey(column.Key))
                        mapped[column.Value] = row[column.Key];
                }
                rows.Add(mapped);
            }
            return rows;
        }
    }
}
