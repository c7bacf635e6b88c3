/*
 * Shows the FieldRemapper table as a two-column grid with an enable checkbox and writes each
 * change to the database as it happens rather than on close. Load fills the accounting column's
 * choices, the grid rows and the checkbox from the table. CellEndEdit saves a completed row,
 * RowsRemoved deletes one, and CheckedChanged rewrites the Enabled row. mappingRowData mirrors the
 * grid by row index, holding the FieldID each row last saved, so it must shift whenever grid rows
 * shift.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using SharedTools.DatabaseTools;

using LogicProcessor.Structures;
using ModuleManager;
using AddonManager.Logic;

using CourierAddons.UI;
using CourierAddons.Processor;


namespace CourierAddons.UI
{
    public partial class MappingSetttings : Form
    {
        /// <summary>
        /// Holds one string per grid row at the same index: the saved FieldID, or "" for a row
        /// never saved. Its count can be smaller than the grid's row count.
        /// </summary>
        private ArrayList mappingRowData = new ArrayList();

        public MappingSetttings()
        {

            InitializeComponent();

        }

        /// <summary>
        /// Doubles each single quote so a value fits inside a quoted SQL literal: it's becomes
        /// it''s. null passes through as null.
        /// </summary>
        private static string escapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private void dataGridView1_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // A trailing row that was never saved, Mono's empty new row among them, has no entry.
            if (e.RowIndex >= mappingRowData.Count)
                return;

            DatabaseConnector db = new DatabaseConnector(DatabaseConstants.databaseConnectionString);


            db.connect();
            try
            {
                // Deletes by the FieldID recorded at this index, then drops that entry so later
                // entries move up by one, as the grid's rows did.
                db.nonQuery("DELETE FROM FieldRemapper WHERE FieldID = '" + escapeSql(mappingRowData[e.RowIndex].ToString()) + "'");
            }
            finally
            {
                db.disconnect();
            }

            mappingRowData.RemoveAt(e.RowIndex);
        }

        private void MappingSetttings_Load(object sender, EventArgs e)
        {
            DatabaseConnector db;
            ArrayList results;
            ArrayList results2;

            // Only QuickBooks Point of Sale gets accounting choices; with another module the
            // column's list stays empty. getMapValue also reads QBPOS ID and Name, which this list
            // does not offer.
            if (ModuleManager.ModuleProcessor.accountingModule.AccountingModuleName == "QuickBooks Point of Sale")
            {
                AccountingField.Items.AddRange(new object[] {"Item Number",
                "Description1",
                "Description2",
                "Price",
                "Department Name",
                "Vendor Name",
                "Tax Code",
                "Quantity on Hand",
                "Quantity on Order",
                "Publish Product to Web",
                "UPC Code",
                "Alternative Lookup Code",
                "Time Created",
                "Time Modified"});
            }

            db = new DatabaseConnector(DatabaseConstants.databaseConnectionString);

            db.connect();

            results = new ArrayList();
            // The table has FieldID then MappedTo, so row[0] and row[1] below are those two
            // columns.
            db.query("SELECT * FROM FieldRemapper", out results);

            results2 = new ArrayList();
            db.query("SELECT MappedTo FROM FieldRemapper WHERE FieldID = 'Enabled'", out results2);

            // Setting Checked raises chkEnabled_CheckedChanged, which writes True back to the same
            // row.
            if (((string[])results2[0])[0] == "True")
            {
                chkEnabled.Checked = true;
            }


            db.disconnect();

            foreach (string[] row in results)
            {
                if (row[0] != "Enabled")
                {
                    string[] tempRow = new string[3];

                    tempRow[0] = row[0];
                    tempRow[1] = row[1];

                    // Rows go in query order into a grid that starts empty, so each row's index
                    // matches the mappingRowData entry added beside it.
                    dataGridView1.Rows.Add(tempRow);
                    mappingRowData.Add(row[0]);

                }
            }


        }

        /// <summary>
        /// Connects and writes on every toggle; the form has no separate save step.
        /// </summary>
        private void chkEnabled_CheckedChanged(object sender, EventArgs e)
        {
            DatabaseConnector db = new DatabaseConnector(DatabaseConstants.databaseConnectionString);

            db.connect();

            if (chkEnabled.Checked)
            {
                db.nonQuery("UPDATE FieldRemapper SET MappedTo = 'True' WHERE FieldID = 'Enabled'");
            }
            else
            {
                db.nonQuery("UPDATE FieldRemapper SET MappedTo = 'False' WHERE FieldID = 'Enabled'");
            }


            db.disconnect();
        }

        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DatabaseConnector db;

            db = new DatabaseConnector(DatabaseConstants.databaseConnectionString);

            db.connect();

            // A row with either combo cell still empty saves and records nothing.
            if ((dataGridView1.Rows[e.RowIndex].Cells["ShoppingCartField"].Value != null) && (dataGridView1.Rows[e.RowIndex].Cells["AccountingField"].Value != null))
            {
                // The row's earlier mapping, and any other mapping of the same field, make way for
                // this one.
                if (e.RowIndex < mappingRowData.Count)
                    db.nonQueryParams("DELETE FROM FieldRemapper WHERE FieldID = @p0", mappingRowData[e.RowIndex]);
                db.nonQueryParams("DELETE FROM FieldRemapper WHERE FieldID = @p0", dataGridView1.Rows[e.RowIndex].Cells["AccountingField"].Value.ToString());
                string insertQry = "INSERT INTO FieldRemapper (FieldID, MappedTo) Values ('" + escapeSql(dataGridView1.Rows[e.RowIndex].Cells["AccountingField"].Value.ToString()) + "', '" + escapeSql(dataGridView1.Rows[e.RowIndex].Cells["ShoppingCartField"].Value.ToString()) + "')";

                if (!db.nonQuery(insertQry, true))
                {
                    //Update because primary key already exists.
                    string updateQry = "UPDATE FieldRemapper SET MappedTo = '" + escapeSql(dataGridView1.Rows[e.RowIndex].Cells["ShoppingCartField"].Value.ToString()) + "' WHERE FieldID = '" + escapeSql(dataGridView1.Rows[e.RowIndex].Cells["AccountingField"].Value.ToString()) + "'";

                    db.nonQuery(updateQry, false);
                }
                else
                {
                    // The FieldID is recorded at the row's own index; rows above it that were never
                    // saved hold "", which matches no table row.
                    while (mappingRowData.Count <= e.RowIndex)
                        mappingRowData.Add(string.Empty);
                    // Example: with two saved rows, finishing the row at index 3 pads the list to
                    // A, B, "", "" and then sets index 3 to the new field.
                    mappingRowData[e.RowIndex] = dataGridView1.Rows[e.RowIndex].Cells["AccountingField"].Value.ToString();
                }
            }


            db.disconnect();
        }

        private void MappingSetttings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // EndEdit commits a cell still being edited, which raises CellEndEdit, so the last
            // change reaches the table before the form closes.
            dataGridView1.EndEdit();
        }
    }
}
