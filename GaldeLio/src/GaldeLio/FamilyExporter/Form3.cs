/*
 * Shows library families in a checkbox tree, grouped by category, and loads the checked ones into
 * the active Revit document. The constructor reads rows from the supplied DataView, uses _dc2 to
 * map column names to indexes, and turns the rows into flat TreeCategoryLoc records in items.
 * buildtree turns those records into category nodes with family children; each child's Name holds
 * its resolved file path. A child is coloured blue when a .txt type catalogue sits beside its
 * family file, and export is refused while any checked child is still blue; selecting a blue node
 * opens a type picker whose choices go into familySymbolsHsh and turn the node green. ExecuteDump
 * then loads each checked child, either the chosen types or the whole family, in its own
 * transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Windows.Media;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Exceptions;

namespace GaldeLio.FamilyExporter
{
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class Form3 : System.Windows.Forms.Form
    {
        #region Class Data Members
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.Button btnClearAll;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Button btnExport;
        private Button button1;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Flat list the tree is built from: category records have ParentID 0 and family records
        /// point at their category's ID. LoadBaseNodes and getChildren read only this list.
        /// </summary>
        private List<TreeCategoryLoc> items = new List<TreeCategoryLoc>();
        /// <summary>
        /// Working list for loadData; it is assigned to items before the tree is built.
        /// </summary>
        private List<TreeCategoryLoc> treeItems = new List<TreeCategoryLoc>();
        private Label lbl4;
        private Label lbl2;
        private PictureBox pictureBox1;
        private Label label4;
        private Label lblFamiliesInCs;
        private Label lblSelectedFams;
        /// <summary>
        /// Maps logical column names such as "Category" and "Location" to column indexes in the
        /// DataView rows; each value goes through Convert.ToInt32 on every read.
        /// </summary>
        private Hashtable _dc2;
        private UIApplication rApp;
        private DataView dvCs;
        private DateTime dt = DateTime.Now; //Get the current date and time.
        public string dtString = "";
        private string centralEnvSetttingsDir;
        /// <summary>
        /// Settings XML under the user's local application data folder, in a CS subfolder; the
        /// constructor loads it.
        /// </summary>
        private string envSetttingsDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\revitEnvSettings.xml";
        private string lp = "";
        /// <summary>
        /// Number of family child nodes created by the last build; it is reset in LoadBaseNodes,
        /// shown in lblFamiliesInCs and used by Check All as the selected count.
        /// </summary>
        private int csTotal = 0;
        private int projectTotal = 0;
        private int totalNotInCs = 0;
        /// <summary>
        /// Running tally that moves by one per checkbox change instead of being recounted from the
        /// tree.
        /// </summary>
        private int selectedFamiliesCount = 0;
        /// <summary>
        /// Keyed by family file path, with the value being the type names string that ExecuteDump
        /// passes to LoadFamilySymbol; a path missing from this table means the whole family is
        /// loaded.
        /// </summary>
        public Hashtable familySymbolsHsh = new Hashtable();


        #endregion
        
        #region C'tor
        /// <summary>
        /// Form3 CTor
        /// </summary>
        /// <param name="app"></param>
        /// <param name="dv"></param>
        /// <param name="_dc"></param>
        public Form3(UIApplication app, DataView dv, Hashtable _dc)
        {
            selectedFamiliesCount = 0;
            csTotal = 0;
            projectTotal = 0;
            totalNotInCs = 0;

            rApp = app;
            

            // determine where the Environment Settings file is located
            XmlDocument doc = new XmlDocument();
            // Only IOException is caught, which covers a missing file; an XmlException from a
            // malformed file propagates out of the constructor.
            try
            {
                doc.Load(envSetttingsDir);
            }
            catch (System.IO.IOException)
            {
                System.Windows.Forms.MessageBox.Show("Cannot find environment settings please check this file exists in\n" + envSetttingsDir, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
            // Family locations resolve against a Data folder beside the central file, e.g.
            // C:\Lib\Central.rvt gives C:\Lib\Data\. Variables.centralFilePath must already be set
            // when the form is built.
            Variables.centralFileStorePath = Path.GetDirectoryName(Variables.centralFilePath) + "\\Data\\";
            dvCs = dv;
            _dc2 = _dc;
            rApp = app;
            
            // InitializeComponent must run before loading, because loadAllProjectData fills
            // treeView1 and writes lblFamiliesInCs. _dc2 and centralFileStorePath are set first
            // because the row loop reads them.
            InitializeComponent();
            selectedFamiliesCount = 0;
            csTotal = 0;
            projectTotal = 0;
            totalNotInCs = 0;
            lblFamiliesInCs.Text = "0";
            lblSelectedFams.Text = "0";
            app = this.loadAllProjectData(rApp, dvCs);
            treeView1.EndUpdate();
        }
        #endregion

        #region Protected Override Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer layout. It wires btnExport to btnExport_Click, the tree's AfterSelect to the
        /// type picker and NodeMouseClick to selectAllParent, and turns on the tree checkboxes that
        /// the rest of the form relies on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form3));
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.btnExport = new System.Windows.Forms.Button();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.btnClearAll = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.lbl4 = new System.Windows.Forms.Label();
            this.lbl2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lblFamiliesInCs = new System.Windows.Forms.Label();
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
            this.label3.Text = "Revit 2014 Family Categories";
            // 
            // lbl4
            // 
            this.lbl4.AutoSize = true;
            this.lbl4.Location = new System.Drawing.Point(104, 72);
            this.lbl4.Name = "lbl4";
            this.lbl4.Size = new System.Drawing.Size(141, 13);
            this.lbl4.TabIndex = 13;
            this.lbl4.Text = "Available Families Selected :";
            // 
            // lbl2
            // 
            this.lbl2.AutoSize = true;
            this.lbl2.Location = new System.Drawing.Point(104, 48);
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
            this.label4.Size = new System.Drawing.Size(279, 13);
            this.label4.TabIndex = 16;
            this.label4.Text = "Loads content into the active project from CalroNor ";
            // 
            // lblFamiliesInCs
            // 
            this.lblFamiliesInCs.AutoSize = true;
            this.lblFamiliesInCs.Location = new System.Drawing.Point(303, 48);
            this.lblFamiliesInCs.Name = "lblFamiliesInCs";
            this.lblFamiliesInCs.Size = new System.Drawing.Size(13, 13);
            this.lblFamiliesInCs.TabIndex = 19;
            this.lblFamiliesInCs.Text = "0";
            // 
            // lblSelectedFams
            // 
            this.lblSelectedFams.AutoSize = true;
            this.lblSelectedFams.Location = new System.Drawing.Point(303, 72);
            this.lblSelectedFams.Name = "lblSelectedFams";
            this.lblSelectedFams.Size = new System.Drawing.Size(13, 13);
            this.lblSelectedFams.TabIndex = 21;
            this.lblSelectedFams.Text = "0";
            // 
            // Form3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(385, 612);
            this.Controls.Add(this.lblSelectedFams);
            this.Controls.Add(this.lblFamiliesInCs);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lbl2);
            this.Controls.Add(this.lbl4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.btnClearAll);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.btnExport);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(4, 22);
            this.Name = "Form3";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Text = "CalroNor Load Families From Group";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Form Methods

        #region UI Methods

        private void btnBrowse_Click(System.Object sender, System.EventArgs e)
        {
            folderBrowserDialog1.ShowDialog();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // Export goes ahead only when no checked family is still blue, that is, when every
            // checked family with a type catalogue has had its types chosen.
            if (this.CheckBaseNodesForBlue() == false)
            {
                Variables.firstTimeAskingUserToOverwrite = true;
                // Yes stores FamiliesandParameters and No stores
                // OverwriteandDoNotOverWriteParameters, cast to int, in
                // Variables.overwriteExistingParameters for use during loading.
                switch (System.Windows.Forms.MessageBox.Show("Click Yes to overwrite existing families and parameters." + "\n" + "Click No to overwrite existing familes only.", "CalroNor", MessageBoxButtons.YesNo,
            MessageBoxIcon.Question))
                {
                    case DialogResult.Yes:
                        Variables.overwriteExistingParameters = (int)OverwriteOptions.FamiliesandParameters;
                        break;
                    case DialogResult.No:
                        Variables.overwriteExistingParameters = (int)OverwriteOptions.OverwriteandDoNotOverWriteParameters; 
                        break;
                }

                // These checks only show a message; ExecuteDump is called either way.
                if (rApp == null)
                {
                    MessageBox.Show("rApp object is null");
                }
                if (treeView1 == null)
                {
                    MessageBox.Show("treeview1 is null before calling executedump");
                }
                // An empty path is passed; ExecuteDump takes each file path from a checked node's
                // Name instead.
                this.ExecuteDump("", this.rApp, treeView1, this.dvCs, this.familySymbolsHsh);
            }
            else
            {
                MessageBox.Show("You have selected some families which contain type catalogues, you must select types to load before clicking Load Content. Click each listing in blue to select types.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion

        #region File Methods
        /// <summary>
        /// assigns library families to categoryitems
        /// </summary>
        /// <param name="app"></param>
        /// <param name="dv"></param>
        /// <returns>a UIApplication</returns>
        public UIApplication loadAllProjectData(UIApplication app, DataView dv)
        {
            Autodesk.Revit.DB.Document doc = app.ActiveUIDocument.Document;
            StringBuilder S = new StringBuilder();
            int cpID = 0;
            int i = 0;
            string library_id;
            string catName;
            string location;
            string fName;

            // Rows come from dv.Table.DefaultView, so a RowFilter or sort set on dv itself does
            // not apply unless dv is the table's own default view. Each row is one family.
            foreach (DataRow r in dv.Table.DefaultView.ToTable().Rows)
            {
                try
                {
                    if (dv.Count > 0)
                    {
                        library_id = r[System.Convert.ToInt32(_dc2["c_Id"])].ToString();
                        catName = (string)r[System.Convert.ToInt32(_dc2["Category"])];
                        // The first time a category name appears, a root record with ParentID 0
                        // gets the next number i. For example, rows Doors, Doors, Windows give
                        // root 1 for Doors and root 2 for Windows.
                        if (!Contains(items, catName))
                        {
                            i = i + 1;
                            items.Add(new TreeCategoryLoc(i, 0, catName,""));
                        }
                        location = getAbsoluteRelativePath(r[System.Convert.ToInt32(_dc2["Location"])].ToString(), Variables.centralFileStorePath);
                        fName = getAbsoluteRelativePath(r[System.Convert.ToInt32(_dc2["Name"])].ToString(), Variables.centralFileStorePath);
                        // The family's ID is one above the current category counter. Its parent is
                        // looked up by name among the roots, so a later Doors row still attaches
                        // to root 1 even after Windows became 2.
                        cpID = i + 1;
                        items.Add(new TreeCategoryLoc(cpID, items.First(c => c.ParentID == 0 && c.NodeText == catName).ID, fName, location));
                    }
                }
                catch (Exception ex)
                {
                    // A failing row, such as a DBNull category cast to string, shows its message,
                    // and the loop continues with the next row.
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace);
                }
            }

            //here we sort out the directory structure of the library
            items.Sort(delegate(TreeCategoryLoc p1, TreeCategoryLoc p2)
            {
                // Sorting by NodeText orders categories and families alphabetically. Parent links
                // use IDs, so the sort only decides node order within each level.
                return p1.NodeText.CompareTo(p2.NodeText);
            }
             );
            buildtree();
            totalNotInCs = projectTotal - csTotal;
            lblFamiliesInCs.Text = csTotal.ToString();
            return app;
        }

        /// <summary>
        /// assigns library families to categoryitems
        /// </summary>
        /// <param name="app"></param>
        /// <param name="dv"></param>
        /// <returns>a UIApplication</returns>
        public UIApplication loadData(UIApplication app, DataView dv)
        {
            Autodesk.Revit.DB.Document doc = app.ActiveUIDocument.Document;

            // Collects every Family in the active document; projectTotal is their count.
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            collector.OfClass(typeof(Family));
            IEnumerable<Family> Families = from element in collector.Cast<Family>()
                                           select element;
            StringBuilder S = new StringBuilder();
            int cID;
            int i = 0;
            projectTotal = Families.Count();
            foreach (Family family in collector)
            {
                DataView dvur = null;
                dvur = new DataView(dv.Table);

                // The category is read for every family, but only editable, non-in-place families
                // with at least one type are matched below.
                Autodesk.Revit.DB.Category cat = family.FamilyCategory;
                // put only those in that category


                if (family.Symbols.IsEmpty == false && family.IsInPlace == false && family.IsEditable == true)
                {
                    string fam_name = family.Name;
                    // Apostrophes are doubled so the name can sit inside a quoted RowFilter
                    // literal, e.g. O'Brien Door becomes O''Brien Door.
                    fam_name = fam_name.Replace("'", "''");

                    // A family matches when an Approved row has the same name, the same category
                    // and version 'Revit 2014'. Each match adds a root for its category, so three
                    // matching doors yield three Doors roots before deduplication.
                    dvur.RowFilter = "f_status = 'Approved' and f_Name = '" + fam_name + "' and f_Category = '" + cat.Name.Replace("'", "''") + "' and f_Version = 'Revit 2014'";
                    if (dvur.Count > 0)
                    {

                        i++;
                        items.Add(new TreeCategoryLoc(i, 0, cat.Name, ""));

                    }
                }
                dvur = null;
            }
            // removeDuplicates keeps the first root per category name, and child numbering
            // continues from the count of those roots.
            treeItems = removeDuplicates(items);
            i = treeItems.Count;
            foreach (Family family in collector)
            {
                DataView dvu = null;
                dvu = new DataView(dv.Table);

                if (family.Symbols.IsEmpty == false && family.IsInPlace == false && family.IsEditable == true)
                {
                    string fam_name = family.Name;
                    fam_name = fam_name.Replace("'", "''");
                    Autodesk.Revit.DB.Category cat = family.FamilyCategory;


                    // For the unique category whose name equals the family's category, the first
                    // matching row's Location is resolved, and a child record with the next ID is
                    // added under that category's ID.
                    foreach (TreeCategoryLoc c in removeDuplicates(items))
                    {
                        if (c.NodeText == cat.Name)
                        {
                            dvu.RowFilter = "f_status = 'Approved' and f_Name = '" + fam_name + "' and f_Category = '" + cat.Name.Replace("'", "''") + "' and f_Version = 'Revit 2014'";

                            if (dvu.Count > 0)
                            {
                                string location = getAbsoluteRelativePath(dvu[0][System.Convert.ToInt32(_dc2["Location"])].ToString(), Variables.centralFileStorePath);

                                cID = c.ID;

                                i++;
                                treeItems.Add(new TreeCategoryLoc(i, cID, family.Name, location));
                            }
                        }
                    }
                }
            }
            //here we sort out the directory structure of the library
            treeItems.Sort(delegate(TreeCategoryLoc p1, TreeCategoryLoc p2)
            {
                return p1.NodeText.CompareTo(p2.NodeText);
            });
            items = treeItems; // buildtree reads items

            buildtree();
            totalNotInCs = projectTotal - csTotal;
            lblFamiliesInCs.Text = csTotal.ToString();
            return app;
        }

        /// <summary>
        /// Loads every checked family node into the active document, reading each file path from
        /// the node's Name. The progress bar counts successful loads against the number of checked
        /// children. The treeView1 parameter shadows the form's field.
        /// </summary>
        public Result ExecuteDump(string path, UIApplication app, TreeView treeView1, DataView dv, Hashtable familySymbolsToLoadHsh)
        {
            // The flag stays true while loading and is set back to false after the loop, whether
            // or not any load failed.
            Variables.firstTimeAskingUserToOverwrite = true;
            string errString = "";
            Autodesk.Revit.UI.UIApplication uiapp = app.ActiveUIDocument.Application;
            Autodesk.Revit.UI.UIDocument doc = uiapp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application application = uiapp.Application;

            try
            {
                if (app == null)
                {
                    MessageBox.Show("app is null");
                }
                StringBuilder S = new StringBuilder();

                // Only second-level nodes are counted, which matches the loop below; checked
                // category nodes are ignored.
                int checkedNodes = CountChildrenCheckedNodes(treeView1);
                this.Show();
                
                Autodesk.Revit.DB.Document taskDoc = app.ActiveUIDocument.Document;
                Autodesk.Revit.DB.Document reportFamilyDoc = doc.Document;
                this.progressBar1.Value = 0;
                this.progressBar1.Maximum = checkedNodes;
                this.progressBar1.Visible = true;
                this.lblProgress.Visible = true;

                int lpCount = 0;
                foreach (System.Windows.Forms.TreeNode node in treeView1.Nodes)
                {
                    foreach (System.Windows.Forms.TreeNode node1 in node.Nodes)
                    {
                        if (node1.Checked)
                        {
                            string filePath = node1.Name;

                            System.Threading.Thread.Sleep(50);

                            lpCount++;

                            try
                            {
                                // Each family gets its own transaction. An exception leaves the
                                // using block with that transaction uncommitted, so only that
                                // family is rolled back, and families committed earlier stay
                                // loaded.
                                using (Autodesk.Revit.DB.Transaction taskTrans = new Transaction(reportFamilyDoc, "ExComm"))
                                {
                                    taskTrans.Start();
                                    // When types were chosen for this path, only those named types
                                    // are loaded through LoadFamilySymbol; otherwise the whole
                                    // family file goes through LoadFamily.
                                    if (familySymbolsToLoadHsh.ContainsKey(filePath))
                                    {
                                        string typeNames = familySymbolsToLoadHsh[filePath].ToString();
                                        FamilySymbol newFamilySymbol;
                                        if (reportFamilyDoc.LoadFamilySymbol(filePath, typeNames, out newFamilySymbol) == false)
                                        {
                                            // A false return adds a line to errString and does not
                                            // advance the bar; the transaction is still committed.
                                            errString += ("This family cannot be refreshed " + filePath + " " + typeNames + "\n");
                                        }
                                        else
                                        {
                                            progressBar1.Value += 1;
                                            lblProgress.Text = "Refreshed " + progressBar1.Value + "/" + checkedNodes;
                                            this.lblProgress.Update();
                                        }
                                    }
                                    else
                                    {
                                        if (reportFamilyDoc.LoadFamily(filePath) == false)
                                        {
                                            errString += ("This family cannot be refreshed " + filePath + "\n");
                                        }
                                        else
                                        {
                                            progressBar1.Value += 1;
                                            lblProgress.Text = "Refreshed " + progressBar1.Value + "/" + checkedNodes;
                                            this.lblProgress.Update();
                                        }
                                    }
                                    taskTrans.Commit();
                                }
                            }
                            catch (Exception e)
                            {
                                // An exception from one family is recorded, and the loop moves on
                                // to the next checked node.
                                errString += ("This family cannot be refreshed " + filePath + "\n" + e.Message + "\n");
                            }
                        }
                    }
                }
                // All failures are shown together in one box after the loop.
                if (errString.Length > 0)
                {
                    MessageBox.Show(errString, "Errors!");
                }
            }
            catch (Exception e2)
            {
                MessageBox.Show(errString + "Exception caught " + e2.Message, "Errors!");
            }

            finally
            {

            }

            Variables.firstTimeAskingUserToOverwrite = false;

            return Result.Failed;
        }



        /// <summary>
        /// Rewrites a library path that climbs out of its folder into a path under
        /// fileStoreLocation. The pattern matches any character followed by "..\". For example,
        /// "C:\Lib\..\Doors\D1.rfa" with "C:\Store\Data\" splits into "C:\Lib" and "Doors\D1.rfa"
        /// and returns "C:\Store\Data\Doors\D1.rfa". With no match the split has one part, index 1
        /// throws, and the input comes back unchanged; with several matches only the text between
        /// the first two is kept.
        /// </summary>
        public string getAbsoluteRelativePath(string centralLibLocation, string fileStoreLocation)
        {
            string returnValue = centralLibLocation;

            try
            {
                string[] notCentralDir = Regex.Split(centralLibLocation, ".\\.\\.\\\\");
                returnValue = notCentralDir[1];
                returnValue = fileStoreLocation + returnValue;
                return returnValue;
                
            }
            catch (Exception)
            {
                return returnValue;
            }
        }
        #endregion

        #region Tree View Methods
        /// <summary>
        /// get the tree from the categoryitems and build out the tree structure
        /// </summary>
        private void buildtree()
        {
            // Clearing first means a rebuild replaces the previous tree. BeginUpdate and EndUpdate
            // batch the redraws while nodes are added.
            treeView1.Nodes.Clear();
            treeView1.BeginUpdate();
            LoadBaseNodes();
            treeView1.EndUpdate();
            treeView1.Refresh();
        }

        /// <summary>
        /// this is done to obtain the parent nodes prior to being ordered
        /// </summary>
        private void LoadBaseNodes()
        {
            try
            {
                // base_parentID starts at 0 and would drop to the lowest negative ParentID if one
                // existed. With the records built in this form it stays 0, so the roots are the
                // category records.
                int base_parentID = 0;

                // csTotal is reset here and incremented once per child in getChildren.
                csTotal = 0;
                foreach (TreeCategoryLoc item in items)
                {
                    TreeCategoryLoc category = item;
                    if (category.ParentID < base_parentID)
                        base_parentID = category.ParentID;
                }
                foreach (TreeCategoryLoc item in items)
                {

                    TreeCategoryLoc category = item;

                    if (category.ParentID == base_parentID)
                    {
                        TreeNode node = treeView1.Nodes.Add(category.NodeText);
                        node.Tag = category;
                        // The node's Name carries the record's location; category records have an
                        // empty location.
                        node.Name = category.locationText;
                        this.getChildren(node);

                       
                    }
                }
            }
            catch (Exception ex)
            {

                // Errors are only written to debug output; the tree keeps whatever nodes were
                // added before the failure.
                System.Diagnostics.Debug.Print("Error processing '{0}'", ex.Message);


            }
        }

        /// <summary>
        /// Returns true as soon as a checked child is blue, and false otherwise, including when
        /// nothing is checked. Category nodes themselves are not inspected.
        /// </summary>
        public Boolean CheckBaseNodesForBlue()
        {
            Boolean foundOne = false;
            foreach (System.Windows.Forms.TreeNode node in treeView1.Nodes)
            {
                foreach (System.Windows.Forms.TreeNode node1 in node.Nodes)
                {
                    if (node1.Checked)
                    {
                        if (node1.ForeColor == System.Drawing.Color.Blue)
                        {
                            return true;
                        }
                        else
                        {
                            foundOne = false;
                        }

                    }

                }
            }
            return foundOne;
            
        }
        /// <summary>
        /// get the children of a node
        /// </summary>
        /// <param name="node"></param>
        private void getChildren(TreeNode node)
        {
            try
            {
                TreeNode tranode = null;
                // Tag holds the TreeCategoryLoc, so its ID can be matched against the ParentID of
                // every record in items; this is a full scan per category.
                TreeCategoryLoc category = (TreeCategoryLoc)node.Tag;

                foreach (TreeCategoryLoc item in items) // inner list
                {
                    if (item.ParentID == category.ID)
                    {
                        tranode = node.Nodes.Add(item.NodeText);
                        tranode.Tag = item;
                        tranode.Name = item.locationText;

                        // The catalogue path has the same folder and base name as the family file,
                        // with a .txt extension, e.g. Data\Doors\D1.rfa gives Data\Doors\D1.txt. A
                        // location without "..\" passes through getAbsoluteRelativePath unchanged.
                        string filePath = Path.GetDirectoryName(getAbsoluteRelativePath(item.locationText, Variables.centralFileStorePath)) + "\\" + Path.GetFileNameWithoutExtension(getAbsoluteRelativePath(item.locationText, Variables.centralFileStorePath)) + ".txt";

                        if (System.IO.File.Exists(filePath))
                        {
                            // Blue marks a family with a type catalogue whose types are still to
                            // be chosen; green marks one that is ready to load.
                            tranode.ForeColor = System.Drawing.Color.Blue;
                        }
                        else
                        {
                            tranode.ForeColor = System.Drawing.Color.Green;
                        }
                        // Each child adds one, so after a build csTotal equals the number of
                        // family nodes.
                        this.csTotal = csTotal + 1;



                    }
                }
            }
            catch (Exception ex) // suppress those exceptions
            {
                System.Diagnostics.Debug.Print("Error processing '{0}'", ex.Message);
            }
        }


        /// <summary>
        /// Returns true when a direct child, looked up by the record's NodeText as key, is blue.
        /// Any exception, such as a lookup that finds no node, yields false.
        /// </summary>
        private bool getChildrenBlues(TreeNode node)
        {
            bool foundOne = false;
            TreeNode tranode = null;
            try
            {
                TreeCategoryLoc category = (TreeCategoryLoc)node.Tag;

                foreach (TreeCategoryLoc item in items) // inner list
                {
                    if (item.ParentID == category.ID)
                    {

                        tranode = node.Nodes[item.NodeText];
                        if (tranode.ForeColor == System.Drawing.Color.Blue)
                        {
                            return true;
                        }
                        else
                        {
                            foundOne = false;
                        }
                    }
                }
                return foundOne;
            }
            catch (Exception ) // suppress those exceptions
            {
                return foundOne;
            }

        }

        /// <summary>
        /// Keeps the first record for each NodeText and preserves the original order. For example,
        /// [Doors#1, Windows#2, Doors#3] becomes [Doors#1, Windows#2]. Each item scans the growing
        /// result list.
        /// </summary>
        private static List<TreeCategoryLoc> removeDuplicates(List<TreeCategoryLoc> inputList)
        {
            List<TreeCategoryLoc> uniqueList = new List<TreeCategoryLoc>();
            int j = 0;
            foreach (TreeCategoryLoc item in inputList)
            {
                if (!Contains(uniqueList, item.NodeText))
                {
                    j = j + 1;
                    uniqueList.Add(item);

                }
            }
            return uniqueList;
        }

        /// <summary>
        /// Exact, case-sensitive comparison of NodeText, scanning the list linearly.
        /// </summary>
        private static bool Contains(List<TreeCategoryLoc> list, string comparedValue)
        {
            foreach (TreeCategoryLoc item in list)
            {
                if (item.NodeText == comparedValue)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Check and Expand Methods
        /// <summary>
        /// this method ensures that the parent node has all checkboxes unchecked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClearAll_Click(object sender, EventArgs e)
        {
            // Clearing also drops every type choice made through the catalogue dialog. Nodes
            // already turned green stay green, so those families would then load in full.
            this.familySymbolsHsh.Clear();
            foreach (TreeNode node in treeView1.Nodes)
            {
                node.Checked = false;
                foreach (TreeNode node1 in node.Nodes)
                {
                    node1.Checked = false;
                }
            }
            treeView1.EndUpdate();
            // The count is set to zero directly rather than recounted.
            this.selectedFamiliesCount = 0;
            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
            this.lblSelectedFams.Refresh();
        }

        /// <summary>
        /// this method ensures that the parent node has all checkboxes checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            foreach (TreeNode node in treeView1.Nodes)
            {
                // Nodes named "disabled" are left unchecked at both levels.
                if (node.Name == "disabled")
                {
                    node.Checked = false;
                }
                else
                {
                    node.Checked = true;
                }
                foreach (TreeNode node1 in node.Nodes)
                {
                    if (node1.Name == "disabled")
                    {
                        node1.Checked = false;
                    }
                    else
                    {
                        node1.Checked = true;
                    }
                }


            }

            treeView1.EndUpdate();
            // The count is set to csTotal, the number of family nodes from the last build.
            this.selectedFamiliesCount = csTotal;
            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();

        }

        /// <summary>
        /// this code adds to the selectedFamiliesCount as selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void selectAllParent(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            // Acts only on clicks on the checkbox itself; clicks on the label are left to
            // selection handling.
            if (treeView1.HitTest(e.Location).Location != TreeViewHitTestLocations.StateImage)
            {
                return;
            }
            // Passes this node's state down to its children; for a category node, each child that
            // changes moves the count by one.
            SetChildrenChecked(e.Node, e.Node.Checked);

            if (e.Node.Parent != null)
            {
                // A child named "disabled" is unchecked again with a warning, and the count is not
                // changed.
                if (e.Node.Name == "disabled")
                {
                    e.Node.Checked = false;
                    MessageBox.Show("This family cannot be reloaded as it doesn't exist in CalroNor!");
                }
                else
                {
                    // When every sibling now shares this node's state, the category checkbox
                    // follows it, so checking the last unchecked family also checks its category.
                    // Setting Parent.Checked from code raises no NodeMouseClick, so the children
                    // are not walked again.
                    bool allSiblingsAreEqual = true;
                    foreach (TreeNode sibling in e.Node.Parent.Nodes)
                        if (sibling.Checked != e.Node.Checked)
                        { allSiblingsAreEqual = false; break; }
                    if (allSiblingsAreEqual)
                    {
                        e.Node.Parent.Checked = e.Node.Checked;
                        if (e.Node.Checked == true)
                        {
                            selectedFamiliesCount = selectedFamiliesCount + 1;
                            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
                            this.lblSelectedFams.Refresh();
                        }
                        else
                        {
                            selectedFamiliesCount = selectedFamiliesCount - 1;
                            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
                            this.lblSelectedFams.Refresh();
                        }


                    }
                    else
                    {
                        // Both branches change the count by one, for the clicked family only.
                        if (e.Node.Checked == true)
                        {
                            selectedFamiliesCount = selectedFamiliesCount + 1;
                            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
                            this.lblSelectedFams.Refresh();
                        }
                        else
                        {
                            selectedFamiliesCount = selectedFamiliesCount - 1;
                            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
                            this.lblSelectedFams.Refresh();
                        }
                    }
                }



            }

            treeView1.EndUpdate();
        }

        /// <summary>
        /// this code adds to the selectedFamiliesCount as selected
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="checkedState"></param>
        private void SetChildrenChecked(TreeNode treeNode, bool checkedState)
        {
            // Only children whose state differs are changed and counted, so repeating a state
            // leaves the count alone. For example, checking a category of 4 with 1 already checked
            // adds 3.
            foreach (TreeNode node in treeNode.Nodes)
            {
               
                if (node.Checked != checkedState)
                {
                    // A disabled child is forced off without touching the count.
                    if (node.Name == "disabled")
                    {
                        node.Checked = false;
                    }
                    else
                    {
                        if (checkedState == false)
                        {
                            selectedFamiliesCount = selectedFamiliesCount - 1;
                            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
                            this.lblSelectedFams.Refresh();
                        }
                        else
                        {
                            selectedFamiliesCount = selectedFamiliesCount + 1;
                            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
                            this.lblSelectedFams.Refresh();
                        }

                        node.Checked = checkedState;
                    }
                    
                }
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // The reported percentage must lie between the bar's Minimum and Maximum, or the Value
            // setter throws.
            progressBar1.Value = e.ProgressPercentage;
            DateTime time = Convert.ToDateTime(e.UserState);
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Shows one message per outcome: cancelled, failed with the error text, or completed
            // with e.Result's text.
            if (e.Cancelled == true)
                MessageBox.Show("The task has been cancelled");
            else if (e.Error != null)
                MessageBox.Show("Error. Details: " + e.Error.ToString());
            else
                MessageBox.Show("The task has been completed. Results: " + e.Result.ToString());
        }

        private void cancel_Click(System.Object sender, System.EventArgs e)
        {
        }

        #endregion

        #region My Methods

        /// <summary>
        /// get how many items are checked
        /// </summary>
        /// <param name="treeView1"></param>
        /// <returns>an integer of the children checked</returns>
        public static int CountChildrenCheckedNodes(TreeView treeView1)
        {
            // Counts checked nodes one level below the roots, ignoring checked roots. For example,
            // Doors with 3 checked and Windows with 1 checked gives 4.
            int children = 0;
            foreach (TreeNode node in treeView1.Nodes)
            {
                foreach (TreeNode node1 in node.Nodes)
                {
                    if (node1.Checked)
                    {
                        children += 1;
                    }
                }

            }
            return children;

        }

        private static double ConvertBytesToMegabytes(long bytes)
        {
            // Divides by 1024 twice in float arithmetic; 5,242,880 bytes gives 5.0.
            return (bytes / 1024f) / 1024f;
        }
        #endregion

        #endregion

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeView tv = (TreeView)sender;
            string missingFileName;

            // Only a blue node, one with a pending catalogue, opens the type dialog.
            if (tv.SelectedNode.ForeColor == System.Drawing.Color.Blue)
            {
                // The catalogue path is built from the node's Name, which is the resolved
                // location: same folder and base name, with a .txt extension.
                missingFileName = Path.GetDirectoryName(tv.SelectedNode.Name) + "\\" + Path.GetFileNameWithoutExtension(tv.SelectedNode.Name) + ".txt";

                // The dialog receives familySymbolsHsh and returns its picks in its own
                // familySymbolsToLoadHsh.
                TypeParametersFormByGroup form = new TypeParametersFormByGroup(tv.SelectedNode.Text, missingFileName, Variables.centralFilePath, tv.SelectedNode.Name, familySymbolsHsh);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Picks are merged into familySymbolsHsh, replacing any entry with the same
                    // key; the loop stops after the first entry it handles.
                    foreach (DictionaryEntry entry in form.familySymbolsToLoadHsh)
                    {
                        if (familySymbolsHsh.ContainsKey(entry.Key))
                        {
                            familySymbolsHsh.Remove(entry.Key);
                            familySymbolsHsh.Add(entry.Key, entry.Value);
                            break;
                        }
                        else
                        {
                            familySymbolsHsh.Add(entry.Key, entry.Value);
                            break;
                        }
                    }
                    // Turning the node green on OK lets CheckBaseNodesForBlue pass for this
                    // family; cancelling leaves it blue, and export stays blocked.
                    tv.SelectedNode.ForeColor = System.Drawing.Color.Green;
                }
            }

        }


    }
}
