/*
 * Dialog that lets the user pick the main library or one of the secondary libraries listed in the
 * local revitSLib.xml, and hands the pick back in returnVal. The constructor adds the main library
 * first, then each libraries element whose l_Id is not "0", ordered by l_Name, skipping any whose
 * l_Location folder no longer exists. Select refuses the prompt entry and otherwise copies the
 * item's Value into returnVal with an OK result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using CalroNor.Ltd;
using System.Xml.Linq;
using System.IO;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace GaldeLio.FamilyExporter
{
    public class SelectLibrary : System.Windows.Forms.Form
    {
        /// <summary>
        /// Stays empty unless Select succeeds, so callers should check for an OK result before
        /// using it.
        /// </summary>
        public String returnVal = "";
        private ComboBox comboBox1;
        private Button button1;
        private Button button2;
        private DataSet dsCentralFamilies;
        private String secondaryLibsFilePath = "";
        private bool isDeleteCommand = false;
        private System.ComponentModel.IContainer components = null;

        public SelectLibrary(bool isDelete)
        {
            isDeleteCommand = isDelete;
            secondaryLibsFilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\revitSLib.xml";
            InitializeComponent();
            // Library entries are offered only when the central library file named in Variables
            // exists.
            if (File.Exists(Variables.centralFilePath) == true)
            {
                //Add the default library
                comboBox1.Items.Add(new Item("Main Library", Variables.centralFilePath));
                comboBox1.SelectedIndex = 0;

                //Add all secondary libraries
                if (File.Exists(secondaryLibsFilePath) == true)
                {
                    try
                    {
                        //Query the xml document.
                        XElement root = XElement.Load(secondaryLibsFilePath);

                        // Reads libraries elements at any depth, leaves out those with l_Id "0"
                        // and orders the rest by name; a missing l_Id, l_Name or l_Location
                        // element throws, and one of the handlers below reports it.
                        IOrderedEnumerable<XElement> sLibs =
                            from libraries in root.Descendants("libraries")
                            where libraries.Element("l_Id").Value != "0"
                            orderby libraries.Element("l_Name").Value
                            select libraries;


                        // Each entry has its own try, so a bad entry shows the error and the loop
                        // continues with the next; an entry whose l_Location folder is gone is
                        // skipped without a message.
                        foreach (XElement el in sLibs)
                        {
                            //Check if the library has been moved/removed and check if contains libraries xml file.
                            try
                            {
                                //if file doesn't exist then don't add it
                                if (Directory.Exists(Path.GetDirectoryName(el.Element("l_Location").Value.ToString())) == true)
                                {
                                    comboBox1.Items.Add(new Item(el.Element("l_Name").Value.ToString(), el.Element("l_Location").Value.ToString()));
                                }
                            }
                            catch { MessageBox.Show("Cannot load secondary libraries file!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                        }

                    }
                    catch { MessageBox.Show("Cannot load secondary libraries file!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                }

            }
            else
            {
                MessageBox.Show("No CalroNor Library file found!");
                //close the form
                this.Close();
            }
            // Index 0 is the designer's "Select a Library..." prompt, which Select refuses, so the
            // user must pick explicitly; the main library sits at index 1.
            comboBox1.SelectedIndex = 0;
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
            "Select a Library..."});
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
            // SelectLibrary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(217, 94);
            this.ControlBox = false;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBox1);
            this.Name = "SelectLibrary";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose a Shared Library";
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
            if (comboBox1.SelectedIndex <= 0)
            {
                MessageBox.Show("No selection made!");
            }
            else
            {
                Item item = (Item)comboBox1.SelectedItem;
                // The caller receives the item's Value; for the main library it was built from
                // Variables.centralFilePath.
                returnVal = item.Value;
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
