namespace CourierAddons.UI
{
    partial class MappingSetttings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MappingSetttings));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.AccountingField = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ShoppingCartField = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.chkEnabled = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.AccountingField,
            this.ShoppingCartField});
            this.dataGridView1.Location = new System.Drawing.Point(12, 38);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(339, 245);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridView1_RowsRemoved);
            // 
            // AccountingField
            // 
            this.AccountingField.HeaderText = "Accounting Field Type";
            this.AccountingField.Name = "AccountingField";
            this.AccountingField.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.AccountingField.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ShoppingCartField
            // 
            this.ShoppingCartField.HeaderText = "Shopping Cart Field Type";
            this.ShoppingCartField.Items.AddRange(new object[] {
            "Model",
            "Item Number",
            "Name",
            "Product Page URL",
            "Full Description",
            "Price",
            "Department Name",
            "Vendor Name",
            "Thumbnail URL",
            "Image URL",
            "Weight",
            "Weight Measurement",
            "Tax Code",
            "Width",
            "Height",
            "Depth",
            "Packing Code",
            "Quantity on Hand",
            "Quantity on Order",
            "Publish Product to Web",
            "UPC Code",
            "Alternative Lookup Code",
            "Time Created",
            "Time Modified"});
            this.ShoppingCartField.Name = "ShoppingCartField";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Item Field Mapping";
            // 
            // chkEnabled
            // 
            this.chkEnabled.AutoSize = true;
            this.chkEnabled.Location = new System.Drawing.Point(242, 15);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Size = new System.Drawing.Size(109, 17);
            this.chkEnabled.TabIndex = 2;
            this.chkEnabled.Text = "Mapping Enabled";
            this.chkEnabled.UseVisualStyleBackColor = true;
            this.chkEnabled.CheckedChanged += new System.EventHandler(this.chkEnabled_CheckedChanged);
            // 
            // MappingSetttings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(363, 295);
            this.Controls.Add(this.chkEnabled);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridView1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MappingSetttings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Field Mapping";
            this.Load += new System.EventHandler(this.MappingSetttings_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MappingSetttings_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkEnabled;
        private System.Windows.Forms.DataGridViewComboBoxColumn AccountingField;
        private System.Windows.Forms.DataGridViewComboBoxColumn ShoppingCartField;
    }
}
