/*
 * Lists the keys of Variables.secondaryLibLocation in alphabetical order. Each library's type,
 * read-only flag and availability are looked up in the parallel secondaryLib tables under the same
 * key. Every entry is an Item built from its display text and the plain name, and returnVal reads
 * the selected Item's Value. Index 0 is always the "Select a Library..." prompt added in
 * InitializeComponent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalroNor.Ltd
{
    /// <summary>
    /// Choose one of the loaded shared libraries; on OK, returnVal holds its name (the key of the
    /// Variables.secondaryLib* tables). libType "Approved" lists moderated, "ReadOnly" reference
    /// and "Open" project libraries, "" all of them. isReadOnlyRequired (a user who is no
    /// Administrator) keeps only the project libraries, which are the only ones such a user can
    /// remove. Unavailable libraries are listed only with showUnavailable.
    /// </summary>
    public class SelectLibrary : Form
    {
        public String returnVal = "";
        private ComboBox comboBox1;
        private Button button1;
        private Button button2;
        private IContainer components = null;

        public SelectLibrary(bool showUnavailable, bool isReadOnlyRequired, string libType)
        {
            InitializeComponent();
            List<string> names = new List<string>();
            foreach (DictionaryEntry entry in Variables.secondaryLibLocation)
                names.Add(entry.Key.ToString());
            names.Sort();
            foreach (string name in names)
            {
                // Flags are compared as strings. A key missing from a table reads as an empty
                // string, so it gives type "" and counts as not "True".
                string type = Convert.ToString(Variables.secondaryLibType[name]).Trim();
                bool readOnly = Convert.ToString(Variables.secondaryLibReadOnly[name]).Trim() == "True";
                bool available = Convert.ToString(Variables.secondaryLibIsAvailable[name]) == "True";
                // Any one matching clause drops the library. For example, with libType "Approved"
                // a read-only Approved library is skipped, and with isReadOnlyRequired every
                // non-Open library is skipped whatever libType asks for.
                if ((libType == "Approved" && (type != "Approved" || readOnly)) || (libType == "ReadOnly" && !readOnly)
                    || ((libType == "Open" || isReadOnlyRequired) && type != "Open") || (!available && !showUnavailable))
                    continue;
                comboBox1.Items.Add(new Item(available ? name : name + " (Unavailable)", name));
            }
            // Selects the prompt, so the dialog opens with no library chosen.
            comboBox1.SelectedIndex = 0;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Index 0 is the prompt and -1 means nothing is selected, so both are treated as no
            // selection.
            if (comboBox1.SelectedIndex <= 0)
            {
                MessageBox.Show("No selection made!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            returnVal = ((Item)comboBox1.SelectedItem).Value;
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.comboBox1 = new ComboBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.SuspendLayout();
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] { "Select a Library..." });
            this.comboBox1.Location = new Point(12, 12);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(190, 21);
            this.comboBox1.TabIndex = 0;
            this.button1.Location = new Point(12, 63);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Select";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(127, 63);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new Size(217, 94);
            this.ControlBox = false;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBox1);
            this.Name = "SelectLibrary";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Choose a Shared Library";
            this.ResumeLayout(false);
        }
    }
}
