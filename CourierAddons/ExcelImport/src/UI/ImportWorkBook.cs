using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CourierAddons.Processors;
using SharedTools.ExcelTools;

namespace CourierAddons.UI
{
    /// <summary>
    /// Picks a workbook, a worksheet and a mapping of its columns to item fields, then imports the
    /// rows as items into the accounting package.
    /// </summary>
    public class ImportWorkBook : Form
    {
        private static readonly string[] itemFields = { "ID", "Item Number", "Item Name", "Description", "Full Description", "Model", "Price", "UPC", "Size", "Attribute",
            "Quantity on Hand", "Quantity on Order", "Tax Code", "Picture URL", "Thumbnail URL", "Weight", "Weight Measurement", "Height", "Width", "Depth", "Packing Code" };

        private TextBox txtFile = new TextBox();
        private ComboBox cmbSheet = new ComboBox();
        private ComboBox cmbMapping = new ComboBox();
        private DataGridView grdMapping = new DataGridView();
        private Button btnImport = new Button();
        private Label lblStatus = new Label();

        public ImportWorkBook()
        {
            Text = "Import Excel WorkSheet";
            ClientSize = new Size(460, 420);
            StartPosition = FormStartPosition.CenterScreen;

            Button btnBrowse = new Button();
            Button btnSave = new Button();
            place(new Label(), "Excel file:", 12, 15);
            txtFile.SetBounds(110, 12, 250, 20);
            btnBrowse.SetBounds(370, 10, 75, 23);
            btnBrowse.Text = "Browse...";
            btnBrowse.Click += btnBrowse_Click;
            place(new Label(), "Worksheet:", 12, 45);
            cmbSheet.SetBounds(110, 42, 250, 20);
            cmbSheet.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSheet.SelectedIndexChanged += cmbSheet_SelectedIndexChanged;
            place(new Label(), "Mapping:", 12, 75);
            cmbMapping.SetBounds(110, 72, 250, 20);
            cmbMapping.Items.AddRange(MappingProcessor.getMappingNames().ToArray());
            cmbMapping.SelectedIndexChanged += cmbMapping_SelectedIndexChanged;
            btnSave.SetBounds(370, 70, 75, 23);
            btnSave.Text = "Save";
            btnSave.Click += delegate { saveMapping(); };

            grdMapping.SetBounds(12, 105, 433, 250);
            grdMapping.AllowUserToAddRows = false;
            grdMapping.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.HeaderText = "Spreadsheet Column";
            column.ReadOnly = true;
            DataGridViewComboBoxColumn field = new DataGridViewComboBoxColumn();
            field.HeaderText = "Item Field";
            field.Items.Add(string.Empty);
            field.Items.AddRange(itemFields);
            grdMapping.Columns.Add(column);
            grdMapping.Columns.Add(field);

            btnImport.SetBounds(370, 365, 75, 23);
            btnImport.Text = "Import";
            btnImport.Click += btnImport_Click;
            lblStatus.SetBounds(12, 370, 350, 20);
            Controls.AddRange(new Control[] { txtFile, btnBrowse, cmbSheet, cmbMapping, btnSave, grdMapping, btnImport, lblStatus });
        }

        private void place(Label label, string text, int x, int y)
        {
            label.Text = text;
            label.SetBounds(x, y, 95, 20);
            Controls.Add(label);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Excel files (*.xls;*.xlsx)|*.xls;*.xlsx";
            if (dialog.ShowDialog(this) == DialogResult.OK)
                openFile(dialog.FileName);
        }

        /// <summary>
        /// Lists the workbook's sheets, without Jet's "$".
        /// </summary>
        public void openFile(string file)
        {
            txtFile.Text = file;
            cmbSheet.Items.Clear();
            string[] sheets = ExcelReader.getExcelSheetNames(file);
            if (sheets == null)
                return;
            foreach (string sheet in sheets)
                cmbSheet.Items.Add(sheet.Trim('\'').TrimEnd('$'));
            if (cmbSheet.Items.Count > 0)
                cmbSheet.SelectedIndex = 0;
        }

        /// <summary>
        /// One grid row per column header of the sheet, in sheet order.
        /// </summary>
        private void cmbSheet_SelectedIndexChanged(object sender, EventArgs e)
        {
            grdMapping.Rows.Clear();
            ArrayList rows = ExcelReader.openExcelFile(txtFile.Text, (string)cmbSheet.SelectedItem, true);
            if (rows.Count == 0)
                return;
            Hashtable header = (Hashtable)rows[0];
            for (int i = 1; header.ContainsKey("F" + i); i++)
            {
                if ((string)header["F" + i] != string.Empty)
                    grdMapping.Rows.Add(header["F" + i], string.Empty);
            }
            cmbMapping_SelectedIndexChanged(sender, e);
        }

        private void cmbMapping_SelectedIndexChanged(object sender, EventArgs e)
        {
            Hashtable mapping = MappingProcessor.loadMappingData(cmbMapping.Text);
            foreach (DataGridViewRow row in grdMapping.Rows)
                row.Cells[1].Value = mapping.ContainsKey(row.Cells[0].Value) ? mapping[row.Cells[0].Value] : string.Empty;
        }

        private void saveMapping()
        {
            Hashtable mapping = new Hashtable();
            foreach (DataGridViewRow row in grdMapping.Rows)
            {
                if (row.Cells[1].Value != null && (string)row.Cells[1].Value != string.Empty)
                    mapping[row.Cells[0].Value] = row.Cells[1].Value;
            }
            if (mapping.Count > 0)
            {
                MappingProcessor.saveMappingData(cmbMapping.Text, mapping);
                if (!cmbMapping.Items.Contains(cmbMapping.Text))
                    cmbMapping.Items.Add(cmbMapping.Text);
            }
        }

        /// <summary>
        /// Saves the grid's mapping under the mapping name and imports on a BackgroundWorker.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            saveMapping();
            ItemProcessor processor = new ItemProcessor();
            processor.ExcelFile = txtFile.Text;
            processor.Workbook = cmbSheet.SelectedItem == null ? string.Empty : (string)cmbSheet.SelectedItem;
            processor.MappingName = cmbMapping.Text;
            btnImport.Enabled = false;
            lblStatus.Text = "Importing...";
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += processor.performItemImport;
            worker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs done)
            {
                btnImport.Enabled = true;
                lblStatus.Text = done.Error == null ? "Import finished" : "Import failed: " + done.Error.Message;
            };
            worker.RunWorkerAsync();
        }
    }
}
