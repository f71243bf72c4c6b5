/*
 * A modal picker that lists group XML files from the local application data "CS" folder and
 * records the user's choice in the shared static Variables fields. The constructor fills the list
 * only when Variables.centralFilePath exists. It first adds "*_group.xml" files at the folder's
 * top level, then adds those found anywhere under its "Groups" subfolder. Each list entry pairs a
 * display name with the file's full path, and index 0 is always the "Select a Group..." prompt.
 * When Select is pressed, the chosen path decides whether the main library or a secondary library
 * is used, and the library paths in Variables are rewritten to match.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

namespace GaldeLio.FamilyExporter
{

    public class SelectGroup : Form
    {
        private ComboBox comboBox1;
        private Button button1;
        private Button button2;
        private DataSet dsCentralFamilies;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            comboBox1 = new ComboBox();
            button1 = new Button();
            button2 = new Button();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.FormattingEnabled = true;
            comboBox1.Items.AddRange(new object[] { "Select a Group..." });
            comboBox1.Location = new System.Drawing.Point(12, 12);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new System.Drawing.Size(190, 21);
            comboBox1.TabIndex = 0;
            // 
            // button1
            // 
            button1.Location = new System.Drawing.Point(12, 63);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(75, 23);
            button1.TabIndex = 1;
            button1.Text = "Select";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            // 
            // button2
            // 
            button2.Location = new System.Drawing.Point(127, 63);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(75, 23);
            button2.TabIndex = 2;
            button2.Text = "Cancel";
            button2.UseVisualStyleBackColor = true;
            button2.Click += new EventHandler(button2_Click);
            // 
            // SelectGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(217, 94);
            ControlBox = false;
            this.Controls.Add(button2);
            this.Controls.Add(button1);
            this.Controls.Add(comboBox1);
            this.Name = "SelectGroup";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            this.Text = "Choose a Group";
            this.ResumeLayout(false);
        }

        private string secondaryLibsFilePath = "";

        public SelectGroup()
        {
            // Only the directory of this path is used here, so revitSLib.xml itself never has to
            // exist for the list to fill.
            secondaryLibsFilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\revitSLib.xml";


            InitializeComponent();

            if (File.Exists(Variables.centralFilePath))
            {
                string directoryPath = Path.GetDirectoryName(secondaryLibsFilePath);

                string[] FilePaths = GetFiles(directoryPath, "*_group.xml", SearchOption.TopDirectoryOnly);

                foreach (string FilePath in FilePaths)
                {
                    string filename = Path.GetFileName(FilePath);
                    // Every "_group.xml" occurrence is stripped, so "Site_group.xml" is shown as
                    // "Site".
                    filename = filename.Replace("_group.xml", "");
                    comboBox1.Items.Add(new Item(filename, Path.GetFullPath(FilePath)));
                }

                if (Directory.Exists(Path.GetDirectoryName(secondaryLibsFilePath) + "\\Groups\\"))
                {
                    string dirPath = Path.GetDirectoryName(secondaryLibsFilePath) + "\\Groups\\";
                    string[] filePaths = GetFiles(dirPath, "*_group.xml", SearchOption.AllDirectories);

                    foreach (string FilePath in filePaths)
                    {
                        string filename = Path.GetFileName(FilePath);

                        // The greedy pattern runs from the first "--" to the last "--" with at
                        // least one character between. For example, "Walls--abc--_group.xml" loses
                        // "--abc--" and then "_group.xml", and shows as "Walls". A file whose name
                        // has no such segment is never added.
                        System.Text.RegularExpressions.Regex newRegexExp = new System.Text.RegularExpressions.Regex("--.*.--");
                        System.Text.RegularExpressions.MatchCollection mtchColl = newRegexExp.Matches(filename);
                        string disname = "";
                        foreach (System.Text.RegularExpressions.Match match in mtchColl)
                        {
                            string removeVal = match.ToString();
                            disname = filename.Replace(removeVal, "");
                            disname = disname.Replace("_group.xml", "");
                            comboBox1.Items.Add(new Item(disname, Path.GetFullPath(FilePath)));
                            comboBox1.SelectedIndex = 0;
                            // Only the first match is used.
                            break;
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("No CalroNor Library file found!");
                Close();
            }

            // Leaves the prompt entry selected, so pressing Select straight away is rejected.
            comboBox1.SelectedIndex = 0;
        }

        /// <summary>
        /// The pattern may hold several masks separated by '|'. The results of all masks are joined
        /// and sorted with the default string comparison, and a file matching two masks appears
        /// twice.
        /// </summary>
        public static string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
        {
            string[] searchPatterns = searchPattern.Split('|');
            List<string> files = new List<string>();
            foreach (string sp in searchPatterns) files.AddRange(Directory.GetFiles(path, sp, searchOption));
            files.Sort();
            return files.ToArray();
        }

        /// <summary>
        /// Full path of the chosen group file; it stays empty unless Select succeeds.
        /// </summary>
        public string returnVal = "";

        private void button2_Click(object sender, EventArgs e)
        {
            // Cancel leaves every Variables field as it was.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Index 0 is the prompt and -1 means nothing is selected, so both are refused.
            if (comboBox1.SelectedIndex <= 0)
            {
                MessageBox.Show("No selection made!");
                return;
            }



            Item selGroup = (Item)comboBox1.SelectedItem;

            // Only entries found in the recursive "Groups" search have this segment in their full
            // path. A secondary library keeps its Data folder and revitCLib.xml beside the group
            // file.
            if (selGroup.Value.Contains("\\Groups\\"))
            {
                Variables.isSecondaryLib = true;
                Variables.currentLibName = selGroup.Value;
                Variables.centralFileStorePath = Path.GetDirectoryName(selGroup.Value) + "\\Data\\";
                Variables.centralFilePath = Path.GetDirectoryName(selGroup.Value) + "\\revitCLib.xml";
            }
            else
            {
                // The main library's paths come from the directory of the current centralFilePath,
                // so only the file name is reset to revitCLib.xml.
                Variables.isSecondaryLib = false;
                Variables.currentLibName = "Main Library";
                Variables.centralFileStorePath = Path.GetDirectoryName(Variables.centralFilePath) + "\\Data\\";
                Variables.centralFilePath = Path.GetDirectoryName(Variables.centralFilePath) + "\\revitCLib.xml";
            }

            returnVal = selGroup.Value;

            // When the form is shown with ShowDialog, setting DialogResult closes it.
            DialogResult = DialogResult.OK;
        }
    }
}
