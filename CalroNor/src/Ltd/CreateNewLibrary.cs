/*
 * A dialog that either creates a new shared library folder or registers an existing one. The
 * Browse button fills in the location, and in existing mode the name too. The Create button checks
 * the name, location and type. Unless the type is Project, it then registers the library with the
 * SecureWebService. After that it appends an entry to the local secondary-library XML file, adds
 * the library to the static Variables collections, loads the library's table into the caller's
 * dataset and adds a node to the caller's tree. The constructor must run first, because every
 * handler reads the fields it stores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml.Linq;

namespace CalroNor.Ltd
{
    /// <summary>
    /// isExistingL picks one of two modes for the whole dialog: build a new folder under a chosen
    /// parent, or point at a library root that already holds CS\revitCLib.xml.
    /// </summary>
    public class CreateNewLibrary : Form
    {
        private Button button1;
        private Button button2;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private CheckBox chkBoxReadonly;
        private ComboBox comboBox1;
        private Button button3;
        private TextBox txtBLibName;
        private TextBox txtbLocation;
        private ErrorProvider errorProvider1;
        private IContainer components = null;
        private Label label5;
        private Label label6;
        /// <summary>
        /// The user, password and company values are passed unchanged to the web service call.
        /// xmlPath is the folder that holds the template files, and secLibPath is the local XML
        /// file that lists the secondary libraries.
        /// </summary>
        string webServiceUrl, company, csUser, csPassword, xmlPath, secLibPath;
        /// <summary>
        /// This is the caller's tree, assigned in the constructor; it is not one of this form's own
        /// controls, so the new library node appears in the caller's view.
        /// </summary>
        private TreeView treeView1;
        bool isExistingL;
        /// <summary>
        /// This is the caller's dataset; each added library gets a table named after the library.
        /// </summary>
        System.Data.DataSet dsSecondaryFams;
        string userRole;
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.chkBoxReadonly = new System.Windows.Forms.CheckBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button3 = new System.Windows.Forms.Button();
            this.txtBLibName = new System.Windows.Forms.TextBox();
            this.txtbLocation = new System.Windows.Forms.TextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(11, 195);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(66, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Create";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(472, 195);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(62, 23);
            this.button2.TabIndex = 1;
            this.button2.Text = "Close";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Library Name:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 132);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Library Location:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Reference:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 94);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Library Type:";
            // 
            // chkBoxReadonly
            // 
            this.chkBoxReadonly.AutoSize = true;
            this.chkBoxReadonly.Location = new System.Drawing.Point(112, 61);
            this.chkBoxReadonly.Name = "chkBoxReadonly";
            this.chkBoxReadonly.Size = new System.Drawing.Size(15, 14);
            this.chkBoxReadonly.TabIndex = 6;
            this.chkBoxReadonly.UseVisualStyleBackColor = true;
            this.chkBoxReadonly.CheckedChanged += new System.EventHandler(this.chkBoxReadonly_CheckedChanged);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "Select...",
            "Moderated",
            "Project"});
            this.comboBox1.Location = new System.Drawing.Point(112, 94);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(121, 21);
            this.comboBox1.TabIndex = 7;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(472, 166);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(62, 23);
            this.button3.TabIndex = 8;
            this.button3.Text = "Browse...";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // txtBLibName
            // 
            this.txtBLibName.Location = new System.Drawing.Point(112, 21);
            this.txtBLibName.Name = "txtBLibName";
            this.txtBLibName.Size = new System.Drawing.Size(121, 20);
            this.txtBLibName.TabIndex = 9;
            // 
            // txtbLocation
            // 
            this.txtbLocation.Location = new System.Drawing.Point(112, 146);
            this.txtbLocation.Multiline = true;
            this.txtbLocation.Name = "txtbLocation";
            this.txtbLocation.Size = new System.Drawing.Size(354, 43);
            this.txtbLocation.TabIndex = 10;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(109, 127);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(411, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "Type in a UNC path e.g \\\\\\\\server\\\\folder\\\\folder or click browse to locate the folder.";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(133, 61);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(63, 13);
            this.label6.TabIndex = 12;
            this.label6.Text = "(Read Only)";
            // 
            // CreateNewLibrary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(546, 230);
            this.ControlBox = false;
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtbLocation);
            this.Controls.Add(this.txtBLibName);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.chkBoxReadonly);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Name = "CreateNewLibrary";
            this.Text = "New Shared Library";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// InitializeComponent must run before anything else, because every later line touches
        /// controls it creates. The role step runs first and libType then overrides it. For
        /// example, a non-administrator with an empty libType gets index 2 (Project) locked, while
        /// an administrator with "Approved" gets index 1, locked by the final disable. Setting
        /// chkBoxReadonly.Checked for "ReadOnly" raises chkBoxReadonly_CheckedChanged, which
        /// already forces index 1. libType must not be null, because its Length is read.
        /// </summary>
        public CreateNewLibrary(string userName, string password, string webUrl, string comp, string xmlP,
                                string secondaryLibFilePath, TreeView tree, bool isExistingLib, System.Data.DataSet dsSecond, string role, string libType)
        {
            InitializeComponent();
            userRole = role;
            if (isExistingLib)
            {
                this.Text = "Add existing library";
                txtBLibName.Enabled = false;
            }
            
            // A non-administrator can only add Project libraries, and this title replaces the one
            // set for existing mode.
            if (userRole != "Administrator")
            {
                Text = "Add existing project library";
                comboBox1.SelectedIndex = 2;
                comboBox1.Enabled = false;
                chkBoxReadonly.Enabled = false;
            }
            else
            {
                comboBox1.SelectedIndex = 0;    
            }
            if (libType.Length > 0)
            {
                if (libType == "Open")
                {
                    comboBox1.SelectedIndex = 2;
                }
                else if (libType == "Approved")
                {
                    comboBox1.SelectedIndex = 1;
                }
                else if (libType == "ReadOnly")
                {
                    comboBox1.SelectedIndex = 1;
                    comboBox1.Enabled = false;
                    chkBoxReadonly.Checked = true;
                    chkBoxReadonly.Enabled = false;
                }
                // Any non-empty libType locks the type, including values other than the three
                // handled here, which keep the role-based selection.
                comboBox1.Enabled = false;
            }
            dsSecondaryFams = dsSecond;
            isExistingL = isExistingLib;
            treeView1 = tree;
            webServiceUrl = webUrl;
            company = comp;
            secLibPath = secondaryLibFilePath;
            csUser = userName;
            xmlPath = xmlP;

            csPassword = password;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Only the parent folder is chosen here; createLibrary later makes a subfolder named after
        /// the library inside it.
        /// </summary>
        private void browseToLibFolder()
        {
            System.Windows.Forms.FolderBrowserDialog folderDlg = new System.Windows.Forms.FolderBrowserDialog();
            folderDlg.Description = "Please choose a folder to store the library";
            folderDlg.RootFolder = System.Environment.SpecialFolder.MyComputer;
            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                txtbLocation.Text = folderDlg.SelectedPath;
            }
        }

        /// <summary>
        /// The filter accepts only files named revitCLib.xml, which are expected at
        /// &lt;library&gt;\CS\revitCLib.xml.
        /// </summary>
        private void browseToXmlFile()
        {
            MessageBox.Show(new Form { TopMost = true }, "###IMPORTANT!!###\n\n Please ensure all users have access to this shared file\n\n", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            using (System.Windows.Forms.OpenFileDialog diag = new System.Windows.Forms.OpenFileDialog())
            {
                diag.Title = "Please select a CS library file";
                diag.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);

                diag.Filter = "CalroNor Library File|revitCLib.xml;";
                if (diag.ShowDialog() == DialogResult.OK)
                {
                    // Two GetDirectoryName calls climb from the file to the library root. For
                    // example, \\srv\libs\Alpha\CS\revitCLib.xml gives the location
                    // \\srv\libs\Alpha, the parent \\srv\libs and the name Alpha.
                    txtbLocation.Text = System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(diag.FileName));
                    string parentPath = txtbLocation.Text;
                    int index = parentPath.LastIndexOfAny(new[] { '\\', '/' });
                    if (index > 0)
                        parentPath = parentPath.Substring(0, index);
                    txtBLibName.Text = txtbLocation.Text.Replace(parentPath, "");
                    txtBLibName.Text = txtBLibName.Text.Replace("\\", "").Replace("/", "");                    
                }
            }
        }

        /// <summary>
        /// In new mode the name must already pass the same 3 to 20 character rule that Create
        /// enforces, because the folder chosen here only becomes the parent of that named folder.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (!isExistingL)
            {
                if (txtBLibName.Text.Length >= 3 && txtBLibName.Text.Length <= 20)
                {
                    browseToLibFolder();
                }
                else
                {
                    MessageBox.Show(new Form { TopMost = true }, "You must set a library name first. The library name must be between 3 and 20 characters", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                browseToXmlFile();
            }
        }

        /// <summary>
        /// The checks run in a fixed order and each one returns at the first failure, leaving the
        /// error icon on the control at fault. Disk work, the web call and the local updates happen
        /// only after every check has passed.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            bool createFailed = false;
            try
            {
                // The trimmed location is written back, so the file checks, the stored path and
                // the tree key all use the same text.
                txtbLocation.Text = txtbLocation.Text.Trim();
                if ((txtBLibName.Text.Trim().Length < 1) && (txtbLocation.Text.Trim().Length > 0) && isExistingL )
                {
                    // The last path segment becomes the library name, e.g. \\srv\libs\Alpha gives
                    // Alpha. A trailing separator leaves an empty name, which the length check
                    // below rejects.
                    string parentPath = txtbLocation.Text;
                    int index = parentPath.LastIndexOfAny(new[] { '\\', '/' });
                    if (index > 0)
                        parentPath = parentPath.Substring(0, index);
                    txtBLibName.Text = txtbLocation.Text.Replace(parentPath, "");
                    txtBLibName.Text = txtBLibName.Text.Replace("\\", "").Replace("/", "");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Invalid location path! " + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Each passing check clears its own error, so a message left from an earlier click
            // does not stay on the control.
            InvalidChars invalidChars = new InvalidChars();
            if (invalidChars.isCharInvalid(txtBLibName))
            {
                errorProvider1.SetError(txtBLibName, "Invalid character");
                return;
            }
            else
            {
                errorProvider1.SetError(txtBLibName, String.Empty);
            }
            if (txtBLibName.Text.Contains("\\"))
            {
                errorProvider1.SetError(txtBLibName, "Invalid character");
                return;
            }
            else
            {
                errorProvider1.SetError(txtBLibName, String.Empty);
            }
            if (txtBLibName.Text.Contains("/"))
            {
                errorProvider1.SetError(txtBLibName, "Invalid character");
                return;
            }
            else
            {
                errorProvider1.SetError(txtBLibName, String.Empty);
            }
            // The name length bounds are inclusive: 3 to 20 characters.
            if (txtBLibName.Text.Length >= 3 && txtBLibName.Text.Length <= 20)
            {
                errorProvider1.SetError(txtBLibName, string.Empty);
            }
            else
            {
                errorProvider1.SetError(txtBLibName, "Library name must be between 3 and 20 characters long!");
                return;
            }
            // The location must be 3 to 150 characters long, counted after trimming.
            if (txtbLocation.Text.Length > 2 && txtbLocation.Text.Length <= 150)
            {
                errorProvider1.SetError(txtbLocation, String.Empty);
            }
            else
            {
                errorProvider1.SetError(txtbLocation, "Library location must be between 3 and 150 characters long!");
                return;
            }
            if (isExistingL)
            {
                // In existing mode the location must be the library root. If the user typed the
                // XML file path itself, the existence check fails, and the message shows that path
                // as typed rather than adding the suffix a second time.
                if (!File.Exists(txtbLocation.Text + "\\CS\\revitCLib.xml"))
                {
                    string missingFile = "";
                    if (txtbLocation.Text.Contains("\\CS\\revitCLib.xml"))
                    {
                        missingFile = txtbLocation.Text;
                    }
                    else
                    {
                        missingFile = txtbLocation.Text + "\\CS\\revitCLib.xml";
                    }
                    errorProvider1.SetError(txtbLocation, "Could not find file! " + missingFile);
                    return;
                }
            }
            else
            {
                // In new mode the location is the parent folder, and it must already exist.
                if (!Directory.Exists(txtbLocation.Text))
                {
                    errorProvider1.SetError(txtbLocation, "Could not find folder path! " + txtbLocation.Text);
                    return;
                }
            }
            // Index 0 is the "Select..." placeholder, so only a real type passes.
            if (comboBox1.SelectedIndex > 0)
            {
                errorProvider1.SetError(comboBox1, String.Empty);
            }
            else
            {
                errorProvider1.SetError(comboBox1, "You must select a library type!");
                return;
            }
            try
            {
                // Duplicate names are checked against the keys of secondaryLibIsLoaded. Any
                // exception during this loop is swallowed, and creation goes on.
                foreach (System.Collections.DictionaryEntry entry in Variables.secondaryLibIsLoaded)
                {
                    if (entry.Key.ToString() == txtBLibName.Text.Trim())
                    {
                        errorProvider1.SetError(txtBLibName, "This library already exists!");
                        return;
                    }
                }
            }


            catch
            {

            }

            // In new mode this creates the folders and copies the template files. In existing mode
            // it changes nothing and returns true.
            if (!createLibrary()) return;

            //update location with path to xml file
            if (!isExistingL)
            {
                // From here on the location holds the full XML file path, which is sent to the
                // service, stored locally and used as the tree node key. For example, the parent
                // \\srv\libs with the name Alpha becomes \\srv\libs\Alpha\CS\revitCLib.xml.
                txtbLocation.Text = txtbLocation.Text + "\\" + txtBLibName.Text + @"\CS\revitCLib.xml";
            }
            else
            {
                txtbLocation.Text = txtbLocation.Text + "\\CS\\revitCLib.xml";
            }


            string resBack = "Success!";

            // Convert.ToInt32 turns the check box state into 1 or 0, which the service receives as
            // "1" or "0".
            int readOnly = Convert.ToInt32(chkBoxReadonly.Checked);

            string type = comboBox1.SelectedItem.ToString();

            // Project libraries skip the web service and are stored with the type "Open".
            // Moderated is sent and stored as "Approved". A read-only library always has Moderated
            // selected, so it is sent as Approved with readOnly 1.
            if (type != "Project")
            {
                if (type == "Moderated")
                {
                    type = "Approved";
                }
                //client PC isn't configured to use the system proxy so we have to set it manually
                System.Net.ServicePointManager.Expect100Continue = false;
                try
                {
                    // The proxy that the system would use for the service URL is looked up and
                    // wrapped with the current user's default credentials.
                    System.Net.IWebProxy webProxy = System.Net.WebRequest.DefaultWebProxy;
                    Uri uriAddress = webProxy.GetProxy(new System.Uri(webServiceUrl));
                    System.Net.WebProxy wProxy = new System.Net.WebProxy(uriAddress);
                    wProxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
                    CalroNor.Ltd.net.melnoto.www1.SecureWebService webService = new CalroNor.Ltd.net.melnoto.www1.SecureWebService();
                    webService.Proxy = wProxy;
                    resBack = webService.createNewLibrary(csUser, csPassword, company, txtBLibName.Text, txtbLocation.Text, readOnly.ToString(), type);
                }
                catch (Exception)
                {
                    // If the call through the explicit proxy throws, it is retried once with the
                    // service proxy's own default settings.
                    try
                    {

                        CalroNor.Ltd.net.melnoto.www1.SecureWebService webService = new CalroNor.Ltd.net.melnoto.www1.SecureWebService();
                        resBack = webService.createNewLibrary(csUser, csPassword, company, txtBLibName.Text, txtbLocation.Text, readOnly.ToString(), type);
                    }
                    catch
                    {
                        if (!isExistingL)
                        {
                            // GetDirectoryName of the XML path is the CS folder, so this removes
                            // the CS folder made by createLibrary and everything in it; the folder
                            // named after the library stays.
                            System.IO.Directory.Delete(System.IO.Path.GetDirectoryName(txtbLocation.Text) + @"\", true);
                        }
                        MessageBox.Show("Could not create new library! Internet connection required!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                // Any reply other than "Success!" is shown as the error text, and nothing is
                // written locally.
                if (resBack == "Success!")
                {
                }
                else
                {
                    createFailed = true;
                    MessageBox.Show(resBack, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                type = "Open";
            }
            //add to client machine secondarylib file
            if (!createFailed)
            {
                // The next id is the last l_Id value plus one, so a last l_Id of 7 gives 8. Last()
                // throws if the file has no l_Id, and this read sits outside the try below.
                System.Xml.Linq.XElement xel = System.Xml.Linq.XElement.Load(secLibPath);
                int nextIndex = Convert.ToInt32(System.Xml.Linq.XElement.Parse(xel.ToString()).DescendantsAndSelf("libraries").Descendants("l_Id").Last().Value);
                nextIndex++;

                System.Xml.Linq.XDocument editDoc = new System.Xml.Linq.XDocument();
                try
                {
                    editDoc = System.Xml.Linq.XDocument.Load(secLibPath);
                    //add in new library;
                    editDoc.Descendants("libraries").Last().AddAfterSelf(new System.Xml.Linq.XElement("libraries", ""));
                    editDoc.Descendants("libraries").Last().Add(new System.Xml.Linq.XElement("l_Id", nextIndex));
                    editDoc.Descendants("libraries").Last().Add(new System.Xml.Linq.XElement("l_Name", txtBLibName.Text));
                    editDoc.Descendants("libraries").Last().Add(new System.Xml.Linq.XElement("l_Location", txtbLocation.Text));
                    // bool.ToString stores "True" or "False", the exact strings the tree code
                    // below compares against.
                    editDoc.Descendants("libraries").Last().Add(new System.Xml.Linq.XElement("l_ReadOnly", chkBoxReadonly.Checked.ToString()));
                    editDoc.Descendants("libraries").Last().Add(new System.Xml.Linq.XElement("l_Type", type));
                    if (editDoc != null)
                    {
                        editDoc.Save(secLibPath);
                        editDoc = null;
                    }                    
                }
                catch (Exception)
                {
                    MessageBox.Show("An error occured could not update secondary libraries!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                //add library to dictionaries
                Variables.secondaryLibLocation.Add(txtBLibName.Text, txtbLocation.Text);
                Variables.secondaryLibReadOnly.Add(txtBLibName.Text, chkBoxReadonly.Checked.ToString());
                Variables.secondaryLibType.Add(txtBLibName.Text, type);
                Variables.secondaryLibIsLoaded.Add(txtBLibName.Text, "false");
                Variables.secondaryLibIsAvailable.Add(txtBLibName.Text, true);

                //add tables to the dataset for this library

                try
                {
                    System.Data.DataSet ds = new System.Data.DataSet();
                    // The library XML is read with an inferred typed schema. Its first table is
                    // renamed to the library name and copied into the caller's dataset, and then
                    // the file is read into that table again. Any failure here is ignored, so the
                    // tree is still updated.
                    ds.ReadXml(Variables.secondaryLibLocation[txtBLibName.Text].ToString(), System.Data.XmlReadMode.InferTypedSchema);
                    //rename table before adding to dataset
                    ds.Tables[0].TableName = txtBLibName.Text;
                    dsSecondaryFams.Tables.Add(ds.Tables[0].Copy());

                    dsSecondaryFams.Tables[txtBLibName.Text].ReadXml(Variables.secondaryLibLocation[txtBLibName.Text].ToString());
                }
                catch
                {
                }
                //add library to tree
                string libType = "";
                // The tree category comes from the stored values: read-only gives REFERENCE, type
                // "Open" gives PROJECT, and anything else gives MODERATED. For example, Moderated
                // with the box unchecked is stored as Approved and lands under MODERATED.
                if (Variables.secondaryLibReadOnly[txtBLibName.Text].ToString().Trim() == "True")
                {
                    libType = "REFERENCE";
                }
                else if (Variables.secondaryLibType[txtBLibName.Text].ToString().Trim() == "Open")
                {
                    libType = "PROJECT";
                }
                else
                {
                    libType = "MODERATED";
                }

                //get sharedLibrary node
                TreeNode sNode = treeView1.Nodes["SHARED LIBRARIES"];
                TreeNode typeNode = sNode.Nodes[libType];

                // A writable library gets image 5 and a "My Rejected" child keyed by its path plus
                // " Rejected". A read-only library gets image 1 and no children.
                if (Variables.secondaryLibReadOnly[txtBLibName.Text].ToString().Trim() == "False")
                {
                    typeNode.Nodes.Add(txtbLocation.Text, txtBLibName.Text, 5, 5);
                    TreeNode libNode = treeView1.Nodes["SHARED LIBRARIES"].Nodes[libType].Nodes[txtbLocation.Text];
                    libNode.Nodes.Add(txtbLocation.Text+" Rejected", "My Rejected", 1, 1);
                }
                else
                {
                    typeNode.Nodes.Add(txtbLocation.Text, txtBLibName.Text, 1, 1);
                }
                treeView1.ExpandAll();
                MessageBox.Show("Successfully created new library!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Only existing libraries get the second message about downloading thumbnails.
                if (isExistingL)
                {
                    MessageBox.Show("Thumbnails are now downloading from the shared location.\nThis is a onetime only process but may take a while depending on network speeds.\nPlease be patient…", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                Close();
            }
        }
        /// <summary>
        /// create library folder structure and esettings file for revit settings
        /// </summary>
        public bool createLibrary()
        {
            if (!isExistingL)
            {
                try
                {
                    if (!Directory.Exists(txtbLocation.Text + "\\" + txtBLibName.Text + @"\CS\Data\"))
                    {
                        Directory.CreateDirectory(txtbLocation.Text + "\\" + txtBLibName.Text + @"\CS\Data\");
                    }

                    try
                    {
                        File.Copy(xmlPath + @"\CentralRevitEnvSettings.xml", txtbLocation.Text + "\\" + txtBLibName.Text + @"\CS\CentralRevitEnvSettings.xml", true);
                        File.Copy(xmlPath + @"\revitCLib.xml", txtbLocation.Text + "\\" + txtBLibName.Text + @"\CS\revitCLib.xml", true);
                    }
                    catch
                    {
                        MessageBox.Show("Could not create new library structure, check an existing library is not present in " + txtbLocation.Text + "\\" + txtBLibName.Text + @"\CS\CentralRevitEnvSettings.xml", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }                   
                }
                catch
                {
                    MessageBox.Show("Could not create new library structure, check an existing library is not present in " + txtbLocation.Text + @"\CS\CentralRevitEnvSettings.xml and that you have write permissions.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Read-only forces Moderated (index 1) and locks the type. Unchecking resets to the
        /// "Select..." placeholder and unlocks it. This handler also runs when the constructor sets
        /// Checked.
        /// </summary>
        private void chkBoxReadonly_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBoxReadonly.Checked)
            {
                comboBox1.SelectedIndex = 1;
                comboBox1.Enabled = false;
            }
            else
            {
                comboBox1.SelectedIndex = 0;
                comboBox1.Enabled = true;
            }
        }





    }
}
