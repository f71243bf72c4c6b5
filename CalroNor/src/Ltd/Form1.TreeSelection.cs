/*
 * Responds to a selection in the library tree: the selection handler resets the search and version
 * controls, works out which family table and row filter the chosen node stands for from its name,
 * text and parent, and binds that view to the grid through the binding source. It then either
 * rebuilds the thumbnail panel or brings the grid forward, updates the item count, and calls
 * contextMenuStrip1Initialize, which reads the same form state (isCentralLib, currentView,
 * userRole, the selected node) to pick the right-click items. Switching between the central and
 * local libraries may rewrite the location and current-view entries of the settings XML file. The
 * remaining handlers open the new-group dialog, print the grid, end the process or show a
 * placeholder message.
 */
using CalroNor.Ltd.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Text.RegularExpressions;
using System.Timers;
using System.Web.Services;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Linq;
using System.Xml.Serialization;
using Ionic.Zip;
using Microsoft.WindowsAPICodePack.Shell;
using System.Security.Principal;
using System.Reflection.Emit;


namespace CalroNor.Ltd
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Rebuilds the grid or thumbnail view for the selected tree node. It resets the search and
        /// version filters, picks the data set and row filter for the node, binds it, then
        /// refreshes the count and the context menu. Any exception after the top-level check is
        /// shown, and a failed load leaves the previous binding in place.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Stays empty only until the parent lookup below; a root node has no parent and
            // returns early, so every later test of parentNodeName sees a real parent name.
            string parentNodeName = "";
            TreeView tv1 = (TreeView)sender;
            
            ///CLEAR SEARCH LINE AND CHECKBOXES///
            DataView view = new DataView();
            // isReset is true only while the search box, version boxes and combo box are put back
            // to their defaults, and false again before any data is chosen.
            isReset = true;
            textBox1.Text = "Search...";
            // All four version boxes are checked here, so the version filter built further down
            // starts from its show-everything branch.
            chkUnknown.Checked = true;
            year2013CheckBox.Checked = true;
            year2014CheckBox.Checked = true;
            year2012CheckBox.Checked = true;
            comboBox1.SelectedIndex = 0;
            isReset = false;

            ///CLEAR IMAGE VIEW///
            while (!m_Controller.CancelScanning)
            {
                // Stops any thumbnail scan and empties the panel; the flag is set inside the loop,
                // so the body runs again only if the flag reads false after being set.
                m_Controller.CancelScanning = true;
                flowLayoutPanel1.Controls.Clear();
            }

            ///STOP FEATURE NOT AVAILABLE IN STANDALONE MESSAGE///
            if (isStandalone == true)
            {
                // In standalone mode the rejected node is blocked before any library is touched:
                // the panel is cleared, the message shown, an empty view bound and the handler
                // returns.
                if (tv1.SelectedNode.Name == "rejectedL") 
                {
                    while (!m_Controller.CancelScanning)
                    {
                        m_Controller.CancelScanning = true;
                        flowLayoutPanel1.Controls.Clear();
                    }

                    MessageBox.Show("Upgrade to the full Networked Version to use this feature", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    // A new DataView with no table has no rows, so the grid shows nothing instead
                    // of the previous library.
                    view = new DataView();

                    this.bsFamilies.DataSource = view;
                    this.dataGridView2.DataSource = this.bsFamilies;

                    return;
                }
            }

            ///CHECK PARENT FOR ROOT CONTENT///
            try
            {
                //if parent exists
                parentNodeName = tv1.SelectedNode.Parent.Name;
            }
            catch
            {
                //if parent doesn't exist - this is top level selection
                view = null;

                // A root node has a null Parent, so reading its Name throws and control lands
                // here; binding null clears the grid for the top-level selection.
                this.bsFamilies.DataSource = view;
                this.dataGridView2.DataSource = this.bsFamilies;

                // In thumbnail mode paging restarts at row 0 with one interval before AddFolder
                // runs against the now empty binding; in list mode the grid is simply brought
                // forward.
                if (currentGrid == "image")
                {
                    while (!m_Controller.CancelScanning)
                    {
                        m_Controller.CancelScanning = true;
                        flowLayoutPanel1.Controls.Clear();
                    }

                    m_Controller.RowIndexStart = 0;
                    m_Controller.NumberOfIntervals = 1;
                    AddFolder();
                    flowLayoutPanel1.BringToFront();
                    currentGrid = "image";
                }
                else
                {
                    dataGridView2.BringToFront();
                }
                // The count is reset so the label reads "0 Library items" for a node that holds no
                // rows itself.
                numRows = 0;
                numRowsLbl.Text = numRows + " Library items";
                return;
            }

            try
            {
                // Collects the version part of the row filter, written in DataView RowFilter
                // expression syntax.
                StringBuilder colFilterSB = new StringBuilder();

                TreeNode selectedNode = tv1.SelectedNode;
                // These five names are grouping nodes: each case repeats the top-level handling
                // (bind null, reset thumbnail paging or show the grid, report zero items) and
                // returns, while any other name falls through to the filtering below.
                switch (selectedNode.Name)
                {
                    case "LOCAL PC":
                        view = null;

                        this.bsFamilies.DataSource = view;
                        this.dataGridView2.DataSource = this.bsFamilies;

                        if (currentGrid == "image")
                        {
                            m_Controller.RowIndexStart = 0;
                            m_Controller.NumberOfIntervals = 1;
                            AddFolder();
                            flowLayoutPanel1.BringToFront();
                            currentGrid = "image";
                        }
                        else
                        {
                            dataGridView2.BringToFront();
                        }
                        numRows = 0;
                        numRowsLbl.Text = numRows + " Library items";
                        return;
                    case "SHARED LIBRARIES":
                        view = null;

                        this.bsFamilies.DataSource = view;
                        this.dataGridView2.DataSource = this.bsFamilies;

                        if (currentGrid == "image")
                        {
                            m_Controller.RowIndexStart = 0;
                            m_Controller.NumberOfIntervals = 1;
                            AddFolder();
                            flowLayoutPanel1.BringToFront();
                            currentGrid = "image";
                        }
                        else
                        {
                            dataGridView2.BringToFront();
                        }
                        numRows = 0;
                        numRowsLbl.Text = numRows + " Library items";
                        return;
                    case "MODERATED":
                        view = null;

                        this.bsFamilies.DataSource = view;
                        this.dataGridView2.DataSource = this.bsFamilies;

                        if (currentGrid == "image")
                        {
                            m_Controller.RowIndexStart = 0;
                            m_Controller.NumberOfIntervals = 1;
                            AddFolder();
                            flowLayoutPanel1.BringToFront();
                            currentGrid = "image";
                        }
                        else
                        {
                            dataGridView2.BringToFront();
                        }
                        numRows = 0;
                        numRowsLbl.Text = numRows + " Library items";
                        return;
                    case "REFERENCE":
                        view = null;

                        this.bsFamilies.DataSource = view;
                        this.dataGridView2.DataSource = this.bsFamilies;

                        if (currentGrid == "image")
                        {
                            m_Controller.RowIndexStart = 0;
                            m_Controller.NumberOfIntervals = 1;
                            AddFolder();
                            flowLayoutPanel1.BringToFront();
                            currentGrid = "image";
                        }
                        else
                        {
                            dataGridView2.BringToFront();
                        }
                        numRows = 0;
                        numRowsLbl.Text = numRows + " Library items";
                        return;
                    case "PROJECT":
                        view = null;

                        this.bsFamilies.DataSource = view;
                        this.dataGridView2.DataSource = this.bsFamilies;

                        if (currentGrid == "image")
                        {
                            m_Controller.RowIndexStart = 0;
                            m_Controller.NumberOfIntervals = 1;
                            AddFolder();
                            flowLayoutPanel1.BringToFront();
                            currentGrid = "image";
                        }
                        else
                        {
                            dataGridView2.BringToFront();
                        }
                        numRows = 0;
                        numRowsLbl.Text = numRows + " Library items";
                        return;
                }

                ///CHECK IF ALL VERSION CHECKBOXES ARE CHECKED - IF SO SET FILTER TO SHOW EVERYTHING///
                if ((chkUnknown.Checked == true && year2013CheckBox.Checked == true && year2014CheckBox.Checked == true && year2012CheckBox.Checked == true) || (chkUnknown.Checked == false && year2013CheckBox.Checked == false && year2014CheckBox.Checked == false && year2012CheckBox.Checked == false))
                {
                    colFilterSB.Append("1=1");
                }
                else if (chkUnknown.Checked == true && year2013CheckBox.Checked == true && year2012CheckBox.Checked == true)
                {
                    colFilterSB.Append("f_Version = 'Revit 2010' or f_Version = 'Revit 2011' or f_Version = '<Unknown>' or f_Version = 'Revit 2012' or f_Version = 'Revit 2013'");
                }
                else if (chkUnknown.Checked == true && year2013CheckBox.Checked == true && year2014CheckBox.Checked == true)
                {
                    colFilterSB.Append("f_Version = 'Revit 2010' or f_Version = 'Revit 2011' or f_Version = '<Unknown>' or f_Version = 'Revit 2013' or f_Version = 'Revit 2014'");
                }
                else if (chkUnknown.Checked == true && year2012CheckBox.Checked == true && year2014CheckBox.Checked == true)
                {
                    colFilterSB.Append("f_Version = 'Revit 2011' or f_Version = 'Revit 2011' or f_Version = '<Unknown>' or f_Version = 'Revit 2012' or f_Version = 'Revit 2010' or f_Version = 'Revit 2014'");
                }
                else if (year2014CheckBox.Checked == true && year2013CheckBox.Checked == true && year2012CheckBox.Checked == true)
                {
                    colFilterSB.Append("f_Version = 'Revit 2014' or f_Version = 'Revit 2013' or f_Version = 'Revit 2012'");
                }
                else if (year2013CheckBox.Checked == true && year2014CheckBox.Checked == true)
                {
                    colFilterSB.Append("f_Version = 'Revit 2014' or f_Version = 'Revit 2013'");
                }
                else if (year2013CheckBox.Checked == true && year2012CheckBox.Checked == true)
                {
                    colFilterSB.Append("f_Version = 'Revit 2013' or f_Version = 'Revit 2012'");
                }
                else if (year2013CheckBox.Checked == true && chkUnknown.Checked == true)
                {
                    // Example: with only the 2013 and Unknown boxes checked, every three-box test
                    // and the 2013+2014 and 2013+2012 tests fail, so this branch gives four
                    // allowed version values.
                    colFilterSB.Append("f_Version = 'Revit 2010' or f_Version = 'Revit 2011' or f_Version = 'Revit 2013' or f_Version = '<Unknown>'");
                }
                else if (year2014CheckBox.Checked == true && year2012CheckBox.Checked == true)
                {
                    colFilterSB.Append("f_Version = 'Revit 2014' or f_Version = 'Revit 2012'");
                }
                else if (year2012CheckBox.Checked == true && chkUnknown.Checked == true)
                {
                    colFilterSB.Append("f_Version = 'Revit 2012' or f_Version = '<Unknown>' or f_Version = 'Revit 2010' or f_Version = 'Revit 2011'");
                }
                else if (year2014CheckBox.Checked == true && chkUnknown.Checked == true)
                {
                    colFilterSB.Append("f_Version = 'Revit 2011' or f_Version = '<Unknown>'  or f_Version = 'Revit 2010' or f_Version = 'Revit 2014'");
                }
                else if (year2014CheckBox.Checked == true)
                {
                    colFilterSB.Append("f_Version = 'Revit 2014'");
                }
                else if (year2013CheckBox.Checked == true)
                {
                    colFilterSB.Append("f_Version = 'Revit 2013'");
                }
                else if (chkUnknown.Checked == true)
                {
                    // The Unknown box alone still matches the two oldest version values as well as
                    // '<Unknown>'.
                    colFilterSB.Append("f_Version = '<Unknown>' or f_Version = 'Revit 2010' or f_Version = 'Revit 2011'");
                }
                else if (year2012CheckBox.Checked == true)
                {
                    colFilterSB.Append("f_Version = 'Revit 2012'");
                }

                // The version clause is bracketed, so row 273 and the status tests below hold
                // for every version. Row 273 is always left out of the results.
                colFilterSB.Insert(0, "(").Append(") and f_Id Not in (273) ");

                ///SWITCH LIBRARY LOCATION BASED ON TREEVIEWNODE PARENTS VALUE///
                if ((parentNodeName == "MODERATED" || parentNodeName == "REFERENCE" || parentNodeName == "PROJECT") && (tv1.SelectedNode.Name != "mainL" && tv1.SelectedNode.Name != "rejectedL"))
                {
                    // Searches the loaded-library table for the key equal to the node text; if no
                    // key matches, view stays the empty DataView made at the top of the handler
                    // and the grid shows nothing.
                    foreach (DictionaryEntry d in Variables.secondaryLibIsLoaded) 
                    {
                        // A node whose text carries "(Unavailable)" shows the message once and
                        // stops the search, leaving the view empty.
                        if (tv1.SelectedNode.Text.Contains("(Unavailable)"))
                        {
                            MessageBox.Show("Library unavailable!\n\nCheck with your administrator to ensure you have access to this library.\nIf you should have access, check your network connection then restart CalroNor", "CalroNor", MessageBoxButtons.OK);
                            break;
                        }

                        if (d.Key.ToString() == tv1.SelectedNode.Text)
                        {
                            // The store is the library file's folder plus "\Data\"; for a library
                            // file at X:\Lib\families.xml this gives X:\Lib\Data\, and the check
                            // below tests X:\Lib\Data.
                            Variables.centralFileStorePath = Path.GetDirectoryName(Variables.secondaryLibLocation[tv1.SelectedNode.Text].ToString()) + "\\Data\\";

                            // A missing store folder marks the library unavailable. The group node
                            // is found from the same ReadOnly, then Open, then Moderated order
                            // used to build the tree. The library is then left unswitched.
                            if (!Directory.Exists(Path.GetDirectoryName(Variables.centralFileStorePath)))
                            {
                                // The library is recorded as unavailable before the tree is
                                // searched, so the state changes even if no matching node is
                                // found.
                                Variables.secondaryLibIsAvailable[tv1.SelectedNode.Text] = false;

                                string treeNodeFolderName = "";
                                if (Variables.secondaryLibReadOnly[tv1.SelectedNode.Text].ToString().Trim() == "True")
                                {
                                    treeNodeFolderName = "REFERENCE";
                                }
                                else if (Variables.secondaryLibType[tv1.SelectedNode.Text].ToString().Trim() == "Open")
                                {
                                    treeNodeFolderName = "PROJECT";
                                }
                                else
                                {
                                    treeNodeFolderName = "MODERATED";
                                }

                                // The string indexers return null when a node key is absent, so a
                                // missing shared or group node makes the next line throw into the
                                // outer catch, which shows the load error.
                                TreeNode tNode = treeView1.Nodes["SHARED LIBRARIES"].Nodes[treeNodeFolderName];

                                if (tNode.Nodes.Count > 0)
                                {
                                    // Scans the group's children from the end for one with the
                                    // same text; the first hit nulls the view and shows the
                                    // message once.
                                    for (int j = tNode.Nodes.Count - 1; j >= 0; j--)
                                    {
                                        if (tNode.Nodes[j].Text == tv1.SelectedNode.Text)
                                        {
                                            view = null;
                                            MessageBox.Show("Library unavailable!\n\nCheck with your administrator to ensure you have access to this library.\nIf you should have access, check your network connection then restart CalroNor", "CalroNor", MessageBoxButtons.OK);
                                            break;
                                        }
                                    }
                                }
                                // Leaves the library loop without switching; a null view is
                                // replaced by an empty one before binding.
                                break;
                            }

                            // The library name and central flag are set before switchLibrary is
                            // called with the library file and key, and the library is marked
                            // loaded afterwards.
                            Variables.currentLibName = tv1.SelectedNode.Text;
                            isCentralLib = true;
                            switchLibrary(Variables.secondaryLibLocation[tv1.SelectedNode.Text].ToString(), tv1.SelectedNode.Text);

                            Variables.secondaryLibIsLoaded[tv1.SelectedNode.Text] = "true";

                            //set the view for management
                            view = new DataView(dsCentralSecondaryFamilies.Tables[tv1.SelectedNode.Text]);
                            // Highest c_Id first.
                            view.Sort = "c_Id DESC";
                            
                            currentView = Variables.currentLibName;

                            string myLibType = "";

                            // currentLibName was just set to the node text, so unless that text is
                            // literally isCentral or isLocal the type comes from secondaryLibType.
                            if (Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal")
                            {
                                myLibType = Variables.secondaryLibType[Variables.currentLibName].ToString();
                            }
                            else
                            {
                                myLibType = "Approved";
                            }

                            // Approved libraries hide rows with status Rejected; other types show
                            // every status. Example: "f_status <>'Rejected' and (1=1) and f_Id Not
                            // in (273) ".
                            if (myLibType == "Approved")
                            {
                                string rejectName = "Rejected";

                                view.RowFilter = "f_status <>'" + rejectName + "' and " + colFilterSB.ToString();
                            }
                            else
                            {
                                view.RowFilter = colFilterSB.ToString();
                            }

                            break;
                        }
                    }
                }
                else if (tv1.SelectedNode.FullPath.Contains("SHARED LIBRARIES") && tv1.SelectedNode.FullPath.Contains("My Rejected") && tv1.SelectedNode.Name != "mainL" && tv1.SelectedNode.Name != "rejectedL")
                {
                    foreach (DictionaryEntry d in Variables.secondaryLibIsLoaded)
                    {
                        if (d.Key.ToString() == tv1.SelectedNode.Parent.Text)
                        {
                            Variables.centralFileStorePath = Path.GetDirectoryName(Variables.secondaryLibLocation[tv1.SelectedNode.Parent.Text].ToString()) + "\\Data\\";
                            Variables.currentLibName = tv1.SelectedNode.Parent.Text;
                            isCentralLib = true;
                            switchLibrary(Variables.secondaryLibLocation[tv1.SelectedNode.Parent.Text].ToString(), tv1.SelectedNode.Name);
                            
                            Variables.secondaryLibIsLoaded[tv1.SelectedNode.Parent.Text] = "true";

                            //set the view for management
                            view = new DataView(dsCentralSecondaryFamilies.Tables[tv1.SelectedNode.Parent.Text]);
                            view.Sort = "c_Id DESC";
                            currentView = Variables.currentLibName;
                            string rejectName = "Rejected";
                            // Only the current user's rejected rows are shown: the author must
                            // equal first and last name joined by a space, so with names Ann and
                            // Lee the test is f_author = 'Ann Lee'.
                            view.RowFilter = "f_status ='" + rejectName + "' and f_author = '" + firstNameRemoveQuotes + " " + lastNameRemoveQuotes + "' and " + colFilterSB.ToString();
                            break;
                        }
                    }
                }
                else //if this is the main library location
                {
                    // Every other node, including main, local, rejected and group nodes, uses the
                    // store beside the central settings file.
                    Variables.centralFileStorePath = Path.GetDirectoryName(centralEnvSetttingsDir) + "\\Data\\";

                    if (tv1.SelectedNode.Name == "mainL")
                    {
                        // Coming from the local library the central library is switched in fully;
                        // otherwise the central data is already loaded and only the settings file
                        // is rewritten.
                        if (isCentralLib == false)
                        {
                            isCentralLib = true;
                            Variables.isCentral = true;
                            Variables.currentLibName = "isCentral";

                            switchLibrary(centralFilePath, "mainL");

                            view = new DataView(dsCentralFamilies.Tables[0]);
                            view.Sort = "c_Id DESC";

                            string rejectName = "Rejected";
                            view.RowFilter = "f_status <>'" + rejectName + "' and " + colFilterSB.ToString();
                        }
                        else
                        {
                            try
                            {
                                Variables.currentLibName = "isCentral";
                                // The settings file is loaded, f_LibLocation and f_CurrentView are
                                // set and it is saved; the reader is closed in finally before the
                                // save. Any failure, including a missing element that makes
                                // SelectSingleNode return null, is swallowed and the view is still
                                // built.
                                XmlTextReader reader2 = new XmlTextReader(envSetttingsDir);
                                XmlDocument doc2 = new XmlDocument();
                                try { doc2.Load(reader2); }
                                finally { reader2.Close(); }

                                XmlElement root = doc2.DocumentElement;
                                XmlNode node = root.SelectSingleNode("/Settings_Table/f_LibLocation");
                                node.InnerText = centralFilePath;

                                XmlNode node2 = root.SelectSingleNode("/Settings_Table/f_CurrentView");
                                node2.InnerText = tv1.SelectedNode.Name;
                                currentView = "mainL";
                            
                                doc2.Save(envSetttingsDir);
                            }
                            catch { }

                            Variables.isCentral = true;
                            // The main view, like the first-switch path, leaves out rows with
                            // status Rejected.
                            view = new DataView(dsCentralFamilies.Tables[0]);
                            string rejectName = "Rejected";
                            view.RowFilter = "f_status <>'" + rejectName + "' and " + colFilterSB.ToString();
                            view.Sort = "c_Id DESC";
                        }
                    }
                    else if (tv1.SelectedNode.Name == "localL")
                    {
                        // Mirror of the main-library case: a switch happens only when the central
                        // library is active, and the local table is sorted by f_Id rather than
                        // c_Id.
                        if (isCentralLib == true)
                        {
                            isCentralLib = false;
                            Variables.currentLibName = "isLocal";
                            Variables.isCentral = false;
                            switchLibrary(localFilePath, "localL");
                            
                            view = new DataView(dsFamilies.Tables[0]);
                            view.Sort = "f_Id DESC";
                            view.RowFilter = colFilterSB.ToString();
                        }
                        else
                        {
                            try
                            {
                                Variables.currentLibName = "isLocal";
                                XmlTextReader reader2 = new XmlTextReader(envSetttingsDir);
                                XmlDocument doc2 = new XmlDocument();
                                try { doc2.Load(reader2); }
                                finally { reader2.Close(); }

                                XmlElement root = doc2.DocumentElement;
                                XmlNode node = root.SelectSingleNode("/Settings_Table/f_LibLocation");
                                node.InnerText = localFilePath;

                                XmlNode node2 = root.SelectSingleNode("/Settings_Table/f_CurrentView");
                                node2.InnerText = tv1.SelectedNode.Name;

                                // currentLibName was set to "isLocal" just above, so the else
                                // branch runs and currentView becomes the node name "localL".
                                if (Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal")
                                {
                                    currentView = tv1.SelectedNode.Text;
                                }
                                else
                                {
                                    currentView = tv1.SelectedNode.Name;
                                }

                                doc2.Save(envSetttingsDir);
                            }
                            catch { }

                            view = new DataView(dsFamilies.Tables[0]);
                            view.Sort = "f_Id DESC";
                            view.RowFilter = colFilterSB.ToString();
                        }
                    }
                    else if (tv1.SelectedNode.Name == "rejectedL")
                    {
                        // With the central library already active the rejected view is built from
                        // the loaded table and only the settings file is updated; otherwise the
                        // central library is switched in first.
                        if (isCentralLib == true)
                        {
                            Variables.currentLibName = "isCentral";
                            view = new DataView(dsCentralFamilies.Tables[0]);
                            view.Sort = "c_Id DESC";
                            string rejectName = "Rejected";
                            view.RowFilter = "f_status = '" + rejectName + "' and f_author = '" + firstNameRemoveQuotes + " " + lastNameRemoveQuotes + "' and " + colFilterSB.ToString();
                            
                            try
                            {
                                XmlTextReader reader2 = new XmlTextReader(envSetttingsDir);
                                XmlDocument doc2 = new XmlDocument();
                                try { doc2.Load(reader2); }
                                finally { reader2.Close(); }

                                XmlElement root = doc2.DocumentElement;
                                XmlNode node = root.SelectSingleNode("/Settings_Table/f_LibLocation");
                                node.InnerText = centralFilePath;

                                XmlNode node2 = root.SelectSingleNode("/Settings_Table/f_CurrentView");
                                node2.InnerText = tv1.SelectedNode.Name;

                                // currentLibName is "isCentral" at this point, so currentView
                                // becomes the node name "rejectedL".
                                if (Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal")
                                {
                                    currentView = tv1.SelectedNode.Text;
                                }
                                else
                                {
                                    currentView = tv1.SelectedNode.Name;
                                }

                                doc2.Save(envSetttingsDir);
                            }
                            catch { }
                        }
                        else
                        {
                            isCentralLib = true;
                            Variables.isCentral = true;
                            Variables.currentLibName = "isCentral";

                            switchLibrary(centralFilePath, "rejectedL");

                            view = new DataView(dsCentralFamilies.Tables[0]);
                            view.Sort = "c_Id DESC";
                            string rejectName = "Rejected";
                            view.RowFilter = "f_status = '" + rejectName + "' and f_author = '" + firstNameRemoveQuotes + " " + lastNameRemoveQuotes + "' and " + colFilterSB.ToString();
                        }
                    }

                    // Group nodes name a group file. A "--library--" segment in the name ties the
                    // group to that shared library, whose groups live under Groups\<library>\
                    // beside the local file; without it the group file sits beside the local file
                    // and lists rows of the central table.
                    if (parentNodeName == "GROUPS")
                    {
                        string mainName = treeView1.SelectedNode.Name;
                        string groupFolder = "";
                        string groupFilePath = "";
                        string libraryName = "";
                        
                        if (mainName.Contains("--"))
                        {
                            // The pattern is greedy and runs from the first "--" to the last; for
                            // the node name "Doors--LibA--" the match is "--LibA--", libraryName
                            // becomes "LibA", and the loop stops after that first match.
                            var r = new Regex("--.*.--");

                            MatchCollection mc = r.Matches(mainName);
                            string mainName2 = "";
                            foreach (Match m in mc)
                            {
                                libraryName = m.ToString();
                                mainName2 = mainName.Replace(libraryName, "");
                                mainName2 = mainName2.Replace("_group.xml", "");
                                libraryName = m.ToString().Replace("--", "");

                                Variables.centralFileStorePath = Path.GetDirectoryName(Variables.secondaryLibLocation[libraryName].ToString()) + "\\Data\\";
                                centralFileStoreFilePath = Variables.centralFileStorePath;
                                groupFolder = Path.GetDirectoryName(localFilePath) + "\\Groups\\" + libraryName + "\\";
                                // The file path uses the full node name, segment included, so the
                                // example above reads Groups\LibA\Doors--LibA--_group.xml.
                                groupFilePath = groupFolder + mainName + "_group.xml";
                                break;
                            }

                            DataSet ds_CentralSecondaryFamilies = new DataSet();

                            try
                            {
                                try
                                {
                                    // A table that already has rows is reused; an empty one is
                                    // replaced, and a missing one makes the name indexer return
                                    // null, so the throw sends control to the catch, which adds
                                    // the table without removing anything.
                                    if (dsCentralSecondaryFamilies.Tables[libraryName].Rows.Count > 0)
                                    {
                                        //do nothing
                                    }
                                    else
                                    {
                                        ds_CentralSecondaryFamilies.ReadXml(Variables.secondaryLibLocation[libraryName].ToString(), XmlReadMode.InferTypedSchema);
                                        // The schema is inferred from the file into a scratch set,
                                        // the table is renamed to the library key and copied in
                                        // over the empty one, and then the rows are read into it.
                                        ds_CentralSecondaryFamilies.Tables[0].TableName = libraryName;
                                        dsCentralSecondaryFamilies.Tables.Remove(libraryName);
                                        dsCentralSecondaryFamilies.Tables.Add(ds_CentralSecondaryFamilies.Tables[0].Copy());
                                        dsCentralSecondaryFamilies.Tables[libraryName].ReadXml(Variables.secondaryLibLocation[libraryName].ToString());
                                    }
                                }
                                catch
                                {
                                    ds_CentralSecondaryFamilies.ReadXml(Variables.secondaryLibLocation[libraryName].ToString(), XmlReadMode.InferTypedSchema);
                                    ds_CentralSecondaryFamilies.Tables[0].TableName = libraryName;
                                    dsCentralSecondaryFamilies.Tables.Add(ds_CentralSecondaryFamilies.Tables[0].Copy());
                                    dsCentralSecondaryFamilies.Tables[libraryName].ReadXml(Variables.secondaryLibLocation[libraryName].ToString());
                                }

                                // If loading fails the outer catch leaves view as the empty
                                // DataView it already held, so the group shows no rows.
                                view = new DataView(dsCentralSecondaryFamilies.Tables[libraryName]);
                            }
                            catch { }
                        }
                        else
                        {
                            groupFolder = Path.GetDirectoryName(localFilePath);
                            groupFilePath = groupFolder + "\\" + mainName + "_group.xml";
                            
                            centralFileStoreFilePath = Variables.centralFileStorePath;
                            view = new DataView(dsCentralFamilies.Tables[0]);
                        }

                        // Gathers every c_id element in the group file, the root included if it is
                        // named c_id, into a comma list closed with 0 so the In list is never
                        // empty; ids 5 and 9 give "c_Id in (5,9,0)".
                        string id_List = "";
                        XElement root = null;
                        // XElement.Load throws for a missing or malformed group file, which the
                        // outer catch reports without rebinding the grid.
                        root = XElement.Load(groupFilePath);
                        IEnumerable<XElement> xmlGroups = from groups in root.DescendantsAndSelf("c_id") select groups;
                        foreach (XElement e2 in xmlGroups)
                        {
                            id_List = id_List + e2.Value + ",";
                        }
                        id_List = id_List + "0";

                        // Column generation is turned off before binding so the group view uses
                        // the grid's existing columns.
                        dataGridView2.AutoGenerateColumns = false;
                        view.Sort = "c_Id DESC";
                        view.RowFilter = "";
                        view.RowFilter = "c_Id in (" + id_List + ")";

                        // Both branches leave a group view treated as the central library, with
                        // currentLibName set to "isCentral".
                        if (isCentralLib == true)
                        {
                            Variables.currentLibName = "isCentral";
                        }
                        else
                        {
                            isCentralLib = true;
                            Variables.isCentral = true;
                            Variables.currentLibName = "isCentral";
                        }
                    }
                }

                ///LOAD THE DATA///
                if (Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal")
                {
                    // Shared libraries record their display text and the main, local and rejected
                    // views record the node name, so selecting the main node gives currentView
                    // "mainL".
                    currentView = tv1.SelectedNode.Text;
                }
                else
                {
                    currentView = tv1.SelectedNode.Name;
                }

                // A view nulled by the unavailable-library path is replaced with an empty one so
                // the binding below has something to hold.
                if (view == null)
                {
                    view = new DataView();
                }

                string rowFilter = view.RowFilter; // Mono's BindingSource clears it on binding
                this.bsFamilies.DataSource = view;
                view.RowFilter = rowFilter;
                this.dataGridView2.DataSource = this.bsFamilies;


                ///CONFIRM WHICH GRID WE ARE LOOKING AT///
                if (currentGrid == "image")
                {
                    // The thumbnail panel is rebuilt from the first row with one interval, and the
                    // tab buttons are set so the thumbnails tab shows as active.
                    while (!m_Controller.CancelScanning)
                    {
                        m_Controller.CancelScanning = true;
                        flowLayoutPanel1.Controls.Clear();
                    }

                    m_Controller.RowIndexStart = 0;
                    m_Controller.NumberOfIntervals = 1;
                    AddFolder();

                    button8.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Dashboard;
                    button5.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_ListView;
                    button6.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Thumbnails_Active;

                    flowLayoutPanel1.BringToFront();
                    currentGrid = "image";
                }
                else
                {
                    dataGridView2.BringToFront();
                }

                // showPreview is called with null sender and event arguments, so it must not
                // depend on them.
                showPreview(null, null);

                // The count comes from the binding context for this view, so it reflects rows
                // after the row filter; 12 matching rows give "12 Library items".
                numRows = dataGridView2.BindingContext[view, dataGridView2.DataMember].Count;

                numRowsLbl.Text = numRows + " Library items";

                ///CHANGE RIGHT-CLICK OPTIONS DEPENDING ON WHICH LIB IS SELECTED///
                contextMenuStrip1Initialize();
            }
            catch (System.Exception ex)
            {
                // Errors from the load are shown with their message; anything bound before the
                // failure stays bound.
                MessageBox.Show("Could not load the library! " + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void newSmartGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Coming soon!");
        }

        private void newGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog gets the local library path and the tree itself and is shown modally.
            NewGroup newGroup = new NewGroup(localFilePath, treeView1);
            newGroup.ShowDialog();
        }

        private void editSmartGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Coming soon!");
        }

        private void sToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Coming soon!");
        }

        private void pageSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Coming soon!");
        }

        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Prints the grid's current contents through PrintDGV.
            PrintDGV.Print_DataGridView(this.dataGridView2);
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void exitApplicationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ends the process at once with exit code 0 instead of closing the form.
            Environment.Exit(0);
        }

        /// <summary>
        /// Rebuilds the grid's right-click menu from the same shared item instances according to
        /// the current library, user role, view name and selected node.
        /// </summary>
        protected void contextMenuStrip1Initialize()
        {
            // The strip is cleared first so items from the previous selection do not remain next
            // to the new ones.
            contextMenuStrip1.Items.Clear();

            // In standalone mode the submit item is relabelled and three items are greyed only
            // through ForeColor; they are still added by the lists below.
            if (isStandalone == true)
            {
                submitForApprovalMenuItem1.Text = "Add to Main Library";
                forceCheckIn.ForeColor = Color.Gray;
                approve.ForeColor = Color.Gray;
                reject.ForeColor = Color.Gray;
            }

            string currentName = "";
            string parentName = "";

            try
            {
                // currentName is assigned before the parent is read, so for a root node it keeps
                // its value while parentName stays empty; with no selection both stay empty.
                currentName = treeView1.SelectedNode.Name;
                parentName = treeView1.SelectedNode.Parent.Name;
            }
            catch { }
                
            // Administrators in a central library get the widest lists: rejected views add approve
            // and reSubmit, group nodes swap add-to-group and delete for delete-from-group, and
            // other views add approve, reject and export.
            if (isCentralLib == true && userRole == "Administrator")
            {
                // The rejected test ignores case and checks both the stored view and the node
                // name, so the "rejectedL" node always matches.
                if (currentView.ToLower().Contains("rejected") || currentName.ToLower().Contains("rejected"))
                {
                    contextMenuStrip1.Items.AddRange(new ToolStripItem[]
                    {
                        editSelectedInfoToolStripMenuItem, 
                        downloadThumbnailInfoToolStripMenuItem,
                        addToGroupToolStripMenuItem,
                        deleteToolStripMenuItem, 
                        selectAllMenuItem, 
                        approve, 
                        reSubmit, 
                        forceCheckIn
                    });
                }
                else if (parentName == "GROUPS")
                {
                    contextMenuStrip1.Items.AddRange(new ToolStripItem[]
                    {
                        editSelectedInfoToolStripMenuItem, 
                        downloadThumbnailInfoToolStripMenuItem,
                        deleteFromGroupToolStripMenuItem, 
                        selectAllMenuItem, 
                        forceCheckIn,
                        exportObject
                    });
                }
                else
                {
                    contextMenuStrip1.Items.AddRange(new ToolStripItem[]
                    {
                        editSelectedInfoToolStripMenuItem,
                        downloadThumbnailInfoToolStripMenuItem, 
                        addToGroupToolStripMenuItem,
                        deleteToolStripMenuItem,
                        selectAllMenuItem,
                        approve, 
                        reject,
                        forceCheckIn,
                        exportObject
                    });
                }
            }
            else if (currentView.ToLower().Contains("rejected") || currentName.ToLower().Contains("rejected"))
            {
                contextMenuStrip1.Items.AddRange(new ToolStripItem[]
                {
                    reSubmit, 
                    editSelectedInfoToolStripMenuItem,
                    downloadThumbnailInfoToolStripMenuItem,
                    selectAllMenuItem,
                    forceCheckIn
                });
            }
            else if (currentView.Contains("rejected") || currentName.Contains("rejected"))
            {
                contextMenuStrip1.Items.AddRange(new ToolStripItem[]
                {
                    reSubmit, 
                    editSelectedInfoToolStripMenuItem,
                    downloadThumbnailInfoToolStripMenuItem,
                    selectAllMenuItem,
                    forceCheckIn
                });
            }
            else if (parentName == "GROUPS")
            {
                contextMenuStrip1.Items.AddRange(new ToolStripItem[]
                {
                    editSelectedInfoToolStripMenuItem, 
                    downloadThumbnailInfoToolStripMenuItem,
                    deleteFromGroupToolStripMenuItem, 
                    selectAllMenuItem
                });
            }
            else if (isCentralLib == true && (currentView == "mainL" || currentName == "mainL"))
            {
                contextMenuStrip1.Items.AddRange(new ToolStripItem[]
                {
                    editSelectedInfoToolStripMenuItem, 
                    downloadThumbnailInfoToolStripMenuItem,
                    addToGroupToolStripMenuItem, 
                    selectAllMenuItem, 
                    forceCheckIn,
                    reject
                });
            }
            else if (isCentralLib == true)
            {
                contextMenuStrip1.Items.AddRange(new ToolStripItem[]
                {
                    editSelectedInfoToolStripMenuItem, 
                    downloadThumbnailInfoToolStripMenuItem,
                    addToGroupToolStripMenuItem, 
                    selectAllMenuItem, 
                    forceCheckIn
                });
            }
            else
            {
                // The local library offers submitting for approval and scanning for other
                // versions, but no group or check-in items.
                contextMenuStrip1.Items.AddRange(new ToolStripItem[]
                {
                    submitForApprovalMenuItem1,
                    scanforOtherVersionlMenuItem,
                    editSelectedInfoToolStripMenuItem,
                    deleteToolStripMenuItem,
                    selectAllMenuItem
                });
            }

            // The strip's name and size are set after the items are added, and Update repaints it.
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(172, 114);
            this.contextMenuStrip1.Update();
        }
    }
}
