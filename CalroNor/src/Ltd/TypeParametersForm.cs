/*
 * Reads a comma-separated catalogue file into a read-only grid when the form is built. The first
 * line becomes the column headers, and every later non-blank line becomes one row. All parsing
 * happens in the constructor, so the grid shows the file as it was when the form opened, and the
 * Close button is the only action.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CalroNor.Ltd
{
    /// <summary>
    /// Shows a family's type catalogue (the .txt beside it): one row per type, one column per
    /// parameter. The header cells read "Name##TYPE##UNITS"; the column shows the name.
    /// </summary>
    public class TypeParametersForm : Form
    {
        private Label label1;
        private DataGridView dataGridView1;
        private Button button1;
        private IContainer components = null;

        public TypeParametersForm(string name, string typeCatalogPath)
        {
            InitializeComponent();
            this.Text = "Type Parameters - " + name;
            if (!File.Exists(typeCatalogPath))
            {
                label1.Text = "No type catalogue found for " + name;
                return;
            }
            // Splits on commas followed by an even number of quotes, that is, commas outside
            // quoted text: a,"b,c",d gives a, "b,c" and d.
            Regex cells = new Regex(",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");
            string[] lines = File.ReadAllLines(typeCatalogPath);
            label1.Text = typeCatalogPath;
            if (lines.Length == 0)
                return;
            dataGridView1.Columns.Add("Type", "Type");
            string[] header = cells.Split(lines[0]);
            // Starts at 1 because the first header cell sits over the fixed Type column; a header
            // of "Width##LENGTH##MM" is shown as Width.
            for (int i = 1; i < header.Length; i++)
            {
                string param = header[i].Trim().Trim('"');
                int hash = param.IndexOf("##");
                param = hash >= 0 ? param.Substring(0, hash) : param;
                dataGridView1.Columns.Add("p" + i, param);
            }
            for (int l = 1; l < lines.Length; l++)
            {
                if (lines[l].Trim().Length == 0)
                    continue;
                string[] values = cells.Split(lines[l]);
                object[] row = new object[dataGridView1.Columns.Count];
                // Cells beyond the column count are dropped and missing trailing cells stay empty,
                // so a ragged line never throws.
                for (int i = 0; i < row.Length && i < values.Length; i++)
                    row[i] = values[i].Trim().Trim('"');
                dataGridView1.Rows.Add(row);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.dataGridView1 = new DataGridView();
            this.button1 = new Button();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.AutoEllipsis = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(560, 20);
            this.label1.TabIndex = 0;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new Point(12, 32);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.Size = new Size(560, 280);
            this.dataGridView1.TabIndex = 1;
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button1.Location = new Point(497, 320);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(584, 355);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.label1);
            this.Name = "TypeParametersForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Type Parameters";
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
