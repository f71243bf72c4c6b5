/*
 * Collects a folder path for a central library, either typed or picked through a folder browser.
 * The browse button only fills the text box. The OK handler normalizes the text and checks that
 * the folder exists, then warns about user access. Only after that does it store the path and
 * close with OK. Cancel closes through the form's CancelButton and leaves the field untouched.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CalroNor.Ltd
{
    /// <summary>
    /// Asks for the shared network folder of a new central library. On OK,
    /// returnedCentralEnvSettings holds that folder without a trailing backslash.
    /// </summary>
    public class CentralConfiguration : Form
    {
        /// <summary>
        /// Stays empty unless the OK handler's validation passes.
        /// </summary>
        public string returnedCentralEnvSettings = "";
        private Label label1;
        private Label label2;
        private TextBox txtbLocation;
        private Button button1;
        private Button button2;
        private Button button3;
        private ErrorProvider errorProvider1;
        private IContainer components = null;

        public CentralConfiguration()
        {
            InitializeComponent();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            folderDlg.Description = "Please choose a shared folder to store the central library";
            folderDlg.RootFolder = Environment.SpecialFolder.MyComputer;
            if (folderDlg.ShowDialog() == DialogResult.OK)
                txtbLocation.Text = folderDlg.SelectedPath;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Example: "C:\" trims to "C:", which has length 2 and is rejected. "  \\srv\lib\\ "
            // becomes \\srv\lib.
            string location = txtbLocation.Text.Trim().TrimEnd('\\');
            if (location.Length < 3 || !Directory.Exists(location))
            {
                errorProvider1.SetError(txtbLocation, "Could not find folder path! " + location);
                return;
            }
            // Clears an earlier error icon, so a corrected entry no longer shows the old message.
            errorProvider1.SetError(txtbLocation, String.Empty);
            // A new TopMost form is passed as the owner so the warning box is kept in front.
            MessageBox.Show(new Form { TopMost = true }, "###IMPORTANT!!###\n\n Please ensure all users have access to this shared folder\n\n", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            returnedCentralEnvSettings = location;
            // Assigning DialogResult closes the modal dialog. button1 has no DialogResult of its
            // own, so a failed check leaves the dialog open.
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
            this.components = new Container();
            this.label1 = new Label();
            this.label2 = new Label();
            this.txtbLocation = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.button3 = new Button();
            this.errorProvider1 = new ErrorProvider(this.components);
            ((ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(9, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(85, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Library Location:";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(109, 35);
            this.label2.Name = "label2";
            this.label2.Size = new Size(411, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Type in a UNC path e.g \\\\server\\folder or click browse to locate the shared folder.";
            this.txtbLocation.Location = new Point(112, 12);
            this.txtbLocation.Name = "txtbLocation";
            this.txtbLocation.Size = new Size(354, 20);
            this.txtbLocation.TabIndex = 2;
            this.button3.Location = new Point(472, 10);
            this.button3.Name = "button3";
            this.button3.Size = new Size(62, 23);
            this.button3.TabIndex = 3;
            this.button3.Text = "Browse...";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            this.button1.Location = new Point(11, 65);
            this.button1.Name = "button1";
            this.button1.Size = new Size(66, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(472, 65);
            this.button2.Name = "button2";
            this.button2.Size = new Size(62, 23);
            this.button2.TabIndex = 5;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.errorProvider1.ContainerControl = this;
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new Size(546, 100);
            this.ControlBox = false;
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txtbLocation);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "CentralConfiguration";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Central Library Location";
            this.TopMost = true;
            ((ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
