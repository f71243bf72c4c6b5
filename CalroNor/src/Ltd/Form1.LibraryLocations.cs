/*
 * Points the program at its library and settings files by editing a per-user settings XML file
 * (envSetttingsDir) and then rebuilding the main grid's view of the chosen library. Every settings
 * change loads the whole document, replaces the text of one or more nodes under /Settings_Table
 * and saves it back to the same path. Template files from xmlPath are copied into a CS subfolder
 * of the chosen location: a network folder for a central setup, or LocalApplicationData for a
 * standalone or local one. Form fields such as centralEnvSetttingsDir, filePath and localFilePath
 * are updated only after the matching save succeeds, so they match the file. switchLibrary then
 * binds dataGridView2 to a DataView over a lazily loaded secondary library table or over the main
 * central or local dataset.
 */
using System;
using System.Collections;
using System.Linq;
using System.Xml;
using System.Data;
using System.Data.OleDb;
using System.IO;
using Script = System.Reflection.Emit;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using CalroNor.Ltd.Properties;
using System.Security.Principal;
using System.Data.SqlClient;

namespace CalroNor.Ltd
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Acts on the install-type dialog's result. Yes points f_c_ConfigLocation at the bundled
        /// central settings under xmlPath. No asks for a central folder, copies the templates into
        /// its CS subfolder and points the config there; declining that dialog ends the process.
        /// Cancel ends the process after optionally setting firstRun.
        /// </summary>
        public void setCentralLibLocation()
        {
            InstallTypeForm iTypeForm = new InstallTypeForm(isStandalone);
            switch (iTypeForm.ShowDialog())
            {
                case DialogResult.Yes:
                    try
                    {
                        // The reader is closed before Save so the file handle is released and the
                        // same path can be overwritten.
                        XmlTextReader reader = new XmlTextReader(envSetttingsDir);
                        XmlDocument doc = new XmlDocument();
                        doc.Load(reader);
                        reader.Close();

                        XmlNode configLocation;
                        XmlElement root = doc.DocumentElement;

                        // The XPath is absolute, so the root element must be Settings_Table; if
                        // the node is missing, InnerText throws, the empty catch ends the branch
                        // and neither the file nor isExistingLib changes.
                        configLocation = root.SelectSingleNode("/Settings_Table/f_c_ConfigLocation");

                        configLocation.InnerText = xmlPath + "\\CentralRevitEnvSettings.xml";

                        doc.Save(envSetttingsDir);

                        // Set after Save, so this field only changes when the file was actually
                        // rewritten.
                        centralEnvSetttingsDir = xmlPath + "\\CentralRevitEnvSettings.xml";
                        isExistingLib = true;
                    }
                    catch { }
                    break;
                case DialogResult.No:
                    // Every file goes under the returned folder's CS subfolder; for a returned
                    // "D:\\Shared" the config becomes
                    // "D:\\Shared\\CS\\CentralRevitEnvSettings.xml".
                    CentralConfiguration cConfig = new CentralConfiguration();
                    if (cConfig.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            //Get CentralRevitEnvSettings.xml to network share
                            if (!Directory.Exists(cConfig.returnedCentralEnvSettings + "\\CS\\Data\\"))
                                Directory.CreateDirectory(cConfig.returnedCentralEnvSettings + "\\CS\\Data\\");

                            // Creating CS\Data also creates CS, so the copies below have a target;
                            // this copy has its own catch, so a failed copy still lets the config
                            // pointer be updated.
                            try
                            {
                                // Overwrite is true, so an existing central settings file in that
                                // folder is replaced by the template.
                                File.Copy(xmlPath + "\\CentralRevitEnvSettings.xml", cConfig.returnedCentralEnvSettings + "\\CS\\CentralRevitEnvSettings.xml", true);
                            }
                            catch { }

                            XmlTextReader reader = new XmlTextReader(envSetttingsDir);
                            XmlDocument doc = new XmlDocument();
                            doc.Load(reader);
                            reader.Close();

                            XmlNode configLocation;
                            XmlElement root = doc.DocumentElement;

                            configLocation = root.SelectSingleNode("/Settings_Table/f_c_ConfigLocation");

                            configLocation.InnerText = cConfig.returnedCentralEnvSettings + "\\CS\\CentralRevitEnvSettings.xml";

                            doc.Save(envSetttingsDir);

                            centralEnvSetttingsDir = cConfig.returnedCentralEnvSettings + "\\CS\\CentralRevitEnvSettings.xml";

                            // Runs after the settings save, so if this copy throws, the config
                            // already points at the new folder and only the library template is
                            // absent.
                            File.Copy(xmlPath + "\\revitCLib.xml", cConfig.returnedCentralEnvSettings + "\\CS\\revitCLib.xml", true);
                        }
                        catch { }
                    }
                    else
                    {
                        // Without a central folder there is nothing to point the config at, so the
                        // process ends with exit code 0.
                        System.Environment.Exit(0);
                    }

                    break;
                case DialogResult.Cancel:
                    // firstRun is written as "1" only when shiftModified is set; there is no try
                    // here, so a missing file or node throws to the caller before the exit is
                    // reached.
                    if (shiftModified)
                    {
                        XmlTextReader reader = new XmlTextReader(envSetttingsDir);
                        XmlDocument doc = new XmlDocument();
                        doc.Load(reader);
                        reader.Close();

                        XmlNode firstRun;
                        XmlElement root = doc.DocumentElement;

                        firstRun = root.SelectSingleNode("/Settings_Table/firstRun");

                        firstRun.InnerText = "1";

                        doc.Save(envSetttingsDir);
                    }
                    System.Environment.Exit(0);
                    break;
            }
        }
        /// <summary>
        /// Copies the revitLib.xml template into filePath\CS and records that path in both library
        /// nodes; for "C:\\Data" both become "C:\\Data\\CS\\revitLib.xml". Copy failures are
        /// ignored, but the XML update is outside the try, so its errors reach the caller.
        /// </summary>
        public void setLocalLibLocation(string filePath)
        {
            try
            {
                if (!Directory.Exists(filePath + "\\CS\\")) Directory.CreateDirectory(filePath + "\\CS\\");
                File.Copy(xmlPath + "\\revitLib.xml", filePath + "\\CS\\revitLib.xml", true);
            }
            catch { }

            XmlTextReader reader = new XmlTextReader(envSetttingsDir);
            XmlDocument doc = new XmlDocument();
            doc.Load(reader);
            reader.Close();

            XmlNode f_LibLocation, f_l_LibLocation;
            XmlElement root = doc.DocumentElement;

            f_LibLocation = root.SelectSingleNode("/Settings_Table/f_LibLocation");

            // Both nodes get the same value here; switchLibrary later rewrites only f_LibLocation,
            // so f_l_LibLocation keeps this path across switches.
            f_LibLocation.InnerText = filePath + "\\CS\\revitLib.xml";

            f_l_LibLocation = root.SelectSingleNode("/Settings_Table/f_l_LibLocation");

            f_l_LibLocation.InnerText = filePath + "\\CS\\revitLib.xml";

            doc.Save(envSetttingsDir);
        }
        /// <summary>
        /// Takes the full path of an existing library file rather than a folder and copies nothing.
        /// It writes both library nodes, then makes the form and Variables treat the library as
        /// local.
        /// </summary>
        public void setLocalPath(string libraryFile)
        {
            XmlTextReader reader = new XmlTextReader(envSetttingsDir);
            XmlDocument doc = new XmlDocument();
            doc.Load(reader);
            reader.Close();

            XmlNode f_LibLocation, f_l_LibLocation;
            XmlElement root = doc.DocumentElement;

            f_LibLocation = root.SelectSingleNode("/Settings_Table/f_LibLocation");

            f_LibLocation.InnerText = libraryFile;

            f_l_LibLocation = root.SelectSingleNode("/Settings_Table/f_l_LibLocation");

            f_l_LibLocation.InnerText = libraryFile;

            doc.Save(envSetttingsDir);
            // These fields change only after Save succeeds, so a failed load or save leaves the
            // form still pointing at the previous library.
            localFilePath = libraryFile;
            filePath = libraryFile;
            isCentralLib = false;
            Variables.isCentral = false;
        }
        /// <summary>
        /// Builds the whole standalone setup under LocalApplicationData\CS: the local library, a
        /// local copy of the central settings template with f_c_ConfigLocation pointing at it, the
        /// revitCLib template and the Data folder. Any failure not caught by an inner try is shown
        /// in one error box.
        /// </summary>
        private void standaloneSetupBrowseDialog()
        {
            try
            {
                // setLocalLibLocation already creates CS, so the existence check below normally
                // finds it; its XML errors land in this method's catch.
                setLocalLibLocation(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));

                if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\")) Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\");
                try
                {
                    File.Copy(xmlPath + "\\CentralRevitEnvSettings.xml", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\CentralRevitEnvSettings.xml", true);
                }
                catch { }

                XmlTextReader reader = new XmlTextReader(envSetttingsDir);
                XmlDocument doc = new XmlDocument();
                doc.Load(reader);
                reader.Close();

                XmlNode configLocation;
                XmlElement root = doc.DocumentElement;

                configLocation = root.SelectSingleNode("/Settings_Table/f_c_ConfigLocation");

                configLocation.InnerText = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\CentralRevitEnvSettings.xml";

                doc.Save(envSetttingsDir);

                centralEnvSetttingsDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\CentralRevitEnvSettings.xml";
                try
                {
                    File.Copy(xmlPath + "\\revitCLib.xml", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\revitCLib.xml", true);
                }
                catch { }

                // Created last, so any earlier step that throws out of the outer try leaves no
                // Data folder.
                if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\Data\\")) Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\Data\\");
            }
            catch (Exception e)
            {
                // Shows the inner exception's message when there is one, otherwise the exception's
                // own.
                System.Windows.Forms.MessageBox.Show((e.InnerException ?? e).Message, "CalroNor", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Trims each entry, keeps the first of any equal trimmed strings and sorts the result with
        /// the default comparer; ["b ", "a", " b"] gives ["a", "b"]. Every item must be a string:
        /// the foreach cast throws on anything else, and a null entry throws on Trim.
        /// </summary>
        System.Collections.ArrayList RemoveDups(System.Collections.ArrayList items)
        {
            System.Collections.ArrayList noDups = new System.Collections.ArrayList();
            foreach (string str in items)
            {
                if (!(noDups.Contains(str.Trim())))
                    noDups.Add(str.Trim());
            }

            // Sort the Array Alphabetically
            noDups.Sort();
            return noDups;
        }
        /// <summary>
        /// Shows no dialog; it only places the library template under LocalApplicationData\CS and
        /// records that path.
        /// </summary>
        private void LocalLibLocationBrowseDialog()
        {
            setLocalLibLocation(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
        }
        /// <summary>
        /// Reports the missing local library, then lets the user pick a replacement; the chosen
        /// file becomes the library through setLocalPath, and cancelling shuts the application down
        /// rather than running without a library.
        /// </summary>
        private void updateLocalLibBrowseDialog()
        {
            System.Windows.Forms.MessageBox.Show("Local library doesnt exist in\n" + localFilePath + "\nPlease update path!", "CalroNor", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            dlg.Title = "Cant find " + localFilePath;
            // The pattern matches only files named exactly revitLib.xml.
            dlg.Filter = "CalroNor Library Files|revitLib.xml;";

            // The WPF dialog returns bool?; a cancelled or closed dialog yields false here.
            if ((bool)dlg.ShowDialog())
            {
                setLocalPath(dlg.FileName);
            }
            else
            {
                // ExitThread ends this thread's message loop and Exit then closes the
                // application's forms.
                System.Windows.Forms.Application.ExitThread();
                System.Windows.Forms.Application.Exit();
            }
        }
        /// <summary>
        /// Unlike the local case, there is no browse step; a missing central library always ends
        /// the application.
        /// </summary>
        private void updateCentralLibBrowseDialog()
        {
            System.Windows.Forms.MessageBox.Show("Central library doesnt exist in\n" + centralFilePath + "\nPlease update path!", "CalroNor", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            System.Windows.Forms.Application.ExitThread();
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Same handling as the central library: message, then shutdown.
        /// </summary>
        private void updateCentralFileStoreLibBrowseDialog()
        {
            System.Windows.Forms.MessageBox.Show("Central filestore folder doesnt exist in\n" + centralFileStoreFilePath + "\nPlease update path!", "CalroNor", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            System.Windows.Forms.Application.ExitThread();
            System.Windows.Forms.Application.Exit();
        }
        /// <summary>
        /// Saves switchToPath as f_LibLocation and currentView as f_CurrentView, then rebinds the
        /// grid. The selected tree node decides the source: if it, or else its parent, is named
        /// Variables.currentLibName, a secondary library table keyed by that node's Text is used.
        /// Otherwise the main central or local dataset is used. Any exception ends the method
        /// silently, possibly after the settings file was already saved.
        /// </summary>
        public void switchLibrary(string switchToPath, string currentView)
        {
            try
            {
                XmlTextReader reader = new XmlTextReader(envSetttingsDir);
                XmlDocument doc = new XmlDocument();
                // finally closes the reader even when Load throws.
                try { doc.Load(reader); }
                finally { reader.Close(); }

                XmlNode f_LibLocation, f_CurrentView;
                XmlElement root = doc.DocumentElement;

                f_LibLocation = root.SelectSingleNode("/Settings_Table/f_LibLocation");

                f_LibLocation.InnerText = switchToPath;

                f_CurrentView = root.SelectSingleNode("/Settings_Table/f_CurrentView");

                f_CurrentView.InnerText = currentView;

                doc.Save(envSetttingsDir);

                filePath = switchToPath;
                String author = "";
                // In standalone mode the row filter also keeps only the current user's items;
                // names "Ann" and "Lee" add " and f_author = 'Ann Lee'".
                if (isStandalone) author = " and f_author = '" + firstNameRemoveQuotes + " " + lastNameRemoveQuotes + "'";

                // Only the grid's predefined columns are shown, so extra columns from inferred
                // schemas are not added.
                this.dataGridView2.AutoGenerateColumns = false;

                DataView dv = new DataView();

                // If a root node is selected and does not match, Parent is null in the next test,
                // the comparison throws and the outer catch returns without rebinding the grid.
                if (Variables.currentLibName == this.treeView1.SelectedNode.Text)
                {
                    DataSet tempGridViewDs = new DataSet();
                    try
                    {
                        try
                        {
                            // A table that already has rows is reused as loaded. An empty one is
                            // replaced. A missing name makes the indexer return null, so Rows
                            // throws and the catch below loads the table fresh.
                            if (dsCentralSecondaryFamilies.Tables[this.treeView1.SelectedNode.Text].Rows.Count > 0)
                            {
                            }
                            else
                            {

                                // The empty table is dropped so the new one can take its name. If
                                // this load throws after the table was already added, the outer
                                // catch swallows it and the view is built on whatever the table
                                // holds.
                                tempGridViewDs.ReadXml(this.treeView1.SelectedNode.Name, XmlReadMode.InferTypedSchema);
                                // The node's Name is the file whose schema is inferred. The copy
                                // is renamed to the node's Text so it can be found by that key,
                                // and Copy is needed because a DataTable can belong to only one
                                // DataSet. ReadXml then fills it from the path in
                                // Variables.secondaryLibLocation.
                                tempGridViewDs.Tables[0].TableName = this.treeView1.SelectedNode.Text;
                                dsCentralSecondaryFamilies.Tables.Remove(this.treeView1.SelectedNode.Text);
                                dsCentralSecondaryFamilies.Tables.Add(tempGridViewDs.Tables[0].Copy());
                                dsCentralSecondaryFamilies.Tables[this.treeView1.SelectedNode.Text].ReadXml(Variables.secondaryLibLocation[this.treeView1.SelectedNode.Text].ToString());
                            }
                        }
                        catch 
                        {
                            // The table is absent here, so it is added without a Remove.
                            tempGridViewDs.ReadXml(this.treeView1.SelectedNode.Name, XmlReadMode.InferTypedSchema);
                            tempGridViewDs.Tables[0].TableName = this.treeView1.SelectedNode.Text;
                            dsCentralSecondaryFamilies.Tables.Add(tempGridViewDs.Tables[0].Copy());
                            dsCentralSecondaryFamilies.Tables[this.treeView1.SelectedNode.Text].ReadXml(Variables.secondaryLibLocation[this.treeView1.SelectedNode.Text].ToString());

                        }
                    }
                    catch { }
                    dv = new DataView(dsCentralSecondaryFamilies.Tables[this.treeView1.SelectedNode.Text]);
                    // Secondary libraries sort by c_Id, newest first.
                    dv.Sort = "c_Id DESC";
                    //Get the total number of rows      
                    numRows = dataGridView2.BindingContext[dv, dataGridView2.DataMember].Count;
                    // The count is taken before the RowFilter below is applied, so the label shows
                    // the view's row count without that filter.
                    numRowsLbl.Text = numRows + " Library items";

                    // The context menu is rebuilt only for secondary libraries; the main-library
                    // branch leaves it as it is.
                    contextMenuStrip1Initialize();  
                }
                else if (Variables.currentLibName == this.treeView1.SelectedNode.Parent.Text)
                {
                    DataSet tempGridViewDs = new DataSet();
                    try
                    {
                        try
                        {
                            if (dsCentralSecondaryFamilies.Tables[this.treeView1.SelectedNode.Parent.Text].Rows.Count > 0)
                            {
                            }
                            else
                            {
                                // Same lazy load as above, keyed by the parent node, so selecting
                                // any child of a library shows the whole library.
                                tempGridViewDs.ReadXml(this.treeView1.SelectedNode.Parent.Name, XmlReadMode.InferTypedSchema);
                                tempGridViewDs.Tables[0].TableName = this.treeView1.SelectedNode.Parent.Text;
                                dsCentralSecondaryFamilies.Tables.Remove(this.treeView1.SelectedNode.Parent.Text);
                                dsCentralSecondaryFamilies.Tables.Add(tempGridViewDs.Tables[0].Copy());
                                dsCentralSecondaryFamilies.Tables[this.treeView1.SelectedNode.Parent.Text].ReadXml(Variables.secondaryLibLocation[this.treeView1.SelectedNode.Parent.Text].ToString());
                            }
                        }
                        catch 
                        {
                            tempGridViewDs.ReadXml(this.treeView1.SelectedNode.Parent.Name, XmlReadMode.InferTypedSchema);
                            tempGridViewDs.Tables[0].TableName = this.treeView1.SelectedNode.Parent.Text;
                            dsCentralSecondaryFamilies.Tables.Add(tempGridViewDs.Tables[0].Copy());
                            dsCentralSecondaryFamilies.Tables[this.treeView1.SelectedNode.Parent.Text].ReadXml(Variables.secondaryLibLocation[this.treeView1.SelectedNode.Parent.Text].ToString());
                        }
                    }
                    catch { }
                    dv = new DataView(dsCentralSecondaryFamilies.Tables[this.treeView1.SelectedNode.Parent.Text]);
                    dv.Sort = "c_Id DESC";
                    //Get the total number of rows      
                    numRows = dataGridView2.BindingContext[dv, dataGridView2.DataMember].Count;
                    numRowsLbl.Text = numRows + " Library items";

                    contextMenuStrip1Initialize();               
                }
                else
                {
                    // The central dataset sorts on c_Id and the local one on f_Id, each newest
                    // first.
                    if (isCentralLib)
                    {
                        dv = new DataView(dsCentralFamilies.Tables[0]);
                        dv.Sort = "c_Id DESC";
                    }
                    else
                    {
                        dv = new DataView(dsFamilies.Tables[0]);
                        dv.Sort = "f_Id DESC";
                    }
                }

                // Applies to every branch, so each table needs an f_Id column, and an f_author
                // column in standalone mode; otherwise setting the filter throws and the grid is
                // not rebound.
                dv.RowFilter = "f_Id Not in (273) " + author;

                // The grid binds through bsFamilies, so its rows follow whatever list bsFamilies
                // currently holds.
                bsFamilies.DataSource = dv;

                //Set bindingsource to datagridview
                dataGridView2.DataSource = bsFamilies;

                dataGridView2.Refresh();
            }
            catch (Exception) { }
        }
    }
}
