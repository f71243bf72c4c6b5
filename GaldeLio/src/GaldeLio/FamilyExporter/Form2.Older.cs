/*
 * Lists the active Revit project's families in a two-level checkbox tree grouped by category, and
 * loads the checked ones from the file locations held in a catalogue DataView. The constructor and
 * the show-available checkbox run one of two load methods. Each matches families against Approved
 * catalogue rows, fills items and treeItems, and calls buildtree. LoadBaseNodes and getChildren
 * turn that flat list into nodes whose Name holds the resolved file path or the "disabled" marker.
 * The click handlers and SetChildrenChecked keep selectedFamiliesCount in step with the
 * checkboxes, and btnExport_Click hands the tree to ExecuteDump, which loads each checked family
 * in its own transaction. The DEBUG symbol defined here keeps the Debug.Print calls in the tree
 * builders compiled in.
 */
#define DEBUG
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using System.Text;

using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Xml;


namespace GaldeLio.FamilyExporter
{
    /// <summary>
    /// With manual transaction mode Revit opens no transaction for this class, so model changes
    /// must run inside a Transaction the code starts itself, as ExecuteDump does for each family.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]

    public class Form2:System.Windows.Forms.Form
    {
        /// <summary>
        /// items holds one category entry per available family, duplicates included; treeItems
        /// holds the unique categories followed by the family entries that form the tree.
        /// </summary>
        List<TreeCategoryLoc> items = new List<TreeCategoryLoc>();
        List<TreeCategoryLoc> treeItems = new List<TreeCategoryLoc>();
        /// <summary>
        /// _dc2 maps column names to column indexes of the catalogue table; this form reads only
        /// the "Location" key, converted with Convert.ToInt32 to index a row.
        /// </summary>
        Hashtable _dc2; UIApplication rApp;
        DateTime dt = DateTime.Now;
        public string dtString = "";

        /// <summary>
        /// The catalogue view passed in; each lookup wraps its Table in a fresh DataView, so
        /// filtering leaves this view's own RowFilter untouched.
        /// </summary>
        DataView dvCs;
       
        string centralEnvSetttingsDir;

        /// <summary>
        /// Kept by the click handlers and shown in lblSelectedFams.
        /// </summary>
        int selectedFamiliesCount;
        /// <summary>
        /// Number of family nodes not marked "disabled"; reset and recounted each time the tree is
        /// built.
        /// </summary>
        int csTotal;
        /// <summary>
        /// Every Family element in the document, including in-place, non-editable and type-less
        /// ones that never reach the tree; totalNotInCs is this minus csTotal.
        /// </summary>
        int projectTotal;
        int totalNotInCs;
        string lp = "";
        /// <summary>
        /// The settings file under the user's local application data folder, in a CS subfolder; the
        /// constructor loads it at startup.
        /// </summary>
        string envSetttingsDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\revitEnvSettings.xml";
        

        /// <summary>
        /// Requires an active document in app, because the final loadAllProjectData call reads
        /// app.ActiveUIDocument.Document; the tree is filled before the form is shown.
        /// </summary>
        public Form2(UIApplication app, DataView dv, Hashtable _dc)
        {
            selectedFamiliesCount = 0;
            csTotal = 0;
            projectTotal = 0;
            totalNotInCs = 0;
                        
            // Xml Environment
            rApp = app;
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // Only IOException is caught, which covers a missing file or folder; after the message
            // the constructor carries on with the remaining setup.
            try
            {
                doc.Load(envSetttingsDir);
            }
            catch (IOException fne)
            {
                System.Windows.Forms.MessageBox.Show("Cannot find environment settings please check this file exists in" + "\n" + this.envSetttingsDir, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
                           
                // The file store is the Data folder beside the central file, e.g. a
                // centralFilePath of C:\Lib\central.db gives C:\Lib\Data\. It must be set before
                // loading, because getAbsoluteRelativePath appends catalogue paths to it.
                Variables.centralFileStorePath = Path.GetDirectoryName(Variables.centralFilePath)+@"\Data\";
                this.dvCs = dv;
                this._dc2 = _dc;
                this.rApp = app;
                // Creates the labels and the tree, so it has to run before the label writes below.
                InitializeComponent();
                
                selectedFamiliesCount = 0;
                csTotal = 0;
                projectTotal = 0;
                totalNotInCs = 0;
                lblFamiliesInCs.Text = "0";
                lblNotInCs.Text = "0";
                lblSelectedFams.Text = "0";
                lblTotalFamiliesInProj.Text = "0";

                // Builds the full tree, including families missing from the catalogue; the same
                // app object comes back.
                app = loadAllProjectData(rApp, dvCs);
                treeView1.EndUpdate();
        }
        /// <summary>
        /// Makes two passes over the project's families. The first collects a category entry for
        /// every family with an Approved 'Revit 2013' catalogue row. The second attaches each
        /// eligible family under its category, with its resolved path, or with "disabled" when no
        /// row matches. A family whose category has no Approved family gets no category node and is
        /// left out.
        /// </summary>
        public UIApplication loadAllProjectData(UIApplication app, DataView dv)
        {
            Document document = app.ActiveUIDocument.Document;
            FilteredElementCollector collector = new FilteredElementCollector(document);
            collector.OfClass(typeof(Family));
            IEnumerable<Family> list = collector.Cast<Family>().Select(f => f); //return all families in the chosen
            // project first run through needed as couldn't use IEnumerable<Family> more than once
            StringBuilder stringBuilder = new StringBuilder();
            int firstColumn = 0;
            int x = 0;
            // Counted before any filtering, so this total includes families the tree leaves out.
            projectTotal = list.Count();
            this.lblTotalFamiliesInProj.Text = projectTotal.ToString();

            foreach (Family family in collector) //add all categories from project to list as class
            {
                DataView tempDV = null;
                // A new view over the same table for each family, so each RowFilter starts clean
                // and the caller's view is not changed.
                tempDV = new DataView(dv.Table);
                Category cat = family.FamilyCategory;
                // Only families that have types, are not in-place and can be edited are
                // considered; the second pass repeats the test so both passes see the same
                // families.
                if (!family.Symbols.IsEmpty && !family.IsInPlace && family.IsEditable)
                {
                    string fName = family.Name;
                    // Doubling single quotes escapes them inside the RowFilter string literal,
                    // e.g. Architect's Desk becomes 'Architect''s Desk'.
                    fName = fName.Replace("'", "''");
                    tempDV.RowFilter = "f_status = 'Approved' and f_Name = '" + fName + "' and f_Category = '" + cat.Name.Replace("'", "''") + "' and f_Version = 'Revit 2013'";
                    if (tempDV.Count > 0)
                    {
                        x++;
                        // One entry per matching family, so a category with three approved
                        // families adds three entries with IDs such as 1, 2 and 3;
                        // removeDuplicates keeps only the first.
                        items.Add(new TreeCategoryLoc(x, 0, cat.Name, ""));
                    }
                }
                tempDV = null;
            }
            // treeItems starts as the unique category nodes, each with ParentID 0; family nodes
            // are appended to it below.
            treeItems = removeDuplicates(items);
            // Family IDs continue from the number of unique categories, e.g. with 4 categories the
            // first family gets ID 5.
            x = treeItems.Count;
            foreach (Family family in collector) // run through project list and add in children i.e project families
            {
                DataView tempDV = null;
                tempDV = new DataView(dv.Table);
                if (!family.Symbols.IsEmpty && !family.IsInPlace && family.IsEditable)
                {
                    string fName = family.Name;
                    fName = fName.Replace("'", "''");
                    Category cat = family.FamilyCategory;
                    // The category list is recomputed for each family; a family whose category
                    // name matches no entry adds nothing.
                    foreach (TreeCategoryLoc t in removeDuplicates(items))
                    {
                        if (t.NodeText == cat.Name)
                        {

                            tempDV.RowFilter = "f_status = 'Approved' and f_Name = '" + fName + "' and f_Category = '" + cat.Name.Replace("'", "''") + "' and f_Version = 'Revit 2013'";
                            
                            if (tempDV.Count > 0)
                            {
                                // Only the first matching row is used; the stored relative
                                // location is turned into a path under the file store.
                                string locText = getAbsoluteRelativePath(tempDV[0][Convert.ToInt32(_dc2["Location"])].ToString(), Variables.centralFileStorePath);
                                // The category entry's ID becomes this family's ParentID, which
                                // getChildren matches to place the family under its category node.
                                firstColumn = t.ID;
                                x++;
                                treeItems.Add(new TreeCategoryLoc(x, firstColumn, family.Name, locText));
                            }
                            else
                            {
                                //code here to handle family not being available in calronor
                                firstColumn = t.ID;
                                x++;
                                // "disabled" stands in for the path as a marker. getChildren
                                // paints such nodes red and leaves them out of csTotal, and the
                                // selection handlers keep them unchecked.
                                treeItems.Add(new TreeCategoryLoc(x, firstColumn, family.Name, "disabled"));
                            }

                        }
                    }
                }
            }
            // Categories and families are sorted together by text. Because the tree builders pick
            // nodes by ParentID, this gives alphabetical categories with alphabetical families
            // under each.
            this.treeItems.Sort(((TreeCategoryLoc p1, TreeCategoryLoc p2) => p1.NodeText.CompareTo(p2.NodeText)));
            buildtree();           
            //show counts
            this.totalNotInCs = projectTotal - csTotal;
            this.lblNotInCs.Text = totalNotInCs.ToString();
            this.lblFamiliesInCs.Text = csTotal.ToString();

            return app;
        }
     
        /// <summary>
        /// Runs the same two passes as loadAllProjectData but has no "disabled" branch. Only
        /// families with an Approved catalogue row appear, so csTotal equals the number of family
        /// nodes shown.
        /// </summary>
        public UIApplication loadData(UIApplication app, DataView dv)
        {
            Document document = app.ActiveUIDocument.Document;
            FilteredElementCollector collector = new FilteredElementCollector(document);

            collector.OfClass(typeof(Family));
            IEnumerable<Family> list = collector.Cast<Family>().Select(f => f); //return all families in the chosen
            // project first run through needed as couldn't use IEnumerable<Family> more than once

            StringBuilder stringBuilder = new StringBuilder();
            int firstColumn = 0;
            int x = 0;
            projectTotal = list.Count();
            this.lblTotalFamiliesInProj.Text = projectTotal.ToString();
            // Repaints at once, because the loading below keeps the UI thread busy until it
            // returns.
            lblTotalFamiliesInProj.Refresh();

            foreach (Family family in collector) //add all categories from project to list as class
            {
                DataView tempDV = null;
                tempDV = new DataView(dv.Table);
                Category cat = family.FamilyCategory;
                if (!family.Symbols.IsEmpty && !family.IsInPlace && family.IsEditable)
                {
                    string fName = family.Name;
                    fName = fName.Replace("'", "''");
                    tempDV.RowFilter = "f_status = 'Approved' and f_Name = '" + fName + "' and f_Category = '" + cat.Name.Replace("'", "''") + "' and f_Version = 'Revit 2013'";
                    if (tempDV.Count > 0)
                    {
                        x++;
                        items.Add(new TreeCategoryLoc(x, 0, cat.Name, ""));
                    }
                }
                tempDV = null;
            }
            treeItems = removeDuplicates(items);
            x = treeItems.Count;
            foreach (Family family in collector) // run through project list and add in children i.e project families
            {
                DataView tempDV = null;
                tempDV = new DataView(dv.Table);
                if (!family.Symbols.IsEmpty && !family.IsInPlace && family.IsEditable)
                {
                    string fName = family.Name;
                    fName = fName.Replace("'", "''");
                    Category cat = family.FamilyCategory;
                    foreach (TreeCategoryLoc t in removeDuplicates(items))
                    {
                        if (t.NodeText == cat.Name)
                        {

                            tempDV.RowFilter = "f_status = 'Approved' and f_Name = '" + fName + "' and f_Category = '" + cat.Name.Replace("'", "''") + "' and f_Version = 'Revit 2013'";
                            if (tempDV.Count > 0)
                            {
                                string locText = getAbsoluteRelativePath(tempDV[0][Convert.ToInt32(_dc2["Location"])].ToString(), Variables.centralFileStorePath);
                                firstColumn = t.ID;
                                x++;
                                treeItems.Add(new TreeCategoryLoc(x, firstColumn, family.Name, locText));
                            
                            }

                        }
                    }
                }
            }

            this.treeItems.Sort(((TreeCategoryLoc p1, TreeCategoryLoc p2) => p1.NodeText.CompareTo(p2.NodeText)));
            buildtree();


            //show counts
            this.totalNotInCs = projectTotal - csTotal;
            this.lblNotInCs.Text = totalNotInCs.ToString();
            this.lblFamiliesInCs.Text = csTotal.ToString();
            return app;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.ShowDialog();
        }

        /// <summary>
        /// Yes stores FamiliesandParameters and No stores OverwriteandDoNotOverWriteParameters in
        /// the shared Variables settings; the choice is not passed to ExecuteDump.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            // Set here and again at the start of ExecuteDump; ExecuteDump clears it when the run
            // ends.
            Variables.firstTimeAskingUserToOverwrite = true;
            DialogResult result = MessageBox.Show("Click Yes to overwrite existing families and parameters.\nClick No to overwrite existing familes only.",
                                "CalroNor",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question);
            switch (result)
            {
                case DialogResult.Yes:
                    Variables.overwriteExistingParameters = (int)(OverwriteOptions.FamiliesandParameters);
                    break;
                case DialogResult.No:
                    Variables.overwriteExistingParameters = (int)(OverwriteOptions.OverwriteandDoNotOverWriteParameters);
                    break;
            }
            // The null checks only warn; ExecuteDump is still called.
            if (rApp == null)
            {
                MessageBox.Show("rApp object is null");
            }
            if(treeView1 ==null)
            {
                MessageBox.Show("treeview1 is null before calling executedump");
            }
            // The path argument is empty; ExecuteDump takes each file path from the checked node's
            // Name instead.
            ExecuteDump("", rApp, treeView1, dvCs);
        }

        /// <summary>
        /// Walks the two-level tree and loads each checked second-level node into the active
        /// document, one transaction per family. Category nodes are not loaded themselves. All
        /// failures are reported together at the end.
        /// </summary>
        public Result ExecuteDump(string path, UIApplication app, System.Windows.Forms.TreeView treeView1, DataView dv) {

            Variables.firstTimeAskingUserToOverwrite = true;
            string familyChecker = "";
            UIApplication newApp = app.ActiveUIDocument.Application;
            UIDocument _uidoc = newApp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application _app = newApp.Application;
            try{
                StringBuilder stringBuilder = new StringBuilder();
                if (app == null) {                 
                    MessageBox.Show("app is null");
                }

                // Counted before the loop so the progress bar's Maximum equals the number of loads
                // attempted.
                int countVar = CountChildrenCheckedNodes(treeView1);

                this.Show();
                
                Document document = app.ActiveUIDocument.Document;
                // document and document2 both come from the active UI document; loads go into
                // document2.
                Document document2 = _uidoc.Document;
                this.progressBar1.Value = 0;
                this.progressBar1.Maximum = countVar;
                this.progressBar1.Visible = true;
                this.lblProgress.Visible = true;
                int x = 0;
                foreach (TreeNode node in treeView1.Nodes)
                {
                    foreach (TreeNode childNode in node.Nodes)
                    {
                        if (childNode.Checked)
                        {
                            // Name holds the resolved family file path that getChildren copied
                            // from the entry's locationText.
                            String newPath = childNode.Name;
                            // Pauses the UI thread 50 ms per family, e.g. 20 checked families add
                            // one second.
                            Thread.Sleep(50);
                            x++;

                            try
                            {
                                // Each family gets its own transaction, so one failed load does
                                // not undo the families already loaded. A load that returns false
                                // is still committed and is only reported; a load that throws is
                                // rolled back when the transaction is disposed.
                                using (Transaction transaction = new Transaction(document2, "ExComm"))
                                {
                                    transaction.Start();
                                    if(document2.LoadFamily(newPath))
                                    {
                                        // The bar advances only on a successful load, so after
                                        // failures it stops below Maximum; Update repaints the
                                        // label at once because the loop holds the UI thread.
                                        progressBar1.Value += 1;
                                        lblProgress.Text = "Refreshed " + progressBar1.Value + "/" + countVar;
                                        lblProgress.Update();
                                    }
                                    else
                                    {
                                        // Failures are collected here and shown in a single
                                        // message after the loop.
                                        familyChecker = familyChecker + "This family cannot be refreshed " + newPath + "\n";
                                    }
                                    transaction.Commit();
                                }
                            }
                                 
                            catch (Exception e)
                            {
                                // A load that throws, including a failure to start or commit the
                                // transaction, is recorded with its message, and the loop moves on
                                // to the next family.
                                familyChecker = familyChecker + "This family cannot be refreshed " + newPath + "\n" + e.Message + "\n";
                            }
                        }
                    }
                }
                                
                if (familyChecker.Length > 0)
                {
                    MessageBox.Show(familyChecker, "Errors!");
                }
            }
            catch (Exception e)
            {
                // Anything thrown outside the per-family handler ends the run; the failures
                // collected so far are shown with it.
                MessageBox.Show(familyChecker + "Exception caught " + e.Message, "Errors!");
            }
            // Cleared once the run ends, whether it finished or stopped on an error.
            Variables.firstTimeAskingUserToOverwrite = false;
            return Result.Failed;

            
        }
       
        /// <summary>
        /// Stored locations contain a relative segment. The part after the first match of any
        /// character followed by "..\" is appended to the file store path. Example:
        /// "\..\Doors\A.rfa" splits to "" and "Doors\A.rfa", giving the store path + "Doors\A.rfa".
        /// If there is no match, the split yields one element, parts[1] throws, and the location comes
        /// back unchanged.
        /// </summary>
        public string getAbsoluteRelativePath(string centralLibLocation, string fileStoreLocation)
        {
            string path = centralLibLocation;
            try
            {
                // yay! regex!
                string[] parts = System.Text.RegularExpressions.Regex.Split(centralLibLocation, @".\.\.\\");
                // With more than one match only the text between the first and second match is
                // kept, e.g. x..\Doors\y..\A.rfa yields Doors\.
                path = parts[1];
                // A file store path built from centralFileStorePath ends with a backslash, so
                // plain concatenation gives a full path.
                path = fileStoreLocation + path; //build path based on calronor location from db.

                return path;
            }
            catch (Exception e)
            {
                return path;
            }

        }

        /// <summary>
        /// Rebuilds all nodes from treeItems between BeginUpdate and EndUpdate so the control
        /// repaints once. csTotal is recounted during the rebuild, so callers read it only
        /// afterwards.
        /// </summary>
        private void buildtree()
        {
            treeView1.Nodes.Clear();
            treeView1.BeginUpdate();
            LoadBaseNodes();
            treeView1.EndUpdate();
            treeView1.Refresh();
            
        }
        /// <summary>
        /// Roots are the entries whose ParentID equals the smallest ParentID found. minID starts at
        /// 0, so with the non-negative IDs used here the roots are the category entries. An
        /// exception stops the build where it happens and is only written to debug output.
        /// </summary>
        private void LoadBaseNodes()
        {
            try
            {
                int minID = 0;
                // Reset so getChildren counts from zero on every rebuild.
                csTotal = 0;
                foreach (TreeCategoryLoc tcl in treeItems)
                {
                    if (tcl.ParentID < minID)
                        minID = tcl.ParentID;
                }
                foreach (TreeCategoryLoc tcl in treeItems)
                {
                    if (tcl.ParentID == minID)
                    {
                        TreeNode node = treeView1.Nodes.Add(tcl.NodeText);
                        node.Tag = tcl;
                        // Category entries carry an empty locationText, so root node Names are
                        // empty.
                        node.Name = tcl.locationText;
                        getChildren(node);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Print("Error processing '{0}'", ex.Message);
            }
           
        }

        /// <summary>
        /// Adds one level of children: each entry whose ParentID equals this node's entry ID. It
        /// does not recurse, so the tree stays two levels deep.
        /// </summary>
        private void getChildren(TreeNode node)
        {
            try{
            TreeNode node2 = null;
            TreeCategoryLoc parent = (TreeCategoryLoc)node.Tag;
            foreach (TreeCategoryLoc tcl in treeItems)
            {
                if (tcl.ParentID == parent.ID)
                {
                    node2 = node.Nodes.Add(tcl.NodeText);
                    node2.Tag = tcl;
                    node2.Name = tcl.locationText;
                    if (tcl.locationText == "disabled")
                    {
                        node2.ForeColor = System.Drawing.Color.Red;
                    }
                    else
                    {
                        // Counts each child that is not "disabled", e.g. a category with 3
                        // available families and 1 missing one adds 3.
                        csTotal++;
                    }
                    
                }
            }
            }
            catch (Exception ex)
            {
                Debug.Print("Error processing '{0}'", ex.Message);
            }
        }

         /// <summary>
         /// Keeps the first entry for each NodeText in input order and drops later ones, comparing
         /// by text only; an empty list gives an empty list. Each check scans the new list, so the
         /// cost grows with the square of the input size.
         /// </summary>
         static List<TreeCategoryLoc> removeDuplicates(List<TreeCategoryLoc> inputList)
        {
            List<TreeCategoryLoc> newList = new List<TreeCategoryLoc>();
            int counter = 0;
            foreach (TreeCategoryLoc p in inputList)
            {
                if (!Contains(newList, p.NodeText))
                {
                    counter++;
                    newList.Add(p);
                }
            }

            return newList;
        }

        static bool Contains(List<TreeCategoryLoc> list, string comparedValue)
        {
            foreach (TreeCategoryLoc p in list)
            {
                // Ordinal, case-sensitive comparison, so "Doors" and "doors" are both kept.
                if (p.NodeText == comparedValue)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Setting Checked in code raises no NodeMouseClick, so selectAllParent's counting does not
        /// run and the count is reset here directly.
        /// </summary>
        private void btnClearAll_Click(object sender, EventArgs e)
        {
            foreach (TreeNode node in treeView1.Nodes)
            {
                node.Checked = false;
                foreach (TreeNode childNode in node.Nodes)
                {
                    childNode.Checked = false;
                            
                }
            }
            treeView1.EndUpdate();
            this.selectedFamiliesCount = 0;
            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
            lblSelectedFams.Refresh();
 
        }

        /// <summary>
        /// Checks every node except "disabled" ones. Category nodes have empty Names, so they are
        /// checked even when all their families are disabled.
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
                
                foreach (TreeNode childNode in node.Nodes)
                {
                    if (childNode.Name == "disabled")
                    {
                        childNode.Checked = false;
                    }
                    else
                    {
                        childNode.Checked = true;
                    }
                }
            }
            treeView1.EndUpdate();
            // csTotal equals the number of non-disabled family nodes, which are exactly the family
            // nodes checked above.
            this.selectedFamiliesCount = csTotal;
            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();


        }

        /// <summary>
        /// This runs on every node click and acts only on a click on the checkbox. Children are
        /// synced first, then the clicked family node is counted and its parent is ticked when all
        /// its siblings agree.
        /// </summary>
        private void selectAllParent(object sender, TreeNodeMouseClickEventArgs e)
        {
            // HitTest tells a click on the checkbox (StateImage) apart from a click on the label
            // or elsewhere; only checkbox clicks go on, with e.Node.Checked read as the state
            // after the click.
            if (treeView1.HitTest(e.Location).Location != TreeViewHitTestLocations.StateImage)
            {
                return;
            }
            // For a category node this pushes the new state to its families and updates the count;
            // a family node has no children, so nothing happens.
            SetChildrenChecked(e.Node, e.Node.Checked);
            if (e.Node.Parent != null)
            {
                // A disabled family is unchecked again at once, and the count is left unchanged.
                if (e.Node.Name == "disabled")
                {
                    e.Node.Checked = false;
                    MessageBox.Show("This family cannot be reloaded as it doesn't exist in CalroNor!");
                }
                else
                {

                    Boolean allChildrenMatch = true;
                    // Example: ticking the last unchecked family of three makes all three match,
                    // so the category is ticked too. Unticking one of three ticked families leaves
                    // a mismatch, so the category stays ticked. A disabled sibling stays
                    // unchecked, so ticking the rest does not tick the category.
                    foreach (TreeNode n in e.Node.Parent.Nodes)
                    {
                        if (n.Checked != e.Node.Checked)
                        {
                            allChildrenMatch = false;
                            break;
                        }
                    }
                    
                    // In both branches the clicked family changes the count by one; the category's
                    // own checkbox is never counted.
                    if (allChildrenMatch)
                    {
                        e.Node.Parent.Checked = e.Node.Checked;
                        if (e.Node.Checked)
                        {
                            selectedFamiliesCount++;
                            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
                            lblSelectedFams.Refresh();
                        }
                        else
                        {
                            selectedFamiliesCount--;
                            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
                            lblSelectedFams.Refresh();
                        }
                    }
                    else
                    {
                        if (e.Node.Checked)
                        {
                            selectedFamiliesCount++;
                            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
                            lblSelectedFams.Refresh();
                        }
                        else
                        {
                            selectedFamiliesCount--;
                            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
                            lblSelectedFams.Refresh();
                        }
                    }

                }
            }
            treeView1.EndUpdate();

        }

        /// <summary>
        /// Changes only children whose state differs, adding or subtracting one per change.
        /// Example: ticking a category with four families, one already ticked and one disabled,
        /// adds 2. Disabled children are forced unchecked without touching the count.
        /// </summary>
        private void SetChildrenChecked(TreeNode treeNode, bool checkedState)
        {
             
            foreach (TreeNode n in treeNode.Nodes)
            {
                
                if (n.Checked != checkedState)
                {
                    if (n.Name == "disabled")
                    {
                        n.Checked = false;
                    }
                    else
                    {
                        if (!checkedState)
                        {
                            selectedFamiliesCount--;
                            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
                            lblSelectedFams.Refresh();
                        }
                        else
                        {

                            selectedFamiliesCount++;
                            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
                            lblSelectedFams.Refresh();
                        }
                        n.Checked = checkedState;
                    }
                }
            }

        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The value goes straight to the bar, so it must lie between the bar's Minimum and
            // Maximum or the setter throws.
            this.progressBar1.Value = e.ProgressPercentage;
            DateTime then = Convert.ToDateTime(e.UserState);
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelled and Error are tested before Result, because reading Result after a
            // cancellation or an error throws.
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
        /// Counts checked nodes on the second level only; checked category nodes are left out. The
        /// loops match ExecuteDump's, so the result equals the number of loads it attempts.
        /// </summary>
        public static int CountChildrenCheckedNodes(System.Windows.Forms.TreeView treeView1)
        {
            int z = 0;
            foreach (TreeNode node in treeView1.Nodes)
            {
                foreach (TreeNode cn in node.Nodes)
                {
                    if (cn.Checked)
                    {
                        z++;
                    }
                }

            }

            return z;

        }

        static double ConvertBytesToMegabytes(long bytes)
        {
            // Divides twice by 1024 in float arithmetic, e.g. 1572864 bytes gives 1.5.
            return (bytes / 1024f) / 1024f;
        }

        /// <summary>
        /// Both branches clear items and treeItems first, because the load methods append to them;
        /// reloading without clearing would duplicate nodes.
        /// </summary>
        private void chkShowAvailable_CheckedChanged(object sender, EventArgs e)
        {
            // When checked, loadData shows only families found in the catalogue; when unchecked,
            // loadAllProjectData shows every eligible family, with the missing ones in red.
            if (chkShowAvailable.Checked)
            {
                treeItems.Clear();
                items.Clear();
                selectedFamiliesCount = 0;
                csTotal = 0;
                projectTotal = 0;
                totalNotInCs = 0;
                treeView1.Nodes.Clear();
                treeView1.BeginUpdate();                
                lblFamiliesInCs.Text = "0";
                lblNotInCs.Text = "0";
                lblSelectedFams.Text = "0";
                lblTotalFamiliesInProj.Text = "0";

                rApp = loadData(rApp, dvCs);
                treeView1.EndUpdate();
            }
            else
            {
                treeItems.Clear();
                items.Clear();
                selectedFamiliesCount = 0;
                csTotal = 0;
                projectTotal = 0;
                totalNotInCs = 0;
                treeView1.Nodes.Clear();
                treeView1.BeginUpdate();
                lblFamiliesInCs.Text = "0";
                lblFamiliesInCs.Refresh();
                lblNotInCs.Text = "0";
                lblNotInCs.Refresh();
                lblSelectedFams.Text = "0";
                lblSelectedFams.Refresh();
                lblTotalFamiliesInProj.Text = "0";
                lblTotalFamiliesInProj.Refresh();
                rApp = loadAllProjectData(rApp, dvCs);
                treeView1.EndUpdate();
            }
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components that need disposing; the base call
            // then releases the form and its controls.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form2));
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.btnExport = new System.Windows.Forms.Button();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.btnClearAll = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.chkShowAvailable = new System.Windows.Forms.CheckBox();
            this.lbl1 = new System.Windows.Forms.Label();
            this.lbl4 = new System.Windows.Forms.Label();
            this.lbl2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lbl3 = new System.Windows.Forms.Label();
            this.lblTotalFamiliesInProj = new System.Windows.Forms.Label();
            this.lblFamiliesInCs = new System.Windows.Forms.Label();
            this.lblNotInCs = new System.Windows.Forms.Label();
            this.lblSelectedFams = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(233, 581);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(102, 23);
            this.btnExport.TabIndex = 3;
            this.btnExport.Text = "Load Into Project";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // treeView1
            // 
            this.treeView1.CheckBoxes = true;
            this.treeView1.Location = new System.Drawing.Point(35, 158);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(300, 369);
            this.treeView1.TabIndex = 4;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.selectAllParent);
            // 
            // btnClearAll
            // 
            this.btnClearAll.Location = new System.Drawing.Point(183, 532);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(75, 23);
            this.btnClearAll.TabIndex = 5;
            this.btnClearAll.Text = "Check None";
            this.btnClearAll.UseVisualStyleBackColor = true;
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(260, 532);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(75, 23);
            this.btnSelectAll.TabIndex = 6;
            this.btnSelectAll.Text = "Check All";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(35, 581);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(194, 23);
            this.progressBar1.TabIndex = 7;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(40, 554);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(0, 13);
            this.lblProgress.TabIndex = 9;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(6, 51);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(151, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Check Status";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label3.Location = new System.Drawing.Point(35, 138);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(192, 17);
            this.label3.TabIndex = 10;
            this.label3.Text = "Revit 2013 Family Categories";
            // 
            // chkShowAvailable
            // 
            this.chkShowAvailable.AutoSize = true;
            this.chkShowAvailable.Location = new System.Drawing.Point(35, 536);
            this.chkShowAvailable.Name = "chkShowAvailable";
            this.chkShowAvailable.Size = new System.Drawing.Size(139, 17);
            this.chkShowAvailable.TabIndex = 11;
            this.chkShowAvailable.Text = "Show Available Families";
            this.chkShowAvailable.UseVisualStyleBackColor = true;
            this.chkShowAvailable.CheckedChanged += new System.EventHandler(this.chkShowAvailable_CheckedChanged);
            // 
            // lbl1
            // 
            this.lbl1.AutoSize = true;
            this.lbl1.Location = new System.Drawing.Point(104, 36);
            this.lbl1.Name = "lbl1";
            this.lbl1.Size = new System.Drawing.Size(113, 13);
            this.lbl1.TabIndex = 12;
            this.lbl1.Text = "Total Project Families :";
            // 
            // lbl4
            // 
            this.lbl4.AutoSize = true;
            this.lbl4.Location = new System.Drawing.Point(104, 116);
            this.lbl4.Name = "lbl4";
            this.lbl4.Size = new System.Drawing.Size(193, 13);
            this.lbl4.TabIndex = 13;
            this.lbl4.Text = "Available Families Selected for Reload :";
            // 
            // lbl2
            // 
            this.lbl2.AutoSize = true;
            this.lbl2.Location = new System.Drawing.Point(104, 60);
            this.lbl2.Name = "lbl2";
            this.lbl2.Size = new System.Drawing.Size(181, 13);
            this.lbl2.TabIndex = 14;
            this.lbl2.Text = "Families Available In CalroNor :";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(35, 42);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.TabIndex = 15;
            this.pictureBox1.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(22, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(338, 13);
            this.label4.TabIndex = 16;
            this.label4.Text = "Reloads Approved content into the active project from CalroNor ";
            // 
            // lbl3
            // 
            this.lbl3.AutoSize = true;
            this.lbl3.Location = new System.Drawing.Point(104, 84);
            this.lbl3.Name = "lbl3";
            this.lbl3.Size = new System.Drawing.Size(114, 13);
            this.lbl3.TabIndex = 17;
            this.lbl3.Text = "Not in CalroNor :";
            // 
            // lblTotalFamiliesInProj
            // 
            this.lblTotalFamiliesInProj.AutoSize = true;
            this.lblTotalFamiliesInProj.Location = new System.Drawing.Point(303, 36);
            this.lblTotalFamiliesInProj.Name = "lblTotalFamiliesInProj";
            this.lblTotalFamiliesInProj.Size = new System.Drawing.Size(13, 13);
            this.lblTotalFamiliesInProj.TabIndex = 18;
            this.lblTotalFamiliesInProj.Text = "0";
            // 
            // lblFamiliesInCs
            // 
            this.lblFamiliesInCs.AutoSize = true;
            this.lblFamiliesInCs.Location = new System.Drawing.Point(303, 60);
            this.lblFamiliesInCs.Name = "lblFamiliesInCs";
            this.lblFamiliesInCs.Size = new System.Drawing.Size(13, 13);
            this.lblFamiliesInCs.TabIndex = 19;
            this.lblFamiliesInCs.Text = "0";
            // 
            // lblNotInCs
            // 
            this.lblNotInCs.AutoSize = true;
            this.lblNotInCs.Location = new System.Drawing.Point(303, 84);
            this.lblNotInCs.Name = "lblNotInCs";
            this.lblNotInCs.Size = new System.Drawing.Size(13, 13);
            this.lblNotInCs.TabIndex = 20;
            this.lblNotInCs.Text = "0";
            // 
            // lblSelectedFams
            // 
            this.lblSelectedFams.AutoSize = true;
            this.lblSelectedFams.Location = new System.Drawing.Point(303, 116);
            this.lblSelectedFams.Name = "lblSelectedFams";
            this.lblSelectedFams.Size = new System.Drawing.Size(13, 13);
            this.lblSelectedFams.TabIndex = 21;
            this.lblSelectedFams.Text = "0";
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(385, 612);
            this.Controls.Add(this.lblSelectedFams);
            this.Controls.Add(this.lblNotInCs);
            this.Controls.Add(this.lblFamiliesInCs);
            this.Controls.Add(this.lblTotalFamiliesInProj);
            this.Controls.Add(this.lbl3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lbl2);
            this.Controls.Add(this.lbl4);
            this.Controls.Add(this.lbl1);
            this.Controls.Add(this.chkShowAvailable);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.btnClearAll);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.btnExport);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(4, 22);
            this.Name = "Form2";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Text = "CalroNor Refresh Project Families";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        
        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.Button btnClearAll;
        /// <summary>
        /// Has CheckBoxes switched on; each node's Tag holds its TreeCategoryLoc entry and its Name
        /// holds the family path or "disabled".
        /// </summary>
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkShowAvailable;
        private System.Windows.Forms.Label lbl1;
        private System.Windows.Forms.Label lbl4;
        private System.Windows.Forms.Label lbl2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lbl3;
        private System.Windows.Forms.Label lblTotalFamiliesInProj;
        private System.Windows.Forms.Label lblFamiliesInCs;
        private System.Windows.Forms.Label lblNotInCs;
        private System.Windows.Forms.Label lblSelectedFams;
    }
}
