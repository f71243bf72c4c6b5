/*
 * Lists a library's group files in a dialog and lets the user delete or rename them while keeping
 * the shared TreeView in step. The constructor collects top-level NAME_group.xml files beside
 * localFilePath, plus subgroup files anywhere under its Groups folder whose names carry a --LIB--
 * marker. Each file becomes an Item whose Value is also the key of a node under the tree's GROUPS
 * node. Delete and Rename rebuild the file path from that Value, change the file, then remove or
 * replace the tree node and the list entry.
 */
using CalroNor.Ltd;
using Ionic.Zip;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CalroNor.Ltd
{
   public class ManageGroup : Form
    {
        private ListBox listBox1;
        private Button button1;
        private Button button2;
        private Button button3;
        private string localL;
        private DataGridView dg;
        Hashtable _dc = null;
        private TreeView tree1;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(12, 12);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(175, 134);
            this.listBox1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 152);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(50, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Delete";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(139, 152);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(48, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "Close";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(68, 152);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(65, 23);
            this.button3.TabIndex = 3;
            this.button3.Text = "Rename";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // ManageGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(201, 205);
            this.ControlBox = false;
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listBox1);
            this.Name = "ManageGroup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Group(s)";
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        #endregion
        /// <summary>
        /// localFilePath is a file path whose folder holds top-level groups as NAME_group.xml and subgroups
        /// under Groups\SUB\. Each list entry keeps both the shown name and the tree key.
        /// </summary>
        public ManageGroup(string localFilePath, DataGridView dg1, Hashtable dc, TreeView tree)
        {
            InitializeComponent();
            localL = localFilePath;
            dg = dg1;
            _dc = dc;
            tree1 = tree;
            string groupDir= Path.GetDirectoryName(localL);

            // Searches the top directory only, so subgroup files under Groups are not listed
            // twice; GetFiles throws if the folder of localFilePath does not exist.
            string[] groups = GetFiles(groupDir, "*_group.xml", SearchOption.TopDirectoryOnly);
            foreach (string group in groups)
            {
                string f = Path.GetFileName(group);
                f = f.Replace("_group.xml", "");
                listBox1.Items.Add(new Item(f, f));
            }

            
            if (Directory.Exists(Path.GetDirectoryName(localL) + "\\Groups\\"))
            {
                string groupspath = Path.GetDirectoryName(localL) + "\\Groups\\";
                string[] groups2 = GetFiles(groupspath, "*_group.xml", SearchOption.AllDirectories);
                foreach (string group2 in groups2)
                {
                    string f = Path.GetFileName(group2);
                    // Greedily matches from the first "--" to the last, with at least one
                    // character between. For "--Lib1--Doors_group.xml" the match is "--Lib1--", so
                    // the list shows "Doors" and keeps "--Lib1--Doors" as the key. A file without
                    // the marker has no match and is not listed.
                    Regex myRegex = new Regex(@"--.*.--");
                    MatchCollection mymatch = myRegex.Matches(f);
                    string subCategory = "";
                    foreach (Match match1 in mymatch)
                    {
                        string result1 = match1.ToString();
                        subCategory = f.Replace(result1, "");
                        subCategory = subCategory.Replace("_group.xml", "");
                        f = f.Replace("_group.xml", "");
                        listBox1.Items.Add(new Item(subCategory, f));
                        break;
                    }
                }
            }
            
        }

        /// <summary>
        /// Accepts several patterns joined by '|', runs Directory.GetFiles for each and sorts the
        /// combined paths; a file matching two patterns appears twice.
        /// </summary>
        public static string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
        {
            string[] searchPatterns = searchPattern.Split('|');
            List<string> files = new List<string>();
            foreach (string sp in searchPatterns)
                files.AddRange(System.IO.Directory.GetFiles(path, sp, searchOption));
            files.Sort();
            return files.ToArray();
        }
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                if (listBox1.SelectedItems.Count > 0)
                {
                    string filePath = listBox1.SelectedItem.ToString();
                    string groupFile = "";
                    Item item = (Item)listBox1.SelectedItem;
                    // A key containing "--" is a subgroup: the marker with its dashes stripped
                    // names the folder under Groups, and the file name is the full key. For
                    // example "--Lib1--Doors" maps to Groups\Lib1\--Lib1--Doors_group.xml.
                    if (item.Value.Contains("--"))
                    {
                        Regex myRegex = new Regex(@"--.*.--");
                        MatchCollection mymatch = myRegex.Matches(item.Value);
                        foreach (Match match1 in mymatch)
                        {
                            string result1 = match1.ToString().Replace("--", "");
                            groupFile = Path.GetDirectoryName(localL) + "\\Groups\\" + result1 + "\\" + item.Value + "_group.xml";
                            break;
                        }
                    }
                    else
                    {
                        groupFile = Path.GetDirectoryName(localL) + "\\" + item.Name + "_group.xml";
                    }
                    // File.Delete does not throw for a missing file. If no tree node has this key,
                    // the lookup below returns null, and the NullReferenceException reaches the
                    // catch after the file is gone but before the list entry is removed.
                    File.Delete(groupFile);
                    tree1.Nodes["GROUPS"].Nodes[item.Value].Remove();
                    tree1.ExpandAll();
                    listBox1.Items.Remove(item);
                    listBox1.Update();
                    MessageBox.Show("Updated Group(s)!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception eq)
            {
                MessageBox.Show("An error occured! " + eq.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            try
            {
                if (listBox1.SelectedItems.Count > 0)
                {
                    string filePath = listBox1.SelectedItem.ToString();
                    string newName = "";
                    string newKey = "";
                    Item item = (Item)listBox1.SelectedItem;
                    string libName = "";
                    // The using covers only the following if statement, so the dialog is disposed
                    // once its result is handled; any result other than OK changes nothing.
                    using (RenameGroup rg = new RenameGroup())
                    if (rg.ShowDialog(this) == DialogResult.OK)
                    {
                        newName = rg.newGroupName;
                        string oldFile = "";
                        string newFile = "";
                        if (item.Value.Contains("--"))
                        {
                            Regex myRegex = new Regex(@"--.*.--");
                            MatchCollection mymatch = myRegex.Matches(item.Value);
                            foreach (Match match1 in mymatch)
                            {
                                libName = match1.ToString().Replace("--", "");
                                oldFile = Path.GetDirectoryName(localL) + "\\Groups\\" + libName + "\\" + item.Value + "_group.xml";
                                // A renamed subgroup keeps its folder and --LIB-- prefix: renaming
                                // "--Lib1--Doors" to "Windows" gives
                                // Groups\Lib1\--Lib1--Windows_group.xml and the key
                                // "--Lib1--Windows".
                                newFile = Path.GetDirectoryName(localL) + "\\Groups\\" + libName + "\\--" + libName + "--" + newName + "_group.xml";
                                break;
                            }
                        }
                        else
                        {
                            oldFile = Path.GetDirectoryName(localL) + "\\" + item.Name + "_group.xml";
                            newFile = Path.GetDirectoryName(localL) + "\\" + newName + "_group.xml";
                        }
                        // Copy runs before delete, and File.Copy does not overwrite, so an
                        // existing target name raises IOException with the old file untouched.
                        File.Copy(oldFile, newFile);
                        File.Delete(oldFile);
                        tree1.Nodes["GROUPS"].Nodes[item.Value].Remove();
                        if (item.Value.Contains("--"))
                        {
                            newKey = "--" + libName + "--" + newName;
                            // The new node uses image index 5 for both states, and its key must
                            // equal the Item value so that later deletes and renames find it.
                            tree1.Nodes["GROUPS"].Nodes.Add(newKey, newName, 5, 5);
                        }
                        else
                        {
                            newKey = newName;
                            tree1.Nodes["GROUPS"].Nodes.Add(newName, newName, 5, 5);
                        }
                        tree1.ExpandAll();
                        listBox1.Items.Remove(listBox1.SelectedItem);
                        MessageBox.Show("Updated Group(s)!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // The renamed entry is appended at the end of the list, not in sorted
                        // position.
                        listBox1.Items.Add(new Item(newName, newKey));
                    }
                   
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show("An error occured! " + ee.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
