/*
 * Checks a group name and works out the group file path and tree node key for the current library.
 * It refuses to overwrite an existing file, then writes an empty group element and adds the node
 * under the tree's GROUPS node. The caller supplies the local library file path and the tree; the
 * current library name and the secondary library map come from Variables.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace CalroNor.Ltd
{
    /// <summary>
    /// Creates an empty group file beside the local library (NAME_group.xml) and its node under
    /// GROUPS. In a secondary library the group goes to Groups\LIB\--LIB--NAME_group.xml with the
    /// node key --LIB--NAME, the layout the tree and ManageGroup read.
    /// </summary>
    public class NewGroup : Form
    {
        private Label label1;
        private TextBox txtGroupName;
        private Button button1;
        private Button button2;
        private ErrorProvider errorProvider1;
        private IContainer components = null;
        private string localL;
        private TreeView tree1;

        public NewGroup(string localFilePath, TreeView tree)
        {
            InitializeComponent();
            localL = localFilePath;
            tree1 = tree;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string name = txtGroupName.Text.Trim();
            txtGroupName.Text = name;
            // A name containing -- is refused because -- marks the library prefix in secondary
            // keys; "a--b" would make "--LIB--a--b" ambiguous.
            if (name.Length < 1 || name.Length > 30 || name.Contains("--") || new InvalidChars().isCharInvalid(txtGroupName))
            {
                errorProvider1.SetError(txtGroupName, "Group name must be 1 to 30 valid characters long!");
                return;
            }
            string lib = Variables.currentLibName;
            string key = name;
            string dir = Path.GetDirectoryName(localL);
            // Only a library listed in secondaryLibLocation gets the prefixed key and the Groups
            // subfolder; a null or unlisted library uses the local library's folder. For example,
            // library Eng and name Doors give key --Eng--Doors in Groups\Eng.
            if (lib != null && Variables.secondaryLibLocation.ContainsKey(lib))
            {
                key = "--" + lib + "--" + name;
                dir = dir + "\\Groups\\" + lib;
            }
            string groupFile = dir + "\\" + key + "_group.xml";
            if (File.Exists(groupFile))
            {
                errorProvider1.SetError(txtGroupName, "This group already exists!");
                return;
            }
            try
            {
                // CreateDirectory does nothing if the folder already exists, and it is needed the
                // first time a secondary library gets a group. Image index 5 serves both the
                // normal and the selected state of the new node.
                Directory.CreateDirectory(dir);
                new XElement("group").Save(groupFile);
                tree1.Nodes["GROUPS"].Nodes.Add(key, name, 5, 5);
                tree1.ExpandAll();
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occured! " + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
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
            this.txtGroupName = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.errorProvider1 = new ErrorProvider(this.components);
            ((ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(70, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Group Name:";
            this.txtGroupName.Location = new Point(88, 12);
            this.txtGroupName.MaxLength = 30;
            this.txtGroupName.Name = "txtGroupName";
            this.txtGroupName.Size = new Size(150, 20);
            this.txtGroupName.TabIndex = 1;
            this.button1.Location = new Point(12, 45);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Create";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(163, 45);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.errorProvider1.ContainerControl = this;
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new Size(262, 80);
            this.ControlBox = false;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txtGroupName);
            this.Controls.Add(this.label1);
            this.Name = "NewGroup";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "New Group";
            ((ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
