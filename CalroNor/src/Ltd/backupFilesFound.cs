/*
 * Shows a newline-separated file list in a dialog and reports the user's choice through both
 * DialogResult and returnVal.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalroNor.Ltd
{
    /// <summary>
    /// Lists the Revit backup files (name.0001.rfa) among the dropped files. Continue returns OK
    /// with returnVal 1 (add the other files, skip the backups); Cancel returns 0.
    /// </summary>
    public class backupFilesFound : Form
    {
        /// <summary>
        /// Stays 0 on Cancel, because button2 closes the form through its DialogResult without
        /// running any handler.
        /// </summary>
        public int returnVal = 0;
        private Label label1;
        private TextBox txtFiles;
        private Button button1;
        private Button button2;
        private IContainer components = null;

        public backupFilesFound(string files)
        {
            InitializeComponent();
            // Leading and trailing whitespace is trimmed first, then bare \n separators become
            // Environment.NewLine, which the multiline TextBox needs to start a new line.
            txtFiles.Text = files.Trim().Replace("\n", Environment.NewLine);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            returnVal = 1;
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
            this.label1 = new Label();
            this.txtFiles = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.SuspendLayout();
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(420, 30);
            this.label1.TabIndex = 0;
            this.label1.Text = "The following Revit backup files were found. They will not be added to the library. Continue with the other files?";
            this.txtFiles.Location = new Point(15, 42);
            this.txtFiles.Multiline = true;
            this.txtFiles.Name = "txtFiles";
            this.txtFiles.ReadOnly = true;
            this.txtFiles.ScrollBars = ScrollBars.Both;
            this.txtFiles.Size = new Size(417, 130);
            this.txtFiles.TabIndex = 1;
            this.txtFiles.WordWrap = false;
            this.button1.Location = new Point(15, 180);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Continue";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(357, 180);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new Size(444, 240);
            this.ControlBox = false;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txtFiles);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "backupFilesFound";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Backup files found";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
