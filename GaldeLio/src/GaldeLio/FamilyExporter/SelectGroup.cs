/*
 * Dialog that lists library groups and, on Select, points the shared Variables paths at the chosen
 * group. The constructor fills the combo box after its designer prompt entry: first with each
 * *_group.xml file in the local CS folder, then with those found at any depth under CS\Groups,
 * whose display names lose their "--...--" part. The Select handler rejects the prompt, sets
 * isSecondaryLib, currentLibName, centralFileStorePath and centralFilePath according to whether
 * the item's Value contains \Groups\, then stores that Value in returnVal and sets an OK result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using CalroNor.Ltd;
using System.IO;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace GaldeLio.FamilyExporter
{
    public class SelectGroup : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the chosen item's Value after a successful Select and stays empty on cancel.
        /// </summary>
        public String returnVal = "";
        private ComboBox comboBox1;
        private Button button1;
        private Button button2;
        private DataSet dsCentralFamilies;
        private String secondaryLibsFilePath = "";
        private System.ComponentModel.IContainer components = null;

        public SelectGroup()
        {
            // Only the folder part of this path is used here: the LocalApplicationData\CS
            // directory that holds the group files.
            secondaryLibsFilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\revitSLib.xml";
            InitializeComponent();
            // Groups are listed only when the central library file named in Variables exists.
            if (File.Exists(Variables.centralFilePath) == true)
            {
                string path = Path.GetDirectoryName(secondaryLibsFilePath);
                // Top-level group files are listed by name without the suffix, so
                // "Doors_group.xml" shows as "Doors".
                string[] fileArray = GetFiles(path, "*_group.xml", SearchOption.TopDirectoryOnly);

                foreach (string filePath in fileArray)
                {
                    string fileName = Path.GetFileName(filePath);
                    fileName = fileName.Replace("_group.xml", "");
                    comboBox1.Items.Add(new Item(fileName, Path.GetFullPath(filePath)));
                }

                //now check for any sub groups that need displaying
                if (Directory.Exists(Path.GetDirectoryName(secondaryLibsFilePath) + "\\Groups\\"))
                {
                    string subPath = Path.GetDirectoryName(secondaryLibsFilePath) + "\\Groups\\";
                    
                    string[] fileArray2 = GetFiles(subPath, "*_group.xml", SearchOption.AllDirectories);

                    foreach (string filePath in fileArray2)
                    {
                        string fileName = Path.GetFileName(filePath);

                        // The pattern matches "--", then as many characters as possible, one more
                        // character and "--", so it spans from the first "--" to the last:
                        // "Doors--abc--_group.xml" becomes "Doors_group.xml" and then "Doors".
                        Regex regEx = new Regex("--.*.--");
                        MatchCollection matches = regEx.Matches(fileName);

                        string displayString = ""; 

                        // Only the first match is used, and a file under Groups without a
                        // "--...--" part is never added.
                        foreach (System.Text.RegularExpressions.Match match in matches)
                        {
                            string matchString = match.ToString();
                          
                            displayString = fileName.Replace(matchString, "");
                            displayString = displayString.Replace("_group.xml", "");

                            comboBox1.Items.Add(new Item(displayString, Path.GetFullPath(filePath)));
                            comboBox1.SelectedIndex = 0;
                            break;
                        }
                    }
                }
               

            }
            else
            {
                MessageBox.Show("No CalroNor Library file found!");
                //close the form
                this.Close();
            }
            // Leaves the prompt entry selected, which the Select handler treats as no choice.
            comboBox1.SelectedIndex = 0;
        }

        /// <summary>
        /// To get all files with multiple extensions.
        /// </summary>
        /// <param name="path">The path of the directory</param>
        /// <param name="searchPattern">The extensions, separated by the pipe (|) character</param>
        /// <param name="searchOption">The search option</param>
        /// <returns></returns>
        public static string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
        {
            // Each '|'-separated pattern is searched in turn and the combined list is sorted with
            // the default string comparison; a missing directory makes Directory.GetFiles throw.
            string[] searchPatterns = searchPattern.Split('|');
            List<string> files = new List<string>();
             foreach (string sp in searchPatterns)
                files.AddRange(Directory.GetFiles(path, sp, searchOption));
             files.Sort();
            
            return files.ToArray();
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "Select a Group..."});
            this.comboBox1.Location = new System.Drawing.Point(12, 12);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(190, 21);
            this.comboBox1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 63);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Select";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(127, 63);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // SelectGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(217, 94);
            this.ControlBox = false;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBox1);
            this.Name = "SelectGroup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose a Group";
            this.ResumeLayout(false);

        }

        #endregion

        //Button Methods
        private void button2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Index 0 is the designer's "Select a Group..." prompt, so it counts as no selection.
            if (comboBox1.SelectedIndex <= 0)
            {
                MessageBox.Show("No selection made!");
            }
            else
            {
                Item item = (Item)comboBox1.SelectedItem;
                // An item whose Value contains \Groups\ is a group below the Groups folder; its
                // own folder supplies the Data store and revitCLib.xml paths.
                if (item.Value.Contains("\\Groups\\"))
                {
                    //exporting.
                    Variables.isSecondaryLib = true;
                    //change the riteria for whatever is currently selected.
                    Variables.currentLibName = item.Value;
                    Variables.centralFileStorePath = Path.GetDirectoryName(item.Value) + "\\Data\\";
                    Variables.centralFilePath = Path.GetDirectoryName(item.Value) + "\\revitCLib.xml";
                    
                }
                else
                {
                    //Importing.
                    Variables.isSecondaryLib = false;
                    // For any other item the paths are rebuilt from the folder of the current
                    // centralFilePath, not from the item's Value.
                    Variables.currentLibName = "Main Library";
                    Variables.centralFileStorePath = Path.GetDirectoryName(Variables.centralFilePath) + "\\Data\\";
                    Variables.centralFilePath = Path.GetDirectoryName(Variables.centralFilePath) + "\\revitCLib.xml";

                }
                returnVal = item.Value;
                // Setting DialogResult closes the form when it was shown with ShowDialog.
                this.DialogResult = DialogResult.OK;

              
            }
        }



    }
}
