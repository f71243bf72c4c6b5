using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace GaldeLio.FamilyExporter
{
    /// <summary>
    /// Lists a family's type catalogue (Type, then one column per "Name##TYPE##UNITS" header) and
    /// returns the chosen type in familySymbolsToLoadHsh (family file path to type name).
    /// </summary>
    public class TypeParametersFormByGroup : System.Windows.Forms.Form
    {
        public Hashtable familySymbolsToLoadHsh = new Hashtable();
        private string familyFilePath;
        private Label label1;
        private DataGridView dataGridView1;
        private Button btnOK;
        private Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        public TypeParametersFormByGroup(string familyName, string typeCatalogTxt, string centralFilePath, string familyFilePath, Hashtable current)
        {
            InitializeComponent();
            this.familyFilePath = familyFilePath;
            this.Text = "Select a Type - " + familyName;
            label1.Text = typeCatalogTxt;
            string[] lines = File.ReadAllLines(typeCatalogTxt);
            string[] header = lines[0].Split(',');
            dataGridView1.Columns.Add("Type", "Type");
            for (int i = 1; i < header.Length; i++)
                dataGridView1.Columns.Add("p" + i, header[i].Split(new[] { "##" }, StringSplitOptions.None)[0]);
            foreach (string line in lines.Skip(1).Where(l => l.Trim().Length > 0))
            {
                int row = dataGridView1.Rows.Add(line.Trim().Split(',').Take(header.Length).ToArray<object>());
                if ((string)dataGridView1.Rows[row].Cells[0].Value == (string)current[familyFilePath])
                    dataGridView1.CurrentCell = dataGridView1.Rows[row].Cells[0];
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (dataGridView1.CurrentRow == null)
                return;
            familySymbolsToLoadHsh[familyFilePath] = dataGridView1.CurrentRow.Cells[0].Value;
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(460, 18);
            this.label1.TabIndex = 0;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.Location = new System.Drawing.Point(12, 30);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(460, 220);
            this.dataGridView1.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(316, 258);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(397, 258);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // TypeParametersFormByGroup
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 291);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TypeParametersFormByGroup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select a Type";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
