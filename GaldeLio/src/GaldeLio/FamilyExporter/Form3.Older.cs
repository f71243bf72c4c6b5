/*
 * Shows a Revit dialog that lists families from a DataView as a two-level checkbox tree, with
 * categories over families, and loads the checked families into the active project document. Each
 * row becomes a TreeCategoryLoc entry in one flat list. Categories have ParentID 0, and each
 * family points at its category's ID. buildtree turns that list into tree nodes whose Name holds
 * the family's location path. A family with a same-named .txt file beside it is drawn blue, and
 * btnExport_Click refuses to load while a checked node is still blue. Selecting such a node stores
 * the chosen type in familySymbolsHsh and turns the node green. ExecuteDump then loads each
 * checked family in its own transaction, as one chosen type or as the whole family, and the
 * checkbox handlers keep a running count of checked families in a label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections;
using System.Windows.Forms;
using System.Linq;
using System.Text.RegularExpressions;


#region Namespaces
#endregion

namespace GaldeLio.FamilyExporter
	{
	  [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	  [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Automatic)]
    public partial class Form3 : Form
    {
        #region Private Fields
        /// <summary>
        /// Flat list the tree is built from. Category entries have ParentID 0 and an empty
        /// location; family entries carry their category's ID as ParentID and their file location.
        /// LoadBaseNodes and getChildren both read this field, so it must be filled before
        /// buildtree runs.
        /// </summary>
        List<TreeCategoryLoc> items = new List<TreeCategoryLoc>();
        List<TreeCategoryLoc> treeItems = new List<TreeCategoryLoc>();
        DateTime dt = System.DateTime.Now;
        public string dtString = "";
        string lp = "";
        #endregion
        private string envSetttingsDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\revitEnvSettings.xml";
        /// <summary>
        /// Maps a key to the single type name to load from that family. ExecuteDump looks keys up
        /// by a node's Name. treeView1_AfterSelect fills the table and btnClearAll_Click empties
        /// it.
        /// </summary>
        public Hashtable familySymbolsHsh= new Hashtable(); 
        /// <summary>
        /// Column lookup: keys "c_Id", "Category", "Location" and "Name" give the column index in
        /// the DataView rows, read through Convert.ToInt32.
        /// </summary>
        private Hashtable _dc2;
        private UIApplication rApp;
        private DataView dvCs;
        private string centralEnvSetttingsDir;

        /// <summary>
        /// csTotal counts family nodes added by getChildren; projectTotal counts the project's
        /// families (set in loadData); totalNotInCs is their difference; selectedFamiliesCount is
        /// the number of checked family nodes shown in lblSelectedFams.
        /// </summary>
        int csTotal, projectTotal, totalNotInCs,selectedFamiliesCount = 0;


        List<TreeCategoryLoc> categoryList = new List<TreeCategoryLoc>();
        public Form3(UIApplication app, DataView dv, Hashtable _dc)
        {
            selectedFamiliesCount = 0;
            //  make sure the env settings  still exist in local appdata.
            csTotal = 0;
            projectTotal = 0;
            totalNotInCs = 0;
            this.rApp = app;
            System.Xml.XmlDocument envSettingsDoc = new System.Xml.XmlDocument();
          
            try
            {
                envSettingsDoc.Load(envSetttingsDir);
            }
            catch (IOException)
            {
                MessageBox.Show("Cannot find environment settings please check this file exists in\n" + envSetttingsDir, "CalroNor", MessageBoxButtons.OK,MessageBoxIcon.Error);
                this.Close();
            }
            // Locations are rebased onto a Data folder next to the central file, so
            // "C:\Lib\central.rvt" gives "C:\Lib\Data\". getAbsoluteRelativePath uses this value,
            // so it must be set before any rows are loaded.
            Variables.centralFileStorePath = Path.GetDirectoryName(Variables.centralFilePath) + "\\Data\\";
            this.dvCs = dv;
            this._dc2 = _dc;
            this.rApp = app;
            // InitializeComponent creates treeView1 and the labels, so it has to run before the
            // labels are set and before loadAllProjectData builds the tree.
            this.InitializeComponent();
            selectedFamiliesCount = 0;
            csTotal = 0;
            projectTotal = 0;
            totalNotInCs = 0;
            lblFamiliesInCs.Text = "0";
            lblSelectedFams.Text = "0";

            app = loadAllProjectData(this.rApp, this.dvCs);
         
            treeView1.EndUpdate();
            

        }

        /// <summary>
        /// Builds items from every row of the DataView's table, then sorts it, rebuilds the tree
        /// and updates the family count label. The app argument is returned unchanged.
        /// </summary>
        public UIApplication  loadAllProjectData(UIApplication app,DataView dv) 
        {
            Document doc = app.ActiveUIDocument.Document;
            StringBuilder sb = new StringBuilder();
            int _id = 0;
            int _pid = 0;
            string familyId, categoryName, location, familyName;

            // Rows are read from the table's own DefaultView, so a RowFilter set on dv is not
            // applied here. dv.Count only gates the loop body: if dv shows no rows, nothing is
            // added.
            foreach (DataRow row in dv.Table.DefaultView.ToTable().Rows)
            {
                try
                {
                    if (dv.Count > 0)
                    {
                        familyId = row[Convert.ToInt32(_dc2["c_Id"])].ToString();
                        categoryName = (string)row[Convert.ToInt32(_dc2["Category"])];
                        // Contains compares NodeText against every entry, families included. A
                        // category is added the first time its name is seen, and _pid numbers
                        // categories 1, 2, 3 in order of first appearance.
                        if (!Contains(items, categoryName))
                        {
                            _pid++;
                            items.Add(new TreeCategoryLoc(_pid, 0, categoryName, ""));
                        }
                        location = getAbsoluteRelativePath(row[Convert.ToInt32(_dc2["Location"])].ToString(), Variables.centralFileStorePath);
                        familyName = getAbsoluteRelativePath(row[Convert.ToInt32(_dc2["Name"])].ToString(), Variables.centralFileStorePath);
                        // A family takes an ID one above the category counter and points at its
                        // category through the ID of the root entry with that name. For example,
                        // after Doors (1) and Walls (2), a Doors family gets ID 3 and ParentID 1.
                        _id = _pid + 1;
                        items.Add(new TreeCategoryLoc(_id, items.First(c => c.ParentID == 0 && c.NodeText == categoryName).ID, familyName, location));
                    }
                }
                catch (Exception ex)
                {
                    // A bad row, such as a missing column key or a DBNull Category that fails the
                    // string cast, is reported in a message box and skipped; the loop goes on with
                    // the next row.
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace);
                }
            }
         
            // Sorting the flat list by text puts both the category roots and the families under
            // each root in alphabetical order, because LoadBaseNodes and getChildren add nodes in
            // list order.
            items.Sort(
            delegate(TreeCategoryLoc p1, TreeCategoryLoc p2)
            {
                return p1.NodeText.CompareTo(p2.NodeText);
            });

            buildtree();
            totalNotInCs = projectTotal - csTotal;
            lblFamiliesInCs.Text = csTotal.ToString();

            return app;
                
        }
        ///<remarks>
        ///Creates a list of only those families of this project
        ///that are approved in calronor
        /// </remarks>
        public UIApplication  loadData(UIApplication app,DataView dv)
        {
          
            Document doc = app.ActiveUIDocument.Document;
            // Collects every Family element in the active document. Two passes over the collector
            // build category entries and then family entries, each matched against approved
            // DataView rows for 'Revit 2013'.
            FilteredElementCollector col = new FilteredElementCollector(doc);
            col.OfClass(typeof(Family));

            IEnumerable<Family> elems
                = col.Cast<Family>().Select(f => f);
            StringBuilder sb = new StringBuilder();
            int _id = 0;
            int _pid = 0;
        
            // projectTotal counts every family, including the in-place, non-editable or type-less
            // ones that both loops skip.
            projectTotal = elems.Count<Family>();

            //identify parent nodes i.e. catgories and add to items
            foreach (Autodesk.Revit.DB.Family fam in col)
            {
                DataView newDVcs = null;
                 newDVcs = new DataView(dv.Table);
                Category cat = fam.FamilyCategory;

                if (!fam.Symbols.IsEmpty && !fam.IsInPlace && fam.IsEditable)
                {


                    string s = fam.Name;
                    // Single quotes are doubled because RowFilter uses quoted string literals, so
                    // a name like Door's Frame becomes Door''s Frame.
                    s = s.Replace("'", "''");

                    // A category entry is added for each matching family, so one category can
                    // appear several times; removeDuplicates below keeps the first.
                    newDVcs.RowFilter = "f_status = 'Approved' and f_Name = '" + s + "' and f_Category = '" + cat.Name.Replace("'", "''") + "' and f_Version = 'Revit 2013'";
                    if (newDVcs.Count > 0)
                    {
                        _pid++;
                        items.Add(new TreeCategoryLoc(_pid,0 ,cat.Name,""));
        
                    }

                }
                newDVcs = null;
            }

            // treeItems starts with one entry per category name, and _pid restarts at that count
            // so family IDs come after the category count.
            treeItems=removeDuplicates(items);
              _pid = treeItems.Count;
            foreach (Autodesk.Revit.DB.Family fam in col)
            {
                DataView newDVcs = null;
                 newDVcs = new DataView(dv.Table);
                if (!fam.Symbols.IsEmpty && !fam.IsInPlace && fam.IsEditable)
                {


                    string s = fam.Name;
                    s = s.Replace("'", "''");
                    Category cat = fam.FamilyCategory;

                    // Each family is attached to the deduplicated category entry of the same name.
                    // Its path comes from the Location column of the first approved row.
                    foreach (TreeCategoryLoc t in removeDuplicates(items))
                    {
                        if (t.NodeText == cat.Name)
                        {

                            newDVcs.RowFilter = "f_status = 'Approved' and f_Name = '" + s + "' and f_Category = '" + cat.Name.Replace("'", "''") + "' and f_Version = 'Revit 2013'";
                            if (newDVcs.Count > 0)
                            {
                                string fName = getAbsoluteRelativePath(newDVcs[0][Convert.ToInt32(_dc2["Location"])].ToString(), Variables.centralFileStorePath);
                                _id = t.ID;
                                _pid++;
                                treeItems.Add(new TreeCategoryLoc(_pid , _id, fam.Name, fName));
                               
                            }
                        }

                    }

                }
            }

            treeItems.Sort(
            delegate(TreeCategoryLoc p1, TreeCategoryLoc p2)
            {
                return p1.NodeText.CompareTo(p2.NodeText);
            });
            items = treeItems; // buildtree reads items
            buildtree();
            totalNotInCs = projectTotal - csTotal;
            lblFamiliesInCs.Text = csTotal.ToString();
           
             return app;

        }



        
        #region Event Handlers
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.ShowDialog();
        
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            

            // A checked blue node is a family with a type catalogue whose types have not yet been
            // picked. treeView1_AfterSelect turns such a node green once types are chosen, which
            // lets this check pass.
            if (!CheckBaseNodesForBlue())
            {
                Variables.firstTimeAskingUserToOverwrite = true;
                // Yes stores FamiliesandParameters and No stores
                // OverwriteandDoNotOverWriteParameters, as an int, in
                // Variables.overwriteExistingParameters.
                switch (MessageBox.Show("Click Yes to overwrite existing families and parameters.\nClick No to overwrite existing familes only.",
                   "CalroNor", MessageBoxButtons.YesNo,
                   MessageBoxIcon.Question))
                {
                    case DialogResult.Yes:
                        // do something if yes option is clicked
                        Variables.overwriteExistingParameters = (int)OverwriteOptions.FamiliesandParameters;
                        break;
                    case DialogResult.No:
                        // do something if no option is clicked
                        Variables.overwriteExistingParameters = (int)OverwriteOptions.OverwriteandDoNotOverWriteParameters;
                        break;
                }
                if (this.rApp == null)
                {
                    MessageBox.Show("rApp object is null");
                }
                if (this.treeView1==null)
                {
                    MessageBox.Show("treeview1 is null before calling executedump");
                }
                this.ExecuteDump("", this.rApp, this.treeView1, this.dvCs, this.familySymbolsHsh);
            }
            else
            {
                MessageBox.Show("You have selected some families which contain type catalogues, you must select types to load before clicking Load Content. Click each listing in blue to select types.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            
            }
        }

        /// <summary>
        /// Loads every checked family node into the active document. A per-family failure is
        /// collected as text instead of stopping the loop, and all failures are shown together at
        /// the end.
        /// </summary>
        public  Autodesk.Revit.UI.Result ExecuteDump(string  path,UIApplication app,TreeView treeView1, DataView dv,Hashtable familySymbolsToLoadHsh)
        {
            Variables.firstTimeAskingUserToOverwrite = true;
         

            string exceptions = "";
           
            UIApplication uIApplication = app.ActiveUIDocument.Application;
            UIDocument activeUIDocument = uIApplication.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application application = uIApplication.Application;
             try
            {
                if (app == null)
                {
                    MessageBox.Show("app is null");
                }

                StringBuilder sb = new StringBuilder();

                // Only family nodes are counted, which matches the children visited by the loop
                // below, so the progress bar maximum fits the work.
                int nodeCount = CountChildrenCheckedNodes(treeView1);

                Show();
                Document familyDocument = app.ActiveUIDocument.Document;
                Document projectDocument = activeUIDocument.Document;
                progressBar1.Value = 0;
                progressBar1.Maximum = nodeCount;
                progressBar1.Visible = true;
                lblProgress.Visible = true;
                int loadedCount = 0;

                foreach (TreeNode treeNode in treeView1.Nodes)
                {
                    foreach (TreeNode childNode in treeNode.Nodes)
                        if (childNode.Checked)
                        {
                            // The node Name is the family's location. It is used both as the file
                            // to load and as the key into the chosen-types table.
                            string s = childNode.Name;
                            Thread.Sleep(50);
                            loadedCount++;
                            try
                            {
                                // Each family gets its own transaction. If LoadFamily or
                                // LoadFamilySymbol throws, the using block disposes the
                                // transaction without Commit, and the catch below records the
                                // message and moves on.
                                using (Transaction transaction = new Transaction(projectDocument, "ExComm"))
                                {
                                    transaction.Start();
                                    if (familySymbolsToLoadHsh.ContainsKey(s))
                                    {
                                        string familyToLoad = familySymbolsToLoadHsh[s].ToString();
                                        // With a chosen type, only that symbol is loaded from the
                                        // file; otherwise LoadFamily loads the whole family. A
                                        // false return is listed as a failure, but the transaction
                                        // is still committed.
                                        if (!projectDocument.LoadFamilySymbol(s, familyToLoad))
                                        {
                                            exceptions = exceptions + "This family cannot be refreshed " + s + " " + familyToLoad + "\n";
                                        }
                                        else
                                        {
                                            // The bar advances only on success, so it never passes
                                            // nodeCount. For example, 5 checked families with 1
                                            // failure end at "Refreshed 4/5".
                                            progressBar1.Value += 1;
                                            lblProgress.Text = "Refreshed " + progressBar1.Value + "/" + nodeCount;
                                            lblProgress.Update();
                                        }
                                    }
                                    else
                                    {
                                        if (!projectDocument.LoadFamily(s))
                                        {
                                            exceptions = exceptions + "This family cannot be refreshed " + s + "\n";
                                        }
                                        else
                                        {
                                            progressBar1.Value += 1;
                                            lblProgress.Text = "Refreshed " + progressBar1.Value + "/" + nodeCount;
                                            lblProgress.Update();
                                        }
                                    }
                                    transaction.Commit();
                                }
                            }
                            catch (Exception ex)
                            {
                                exceptions = exceptions + "This family cannot be refreshed " + s + "\n" + ex.Message + "\n";

                            }

                        }


                }
                 if (exceptions.Length > 0)
                        MessageBox.Show(exceptions, "Errors!");
            }
            catch (Exception ex)
            {
                // Reached when setup before the loop throws, or when the loop itself throws
                // outside the per-family catch. Failures collected so far are shown ahead of the
                // message.
                MessageBox.Show(exceptions + "Exception caught " + ex.Message, "Errors!");
            }
            finally
            {
            }

            // The flag is set true at the start of the load and false again here, whatever the
            // outcome.
            Variables.firstTimeAskingUserToOverwrite = false;
            return Result.Failed;
        }

        /// <summary>
        /// Rebases a location onto fileStoreLocation using the text after the first "..\" that
        /// follows another character. For example, "X:\Lib\..\Doors\D1.rfa" splits into "X:\Lib"
        /// and "Doors\D1.rfa", giving fileStoreLocation + "Doors\D1.rfa".
        /// </summary>
        public string getAbsoluteRelativePath(string centralLibLocation, string fileStoreLocation)
        {
            string fName = centralLibLocation;
            try
            {
                // The leading dot is unescaped, so it matches any one character before the literal
                // "..\". With several matches only split[1] is kept, so "a\..\b\..\c" yields just
                // "b".
                string[] split = Regex.Split(centralLibLocation, @".\.\.\\");
                fName = split[1];
                fName = fileStoreLocation + fName;
                return fName;
            }
            catch (Exception)
            {
                // When nothing matches, split has a single element and split[1] throws, so the
                // input comes back unchanged.
                return fName;
                
            }
        }

        
        #endregion Event Handlers

        #region Methods
           /// <summary>
           /// Rebuilds the whole tree from items. BeginUpdate and EndUpdate hold off repainting
           /// while the nodes are added.
           /// </summary>
           private void buildtree()
            {
                treeView1.Nodes.Clear();
                treeView1.BeginUpdate();
                LoadBaseNodes();
                treeView1.EndUpdate();
                treeView1.Refresh();
               
            }


            private void LoadBaseNodes()
            {

                try
                {
                   
                    int BaseID = 0;
                    // getChildren increments csTotal once per family node, so the total is reset
                    // here or a rebuild would count twice.
                    csTotal = 0;
                    foreach (TreeCategoryLoc item in items)
                    {
                        // BaseID starts at 0 and only decreases, so with all ParentIDs at 0 or
                        // above, the roots are the entries with ParentID 0.
                        if (item.ParentID < BaseID) BaseID = item.ParentID;
                    }
                    foreach (TreeCategoryLoc item in items)
                    {
                        if (item.ParentID == BaseID)
                        {
                            TreeNode node = treeView1.Nodes.Add(item.NodeText);
                                node.Tag = item;
                                node.Name = item.locationText;
                            // getChildren scans the whole list for each root, so building costs
                            // categories times entries.
                            getChildren(node);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception stops the remaining roots from being added, and the message
                    // goes only to debug output.
                    System.Diagnostics.Debug.Print("Error processing '{0}'",ex.Message);
                }
            }


       /// <summary>
       /// Returns true as soon as a checked family node is blue. Category nodes are not tested, and
       /// with no checked blue node the result is false.
       /// </summary>
       public bool CheckBaseNodesForBlue()
            {
                bool b_result = false;
                foreach (TreeNode pNode in treeView1.Nodes)
                {
                    foreach (TreeNode node in pNode.Nodes)
                    {
                        if (node.Checked)
                        {
                            if (node.ForeColor == Color.Blue)
                            {
                                return true;
                            }
                            else 
                            {
                                b_result = false;
                            }
                        }

                    }
                }
                return b_result;
            }

            /// <summary>
            /// Adds a child node for each entry whose ParentID equals this category's ID and
            /// colours it by whether a type catalogue file exists. Each child added counts toward
            /// csTotal.
            /// </summary>
            private void getChildren(TreeNode node)
            {
                try
                {
       
                    TreeNode tn=null;
                    TreeCategoryLoc categoryNode = (TreeCategoryLoc)node.Tag;
             
                    foreach (TreeCategoryLoc item in items)
                    {
                        if (item.ParentID == categoryNode.ID)
                        {
                            tn=node.Nodes.Add(item.NodeText);
                            tn.Tag = item;
                            tn.Name = item.locationText;
                            // The catalogue is looked up as a .txt file with the family's base
                            // name in the same folder, so "...\Doors\D1.rfa" is checked as
                            // "...\Doors\D1.txt".
                            string path = Path.GetDirectoryName(getAbsoluteRelativePath(item.locationText, Variables.centralFileStorePath)) + "\\" + Path.GetFileNameWithoutExtension(getAbsoluteRelativePath(item.locationText, Variables.centralFileStorePath))+".txt";
                            if (File.Exists(path))
                            {
                                tn.ForeColor = Color.Blue;
                            }
                            else 
                            {
                                tn.ForeColor = Color.Green;
                            }
                            csTotal++;
                        }
                    }



                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.Print("Error processing '{0}'", ex.Message);
                }
             }
          /// <summary>
          /// Reports whether any existing child node for this category is blue. It looks nodes up
          /// through the collection's key indexer by NodeText, and any exception yields false.
          /// </summary>
          private bool getChildrenBlues(TreeNode node)
            {
                bool b_result = false;
                try
                {

                    TreeNode tn = null;
                    TreeCategoryLoc categoryNode = (TreeCategoryLoc)node.Tag;

                    foreach (TreeCategoryLoc item in items)
                    {
                        if (item.ParentID == categoryNode.ID)
                        {
                            tn = node.Nodes[item.NodeText];

                            if (tn.ForeColor == Color.Blue)
                            {
                                return true;
                            }
                            else
                            {
                                b_result = false;
                            }
                          
                        }
                    }

                    return b_result;

                }
                catch (Exception)
                {
                    return b_result;
                }
             }
          
       #endregion


        /// <summary>
        /// Keeps the first entry for each NodeText and preserves list order; later entries with the
        /// same text are dropped.
        /// </summary>
        private static List<TreeCategoryLoc> removeDuplicates(List<TreeCategoryLoc> inputList)
        {
        List<TreeCategoryLoc> uniqueList = new List<TreeCategoryLoc>();

        int uniqueItems = 0;

        foreach (var item in inputList)
            {
            if (!Contains(uniqueList, item.NodeText))
                {
                uniqueItems++;
                uniqueList.Add(item);
                }
            }

        return uniqueList;
        }

        /// <summary>
        /// Uses an ordinal, case-sensitive comparison, so "Doors" and "doors" count as different.
        /// </summary>
        private static bool Contains(List<TreeCategoryLoc> list, string comparedValue)
        {
        foreach (var item in list)
            {
            if (item.NodeText == comparedValue)
                {
                return true;
                }
            }
        return false;
        }

        #region Treeview Selection
        /// <summary>
        /// Unchecks every node, forgets all chosen types and resets the counter to 0. Node colours
        /// are left as they are.
        /// </summary>
        private void btnClearAll_Click(object sender, EventArgs e)
        {
            familySymbolsHsh.Clear();
            foreach (TreeNode node in treeView1.Nodes)
            {
                node.Checked = false;
                foreach (TreeNode node2 in node.Nodes)
                {
                    node2.Checked = false;
                }

            }
            treeView1.EndUpdate();
          
            selectedFamiliesCount = 0;
            lblSelectedFams.Text = selectedFamiliesCount.ToString();
            lblSelectedFams.Refresh();
        }

        /// <summary>
        /// Checks every node except those named "disabled". The counter is set to csTotal, the
        /// number of family nodes built, without subtracting disabled ones.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            foreach (TreeNode node in treeView1.Nodes)
            {
                if (node.Name == "disabled")
                {
                    node.Checked = false;
                }
                else
                {
                    node.Checked = true;
                }
                foreach (TreeNode node2 in node.Nodes)
                {
                    if (node2.Name == "disabled")
                    {
                       node2.Checked = false;
                    }
                    else
                    {
                        node2.Checked = true;
                    }
                }

            }
            treeView1.EndUpdate();
            selectedFamiliesCount = csTotal;
            lblSelectedFams.Text = selectedFamiliesCount.ToString();
            
        }
        /// <summary>
        /// Handles a mouse click on a node's checkbox and treats e.Node.Checked as the state to
        /// apply.
        /// </summary>
        private void selectAllParent(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Clicks on the label or elsewhere are ignored, so only checkbox clicks change the
            // counts.
            if (treeView1.HitTest(e.Location).Location != TreeViewHitTestLocations.StateImage)
            {
                return;
            }
            // For a category node, this copies its state to the children and adjusts the counter
            // once per child that changes. For a family node, which has no children, it does
            // nothing.
            SetChildrenChecked(e.Node, e.Node.Checked);


            if (e.Node.Parent != null)
            {
                if (e.Node.Name == "disabled")
                {
                    e.Node.Checked = false;
                    MessageBox.Show("This family cannot be reloaded as it doesn't exist in CalroNor!");
                }
                else
                {
                // The category's checkbox follows the family's new state only when every sibling
                // now shares it. For example, checking the last unchecked family of a category
                // also checks the category.
                bool parentChecked = true;
                foreach (TreeNode node in e.Node.Parent.Nodes)
                {
                    if (node.Checked != e.Node.Checked)
                    {
                        parentChecked = false;
                        break;
                    }
                }
                if (parentChecked)
                {
                    e.Node.Parent.Checked = e.Node.Checked;

                    // Both outer branches move the counter by one for the clicked family. Setting
                    // the parent's Checked does not count, because category nodes are not counted.
                    if (e.Node.Checked)
                    {
                        selectedFamiliesCount = selectedFamiliesCount + 1;
                        lblSelectedFams.Text = selectedFamiliesCount.ToString();
                        lblSelectedFams.Refresh();

                    }
                    else
                    {
                        selectedFamiliesCount = selectedFamiliesCount - 1;
                        lblSelectedFams.Text = selectedFamiliesCount.ToString();
                        lblSelectedFams.Refresh();
                    }
                }
                else
                {
                    if (e.Node.Checked)
                    {
                        selectedFamiliesCount=selectedFamiliesCount+1;
                        lblSelectedFams.Text = selectedFamiliesCount.ToString();
                        lblSelectedFams.Refresh();
                       
                    }
                    else
                    {
                        selectedFamiliesCount = selectedFamiliesCount -1 ;
                        lblSelectedFams.Text = selectedFamiliesCount.ToString();
                        lblSelectedFams.Refresh();

                    }
                }
                }
            }
            treeView1.EndUpdate();
        }
        /// <summary>
        /// Sets one level of children to checkedState, changing the counter only for children whose
        /// state actually changes. Nodes named "disabled" are forced unchecked and are not counted.
        /// </summary>
        private void SetChildrenChecked(TreeNode treeNode, Boolean checkedState)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                if (node.Checked != checkedState)
                {
                    if (node.Name == "disabled")
                    {
                        node.Checked = false;
                    }
                    else
                    {
                        if (!checkedState)
                        {
                            selectedFamiliesCount=selectedFamiliesCount-1;
                            lblSelectedFams.Text = selectedFamiliesCount.ToString();
                            lblSelectedFams.Refresh();
                        }
                        else
                        {
                            selectedFamiliesCount = selectedFamiliesCount + 1;
                            lblSelectedFams.Text = selectedFamiliesCount.ToString();
                            lblSelectedFams.Refresh();
                        }
                        node.Checked = checkedState;
                    }
                }
            }
        }


        #endregion
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;
            // UserState must be null or convertible to a DateTime, otherwise Convert.ToDateTime
            // throws.
            DateTime dt=Convert.ToDateTime(e.UserState);

        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        
            // Cancelled and Error are checked first, because reading e.Result throws when the work
            // was cancelled or failed.
            if (e.Cancelled)
                MessageBox.Show("The task has been cancelled");
            else if (e.Error != null)
                MessageBox.Show("Error. Details: " + e.Error.ToString());
            else
                MessageBox.Show("The task has been completed. Results: " + e.Result.ToString());
        
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            
        }

       
        /// <summary>
        /// Counts checked second-level nodes only, which are the family nodes ExecuteDump will
        /// process.
        /// </summary>
        public static int CountChildrenCheckedNodes(TreeView treeView1)
        {
            int trueCount = 0;
            foreach (TreeNode treeNode in treeView1.Nodes)
            {
                foreach (TreeNode childNode in treeNode.Nodes)
                    if (childNode.Checked)
                        trueCount++;
            }


            return trueCount;
        }
        private static double ConvertBytesToMegabytes(long bytes)
        {
    
        // Divides by 1024 twice in float arithmetic, so 1,572,864 bytes gives 1.5.
        return (bytes / 1024f) / 1024f;
    
        }

        /// <summary>
        /// Opens the type picker for a blue family node; green nodes and categories do nothing. On
        /// OK, the choice is merged into familySymbolsHsh and the node turns green, so
        /// btnExport_Click no longer blocks it.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeView tv = (TreeView)sender;
            if (tv.SelectedNode.ForeColor==Color.Blue)    
            {
              
                // The catalogue path is built from the node Name by swapping the extension for
                // .txt in the same folder.
                string localTypesTxt = Path.GetDirectoryName(tv.SelectedNode.Name) + "\\" + Path.GetFileNameWithoutExtension(tv.SelectedNode.Name)+".txt";
                TypeParametersFormByGroup tpf = new TypeParametersFormByGroup(tv.SelectedNode.Text, localTypesTxt, Variables.centralFilePath,tv.SelectedNode.Name,this.familySymbolsHsh);
                if (tpf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Both branches break, so only the first entry enumerated from the dialog's
                    // table is copied. It replaces any earlier value under the same key.
                    foreach (DictionaryEntry de in tpf.familySymbolsToLoadHsh)
                    {
                        if (familySymbolsHsh.ContainsKey(de.Key))
                        {
                            familySymbolsHsh.Remove(de.Key);
                            familySymbolsHsh.Add(de.Key, de.Value);
                            break;
                        }
                        else 
                        {
                            familySymbolsHsh.Add(de.Key, de.Value);
                            break;
                        }

                    }
                    MessageBox.Show(tv.SelectedNode.Text);

                    tv.SelectedNode.ForeColor = Color.Green;  
                }
            
            }

        }
    }
    }
