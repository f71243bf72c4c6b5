/*
 * Fills a tree view by walking the given folder recursively, adding folders before files at each
 * level, then expands every node. The buttons open the folder in the shell or close the form.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CalroNor.Ltd
{
    /// <summary>
    /// Shows what a multi-row download wrote under "CS Downloads" (version\category\files) and
    /// opens that folder on request.
    /// </summary>
    public class ShowFilesForm : Form
    {
        private string folder;
        private Label label1;
        private TreeView treeView1;
        private Button button1;
        private Button button2;
        private IContainer components = null;

        public ShowFilesForm(string downloadFolder)
        {
            InitializeComponent();
            folder = downloadFolder;
            label1.Text = "Files downloaded to " + folder;
            // A missing folder leaves the tree empty instead of throwing.
            if (Directory.Exists(folder))
                addFolder(treeView1.Nodes, folder);
            treeView1.ExpandAll();
        }

        private void addFolder(TreeNodeCollection nodes, string dir)
        {
            // Each subfolder becomes a node and its child collection is filled recursively, so the
            // tree mirrors the directory layout. Nodes hold names only, not full paths.
            foreach (string sub in Directory.GetDirectories(dir))
                addFolder(nodes.Add(Path.GetFileName(sub)).Nodes, sub);
            foreach (string file in Directory.GetFiles(dir))
                nodes.Add(Path.GetFileName(file));
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Any exception from opening the folder is shown in a message box rather than
            // propagated, and the form stays open.
            try
            {
                Process.Start(folder);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not open " + folder + "\n" + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void button2_Click(object sender, EventArgs e)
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
            this.treeView1 = new TreeView();
            this.button1 = new Button();
            this.button2 = new Button();
            this.SuspendLayout();
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.AutoEllipsis = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(400, 20);
            this.label1.TabIndex = 0;
            this.treeView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.treeView1.Location = new Point(12, 32);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new Size(400, 250);
            this.treeView1.TabIndex = 1;
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.button1.Location = new Point(12, 290);
            this.button1.Name = "button1";
            this.button1.Size = new Size(90, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Open Folder";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button2.Location = new Point(337, 290);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "Close";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(424, 325);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.label1);
            this.Name = "ShowFilesForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Downloaded Files";
            this.ResumeLayout(false);
        }
    }
}
