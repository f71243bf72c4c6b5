/*
 * Shows the active Revit project's loadable families in a checkbox tree grouped by category, then
 * saves each ticked family as an .rfa file and records it in an XML library file. The constructor
 * creates a timestamped output folder and calls loadData. loadData turns families into
 * TreeCategory entries, with category roots at ParentID 0 and each family pointing at its
 * category's ID, and buildtree uses them to fill the TreeView. The check-box handlers keep parent
 * and child ticks in step. The Export button runs ExecuteDump, which matches project families to
 * ticked nodes by name, saves each one through a family document, and passes the saved file to
 * SetDataContext, which appends a library row and writes a part atom XML beside it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using Autodesk.Revit.UI;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using System.Data;
using System.Linq;
using System.Threading; 
using System.Text; 
using System.Text.RegularExpressions;

namespace GaldeLio.FamilyExporter
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Releases the designer container's components when disposing is true, then lets the base
        /// Form release its own handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Code
        /// <summary>
        /// Builds and lays out the controls. The tree has CheckBoxes on, and its NodeMouseClick is
        /// wired to selectAllParent, so tick propagation runs only through that handler. The
        /// Export, Check None and Check All buttons are wired to their click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.btnExport = new System.Windows.Forms.Button();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.btnClearAll = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 361);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(233, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Export selected Revit Families to CalroNor";
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(260, 464);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 3;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // treeView1
            // 
            this.treeView1.CheckBoxes = true;
            this.treeView1.Location = new System.Drawing.Point(35, 34);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(300, 369);
            this.treeView1.TabIndex = 4;
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.selectAllParent);
            // 
            // btnClearAll
            // 
            this.btnClearAll.Location = new System.Drawing.Point(179, 418);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(75, 23);
            this.btnClearAll.TabIndex = 5;
            this.btnClearAll.Text = "Check None";
            this.btnClearAll.UseVisualStyleBackColor = true;
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(260, 418);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(75, 23);
            this.btnSelectAll.TabIndex = 6;
            this.btnSelectAll.Text = "Check All";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(35, 464);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(219, 23);
            this.progressBar1.TabIndex = 7;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(40, 443);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(0, 13);
            this.lblProgress.TabIndex = 9;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(6, 52);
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
            this.label3.Location = new System.Drawing.Point(35, 13);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 17);
            this.label3.TabIndex = 10;
            this.label3.Text = "Family Categories";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(385, 513);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.btnClearAll);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(4, 22);
            this.Name = "Form1";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Text = "CalroNor Family Exporter";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private FolderBrowserDialog folderBrowserDialog1;
        private Label label2;
        private Label lblProgress;
        private ProgressBar progressBar1;
        Button btnSelectAll;
        Button btnClearAll;
        TreeView treeView1;
        Button btnExport;
        Label label1;
        /// <summary>
        /// Raw category entries, one per qualifying family, so the same category name can appear
        /// many times before removeDuplicates runs.
        /// </summary>
        List<TreeCategory> items = new List<TreeCategory>();
        /// <summary>
        /// Final tree source: deduplicated category entries followed by family entries, sorted by
        /// NodeText before the tree is built.
        /// </summary>
        List<TreeCategory> treeItems = new List<TreeCategory>();
        DateTime dt = DateTime.Now;
        /// <summary>
        /// Timestamp folder name built in the constructor, ending in a backslash.
        /// </summary>
        public string dtString = "";
        /// <summary>
        /// Base export folder under the user's local application data. The constructor appends
        /// dtString to it, so each form instance writes to its own subfolder.
        /// </summary>
        private string _path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\CS\FromProjects\";
        Button button1;
        private Label label3;
        /// <summary>
        /// Path of the XML library file that SetDataContext reads and rewrites.
        /// </summary>
        private string lp = "";
        #endregion

        /// <summary>
        /// Requires an active UI document in app, because loadData reads
        /// app.ActiveUIDocument.Document straight away.
        /// </summary>
        public Form1(Autodesk.Revit.UI.UIApplication app, string libPath)
        {
            this.lp = libPath;
            // Date and time parts are joined with no padding or separators, so month 3 and day 5
            // appear as "35" rather than "0305".
            dtString = dt.Year + "" + dt.Month + "" + dt.Day + "" + dt.Hour + "" + dt.Minute + "" + dt.Second + @"\";
            // Must come before the directory check below so the timestamped subfolder is the one
            // that is created.
            _path += dtString;
            rApp = app;
            InitializeComponent();
            if (!Directory.Exists(_path))
            {
                Directory.CreateDirectory(_path);
            }
            // Fills items and treeItems and builds the tree. It needs InitializeComponent to have
            // run first, because it writes to treeView1. The returned value is the same app
            // object.
            app = loadData(rApp);
            treeView1.EndUpdate();
        }

        private UIApplication rApp;

        /// <summary>
        /// Shows the folder picker. The chosen folder is not read here, and exports still go to
        /// _path.
        /// </summary>
        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            folderBrowserDialog1.ShowDialog();
        }

        /// <summary>
        /// The null checks only show a message and do not stop the call, so ExecuteDump still runs
        /// with whatever values are present.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            if (rApp == null)
            {
                MessageBox.Show("rApp object is null");
            }
            if (treeView1 == null)
            {
                MessageBox.Show("treeview1 is null before calling executedump");
            }
            if (_path == null)
            {
                MessageBox.Show("_path is null before calling executedump");
            }
            ExecuteDump(_path, rApp, treeView1);
        }

        /// <summary>
        /// Returns the family parameter names, one per line, when the active document is a family
        /// document. Otherwise it returns a prompt string.
        /// </summary>
        public string tester(Autodesk.Revit.UI.UIApplication app)
        {
            Autodesk.Revit.DB.Document doc = app.ActiveUIDocument.Document;
            if (!doc.IsFamilyDocument)
            {
                return "Please run this command in a family document.";
            }

            Autodesk.Revit.DB.FamilyManager manager = doc.FamilyManager;

            // Used as the dictionary's starting capacity so it does not grow while parameters are
            // added.
            int n = manager.Parameters.Size;

            Dictionary<string, Autodesk.Revit.DB.FamilyParameter> param
              = new Dictionary<string, Autodesk.Revit.DB.FamilyParameter>(n);

            string s = "";
            foreach (Autodesk.Revit.DB.FamilyParameter fp in manager.Parameters)
            {
                string name = fp.Definition.Name;
                s = s + name + "\n";
                // Dictionary.Add throws if two parameters share a definition name, and that
                // exception leaves this method uncaught.
                param.Add(name, fp);
            }
            List<string> keys = new List<string>(param.Keys);
            keys.Sort();

            return s;
        }

        /// <summary>
        /// Exports every ticked family in the project to
        /// path/VersionName/CategoryName/FamilyName.rfa. It returns Succeeded only when no error
        /// text was collected, and otherwise Failed. A Cancel on the first prompt returns Cancelled
        /// and leaves the form open.
        /// </summary>
        public Autodesk.Revit.UI.Result ExecuteDump(string path, Autodesk.Revit.UI.UIApplication app, TreeView treeView1)
        {
            string errorMessages = "";
            try
            {
                // Stays true for the length of the export and is reset to false on cancel and at
                // the end.
                Variables.firstTimeAskingUserToOverwrite = true;
                if (app == null)
                {
                    MessageBox.Show("app is null");
                }

                StringBuilder str = new StringBuilder();

                string caption1 = "Export All Families";
                string message1 = "Ready to export selected families from current project to CalroNor.\nPlease be patient as this may take a while.\n\nClick OK to start the export?";
                MessageBoxButtons buttons1 = MessageBoxButtons.OKCancel;
                DialogResult result1;

                result1 = MessageBox.Show(message1, caption1, buttons1, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                // Returning from inside the try still runs the finally block below, so the
                // progress controls are hidden, but Close() is not reached.
                if (result1 == DialogResult.Cancel)
                {
                    Variables.firstTimeAskingUserToOverwrite = false;
                    return Autodesk.Revit.UI.Result.Cancelled;
                }

                DateTime dt = System.DateTime.Now;
                int checkedCount = 0;

                // Sets the progress bar maximum. Only second-level (family) nodes are counted,
                // matching the two-level tree that LoadBaseNodes builds.
                checkedCount = CountChildrenCheckedNodes(treeView1);

                Show();

                Autodesk.Revit.DB.Document doc = app.ActiveUIDocument.Document;
                Autodesk.Revit.DB.FilteredElementCollector c = new Autodesk.Revit.DB.FilteredElementCollector(doc);
                c.OfClass(typeof(Family));
                var q = from Autodesk.Revit.DB.Family f in c
                        select f;

                progressBar1.Value = 0;
                progressBar1.Maximum = checkedCount;
                progressBar1.Visible = true;
                lblProgress.Visible = true;

                int i = 0;
                // For each project family, every ticked family node is scanned, and a node is
                // acted on only when its text equals the family name. If three nodes are ticked,
                // the bar reaches 3/3 once three name matches have been handled.
                foreach (Family f in c)
                {
                    // Families with no symbols are skipped here, the same filter loadData uses
                    // when building the tree.
                    if (0 < f.Symbols.Size)
                    {
                        foreach (TreeNode n in treeView1.Nodes)
                        {
                            foreach (TreeNode n2 in n.Nodes)
                            {
                                if (n2.Checked)
                                {
                                    Autodesk.Revit.DB.Category category = f.FamilyCategory;
                                    // Matching is by display text only, so which category node
                                    // holds the tick does not matter, and the file is written
                                    // under f.FamilyCategory.
                                    if (n2.Text == f.Name)
                                    {
                                        // Waits 50 ms before each matched family, so a run of n
                                        // families takes at least n × 50 ms.
                                        Thread.Sleep(50);
                                        i++;
                                        // Progress moves on as soon as a match is found, before
                                        // the save, so it counts families attempted rather than
                                        // families saved.
                                        progressBar1.Value = progressBar1.Value + 1;
                                        lblProgress.Text = "Exported " + progressBar1.Value + "/" + checkedCount;
                                        lblProgress.Update();
                                        string outputDir = _path + @"\" + rApp.Application.VersionName + @"\" + category.Name + @"\";
                                        if (!Directory.Exists(outputDir))
                                        {
                                            Directory.CreateDirectory(outputDir);
                                        }
                                        // An existing .rfa at the target path is not overwritten.
                                        // An error line is added instead, which later makes the
                                        // method return Failed.
                                        if (!File.Exists(_path + @"\" + rApp.Application.VersionName + @"\" + category.Name + @"\" + f.Name + ".rfa"))
                                        {
                                            if (category.Name == null)
                                            {
                                                MessageBox.Show("category.Name is null");
                                            }

                                            Autodesk.Revit.DB.Document fd;
                                            try
                                            {
                                                // Opens the family as a separate family document. A
                                                // failure here or in any later step for this family
                                                // is caught below and recorded as an error line, and
                                                // the loop goes on to the next family.
                                                fd = doc.EditFamily(f);


                                                // Families in the Curtain Wall Mullion Category are
                                                // opened, but they are not saved, closed or added to
                                                // the library.
                                                if (category.Name != @"Curtain Wall Mullion Category")
                                                {
                                                    Autodesk.Revit.DB.SaveAsOptions saveOptions = new Autodesk.Revit.DB.SaveAsOptions();
                                                    saveOptions.OverwriteExistingFile = true;
                                                    // Rename is set along with overwrite, and SaveAs
                                                    // writes the family under the target path built
                                                    // below.
                                                    saveOptions.Rename = true;

                                                    // The path has the same shape as the File.Exists
                                                    // check above, so a later run in the same folder
                                                    // sees this file and skips it.
                                                    fd.SaveAs(_path + @"\" + rApp.Application.VersionName + @"\" + category.Name + @"\" + f.Name + ".rfa", saveOptions);
                                                    
                                                    fd.Close(false);

                                                    // Runs after Close so that the saved .rfa on disk is
                                                    // the file that gets measured and has its part atom
                                                    // extracted.
                                                    SetDataContext(_path + @"\" + rApp.Application.VersionName + @"\" + category.Name + @"\" + f.Name + ".rfa", f, lp);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                {
                                                    errorMessages = errorMessages + "This family cannot be edited using the Revit API " + f.Name + "\n";
                                                }
                                            }
                                        }
                                        else
                                        {
                                            errorMessages = errorMessages +
                                                "Could not copy file " + f.Name + ".rfa as file already exists in " + _path + category.Name + "\n";
                                        }

                                    }
                                }

                            }
                        }
                    }
                }
                // Collected per-family problems appear together in one dialog after the loop, not
                // as each one happens.
                if (errorMessages.Length > 0)
                {
                    MessageBox.Show(errorMessages, "Errors!");
                }
            }
            catch (Exception ex)
            {
                // Adds the exception text to errorMessages, which also stops the success form and
                // makes the result Failed.
                MessageBox.Show(errorMessages += "Exception caught " + ex.Message, "Errors!");
            }
            finally
            {
                // Runs on success, on failure and on the Cancel return, so the progress controls
                // are always hidden when this method finishes.
                progressBar1.Visible = false;
                lblProgress.Visible = false;
            }
            SuccessForm success;
            // The success form opens only when every ticked family was exported; failures are in
            // the earlier "Errors!" message box.
            if (errorMessages.Length == 0)
            {
                // Receives the export path that the caller passed in, which btnExport_Click sets
                // to _path.
                success = new SuccessForm(path);
                success.Show();
            }
            // The form closes after every export that gets past the prompt, whether or not errors
            // occurred.
            Close();
            Variables.firstTimeAskingUserToOverwrite = false;
            return errorMessages.Length == 0 ? Autodesk.Revit.UI.Result.Succeeded : Autodesk.Revit.UI.Result.Failed;
        }

        /// <summary>
        /// Reads all families of the active document twice. The first pass records one category
        /// entry per editable, non-in-place family that has symbols. The second pass adds each such
        /// family as a child of its category. The combined list is sorted and then passed to
        /// buildtree.
        /// </summary>
        public UIApplication loadData(UIApplication app)
        {
            Autodesk.Revit.DB.Document doc = app.ActiveUIDocument.Document;
            Autodesk.Revit.DB.FilteredElementCollector collector = new Autodesk.Revit.DB.FilteredElementCollector(doc);
            collector.OfClass(typeof(Family));
            var fw = from Autodesk.Revit.DB.Family f in collector
                     select f;
            StringBuilder strw = new StringBuilder();

            // Holds the ID of the matched category entry, which becomes the child's ParentID.
            int _ParentID = 0;
            int _countWanted = 0;
            // IDs are handed out in collector order starting at 1, all with ParentID 0. For
            // example, families A and B in "Doors" and C in "Walls" give Doors(1), Doors(2) and
            // Walls(3).
            foreach (Family f in collector)
            {
                Autodesk.Revit.DB.Category category = f.FamilyCategory;
                if (0 < f.Symbols.Size)
                {
                    if (!f.IsInPlace)
                    {
                        if (f.IsEditable == true)
                        {
                            _countWanted++;
                            items.Add(new TreeCategory(_countWanted, 0, category.Name));
                        }
                    }
                }
            }

            // Keeps only the first entry per category name, so in the example above Doors(1) and
            // Walls(3) remain.
            treeItems = removeDuplicates(items);
            // Family IDs carry on from the number of kept categories. With two categories, the
            // first family gets ID 3.
            _countWanted = treeItems.Count;
            foreach (Family f in collector)
            {
                // Uses the same three conditions as the first pass, so every family added here has
                // its category among the kept entries.
                if (0 < f.Symbols.Size && !f.IsInPlace && f.IsEditable)
                {
                    string familyName = f.Name;
                    Autodesk.Revit.DB.Category category = f.FamilyCategory;
                    // Loops over the category entries kept by removeDuplicates, so each family is
                    // added once, under its category's node.
                    foreach (TreeCategory t in removeDuplicates(items))
                    {
                        if (t.NodeText == category.Name)
                        {
                            _ParentID = t.ID;
                            _countWanted++;
                            treeItems.Add(new TreeCategory(_countWanted, _ParentID, f.Name));
                        }
                    }
                }
            }
            // Sorting by text mixes categories and families in one list. That is fine because
            // LoadBaseNodes and getChildren pick nodes by ParentID, not by position, so each level
            // comes out alphabetical.
            treeItems.Sort(delegate(TreeCategory p1, TreeCategory p2)
            {
                return p1.NodeText.CompareTo(p2.NodeText);
            });
            buildtree();
            return app;
        }

        /// <summary>
        /// Clears the tree first, so calling it again rebuilds from treeItems instead of adding
        /// duplicate nodes.
        /// </summary>
        private void buildtree()
        {
            treeView1.Nodes.Clear();
            // Suspends drawing while nodes are added, which pairs with the EndUpdate below.
            treeView1.BeginUpdate();
            LoadBaseNodes();
            treeView1.EndUpdate();
            treeView1.Refresh();
        }

        /// <summary>
        /// Adds every treeItems entry with the smallest ParentID as a root node and then adds its
        /// children. Errors are only written to debug output, so a failure leaves the tree partly
        /// filled.
        /// </summary>
        private void LoadBaseNodes()
        {
            try
            {
                // Starts at 0 and only lowers, and since loadData never creates a negative
                // ParentID, the roots are the category entries with ParentID 0.
                int lowestID = 0;
                foreach (TreeCategory category in treeItems)
                {
                    if (category.ParentID < lowestID)
                        lowestID = category.ParentID;
                }
                foreach (TreeCategory category in treeItems)
                {
                    if (category.ParentID == lowestID)
                    {
                        TreeNode node = treeView1.Nodes.Add(category.NodeText);
                        // The entry is stored in Tag because getChildren reads its ID from there.
                        node.Tag = category;
                        // Called only for root nodes and not recursive, so the tree is two levels
                        // deep: categories, then families.
                        getChildren(node);
                    }
                }


            }
            catch (Exception ex)
            {
                Debug.Print("Error processing '{0}'", ex.InnerException != null ? ex.InnerException.Message : ex.Message);
            }
        }

        /// <summary>
        /// Adds as direct children all entries whose ParentID equals this node's entry ID. A node
        /// whose Tag is not a TreeCategory throws an InvalidCastException, which is caught and
        /// printed.
        /// </summary>
        private void getChildren(TreeNode node)
        {
            try
            {
                TreeNode childNode = null;
                TreeCategory _tag = (TreeCategory)node.Tag;
                foreach (TreeCategory category in treeItems)
                {
                    if (category.ParentID == _tag.ID)
                    {
                        childNode = node.Nodes.Add(category.NodeText);
                        childNode.Tag = category;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Print("Error processing '{0}'", ex.Message);
            }
        }

        /// <summary>
        /// Returns a new list holding the first entry for each distinct NodeText, in input order.
        /// The input list is left unchanged, and an empty input gives an empty list.
        /// </summary>
        private static List<TreeCategory> removeDuplicates(List<TreeCategory> inputList)
        {
            List<TreeCategory> noDupes = new List<TreeCategory>();
            int id = 0;
            foreach (TreeCategory item in inputList)
            {
                // Comparison is exact and case-sensitive, so "Doors" and "doors" count as
                // different categories.
                if (!Contains(noDupes, item.NodeText))
                {
                    id = id + 1;
                    noDupes.Add(item);
                }
            }       // complexity is O(n^2) here
            return noDupes;
        }

        /// <summary>
        /// Linear search for an entry whose NodeText equals comparedValue. It returns false for an
        /// empty list.
        /// </summary>
        private static bool Contains(List<TreeCategory> list, string comparedValue)
        {
            foreach (TreeCategory value in list)
            {
                if (value.NodeText == comparedValue) //do test on strings here
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unticks both levels directly, so this is not routed through selectAllParent.
        /// </summary>
        private void btnClearAll_Click(object sender, EventArgs e)
        {
            foreach (TreeNode parentNode in treeView1.Nodes)
            {
                parentNode.Checked = false;
                foreach (TreeNode child in parentNode.Nodes)
                {
                    child.Checked = false;
                }

            }
            treeView1.EndUpdate();
        }


        /// <summary>
        /// Ticks every category and family node, so a later export handles every family in the
        /// tree.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            foreach (TreeNode parentNode in treeView1.Nodes)
            {
                parentNode.Checked = true;
                foreach (TreeNode child in parentNode.Nodes)
                {
                    child.Checked = true;
                }

            }
            treeView1.EndUpdate();
        }

        /// <summary>
        /// Ticks each ancestor of node, walking up until it reaches a root.
        /// </summary>
        protected void SelectParents(TreeNode node)
        {
            if (node.Parent != null)
            {
                node.Parent.Checked = true;
                SelectParents(node.Parent);
            }
        }

        /// <summary>
        /// When a non-root node is unticked, unticks its direct children. The parent itself is left
        /// as it is.
        /// </summary>
        protected void UncheckParents(TreeNode node)
        {
            if (node.Parent != null)
            {
                if (node.Checked == false)
                {
                    foreach (TreeNode child in node.Nodes)
                    {
                        child.Checked = false;
                    }

                }
            }
        }

        /// <summary>
        /// When a ticked root node is given, ticks its direct children.
        /// </summary>
        protected void SelectChildren(TreeNode node)
        {
            if (node.Parent == null)
            {
                if (node.Checked == true)
                {
                    foreach (TreeNode child in node.Nodes)
                    {
                        child.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Also runs the sibling check: once every child of the parent has the clicked node's
        /// state, the parent takes that state too. For example, ticking the last unticked family in
        /// a category ticks the category, while unticking one family in a fully ticked category
        /// leaves the category ticked.
        /// </summary>
        private void selectAllParent(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Clicking a node's checkbox pushes its check state to its direct children.
            // NodeMouseClick fires on any click on the node, so other clicks are left alone.
            if (treeView1.HitTest(e.Location).Location != TreeViewHitTestLocations.StateImage)
            {
                return;
            }
            // Setting Checked from code does not raise NodeMouseClick, so this does not call the
            // handler again.
            SetChildrenChecked(e.Node, e.Node.Checked);

            if (e.Node.Parent != null)
            {
                // Checking state of siblings
                bool allTheSame = true;
                foreach (TreeNode tn in e.Node.Parent.Nodes)
                {
                    if (tn.Checked != e.Node.Checked)
                    {
                        allTheSame = false;
                        break;
                    }
                }
                if (allTheSame)
                {
                    e.Node.Parent.Checked = e.Node.Checked;
                }
            }
            treeView1.EndUpdate();

        }

        /// <summary>
        /// On a root node, ticks all its direct children whatever the root's own state is.
        /// </summary>
        private void selectAllChildren(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Parent == null)
            {
                foreach (TreeNode child in e.Node.Nodes)
                {
                    child.Checked = true;
                }
            }
            treeView1.EndUpdate();
        }

        /// <summary>
        /// Sets every direct child to checkedState. Grandchildren are not touched, which is enough
        /// for the two-level tree.
        /// </summary>
        private void SetChildrenChecked(TreeNode treeNode, bool checkedState)
        {
            foreach (TreeNode tn in treeNode.Nodes)
            {
                if (tn.Checked != checkedState)
                {
                    tn.Checked = checkedState;
                }
            }
        }

        /// <summary>
        /// Counts ticked second-level nodes of this form's tree. It gives the same result as the
        /// static overload when passed treeView1.
        /// </summary>
        public int CountChildrenCheckedNodes()
        {
            int count = 0;
            foreach (TreeNode n in treeView1.Nodes)
            {
                foreach (TreeNode n2 in n.Nodes)
                {
                    if (n2.Checked)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Copies the reported percentage into the progress bar. UserState is converted to a
        /// DateTime, and that value is not used further.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;
            DateTime dateTime = Convert.ToDateTime(e.UserState);
        }

        /// <summary>
        /// Reports the background task's outcome in a message box, checking cancellation first,
        /// then an error, then the result.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                MessageBox.Show("The task has been cancelled");
            }
            else if (e.Error != null)
            {
                MessageBox.Show("Error. Details: " + e.Error.ToString());
            }
            else
            {
                MessageBox.Show("The task has been completed. Results: " + e.Result.ToString());
            }
        }

        private void cancel_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Counts the ticked nodes exactly one level below the roots of the given tree. Roots and
        /// deeper nodes are not counted.
        /// </summary>
        public static int CountChildrenCheckedNodes(TreeView treeView1)
        {
            int count = 0;
            foreach (TreeNode n in treeView1.Nodes)
            {
                foreach (TreeNode n2 in n.Nodes)
                {
                    if (n2.Checked)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Opens the vendor web page with the system's default handler for the address.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.addin-vendor.example");
        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }

        //add family to calronor project
        private void SetDataContext(string familyFile, Autodesk.Revit.DB.Family f, string libPath)
        {
           // Does nothing when the saved file is missing. Otherwise it appends one row for the
           // family to the library XML at lp and writes a part atom XML next to the .rfa. Any
           // failure shows a message and closes the form.
           if (File.Exists(familyFile))
            {
                try
                {
                   // The column names match the library's fields so that Merge below lines up the
                   // new row with the existing table.
                   DataTable dts = new DataTable();
                    dts.Columns.Add("f_Id");
                    dts.Columns.Add("f_Category");
                    dts.Columns.Add("f_Name");
                    dts.Columns.Add("f_Description");
                    dts.Columns.Add("f_Keywords");
                    dts.Columns.Add("f_Sector");
                    dts.Columns.Add("f_FileSize", typeof(string));
                    dts.Columns.Add("f_Version");
                    dts.Columns.Add("f_DateModified");
                    dts.Columns.Add("f_DocType");
                    dts.Columns.Add("f_Product");
                    dts.Columns.Add("f_Build");
                    dts.Columns.Add("f_Location");
                    dts.Columns.Add("c_Id");
                    dts.Columns.Add("f_author");
                    dts.Columns.Add("f_fileVersion");
                    dts.Columns.Add("f_lastUpdatedBy");
                    dts.Columns.Add("f_status");
                    dts.Columns.Add("f_downloads");
                    dts.Columns.Add("f_rating");
                    dts.Columns.Add("f_custom1", typeof(string));
                    dts.Columns.Add("f_custom2", typeof(string));
                    dts.Columns.Add("f_custom3", typeof(string));

                    Int64 _ID =0;
                    //get last id and increment for next record
                    XElement xml = XElement.Load(lp);
                    // Reads the highest existing f_Id from the library file and uses the next
                    // number for the new row. It throws when the library has no f_Id element yet, and the
                    // outer catch then reports that the family was not added.
                    _ID = Convert.ToInt64(
                        XElement
                        .Parse(xml.ToString())                       
                        .DescendantsAndSelf("families")
                        .Descendants("f_Id")
                        .Max(e => (Int64)e));
                    // For example, if the highest existing f_Id is 41, the new row gets 42.
                    _ID = _ID + 1;


                     DataRow dr = dts.NewRow();
                    //add this row
                    if (f.Document.Application.Product.ToString() == "Unknown")
                    {
                        dr["f_Product"] = "<Unknown>";
                    }
                    else
                    {
                        dr["f_Product"] = f.Document.Application.Product.ToString();
                    }
                    // Build strings of one character or less are stored as "<Unknown>".
                    if (f.Document.Application.VersionBuild.Length > 1)
                    {
                        dr["f_Build"] = f.Document.Application.VersionBuild;
                    }
                    else
                    {
                        dr["f_Build"] = "<Unknown>";
                    }

                    dr["f_Id"] = _ID;
                    Autodesk.Revit.DB.Category c = f.FamilyCategory;
                    dr["f_Category"] = c.Name;
                    dr["f_DocType"] = "Family";
                    // Version names with an edition prefix for 2010 to 2013 are mapped explicitly.
                    // Other names fall through to the regex and then to the numeric check.
                    if (f.Document.Application.VersionName.Contains("Autodesk Revit Architecture 2010") || f.Document.Application.VersionName.Contains("Autodesk Revit Structure 2010") || f.Document.Application.VersionName.Contains("Autodesk Revit MEP 2010"))
                    {
                        dr["f_Version"] = "Revit 2010";
                    }
                    else if (f.Document.Application.VersionName.Contains("Autodesk Revit Architecture 2011") || f.Document.Application.VersionName.Contains("Autodesk Revit Structure 2011") || f.Document.Application.VersionName.Contains("Autodesk Revit MEP 2011"))
                    {
                        dr["f_Version"] = "Revit 2011";
                    }
                    else if (f.Document.Application.VersionName.Contains("Autodesk Revit Architecture 2012") || f.Document.Application.VersionName.Contains("Autodesk Revit Structure 2012") || f.Document.Application.VersionName.Contains("Autodesk Revit MEP 2012"))
                    {
                        dr["f_Version"] = "Revit 2012";
                    }
                    else if (f.Document.Application.VersionName.Contains("Revit 2013") || f.Document.Application.VersionName.Contains("Autodesk Revit Architecture 2013") || f.Document.Application.VersionName.Contains("Autodesk Revit Structure 2013") || f.Document.Application.VersionName.Contains("Autodesk Revit MEP 2013"))
                    {
                        dr["f_Version"] = "Revit 2013";
                    }
                    else if (Regex.IsMatch(f.Document.Application.VersionName, @"Revit\D*20\d\d"))
                    {
                        // Takes the first four-digit 20xx number that follows "Revit" with no
                        // digits in between. For example, "Autodesk Revit 2019" gives "Revit
                        // 2019".
                        dr["f_Version"] = "Revit " + Regex.Match(f.Document.Application.VersionName, @"Revit\D*(20\d\d)").Groups[1].Value;
                    }
                    else
                    {
                        if (f.Document.Application.VersionName.Length > 1)
                        {
                            // Reads the first six characters as a yyyymm-style number; any other
                            // name gives <Unknown>.
                            int n;
                            // If parsing fails, n stays 0. For example, "200805xyz" parses as
                            // 200805 and falls in the 2009 range below.
                            int.TryParse(f.Document.Application.VersionName.Substring(0, Math.Min(6, f.Document.Application.VersionName.Length)), out n);
                            if (n >= 200703 && n <= 200802)
                            {
                                dr["f_Version"] = "Revit 2008";
                            }
                            else if (n >= 200803 && n <= 200902)
                            {
                                dr["f_Version"] = "Revit 2009";
                            }
                            else
                            {
                                dr["f_Version"] = "<Unknown>";
                            }
                        }
                        else
                        {
                            dr["f_Version"] = "<Unknown>";
                        }
                    }
                    dr["f_Name"] = f.Name;
                    dr["f_Description"] = "";
                    dr["f_Keywords"] = "";
                    dr["f_Sector"] = "";
                    FileInfo fInfo = new FileInfo(familyFile);
                    // For example, 1,572,864 bytes become 1.5 and are stored as "1.50 MB".
                    dr["f_FileSize"] = ConvertBytesToMegabytes(fInfo.Length).ToString("0.00") + " MB";
                    dr["f_DateModified"] = File.GetLastWriteTime(familyFile).ToString();
                    // Must match the folder ExecuteDump saved to, because f_Location and the part
                    // atom path are both built from it.
                    string _location = this._path + @"\" + f.Document.Application.VersionName + @"\" + c.Name + @"\";
                    
                    dr["f_Location"] = _location + f.Name + ".rfa";
                    string sFilePathxml = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\CS\revitEnvSettings.xml";

                    XmlDocument oXMLDoc = new XmlDocument();
                    // A missing settings file shows an error and closes the form, and the family is
                    // not added to the library.
                    try
                    {
                        // Settings come from a fixed file under local application data, separate
                        // from the library file at lp.
                        oXMLDoc.Load(sFilePathxml);
                    }
                    catch (FileNotFoundException) // file does not exists
                    {
                        MessageBox.Show("You must have calronor installed!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.Close();
                        return;
                    }
                    string firstName = "";
                    string lastName = "";

                    // If more than one firstname element is present, the last one wins. The same
                    // applies to lastname below.
                    foreach (XmlElement Element in oXMLDoc.GetElementsByTagName("firstname"))
                    {
                        firstName = Element.InnerText;
                    }
                    XmlNodeList lastNameElements = oXMLDoc.GetElementsByTagName("lastname");
                    foreach (XmlElement Element in lastNameElements)
                    {
                        lastName = Element.InnerText;
                    }
                    dr["c_Id"] = "0";
                    dr["f_author"] = firstName + " " + lastName;
                    dr["f_fileVersion"] = "1";
                    dr["f_lastUpdatedBy"] = firstName + " " + lastName;
                    // Every new row starts with the same default values: zero downloads, version
                    // 1, a zero-star rating image and this status.
                    dr["f_status"] = "Missing Basic Info";
                    dr["f_downloads"] = "0";
                    dr["f_rating"] = @"CalroNor.Ltd.Images.0stars.png";
                    dr["f_custom1"] = "";
                    dr["f_custom2"] = "";
                    dr["f_custom3"] = "";

                    DataSet ds = new DataSet("families");
                    // Reads the whole library again so the new row can be merged into it and the
                    // full set written back.
                    ds.ReadXml(lp);

                    dts.Rows.Add(dr);
                    // Assumes the library has at least one table. Merge adds the row as a new
                    // record because this DataTable has no primary key to match against.
                    ds.Tables[0].Merge(dts);
                    // Overwrites the library file with the merged data, so every row already read
                    // is written back together with the new one.
                    ds.WriteXml(lp);

                    string partAtomPath = _location + f.Name + ".xml";
                    string savedFamilyPath = this._path + @"\" + f.Document.Application.VersionName + @"\" + c.Name + @"\" + f.Name + ".rfa";

                    if (savedFamilyPath.Length > 0)
                    {
                        // Writes the family's part atom XML next to the saved .rfa, under the same
                        // base name.
                        f.Document.Application.ExtractPartAtomFromFamilyFile(savedFamilyPath, partAtomPath);
                    }
                }
                catch (Exception e)
                {
                    // Reports the exception and closes the form. ExecuteDump does not see this
                    // failure, because the exception does not propagate.
                    MessageBox.Show("An error occured family not added to library." + e.Message + e.Source + e.StackTrace);
                    this.Close();
                }
            }
        }

        private static double ConvertBytesToMegabytes(long bytes)
        {
            // Divides twice by 1024 in single precision, so 1,048,576 bytes give 1.0.
            return (bytes / 1024f) / 1024f;
        }

        /// <summary>
        /// Treats two FileInfo objects as equal when their file names and byte lengths match. The
        /// directory and the contents are ignored.
        /// </summary>
        private class FileCompare : IEqualityComparer<System.IO.FileInfo>
        {
            public FileCompare() { }

            public bool Equals(System.IO.FileInfo f1, System.IO.FileInfo f2)
            {
                return (f1.Name == f2.Name && f1.Length == f2.Length);
            }

            // Return a hash that reflects the comparison criteria. According to the
            // rules for IEqualityComparer<T>, if Equals is true, then the hash codes must
            // also be equal. Because equality as defined here is a simple value equality, not
            // reference identity, it is possible that two or more objects will produce the same
            // hash code.
            public int GetHashCode(System.IO.FileInfo fi)
            {
                // Builds the hash from the same two values that Equals compares. For example,
                // "a.rfa" with 1024 bytes hashes the string "a.rfa1024".
                string s = String.Format("{0}{1}", fi.Name, fi.Length);
                return s.GetHashCode();
            }
        }
    }
}
