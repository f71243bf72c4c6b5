/*
 * Shows, inside Revit, a dialog that lists the active project's loadable families under their
 * categories and lets the user pick which ones to reload from a catalog held in a DataView. The
 * constructor reads the settings XML, sets the central data folder and calls loadAllProjectData.
 * That method looks up each family's approved 'Revit 2014' row in the catalog, builds flat
 * TreeCategoryLoc lists and turns them into a two-level tree through buildtree. Each family node
 * keeps its resolved file path in its Name, or "disabled" when it has no approved row, and the
 * check handlers keep selectedFamiliesCount in step with the boxes. On export, ExecuteDump gathers
 * the checked paths into Variables.familyFilePath and raises the external event through the
 * RequestHandler; MakeRequest disables the form's controls and btnExport_Click turns them back on.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using System.Text.RegularExpressions;
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Threading;
using System.Collections;
using System.Xml;
namespace GaldeLio.FamilyExporter
{
    [Transaction(TransactionMode.Manual)]
    public class Form2 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.Button btnClearAll;
        private TreeView treeView1;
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

        /// <summary>
        /// Sets the layout and captions and wires the handlers: export click, Check None/Check All,
        /// the tree's AfterSelect and NodeMouseClick (to selectAllParent), and the show-available
        /// checkbox.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form2));
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.btnExport = new System.Windows.Forms.Button();
            this.treeView1 = new TreeView();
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
            this.treeView1.AfterSelect += new TreeViewEventHandler(treeView1_AfterSelect);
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
            // chkShowAvailable
            // 
            this.chkShowAvailable.AutoSize = true;
            this.chkShowAvailable.Location = new System.Drawing.Point(35, 536);
            this.chkShowAvailable.Name = "chkShowAvailable";
            this.chkShowAvailable.Size = new System.Drawing.Size(139, 17);
            this.chkShowAvailable.TabIndex = 11;
            this.chkShowAvailable.Text = "Show Available Families";
            this.chkShowAvailable.UseVisualStyleBackColor = true;
            this.chkShowAvailable.CheckedChanged += new EventHandler(this.chkShowAvailable_CheckedChanged);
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
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds one category entry per project family that has an approved catalog row, so a
        /// category appears once for each matching family; removeDuplicates turns it into the list
        /// of roots.
        /// </summary>
        List<TreeCategoryLoc> items = new List<TreeCategoryLoc>();
        /// <summary>
        /// Holds the deduplicated category entries followed by one child entry per family, linked
        /// by ParentID to the category's ID; LoadBaseNodes and getChildren read it to fill
        /// treeView1.
        /// </summary>
        List<TreeCategoryLoc> treeItems = new List<TreeCategoryLoc>();
        private DateTime dt = DateTime.Now;
        public string dtString = "";
        String lp = "";
        /// <summary>
        /// Resolves to LocalApplicationData\CS\revitEnvSettings.xml for the current user.
        /// </summary>
        private string envSetttingsDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\" + "CS" + @"\" + "revitEnvSettings.xml";

        /// <summary>
        /// MakeRequest stores the request on this handler and then raises m_ExEvent, so Revit runs
        /// the handler later in its own API context rather than inside this form's click code.
        /// </summary>
        private RequestHandler m_Handler = null;
        private ExternalEvent m_ExEvent = null;

        /// <summary>
        /// Column map from SetDataColumns; its "Location" entry is converted to an integer and used
        /// as a column index into catalog rows.
        /// </summary>
        Hashtable _dc2;
        Autodesk.Revit.UI.UIApplication rApp;
        /// <summary>
        /// The catalog passed in by the caller. Each lookup builds a fresh DataView over its Table,
        /// so setting RowFilter never changes this view.
        /// </summary>
        private DataView dvCs;
        private string centralEnvSetttingsDir;
        /// <summary>
        /// csTotal is the number of family nodes that have a catalog location, counted by
        /// getChildren. projectTotal counts every Family element. totalNotInCs is their difference,
        /// and selectedFamiliesCount is adjusted by the check handlers.
        /// </summary>
        private int csTotal;
        private int projectTotal;
        private int totalNotInCs;
        private int selectedFamiliesCount;

        public Form2(ExternalEvent exEvent, RequestHandler handler, Autodesk.Revit.UI.UIApplication app, DataView dv)
        {
            #region initialize handler and event
            m_Handler = handler;
            m_ExEvent = exEvent;
            #endregion
            selectedFamiliesCount = 0;
            csTotal = 0;
            projectTotal = 0;
            totalNotInCs = 0;
            rApp = app;

            XmlDocument doc = new XmlDocument();
            try
            {
                // FileNotFoundException and DirectoryNotFoundException derive from IOException, so
                // a missing file or folder lands in the catch; other load errors, such as
                // malformed XML, are not caught here.
                doc.Load(envSetttingsDir);
            }
            catch (IOException)
            {
                MessageBox.Show("Cannot find environment settings please check this file exists in\n" + envSetttingsDir, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
            // Catalog Location values are resolved against this folder: the directory of
            // Variables.centralFilePath plus "\Data\". For example, X:\Lib\central.xml gives
            // X:\Lib\Data\.
            Variables.centralFileStorePath = Path.GetDirectoryName(Variables.centralFilePath) + @"\" + "Data" + @"\";
            dvCs = dv;
            _dc2 = new CalroNor.Ltd.SetDataColumns().returnDataColumns();

            rApp = app;

            // Must run before loadAllProjectData, because that method writes to the labels and to
            // treeView1.
            InitializeComponent();
            this.selectedFamiliesCount = 0;
            this.csTotal = 0;
            this.projectTotal = 0;
            this.totalNotInCs = 0;
            this.lblFamiliesInCs.Text = "0";
            this.lblNotInCs.Text = "0";
            this.lblSelectedFams.Text = "0";
            this.lblTotalFamiliesInProj.Text = "0";
            app = this.loadAllProjectData(rApp, dvCs);
            treeView1.EndUpdate();
        }

        /// <summary>
        /// Fills the tree with every loadable family in the project, marking the ones with no
        /// approved catalog row. Pass one collects the categories that have at least one approved
        /// family. Pass two adds a child under the matching category for each family, either with
        /// its resolved path or with "disabled".
        /// </summary>
        public Autodesk.Revit.UI.UIApplication loadAllProjectData(Autodesk.Revit.UI.UIApplication app, DataView dv)
        {
            Autodesk.Revit.DB.Document doc = app.ActiveUIDocument.Document;
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            collector.OfClass(typeof(Family));
            IEnumerable<Family> familiesAll = collector.Cast<Family>().Select(f => f);
            StringBuilder sbSkippedParams = new StringBuilder();
            int parentNode = 0;
            int id = 0;
            // Counts every Family element, including in-place and non-editable ones that both
            // passes skip, so lblNotInCs includes those as well.
            projectTotal = familiesAll.Count();
            lblTotalFamiliesInProj.Text = projectTotal.ToString();
            foreach (Family af in collector)
            {
                DataView dvPrj = null;
                dvPrj = new DataView(dv.Table);
                Category fcat = af.FamilyCategory;
                // Only families that have at least one type, are not in-place and are editable
                // take part in the tree.
                if ((af.Symbols.IsEmpty == false) && (af.IsInPlace == false) && af.IsEditable)
                {
                    String fName = af.Name;
                    // Doubling a single quote is the DataView RowFilter escape inside a quoted
                    // literal; for example, O'Neil becomes O''Neil.
                    fName = fName.Replace("'", "''");
                    dvPrj.RowFilter = "f_status = 'Approved' and f_Name = '" + fName + "' and f_Category = '" + fcat.Name.Replace("'", "''") + "' and f_Version = 'Revit 2014'";
                    if (dvPrj.Count > 0)
                    {
                        id = id + 1;
                        // A ParentID of 0 marks a root. The id grows once per match, so one
                        // category can get several entries with different ids.
                        items.Add(new TreeCategoryLoc(id, parentNode, fcat.Name, ""));
                    }
                }

                dvPrj = null;
            }
            // Keeps the first entry for each category name, so a root's ID is the id of the first
            // matching family in that category. For example, matches in Doors, Doors and Windows
            // get ids 1, 2 and 3, and the roots become Doors(1) and Windows(3).
            treeItems = removeDuplicates(items);
            // Child ids continue on from the number of categories; with two categories, the first
            // child gets 3.
            id = treeItems.Count;
            foreach (Family af in collector)
            {
                DataView dvPrj = new DataView(dv.Table);
                if ((af.Symbols.IsEmpty == false) && (af.IsInPlace == false) && af.IsEditable)
                {
                    String fName = af.Name;
                    fName = fName.Replace("'", "''");
                    Category fcat = af.FamilyCategory;
                    // A family whose category had no approved match in pass one finds no root here
                    // and gets no node at all.
                    foreach (TreeCategoryLoc tree in removeDuplicates(items))
                    {
                        if (tree.NodeText == fcat.Name)
                        {
                            dvPrj.RowFilter = "f_status = 'Approved' and f_Name = '" + fName + "' and f_Category = '" + fcat.Name.Replace("'", "''") + "' and f_Version = 'Revit 2014'";
                            if (dvPrj.Count > 0)
                            {
                                // When several rows match, only the first one's Location is used,
                                // turned into a full path by getAbsoluteRelativePath.
                                String reloadLocation = getAbsoluteRelativePath(dvPrj[0][Convert.ToInt32(_dc2["Location"])].ToString(), Variables.centralFileStorePath);
                                parentNode = tree.ID;
                                id = id + 1;
                                treeItems.Add(new TreeCategoryLoc(id, parentNode, af.Name, reloadLocation));
                            }
                            else
                            {
                                parentNode = tree.ID;
                                id = id + 1;
                                // Marks the node as "disabled": getChildren paints it red, and the
                                // check handlers refuse to check it.
                                treeItems.Add(new TreeCategoryLoc(id, parentNode, af.Name, "disabled"));
                            }
                        }
                    }
                }
            }
            // Sorts roots and children together by text. The links go by ID, so this only sets the
            // alphabetical display order of both levels.
            treeItems.Sort(delegate(TreeCategoryLoc p1, TreeCategoryLoc p2) { return p1.NodeText.CompareTo(p2.NodeText); });
            buildtree();
            // Must follow buildtree, because getChildren recounts csTotal. For example, 40 project
            // families with 25 available give 15.
            totalNotInCs = this.projectTotal - this.csTotal;
            this.lblNotInCs.Text = totalNotInCs.ToString();
            this.lblFamiliesInCs.Text = csTotal.ToString();
            return app;
        }


        /// <summary>
        /// Runs the same two-pass build as loadAllProjectData, but adds children only for families
        /// that have an approved row, so no red "disabled" nodes appear.
        /// chkShowAvailable_CheckedChanged calls it when the box is checked. The filter text is
        /// repeated in both loaders.
        /// </summary>
        public Autodesk.Revit.UI.UIApplication loadData(Autodesk.Revit.UI.UIApplication app, DataView dv)
        {
            Autodesk.Revit.DB.Document doc = app.ActiveUIDocument.Document;
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            collector.OfClass(typeof(Family));
            IEnumerable<Family> familiesAll = collector.Cast<Family>().Select(f => f);
            StringBuilder sbSkippedParams = new StringBuilder();
            int parentNode = 0;
            int id = 0;
            projectTotal = familiesAll.Count();
            lblTotalFamiliesInProj.Text = projectTotal.ToString();
            lblTotalFamiliesInProj.Refresh();
            foreach (Family af in collector)
            {
                DataView dvPrj = null;
                dvPrj = new DataView(dv.Table);
                Category fcat = af.FamilyCategory;
                if ((af.Symbols.IsEmpty == false) && (af.IsInPlace == false) && af.IsEditable)
                {
                    String fName = af.Name;
                    fName = fName.Replace("'", "''");
                    dvPrj.RowFilter = "f_status = 'Approved' and f_Name = '" + fName + "' and f_Category = '" + fcat.Name.Replace("'", "''") + "' and f_Version = 'Revit 2014'";
                    if (dvPrj.Count > 0)
                    {
                        id = id + 1;
                        items.Add(new TreeCategoryLoc(id, 0, fcat.Name, ""));
                    }
                }

                dvPrj = null;
            }
            treeItems = removeDuplicates(items);
            id = treeItems.Count;
            foreach (Family af in collector)
            {
                DataView dvPrj = new DataView(dv.Table);
                if ((af.Symbols.IsEmpty == false) && (af.IsInPlace == false) && af.IsEditable)
                {
                    String fName = af.Name;
                    fName = fName.Replace("'", "''");
                    Category fcat = af.FamilyCategory;
                    foreach (TreeCategoryLoc tree in removeDuplicates(items))
                    {
                        if (tree.NodeText == fcat.Name)
                        {
                            dvPrj.RowFilter = "f_status = 'Approved' and f_Name = '" + fName + "' and f_Category = '" + fcat.Name.Replace("'", "''") + "' and f_Version = 'Revit 2014'";
                            if (dvPrj.Count > 0)
                            {
                                String reloadLocation = getAbsoluteRelativePath(dvPrj[0][Convert.ToInt32(_dc2["Location"])].ToString(), Variables.centralFileStorePath);
                                parentNode = tree.ID;
                                id = id + 1;
                                treeItems.Add(new TreeCategoryLoc(id, parentNode, af.Name, reloadLocation));
                            }
                        }
                    }
                }
            }
            treeItems.Sort(delegate(TreeCategoryLoc p1, TreeCategoryLoc p2) { return p1.NodeText.CompareTo(p2.NodeText); });
            buildtree();
            totalNotInCs = this.projectTotal - this.csTotal;
            this.lblNotInCs.Text = totalNotInCs.ToString();
            this.lblFamiliesInCs.Text = csTotal.ToString();
            return app;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.ShowDialog();

        }

        /// <summary>
        /// Asks for the overwrite mode, sends the checked families to the external event, and then
        /// re-enables the controls.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            
            //add a popup asking do you want to overwite existing params click yes. 
            Variables.firstTimeAskingUserToOverwrite = true;
            // Yes stores FamiliesandParameters and No stores OverwriteandDoNotOverWriteParameters
            // in the shared Variables, as integers.
            switch (MessageBox.Show("Click Yes to overwrite existing families and parameters.\nClick No to overwrite existing familes only.", "CalroNor", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {

                case DialogResult.Yes:
                    Variables.overwriteExistingParameters = (int)OverwriteOptions.FamiliesandParameters;
                    break;
                case DialogResult.No:
                    Variables.overwriteExistingParameters = (int)OverwriteOptions.OverwriteandDoNotOverWriteParameters;
                    break;
            }

            if (rApp == null)
            {
                MessageBox.Show("rApp object is null");
            }

            if (treeView1 == null)
            {
                MessageBox.Show("treeview1 is null before calling executedump");
            }

            ExecuteDump("", rApp, treeView1, dvCs);
            // MakeRequest disables every control on each call, so this call is what restores them
            // once the loop ends.
            EnableCommands(true);


        }

        /// <summary>
        /// Walks the checked family nodes, appends each stored path to Variables.familyFilePath as
        /// newline-separated text and raises a request for each one, updating the progress bar and
        /// label. Errors collected in Variables.errorLog are shown at the end.
        /// </summary>
        public Autodesk.Revit.UI.Result ExecuteDump(String path, Autodesk.Revit.UI.UIApplication app, TreeView treeView1, DataView dv)
        {
            Variables.firstTimeAskingUserToOverwrite = true; //reset form to ask user again
            String output = "";
            Autodesk.Revit.UI.UIApplication m_rvtApp = app.ActiveUIDocument.Application;
            Autodesk.Revit.UI.UIDocument uidoc = m_rvtApp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application rvtApp = m_rvtApp.Application;

            try
            {

                if (app == null)
                {
                    MessageBox.Show("app is null");
                }

                StringBuilder sb = new StringBuilder();
                // Used as the progress bar's Maximum, so the per-family increments cannot pass it.
                int checkedNodes = CountChildrenCheckedNodes(treeView1);

                this.Show();
                Document doc = app.ActiveUIDocument.Document;
                Document doc1 = uidoc.Document;

                progressBar1.Value = 0;
                progressBar1.Maximum = checkedNodes;
                progressBar1.Visible = true;
                lblProgress.Visible = true;
                int progressBarV = 0;

                Variables.errorLog = "";
                Variables.familyFilePath = "";
                // Only second-level nodes are read; category nodes carry no path.
                foreach (TreeNode parentNode in treeView1.Nodes)
                {

                    foreach (TreeNode childNode in parentNode.Nodes)
                    {

                        if (childNode.Checked)
                        {

                            // The node Name is the path set by getChildren. Nodes named "disabled"
                            // are kept unchecked by the check handlers.
                            String fileName = childNode.Name;
                            Variables.familyFilePath += fileName + "\n"; //the external event runs once, after this click, for all of them
                            Thread.Sleep(50);
                            progressBarV = progressBarV + 1;


                            // Raises the event and disables the controls once for each checked
                            // family.
                            MakeRequest(RequestId.familyExporter);

                            try
                            {
                                // Progress advances only when errorLog does not already mention
                                // this file. With 3 checked families and nothing logged, the label
                                // ends at "Refreshed 3/3".
                                if (Variables.errorLog.Contains(fileName))
                                {
                                }
                                else
                                {
                                    progressBar1.Value += 1;
                                    lblProgress.Text = "Refreshed " + progressBar1.Value + "/" + checkedNodes;
                                    lblProgress.Update();
                                }
                            }
                            catch (Exception e)
                            {
                                output = output + "This family cannot be refreshed " + fileName + "\n" + e.Message + "\n";
                            }

                        }

                    }

                }

                if (Variables.errorLog.Length > 0)
                {
                    MessageBox.Show(Variables.errorLog, "Errors!");
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(Variables.errorLog + "Exception caught " + e.Message, "Errors!");
            }
            finally
            {
            }
            // Cleared here after being set at the start, so the next call asks the user again.
            Variables.firstTimeAskingUserToOverwrite = false;
            // Returns Succeeded even when the outer catch has run.
            return Result.Succeeded;
        }

        /// <summary>
        /// The request is stored before Raise so the handler can read it when Revit calls it; the
        /// controls are then disabled.
        /// </summary>
        private void MakeRequest(RequestId request)
        {
            m_Handler.Request.Make(request);
            m_ExEvent.Raise();
            DozeOff();
        }

        private void DozeOff()
        {
            EnableCommands(false);
        }

        /// <summary>
        /// Touches only this.Controls, the form's top-level controls, which is where every control
        /// in InitializeComponent is added.
        /// </summary>
        private void EnableCommands(bool status)
        {

            foreach (System.Windows.Forms.Control ctrl in this.Controls)
            {
                ctrl.Enabled = status;
            }
            if (!status)
            {
                //don't want to hide button here because it becomes empty spot on form
            }
        }

        /// <summary>
        /// Splits on the regex .\.\.\\ (any character, "..", then a backslash) and appends the text
        /// after the first match to fileStoreLocation. For example, "..\..\Lib\Door.rfa" matches at
        /// "\..\", giving "Lib\Door.rfa". Only the part after the first match is kept; later parts
        /// are dropped. With no match, parts[1] throws and the input comes back unchanged.
        /// </summary>
        public string getAbsoluteRelativePath(String centralLibLocation, String fileStoreLocation)
        {
            String absLocn = centralLibLocation;
            try
            {
                String[] parts = Regex.Split(centralLibLocation, ".\\.\\.\\\\");
                absLocn = parts[1];
                absLocn = fileStoreLocation + absLocn;
                return absLocn;
            }
            catch (Exception e)
            {
                return absLocn;
            }
        }

        //for the tree view
        #region load tree data


        private void buildtree()
        {
            // Clears the tree, then adds the nodes between BeginUpdate and EndUpdate so the
            // control redraws once.
            treeView1.Nodes.Clear();
            treeView1.BeginUpdate();
            LoadBaseNodes();
            treeView1.EndUpdate();
            treeView1.Refresh();
        }

        /// <summary>
        /// Roots are the entries with the smallest ParentID, which is 0 for lists built here.
        /// csTotal is reset because getChildren recounts it on every build.
        /// </summary>
        private void LoadBaseNodes()
        {
            try
            {
                int parentID = 0;
                this.csTotal = 0;
                foreach (TreeCategoryLoc item in treeItems)
                {
                    if (item.ParentID < parentID) parentID = item.ParentID;
                }
                foreach (TreeCategoryLoc item in treeItems)
                {
                    if (item.ParentID == parentID)
                    {
                        TreeNode tn = treeView1.Nodes.Add(item.NodeText);
                        tn.Tag = item;
                        // Category entries have an empty locationText, so root nodes get Name "".
                        tn.Name = item.locationText;
                        getChildren(tn);
                    }
                }
            }
            catch (Exception ex)
            { Debug.Print("Error processing '{0}'", ex.Message); }
        }

        /// <summary>
        /// Adds one level only, scanning all of treeItems for each root. Every child whose location
        /// is not "disabled" adds to csTotal.
        /// </summary>
        private void getChildren(TreeNode node)
        {
            try
            {
                TreeNode tn = null;
                TreeCategoryLoc parentItem = (TreeCategoryLoc)node.Tag;

                foreach (TreeCategoryLoc item in treeItems)
                {
                    if (item.ParentID == parentItem.ID)
                    {
                        tn = node.Nodes.Add(item.NodeText);
                        tn.Tag = item;
                        tn.Name = item.locationText;
                        if (item.locationText == "disabled")
                        {
                            tn.ForeColor = System.Drawing.Color.Red;
                        }
                        else
                        {
                            csTotal = csTotal + 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            { Debug.Print("Error processing '{0}'", ex.Message); }
        }

        /// <summary>
        /// Returns a new list holding the first entry for each NodeText, in input order; later
        /// entries with the same text are dropped.
        /// </summary>
        static List<TreeCategoryLoc> removeDuplicates(List<TreeCategoryLoc> inputList)
        {
            List<TreeCategoryLoc> uniqueList = new List<TreeCategoryLoc>();
            int i = 0;
            foreach (TreeCategoryLoc item in inputList)
            {
                if (!Contains(uniqueList, item.NodeText))
                {
                    i = i + 1;
                    uniqueList.Add(item);
                }
            }
            return uniqueList;
        }

        /// <summary>
        /// Does a linear scan using string ==, which is an ordinal, case-sensitive comparison.
        /// </summary>
        static bool Contains(List<TreeCategoryLoc> list, string comparedValue)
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

        /// <summary>
        /// Unchecks both levels and resets the counter to 0. Setting Checked in code does not raise
        /// NodeMouseClick, so selectAllParent does not run.
        /// </summary>
        private void btnClearAll_Click(object sender, EventArgs e)
        {
            foreach (System.Windows.Forms.TreeNode nd in treeView1.Nodes)
            {
                nd.Checked = false;
                foreach (System.Windows.Forms.TreeNode child in nd.Nodes)
                {
                    child.Checked = false;
                }

            }
            treeView1.EndUpdate();
            this.selectedFamiliesCount = 0;
            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
            this.lblSelectedFams.Refresh();
        }

        /// <summary>
        /// Category nodes have Name "", so they are always checked. The counter becomes csTotal,
        /// the number of family nodes that are not disabled.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            foreach (System.Windows.Forms.TreeNode nd in treeView1.Nodes)
            {
                if (nd.Name == "disabled")
                {
                    nd.Checked = false;
                }
                else
                {
                    nd.Checked = true;
                }
                    
                foreach (System.Windows.Forms.TreeNode child in nd.Nodes)
                {
                    if (child.Name == "disabled")
                    {
                        child.Checked = false;
                    }
                    else
                    {
                        child.Checked = true;
                    }
                   
                }
            }

            treeView1.EndUpdate();
            this.selectedFamiliesCount = this.csTotal;
            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
        }

        /// <summary>
        /// Handles clicks on a node's checkbox and uses the node's current Checked value. A
        /// category click cascades to its children, while a family click keeps the parent and the
        /// counter in step.
        /// </summary>
        private void selectAllParent(Object sender, TreeNodeMouseClickEventArgs e)
        {
            // Clicks on the label or elsewhere in the row are ignored; only the checkbox (state
            // image) counts.
            if (treeView1.HitTest(e.Location).Location != TreeViewHitTestLocations.StateImage)
            {
                return;
            }
            // For a family node this does nothing, since it has no children.
            SetChildrenChecked(e.Node, e.Node.Checked);
            // for checking the parent nodes if all children checked not just child 
            if (e.Node.Parent != null)
            {
                // Reverts a disabled family at once and explains why, without changing the
                // counter.
                if (e.Node.Name == "disabled")
                {
                    e.Node.Checked = false;
                    MessageBox.Show("This family cannot be reloaded as it doesn't exist in CalroNor!");
                }
                else
                {
                    // Compares every sibling, the clicked node included, with the clicked node's
                    // state. For example, checking the third of three families when two are
                    // already checked makes allChecked true, so the category is checked too.
                    bool allChecked = true;
                    foreach (TreeNode node in e.Node.Parent.Nodes)
                    {
                        if (node.Checked != e.Node.Checked)
                        {
                            allChecked = false;
                            break;
                        }
                    }
                    if (allChecked)
                    {
                        e.Node.Parent.Checked = e.Node.Checked;
                        if (e.Node.Checked)
                        {
                            this.selectedFamiliesCount = this.selectedFamiliesCount + 1;
                            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
                            this.lblSelectedFams.Refresh();
                        }
                        else
                        {
                            this.selectedFamiliesCount = this.selectedFamiliesCount - 1;
                            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
                            this.lblSelectedFams.Refresh();
                        }
                    }
                    else
                    {
                        // Both branches change the counter by one in the same direction; they
                        // differ only in whether the parent's box is updated.
                        if (e.Node.Checked)
                        { 
                            this.selectedFamiliesCount = this.selectedFamiliesCount + 1;
                            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
                            this.lblSelectedFams.Refresh();
                        }
                        else
                        {
                            this.selectedFamiliesCount = this.selectedFamiliesCount - 1;
                            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
                            this.lblSelectedFams.Refresh();
                        }
                    }
                }
            }
            treeView1.EndUpdate();
        }

        /// <summary>
        /// Changes only children whose state differs, so the counter moves once per node that
        /// actually changes. Disabled children are forced off without counting. For example,
        /// checking a category with 4 families, one disabled and one already checked, adds 2.
        /// </summary>
        private void SetChildrenChecked(TreeNode treeNode, bool checkedState)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                if(node.Checked != checkedState)
                {
                    if (node.Name == "disabled")
                    {
                        node.Checked = false;
                    }
                    else
                    {
                        if (checkedState == false)
                        {
                            this.selectedFamiliesCount = this.selectedFamiliesCount - 1;
                            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
                            this.lblSelectedFams.Refresh();
                        }
                        else
                        {
                            this.selectedFamiliesCount = this.selectedFamiliesCount + 1;
                            this.lblSelectedFams.Text = selectedFamiliesCount.ToString();
                            this.lblSelectedFams.Refresh();
                        }
                        node.Checked = checkedState;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the bar from the reported percentage and converts UserState to a DateTime.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;
            DateTime date1 = Convert.ToDateTime(e.UserState);
        }
        /// <summary>
        /// Reports cancellation first, then any error, and otherwise the Result text.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            // Error will be null if ran successfully.
            if (e.Cancelled)
            {

                MessageBox.Show("The task has been cancelled");

            }
            else if (e.Error != null)
            {

                MessageBox.Show("Error. Details: " + (e.Error).ToString());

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
        /// Counts only checked nodes at the second level; checked category nodes are not counted.
        /// </summary>
        public static int CountChildrenCheckedNodes(TreeView treeView1)
        {

            int count = 0;
            // scan for checked nodes


            foreach (TreeNode treeNodeParent in treeView1.Nodes)
            {
                foreach (TreeNode treeNodeChild in treeNodeParent.Nodes)
                {
                    if (treeNodeChild.Checked)
                    {
                        count = count + 1;
                    }
                }
            }


            return count;
        }

        /// <summary>
        /// Divides by 1024 twice in float, so fractions are kept: 1048576 bytes gives 1.0 and
        /// 1572864 gives 1.5.
        /// </summary>
        private static double ConvertBytesToMegabytes(long bytes)
        {
            return ((bytes / 1024f) / 1024f);
        }
        #endregion

        /// <summary>
        /// Both branches clear items and treeItems first, because both loaders append to items;
        /// otherwise categories from the previous build would carry over. Checked shows only
        /// available families through loadData; unchecked rebuilds the full list through
        /// loadAllProjectData.
        /// </summary>
        private void chkShowAvailable_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkShowAvailable.Checked)
            {
                treeItems.Clear(); items.Clear();
                this.selectedFamiliesCount = 0;
                this.csTotal = 0;
                this.projectTotal = 0;
                this.totalNotInCs = 0;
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
                treeItems.Clear(); items.Clear();
                this.selectedFamiliesCount = 0;
                this.csTotal = 0;
                this.projectTotal = 0;
                this.totalNotInCs = 0;
                treeView1.Nodes.Clear();
                treeView1.BeginUpdate();
                lblFamiliesInCs.Text = "0"; lblFamiliesInCs.Refresh();
                lblNotInCs.Text = "0"; lblNotInCs.Refresh();
                lblSelectedFams.Text = "0"; lblSelectedFams.Refresh();
                lblTotalFamiliesInProj.Text = "0"; lblTotalFamiliesInProj.Refresh();
                rApp = loadAllProjectData(rApp, dvCs);
                treeView1.EndUpdate();
            }

        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }
    }

}
