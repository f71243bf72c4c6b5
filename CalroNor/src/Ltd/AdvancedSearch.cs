/*
 * Runs an advanced search over the central library table for the main window. The dialog collects
 * category, version, file name, keyword and type parameter criteria, and button1_Click turns them
 * into a DataView row filter. When parameter text is given, a BackgroundWorker walks every row
 * that filter leaves, reads the .txt and .xml type data beside each item into one
 * Type/Parameter/Value table, and adds an exclusion clause for each item with no matching entry.
 * The view dv, advancedRowFilter and matchFound are shared by the click handler, the worker and
 * its completion handlers, so dv must be fully built before RunWorkerAsync, and no second search
 * may start while the worker is busy. MainForm_BackgroundWorkFinished or updateGrid then rebinds
 * the main window's grid or thumbnail panel to dv.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Linq;



namespace CalroNor.Ltd
{
    /// <summary>
    /// Dialog form that writes its results into controls owned by the main window: the grid, its
    /// binding source, the thumbnail panel and the row count label. All of these are handed in
    /// through the constructor rather than created here.
    /// </summary>
    public class AdvancedSearch : System.Windows.Forms.Form
    {

        #region Variables
        /// <summary>
        /// View over the first table of the central data set. button1_Click replaces it on each
        /// search, the worker extends its RowFilter, and both rebind paths read it.
        /// </summary>
        private DataView dv;
        private System.ComponentModel.BackgroundWorker backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
        /// <summary>
        /// Folder of the running assembly, where revitCategories.xml is read from.
        /// </summary>
        private static string xmlPath = Path.GetDirectoryName(typeof(AdvancedSearch).Assembly.Location);
        /// <summary>
        /// Clauses of the form " and ( c_Id &lt;&gt; x and f_Id &lt;&gt; y ) ", collected by the
        /// worker for items without a parameter match. It is reset to empty before each search and
        /// appended to dv.RowFilter once the worker's loop ends.
        /// </summary>
        private string advancedRowFilter;
        private string viewFilterStr = "";
        /// <summary>
        /// Status clause appended to every category filter; button1_Click sets it to " and f_status
        /// = 'Approved'".
        /// </summary>
        private string viewQueryStr = "";
        private DataSet dsCentralFamilies;
        /// <summary>
        /// Result of the parameter test for the row the worker is currently on. It is overwritten
        /// on every row, so it carries no meaning from one row to the next.
        /// </summary>
        private bool matchFound = false;
        /// <summary>
        /// Keyword and file name text with each single quote doubled, which is how a quote is
        /// written inside a DataView filter string literal.
        /// </summary>
        private string textBStr = "";
        private string textBFileNameStr = "";
        /// <summary>
        /// Appended at the very end of each category filter; button1_Click sets it to an empty
        /// string.
        /// </summary>
        private string standAloneRestrict = "";
        /// <summary>
        /// Either empty or "not". Placed before like, it lets the same clause text serve both
        /// contains and does not contain.
        /// </summary>
        private string keywordsContains = "";
        private string fileNameContains = "";
        /// <summary>
        /// Read from cbParameterName and cbParameterType on each search. False means the typed text
        /// must be absent from the Parameter or Type column.
        /// </summary>
        private bool paramNameContains = true;
        private bool paramTypeContains = true;
        private System.Data.DataSet dsAllCats = new System.Data.DataSet("categories");
        /// <summary>
        /// First table of revitCategories.xml, with a placeholder row added, feeding comboBox1.
        /// </summary>
        private DataTable dtAllCats = new DataTable();
        private DataColumn[] keyColumns;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private Form1 f1;
        private ThumbnailController m_Controller;
        private DataGridView dataGridView2;
        private Label numRowsLbl;
        private BindingSource bsFamilies;
        /// <summary>
        /// View mode of the main window. "image" rebuilds thumbnails through m_Controller into
        /// flowLayoutPanel1; any other value shows dataGridView2.
        /// </summary>
        private string currentGrid;

        #region event BackgroundWorkFinished
        /// <summary>
        /// Raised from RunWorkerCompleted after a finished or cancelled run.
        /// MainForm_BackgroundWorkFinished handles it to rebind the main window.
        /// </summary>
        private event EventHandler BackgroundWorkFinished;
        ///<summary>
        ///Occurs when the BackgroundWork has been completed.
        ///</summary>
        #endregion //BackgroundWorkFinished
        /// <summary>
        /// Contains all the datacolumns with associated numbers
        /// </summary>
        private Hashtable _dataColumns;
        #endregion // Variables

       
        #region Windows routines
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cbParameterType;
		/// <summary>
		/// txtBParameterType is the "Type Name" box and is matched against the Type column. Its
		/// contains / does not contain switch is cbParameterType, which is read into
		/// paramTypeContains.
		/// </summary>
		private System.Windows.Forms.TextBox txtBParameterType;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox chk2013;
		private System.Windows.Forms.CheckBox chk2012;
		private System.Windows.Forms.CheckBox chkUnknown;
		private System.Windows.Forms.CheckBox chk2011;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtBkeywords;
        /// <summary>
        /// txtBParameterName is the "Parameter Name" box and is matched against the Parameter
        /// column. Its switch is cbParameterName, which is read into paramNameContains.
        /// </summary>
        private System.Windows.Forms.TextBox txtBParameterName;
        private System.Windows.Forms.ComboBox cbParameterName;
        private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtBParameterValue;
		private System.Windows.Forms.ComboBox cbParameterValue;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
		private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ComboBox cbKeywords;
        private System.Windows.Forms.ComboBox cbFileName;
        private System.Windows.Forms.TextBox txtBFileName;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.CheckBox chkIncludeTypeCat;
        private System.Windows.Forms.CheckBox chkIncludeTypeParameters;



        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Wires the worker and the completion event, stores the main window's controls for later
        /// rebinding, and fills the category list. If revitCategories.xml cannot be read, the
        /// exception leaves the constructor and no dialog is created.
        /// </summary>
        public AdvancedSearch(
            Form1 form1, bool isStandalone, string firstName, string lastName, TreeView treeView1,
            string currentView, bool isCentralLib, string localFilePath,
            DataSet dsCentral, DataSet dsFamilies, DataSet dsCentralSecondaryFamilies,
            DataGridView dg2, string curGrid,
            System.Windows.Forms.FlowLayoutPanel flp,
            ThumbnailController m_cont, long numRows, Label numLbl, bool blockImageRefresh,
            BindingSource bs)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // own event for signaling background worker finished
            BackgroundWorkFinished += new EventHandler(MainForm_BackgroundWorkFinished);

            // _dataColumns maps column names such as Location, c_Id and f_Id to positions. The
            // worker converts each value with Convert.ToInt32 and uses it to index the row view.
            SetDataColumns dataColumnNums = new SetDataColumns();
            // set hte data columns in a hashtable for quicker searching
            _dataColumns = dataColumnNums.returnDataColumns();

            //
            // Setup the Background Worker
            //
            backgroundWorker1 = new BackgroundWorker();
            // Cancellation must be enabled for CancelAsync from the Cancel button to set
            // CancellationPending. Progress reporting must be enabled, or the ReportProgress calls
            // in DoWork throw.
            backgroundWorker1.WorkerSupportsCancellation = true;
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = true;

            // Index 0 of each match combo is "contains", so every search starts in contains mode.
            cbParameterType.SelectedIndex = 0;
            cbParameterName.SelectedIndex = 0;
            cbParameterValue.SelectedIndex = 0;
            cbFileName.SelectedIndex = 0;
            cbKeywords.SelectedIndex = 0;
            f1 = form1;
            flowLayoutPanel1 = flp;
            dataGridView2 = dg2;
            m_Controller = m_cont;
            numRowsLbl = numLbl;
            bsFamilies = bs;
            currentGrid = curGrid;
            dsCentralFamilies = dsCentral;
            // create the dataset for the category listbox
            // revitCategories.xml must hold its categories in the first table, with a column named
            // f_Category.
            dsAllCats.ReadXml(xmlPath + "\\revitCategories.xml");
            dtAllCats = dsAllCats.Tables[0];

            // nice to be selected first, will be sorted once through the system
            keyColumns = new DataColumn[] { dtAllCats.Columns["f_Category"] };

            // add select all for begin
            DataRow drAll = dtAllCats.NewRow();
            // Placeholder entry. Search rejects index 0 of comboBox1, so only an item past the
            // first entry of the sorted list counts as a chosen category.
            drAll["f_Category"] = "....Select Category....";
            dtAllCats.Rows.Add(drAll);
            dtAllCats.DefaultView.Sort = "f_Category";

            // ToTable(true, ...) keeps distinct f_Category values in the sorted order of the
            // default view, so a category listed twice in the file appears once. comboBox1 binds
            // to a fresh view over that copy.
            comboBox1.DataSource = new System.Data.DataView(dtAllCats.DefaultView.ToTable(true, new string[] { "f_Category" }));
            comboBox1.DisplayMember = "f_Category";
            comboBox1.ValueMember = "f_Category";
        }

        #endregion

        #region Windows Routine event methods
        /// <summary>
        /// In here happens what needs to be happening after the background worker is done.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_BackgroundWorkFinished(object sender, EventArgs e)
        {
            // Runs on the UI thread, because RunWorkerCompleted is raised on the thread that
            // started the worker. That is why the controls below can be touched directly.
            progressBar1.Value = 0;
            this.button4.Enabled = true;
            this.lblStatus.Text = "Search Complete!";
            // The filter is read before rebinding and written back afterwards. This way dv keeps
            // the filter the search built, including the worker's exclusions, whatever the
            // rebinding does to the view.
            string rowFilter = dv.RowFilter;
            bsFamilies.DataSource = dv;
            dataGridView2.DataSource = bsFamilies;
            dv.RowFilter = rowFilter;
            // clearing the tab pages for an updated search
            flowLayoutPanel1.Controls.Clear();
            // reset of the thumbnailcontroller
            m_Controller.RowIndexStart = 0;
            m_Controller.NumberOfIntervals = 1;
            // Thumbnails are rebuilt only in image mode; in grid mode the rebound dataGridView2 is
            // enough.
            if (currentGrid == "image")
                AddFolder();

            // now bringing the flowlayoutpanel to the front again
            (currentGrid == "image" ? (Control)flowLayoutPanel1 : dataGridView2).BringToFront();
            // With 42 rows left in dv this reads "42 Library items".
            numRowsLbl.Text = (dv.Count + " Library items");
        }

        /// <summary>
        /// Add a new folder to current browser at index.
        /// </summary>
        public void AddFolder()
        {
            // Hands the rebound grid to the thumbnail controller, which builds the images from its
            // rows, and enables Cancel.
            m_Controller.AddFolder(dataGridView2);
            this.btnCancel.Enabled = true;
        }

        /// <summary>
        /// The Background Worker has reported a progress
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            int value = e.ProgressPercentage;
            // DoWork reports the running row count, not a percentage. Rows 1 to 100 move the bar
            // to 1 through 100, from row 101 on the bar shows 0, and the final ReportProgress(100)
            // fills it.
            this.progressBar1.Value = (value > 100 ? 0 : value);
            DateTime theDate = Convert.ToDateTime(e.UserState);
        }

        /// <summary>
        /// The background worker has finished his work
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled run still raises BackgroundWorkFinished, so the main window is refreshed
            // either way. A failed run leaves the main window as it was.
            if (e.Cancelled == true)
            {
                // After this message, control falls through to raise BackgroundWorkFinished.
                // DoWork returned before adding advancedRowFilter, so the grid shows the category
                // and keyword filter without any parameter exclusions.
                MessageBox.Show("The search has been cancelled");
            }
            else if (e.Error != null)
            {
                // e.Error holds any exception DoWork let through, for example one from getTxtData.
                // The Close button and the status are restored here because the finished event is
                // skipped.
                MessageBox.Show("The search has failed: " + e.Error.Message);
                progressBar1.Value = 0;
                this.button4.Enabled = true;
                this.lblStatus.Text = "Search Failed!";
                return;
            }
            if (BackgroundWorkFinished != null)
            {
                BackgroundWorkFinished(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The background worker hat started his work
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread. For each row in dv it loads the item's type data,
            // tests it against the parameter boxes, and records an exclusion clause when nothing
            // matches. dv itself is filtered only after the loop, so the growing filter never
            // changes the rows being iterated.
            BackgroundWorker worker = sender as BackgroundWorker;

            // start the timer  - outputs the time component to test the speed of the search process
            DateTime startTime = DateTime.Now;


            e.Result = "";
            int count = 0;
            foreach (DataRowView drv in dv)
            {
                count++;

                // Each row reports its 1-based count as the percentage, together with the current
                // time. Combined with the 50 ms pause below, 200 rows take at least ten seconds.
                worker.ReportProgress(count, DateTime.Now);
                // Wait 50 milliseconds.
                System.Threading.Thread.Sleep(50);

                // Stop the thread if the user clicks the Stop button.
                if (worker.CancellationPending == true)
                {
                    // Setting e.Cancel makes RunWorkerCompleted see Cancelled as true. Returning
                    // here skips the final merge of advancedRowFilter into dv.
                    e.Cancel = true;
                    return;
                }

                // The Location value is mapped onto the file store by getAbsoluteRelativePath and
                // its extension is swapped. A location ending in Door.rfa gives Door.txt in the
                // same folder here, and Door.xml on the next line.
                string txtFilePath = Path.GetDirectoryName(getAbsoluteRelativePath(drv[Convert.ToInt32(_dataColumns["Location"])].ToString(), Variables.centralFileStorePath)) + "\\" + Path.GetFileNameWithoutExtension(getAbsoluteRelativePath(drv[Convert.ToInt32(_dataColumns["Location"])].ToString(), Variables.centralFileStorePath)) + ".txt";
                string xmlFilePath = Path.GetDirectoryName(getAbsoluteRelativePath(drv[Convert.ToInt32(_dataColumns["Location"])].ToString(), Variables.centralFileStorePath)) + "\\" + Path.GetFileNameWithoutExtension(getAbsoluteRelativePath(drv[Convert.ToInt32(_dataColumns["Location"])].ToString(), Variables.centralFileStorePath)) + ".xml";
                string dataTableName = "typeCat";

                // Both start empty, so the merge below still works when a file is missing or its
                // checkbox is off.
                DataSet dsTxt = new DataSet();
                DataSet dsXml = new DataSet();

                // The .txt file is read only when Include Type Catalogues is checked, and the .xml
                // file only when Include Type Parameters is checked.
                if (File.Exists(txtFilePath) && chkIncludeTypeCat.Checked)
                {
                    dsTxt = getTxtData(txtFilePath, dataTableName);
                }
                if (File.Exists(xmlFilePath) && chkIncludeTypeParameters.Checked)
                {
                    dsXml = getXmlData(xmlFilePath, dataTableName);
                }

                // Merge folds the XML rows into the typeCat table of dsTxt, creating that table
                // when the text file gave none. If neither file was read, Tables[dataTableName]
                // yields null, AsEnumerable throws, and the catch of the chosen branch sets
                // matchFound to false, so the item is excluded.
                dsTxt.Merge(dsXml);

                // tried 5 different ways but eventually this LINQ to dataset method worked,
                // that was the only way because there is no answer for string.equals(string s, StringComarisor) for linq to dataset 
                if ((txtBParameterType.Text.Length > 0 && txtBParameterName.Text.Length > 0 && txtBParameterValue.Text.Length > 0))
                {
                    // First case: type, name and value all given. The starting query wants all
                    // three columns to contain their text, compared case-insensitively through
                    // ToLower on both sides. The branches below swap in a negated Type and/or
                    // Parameter test for "does not contain"; Value is never negated because
                    // cbParameterValue offers only "contains".
                    try
                    {

                        // A match needs one single row to pass every test. With type Door 900,
                        // name Width and value 900, a row (Door 900, Width, 900) counts; Width and
                        // 900 spread over two different rows do not.
                        var row = from r in dsTxt.Tables[dataTableName].AsEnumerable()
                                  where r.Field<string>("Type").ToLower().Contains(txtBParameterType.Text.ToLower())
                                  && r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                  && r.Field<string>("Value").ToLower().Contains(txtBParameterValue.Text.ToLower())
                                  select r;
                        // can probably merge the next two "if" statements
                        if (paramNameContains == true && paramTypeContains == false)
                        {
                            // Type does not contain, name contains. For example, type text Steel
                            // rejects rows whose Type holds "steel", but a row whose Parameter and
                            // Value contain their texts is still required.
                            row = from r in dsTxt.Tables[dataTableName].AsEnumerable()
                                  where !r.Field<string>("Type").ToLower().Contains(txtBParameterType.Text.ToLower())
                                  && r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                  && r.Field<string>("Value").ToLower().Contains(txtBParameterValue.Text.ToLower())
                                  select r;
                        }
                        else if (paramNameContains == false && paramTypeContains == true)
                        {
                            row = from r in dsTxt.Tables[dataTableName].AsEnumerable()
                                  where r.Field<string>("Type").ToLower().Contains(txtBParameterType.Text.ToLower())
                                  && !r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                  && r.Field<string>("Value").ToLower().Contains(txtBParameterValue.Text.ToLower())
                                  select r;
                        }
                        else if (paramNameContains == false && paramTypeContains == false)
                        {
                            row = from r in dsTxt.Tables[dataTableName].AsEnumerable()
                                  where !r.Field<string>("Type").ToLower().Contains(txtBParameterType.Text.ToLower())
                                  && !r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                  && r.Field<string>("Value").ToLower().Contains(txtBParameterValue.Text.ToLower())
                                  select r;
                        }



                        // One qualifying row is enough to keep the library item.
                        if (row.Count() > 0)
                        {
                            this.matchFound = true;
                        }
                        else
                        {
                            this.matchFound = false;
                        }
                    }
                    catch
                    {
                        // Any exception while querying counts as no match. Examples are a missing
                        // typeCat table or a null cell reaching ToLower.
                        this.matchFound = false;
                    }
                }
                else if ((txtBParameterType.Text.Length > 0 && txtBParameterName.Text.Length > 0 && txtBParameterValue.Text.Length < 1))
                {
                    // Second case: type and name given, value empty. It uses the same contains /
                    // does not contain combinations as above, without a Value test.
                    try
                    {
                        var row = from r in dsTxt.Tables[dataTableName].AsEnumerable()
                                  where r.Field<string>("Type").ToLower().Contains(txtBParameterType.Text.ToLower())
                                  && r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                  select r;
                        if (paramNameContains == true && paramTypeContains == false)
                        {
                            row = from r in dsTxt.Tables[dataTableName].AsEnumerable()
                                  where !r.Field<string>("Type").ToLower().Contains(txtBParameterType.Text.ToLower())
                                  && r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                  select r;
                        }
                        else if (paramNameContains == false && paramTypeContains == true)
                        {
                            row = from r in dsTxt.Tables[dataTableName].AsEnumerable()
                                  where r.Field<string>("Type").ToLower().Contains(txtBParameterType.Text.ToLower())
                                  && !r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                  select r;
                        }
                        else if (paramNameContains == false && paramTypeContains == false)
                        {
                            row = from r in dsTxt.Tables[dataTableName].AsEnumerable()
                                  where !r.Field<string>("Type").ToLower().Contains(txtBParameterType.Text.ToLower())
                                  && !r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                  select r;
                        }

                        if (row.Count() > 0)
                        {
                            this.matchFound = true;
                        }
                        else
                        {
                            this.matchFound = false;
                        }
                    }
                    catch
                    {
                        this.matchFound = false;
                    }
                }
                else if ((txtBParameterType.Text.Length > 0 && txtBParameterName.Text.Length < 1 && txtBParameterValue.Text.Length < 1))
                {
                    // Third case: type only. Only paramTypeContains matters here; the name switch
                    // is ignored.
                    try
                    {
                        var row = from r in dsTxt.Tables[dataTableName].AsEnumerable()
                                  where r.Field<string>("Type").ToLower().Contains(txtBParameterType.Text.ToLower())
                                  select r;

                        if (paramTypeContains == false)
                        {
                            row = from r in dsTxt.Tables[dataTableName].AsEnumerable()
                                  where !r.Field<string>("Type").ToLower().Contains(txtBParameterType.Text.ToLower())
                                  select r;
                        }

                        if (row.Count() > 0)
                        {
                            this.matchFound = true;
                        }
                        else
                        {
                            this.matchFound = false;
                        }
                    }
                    catch
                    {
                        this.matchFound = false;
                    }
                }
                else if ((txtBParameterType.Text.Length < 1 && txtBParameterName.Text.Length > 0 && txtBParameterValue.Text.Length < 1))
                {
                    // Fourth case: name only, so only paramNameContains matters.
                    try
                    {
                        var row = from r in dsTxt.Tables[dataTableName].AsEnumerable()
                                  where r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                  select r;

                        if (paramNameContains == false)
                        {
                            row = from r in dsTxt.Tables[dataTableName].AsEnumerable()
                                  where !r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                  select r;
                        }

                        if (row.Count() > 0)
                        {
                            this.matchFound = true;
                        }
                        else
                        {
                            this.matchFound = false;
                        }
                    }
                    catch
                    {
                        this.matchFound = false;
                    }
                }
                else if ((txtBParameterType.Text.Length < 1 && txtBParameterName.Text.Length > 0 && txtBParameterValue.Text.Length > 0))
                {
                    // Fifth case: name and value without type. These five cases cover every
                    // combination button1_Click lets through: a value without a name is rejected
                    // there, and a search with all three boxes empty never starts the worker.
                    try
                    {
                        var row = from r in dsTxt.Tables[dataTableName].AsEnumerable()
                                  where r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                  && r.Field<string>("Value").ToLower().Contains(txtBParameterValue.Text.ToLower())
                                  select r;

                        if (paramNameContains == false)
                        {
                            row = from r in dsTxt.Tables[dataTableName].AsEnumerable()
                                  where !r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                  && r.Field<string>("Value").ToLower().Contains(txtBParameterValue.Text.ToLower())
                                  select r;
                        }

                        if (row.Count() > 0)
                        {
                            this.matchFound = true;
                        }
                        else
                        {
                            this.matchFound = false;
                        }
                    }
                    catch
                    {
                        this.matchFound = false;
                    }
                }




                // An exclusion is written only when a type data checkbox is on; the worker only
                // starts in that state. The clause drops every row whose c_Id equals this row's
                // c_Id or whose f_Id equals this row's f_Id. With c_Id 12 and f_Id 7 it reads "
                // and ( c_Id <> 12 and f_Id <> 7 ) ".
                if (this.matchFound == false && (chkIncludeTypeParameters.Checked == true || chkIncludeTypeCat.Checked == true))
                {
                    // matches not found so ensure that they are removed
                    this.advancedRowFilter = this.advancedRowFilter + " and ( c_Id <> " + drv[Convert.ToInt32(_dataColumns["c_Id"])].ToString() + " and f_Id <> " + drv[Convert.ToInt32(_dataColumns["f_Id"])].ToString() + " ) ";

                }
            }
            // 100% completion after row loop
            worker.ReportProgress(100);


            TimeSpan span = DateTime.Now - startTime;

            e.Result = "Duration: " + span.TotalMilliseconds.ToString() + " ms.";
            // Each clause begins with " and ", so all of them chain directly onto the filter built
            // by button1_Click in a single assignment.
            dv.RowFilter = dv.RowFilter + advancedRowFilter;
        }

        /// <summary>
        /// Update using thread safe update of the grid - have to have this because of the streaming searching
        /// </summary>
        public void updateGrid()
        {
            // Called directly from button1_Click when no background scan is needed. If it is ever
            // called off the UI thread, Invoke reruns it synchronously on the UI thread, so the
            // else branch always runs there.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(updateGrid));
            }
            else
            {
                // Same rebinding steps as MainForm_BackgroundWorkFinished, without the status and
                // button updates, which the caller does.
                string rowFilter = dv.RowFilter;
                bsFamilies.DataSource = dv;
                dataGridView2.DataSource = bsFamilies;
                dv.RowFilter = rowFilter;
                flowLayoutPanel1.Controls.Clear();
                // reset of the thumbnailcontroller
                m_Controller.RowIndexStart = 0;
                m_Controller.NumberOfIntervals = 1;
                if (currentGrid == "image")
                    AddFolder();

                // now bringing the flowlayoutpanel to the front again
                (currentGrid == "image" ? (Control)flowLayoutPanel1 : dataGridView2).BringToFront();
                numRowsLbl.Text = (dv.Count + " Library items");
            }
        }

        /// <summary>
        /// Cancel background worker especially when the search freezes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butCancel_Click(object sender, EventArgs e)
        {
            // CancelAsync only sets CancellationPending. The worker notices it at the next row,
            // after its 50 ms pause.
            backgroundWorker1.CancelAsync();
        }
        #endregion

        #region Button and other Event routines
		/// <summary>
		/// Validates the input and builds the version, keyword, file name and category filter into
		/// dv.RowFilter. It then either starts the background parameter scan or rebinds the main
		/// window at once. The worker and the rebind handlers read the fields set here, so all of
		/// them are reset on every click.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
            // A running search reads dv and advancedRowFilter until it ends, so no new one starts
            // before then.
            if (backgroundWorker1.IsBusy)
            {
                MessageBox.Show("A search is already in progress!");
                return;
            }
            // Index 0 is treated as no category chosen.
            if (comboBox1.SelectedIndex > 0)
            {
                errorProvider1.SetError(comboBox1, string.Empty);
            }
            else
            {
                errorProvider1.SetError(comboBox1, "You must select a category!");
                return;
            }



            // Leaving all five boxes empty is allowed; the search then filters by category and
            // version alone.
            if (txtBParameterType.Text == string.Empty & txtBParameterName.Text == string.Empty & txtBkeywords.Text == string.Empty & txtBFileName.Text == string.Empty & txtBParameterValue.Text == string.Empty)
            {
                errorProvider1.SetError(txtBParameterType, string.Empty);
                errorProvider1.SetError(txtBParameterName, string.Empty);
            }
            else if ((txtBParameterName.Text == string.Empty && txtBParameterValue.Text != string.Empty))
            {
                // A parameter value can only be searched together with a parameter name, which is
                // the text in txtBParameterName.
                errorProvider1.SetError(txtBParameterName, "You must specify a Parameter Name Before searching a Parameter Value!");
                return;
            }
            else
            {
                errorProvider1.SetError(txtBParameterType, string.Empty);
                errorProvider1.SetError(txtBParameterName, string.Empty);
            }

            // The main window is made at least 640 high so the results fit.
            if (f1.Height < 640)
            {
                f1.Height = 640;
            }


            // for searching
            this.button4.Enabled = false;
            // Close stays disabled until a rebind or a failure re-enables it.
            this.lblStatus.Text = "Reading Library...";


            // O'Brien becomes O''Brien, which the filter parser reads back as O'Brien.
            textBStr = txtBkeywords.Text.Replace("'", "''");
            textBFileNameStr = txtBFileName.Text.Replace("'", "''");
            standAloneRestrict = "";
            keywordsContains = "";
            fileNameContains = "";
            paramNameContains = true;
            paramTypeContains = true;


            // Only the exact text "contains" counts as contains; "does not contain" sets the flag
            // to false.
            if (cbParameterType.Text == "contains")
            {
                paramTypeContains = true;
            }
            else
            {
                paramTypeContains = false;
            }

            if (cbParameterName.Text == "contains")
            {
                paramNameContains = true;
            }
            else
            {
                paramNameContains = false;
            }

            // For file name and keywords the choice becomes text, "" or "not", which gives "like"
            // or "not like" in the clauses below.
            if (cbFileName.Text == "contains")
            {
                fileNameContains = "";
            }
            else
            {
                fileNameContains = "not";
            }

            if (cbKeywords.Text == "contains")
            {
                keywordsContains = "";
            }
            else
            {
                keywordsContains = "not";
            }

			viewFilterStr = "";
			viewQueryStr = "";



			viewFilterStr = "Approved";




			// Only items whose f_status is Approved are searched; this clause is appended to every
			// category filter below.
			viewQueryStr = " and f_status = '" + viewFilterStr + "'";

            StringBuilder versionQuery = new StringBuilder();
            StringBuilder unknownQuery = new StringBuilder();
            StringBuilder r2011Query = new StringBuilder();
            StringBuilder r2012Query = new StringBuilder();
            StringBuilder r2013Query = new StringBuilder();
            StringBuilder versionFilter = new StringBuilder();

            // Each of the 16 checkbox combinations lands in exactly one branch. All four boxes or
            // none give "1=1", which matches every row. The Unknown box stands for three values
            // (Revit 2009, Revit 2010 and <Unknown>), so Unknown plus 2012 gives five alternatives
            // joined by or.
            if ((chkUnknown.Checked == true && chk2013.Checked == true && chk2011.Checked == true && chk2012.Checked == true) ||
                          (chkUnknown.Checked == false && chk2013.Checked == false && chk2011.Checked == false && chk2012.Checked == false))
            {
                versionFilter.Append("1=1");
            }
            else if (chkUnknown.Checked == true && chk2013.Checked == true && chk2012.Checked == true)
            {
                versionFilter.Append("  f_Version = 'Revit 2010'  or f_Version = 'Revit 2013' or f_Version = 'Revit 2009' or f_Version = '<Unknown>' or f_Version = 'Revit 2012'  ");
            }
            else if (chkUnknown.Checked == true && chk2013.Checked == true && chk2011.Checked == true)
            {
                versionFilter.Append("  f_Version = 'Revit 2010' or f_Version = 'Revit 2013' or f_Version = 'Revit 2009' or f_Version = '<Unknown>' or f_Version = 'Revit 2011'  ");
            }
            else if (chkUnknown.Checked == true && chk2012.Checked == true && chk2011.Checked == true)
            {
                versionFilter.Append("  f_Version = 'Revit 2011'  or f_Version = 'Revit 2010' or f_Version = 'Revit 2009' or f_Version = '<Unknown>' or f_Version = 'Revit 2012'  ");
            }
            else if (chk2011.Checked == true && chk2013.Checked == true && chk2012.Checked == true)
            {
                versionFilter.Append("  f_Version = 'Revit 2011' or f_Version = 'Revit 2013' or f_Version = 'Revit 2012'  ");
            }
            else if (chk2013.Checked == true && chk2011.Checked == true)
            {
                versionFilter.Append("  f_Version = 'Revit 2011' or f_Version = 'Revit 2013'  ");
            }
            else if (chk2013.Checked == true && chk2012.Checked == true)
            {
                versionFilter.Append("  f_Version = 'Revit 2013' or f_Version = 'Revit 2012'  ");
            }
            else if (chk2013.Checked == true && chkUnknown.Checked == true)
            {
                versionFilter.Append("  f_Version = 'Revit 2010'  or f_Version = 'Revit 2013' or f_Version = 'Revit 2009' or f_Version = '<Unknown>'  ");
            }
            else if (chk2011.Checked == true && chk2012.Checked == true)
            {
                versionFilter.Append(" f_Version = 'Revit 2011' or f_Version = 'Revit 2012'  ");
            }
            else if (chk2012.Checked == true && chkUnknown.Checked == true)
            {
                versionFilter.Append(" f_Version = 'Revit 2012'  or f_Version = 'Revit 2010' or f_Version = 'Revit 2009' or f_Version = '<Unknown>'  ");
            }
            else if (chk2011.Checked == true && chkUnknown.Checked == true)
            {
                versionFilter.Append(" f_Version = 'Revit 2011' or f_Version = 'Revit 2010' or f_Version = 'Revit 2009' or f_Version = '<Unknown>'  ");
            }
            else if (chk2011.Checked == true)
            {
                versionFilter.Append("f_Version = 'Revit 2011'");
            }
            else if (chk2013.Checked == true)
            {
                versionFilter.Append("f_Version = 'Revit 2013'");
            }
            else if (chkUnknown.Checked == true)
            {
                versionFilter.Append("f_Version = 'Revit 2009' or f_Version = '<Unknown>'  or f_Version = 'Revit 2010'");
            }
            else if (chk2012.Checked == true)
            {
                versionFilter.Append("f_Version = 'Revit 2012'");
            }

            this.dv = new DataView();
            dv = null;
            // Each search starts from a fresh view over the first table of the central data set,
            // newest c_Id first, with no filter.
            dv = new DataView(dsCentralFamilies.Tables[0]);
            dv.Sort = "c_Id DESC";
            dv.RowFilter = "";

            char[] splitChar = { ' ' };
            // Splits on spaces into at most 10 pieces and drops empty ones. With twelve words, the
            // tenth piece holds words ten to twelve with their spaces and is matched as one
            // phrase.
            string[] splitArray = textBStr.Split(splitChar, 10, StringSplitOptions.RemoveEmptyEntries);
            int intLength = splitArray.Count();
            int intCount = 0;

            string[] splitArrayFileName = textBFileNameStr.Split(splitChar, 10, StringSplitOptions.RemoveEmptyEntries);
            int intLengthFileName = splitArrayFileName.Count();
            int intCountFileName = 0;

            // cats query
            //query to remove the file
            StringBuilder row = new StringBuilder();

            // query for keywords
            if (intLength == 1)
            {
                // With one keyword the clause is prefixed by the version filter, for example
                // "(f_Version = 'Revit 2012') and ( f_Keywords  like '%door%' )".
                if (versionFilter.ToString().Length > 0)
                {
                    row.Append("(" + versionFilter.ToString() + ") and ( f_Keywords " + keywordsContains + " like '%" + splitArray[0] + "%' )");
                }
                else
                {
                    row.Append("( f_Keywords " + keywordsContains + " like '%" + splitArray[0] + "%' )");
                }
            }
            else if (intLength > 1)
            {
                // Several keywords each need their own match, joined by and. "door steel" in
                // contains mode builds "( f_Keywords  like '%door%') and ( f_Keywords  like
                // '%steel%' )". The first item opens the clause, middle items close the previous
                // clause and open the next, and the last one closes it.
                row.Append("(");
                foreach (string item in splitArray)
                {
                    intCount = intCount + 1;
                    if (intCount == 1)
                    {
                        row.Append(" f_Keywords " + keywordsContains + " like '%" + item + "%'");
                    }
                    else if (intCount < (splitArray.Count()))
                    {
                        row.Append(") and ( f_Keywords " + keywordsContains + " like '%" + item + "%'");
                    }
                    else if (intCount == (splitArray.Count()))
                    {
                        row.Append(") and ( f_Keywords " + keywordsContains + " like '%" + item + "%' )");
                    }
                }
            }

            // query for fileName
            if (intLengthFileName == 1)
            {
                // File name clauses are joined to the keyword clauses with " and " only when
                // keywords were given, so the text never starts with a bare and.
                if (intLength > 0)
                {
                    row.Append(" and ( f_Name " + fileNameContains + " like '%" + splitArrayFileName[0] + "%' )");
                }
                else
                {
                    row.Append(" ( f_Name " + fileNameContains + " like '%" + splitArrayFileName[0] + "%' )");
                }
            }
            else if (intLengthFileName > 1)
            {
                if (intLength > 0)
                {
                    row.Append(" and ");
                }

                // Same opening and closing pattern as the keyword loop, applied to f_Name.
                row.Append("(");
                foreach (string item in splitArrayFileName)
                {
                    intCountFileName = intCountFileName + 1;
                    if (intCountFileName == 1)
                    {
                        row.Append(" f_Name " + fileNameContains + " like '%" + item + "%'");
                    }
                    else if (intCountFileName < (splitArrayFileName.Count()))
                    {
                        row.Append(") and ( f_Name " + fileNameContains + " like '%" + item + "%'");
                    }
                    else if (intCountFileName == (splitArrayFileName.Count()))
                    {
                        row.Append(") and ( f_Name " + fileNameContains + " like '%" + item + "%' )");
                    }
                }
            }


            try
            {
                // SelectedValue is the f_Category text of the chosen item; its quotes are doubled
                // the same way as the keyword text.
                string category = comboBox1.SelectedValue.ToString().Replace("'", "''");
                if (textBStr.Length > 0 || textBFileNameStr.Length > 0)
                {
                    if (versionFilter.ToString().Length > 0)
                    {
                        // The final filter joins, with and: the version filter, the keyword and
                        // file name clauses, the category, the approved status, the fixed f_Id
                        // exclusion, and standAloneRestrict.
                        dv.RowFilter = "(" + versionFilter.ToString() + ") and " + row.Append(" and ( f_Category = '" + category + "'  )").ToString() + viewQueryStr + " and f_Id not in (273) " + standAloneRestrict;
                    }
                    else
                    {
                        String rowFilter = row.Append(" and ( f_Category = '" + category + "'  )").ToString() + viewQueryStr + " and f_Id not in (273) " + standAloneRestrict;
                        dv.RowFilter = row.Append(" and ( f_Category = '" + category + "'  )").ToString() + viewQueryStr + " and f_Id not in (273) " + standAloneRestrict;
                    }
                }
                else
                {
                    if (versionFilter.ToString().Length > 0)
                    {
                        // No keyword or file name text. With all version boxes ticked and category
                        // Doors this gives "f_Category = 'Doors' and (1=1) and f_status =
                        // 'Approved' and f_Id not in (273) ".
                        dv.RowFilter = "f_Category = '" + category + "' and (" + versionFilter.ToString() + ")" + viewQueryStr + " and f_Id not in (273) " + standAloneRestrict;
                    }
                    else
                    {
                        dv.RowFilter = "f_Category = '" + category + "'" + viewQueryStr + " and f_Id not in (273) " + standAloneRestrict;
                    }
                }
            }
            catch (Exception)
            {
                // Setting RowFilter parses the expression, so a malformed one throws here. After
                // the message the search carries on with the empty filter set earlier, so every
                // row of the table is in the view.
                System.Windows.Forms.MessageBox.Show("Invalid query!");
            }

            // code to run background worker on categories
            string paramTypeSt = cbParameterType.Text;
            string paramNameSt = cbParameterName.Text;
            string paramValueSt = cbParameterValue.Text;

            // these will be used for querying the text and xml files for the data
            advancedRowFilter = "";
            // Both are reset so that no exclusion or match state from an earlier search carries
            // into this one.
            matchFound = false;

            // Type files are scanned in the background only when some parameter text is given.
            // Otherwise the main window is refreshed at once with the category and keyword filter.
            if ((this.txtBParameterType.Text.Length > 0 || this.txtBParameterName.Text.Length > 0 || this.txtBParameterValue.Text.Length > 0) && (this.chkIncludeTypeParameters.Checked == true || this.chkIncludeTypeCat.Checked == true))
            {
                this.lblStatus.Text = "Reading Parameters...";
                // RunWorkerAsync returns at once. DoWork then reads dv and the form's fields while
                // the dialog stays responsive.
                this.backgroundWorker1.RunWorkerAsync();
            }
            else
            {
                this.lblStatus.Text = "Search Complete!";
                // No scan is needed: updateGrid rebinds now, so the filter built above is the
                // whole result.
                updateGrid();
                this.button4.Enabled = true;
            }
		}

        /// <summary>
        /// update this method when the file store path changes
        /// </summary>
        /// <param name="centralLibLocation"></param>
        /// <param name="fileStoreLocation"></param>
        /// <returns></returns>
        public string getAbsoluteRelativePath(string centralLibLocation, string fileStoreLocation)
        {
            // Turns a stored relative location into a path under fileStoreLocation. The split
            // pattern is any character followed by ..\, so "C:\..\Families\Door.rfa" splits into
            // "C:" and "Families\Door.rfa", and the result is fileStoreLocation +
            // "Families\Door.rfa" with nothing inserted between them. With no match the split
            // yields one piece, index 1 throws, and the location is returned unchanged.
            string tempLocation = centralLibLocation;

            try
            {
                string[] strStartPoint = System.Text.RegularExpressions.Regex.Split(centralLibLocation, @".\.\.\\");
                //select the folder part of the 
                tempLocation = strStartPoint[1];
                // append the location without using the / or \
                tempLocation = fileStoreLocation + tempLocation;

                //return absolute location
                return tempLocation;
            }
            catch (Exception)
            {
                return tempLocation;
            }

        }//this method will create the absolute path for CS AB file store 

        /// <summary>
        /// Case-insensitive substring test through ToLower on both sides; a null argument throws
        /// NullReferenceException.
        /// </summary>
        public static bool ContainsString(string s1, string s2)
        {
            return s1.ToLower().Contains(s2.ToLower());
        }
        /// <summary>
        /// Read the txt file containing text formatted type catalogue information
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="dtName"></param>
        /// <returns>DataSet containing the information</returns>
        private DataSet getTxtData(string filePath, string dtName)
        {
            // Builds a Type/Parameter/Value table from a comma-separated type catalogue. The first
            // line holds the column headers, and each later line holds one type, with its name in
            // the first cell. Every header after the first yields one row per type: header
            // "Type,Width##mm" with the line "D1,900" gives the row (D1, Width, 900).
            DataSet ds = new DataSet();

            bool fileFound = false;
            // A missing file gives a DataSet with no tables, which the caller's query turns into
            // no match.
            if (File.Exists(filePath))
            {

                // An empty file makes ReadLine return null, so the Split after it throws. Nothing
                // here catches that exception, so it ends the background search through its error
                // path.
                string delimiter = ",";

                // Create an instance of StreamReader to read from a file.
                StreamReader sr = new StreamReader(filePath);
                // Read the first line of text -the header
                string[] strArray = sr.ReadLine().Split(delimiter.ToCharArray());

                // now create columns
                // column names
                string col1 = "Type";
                string col2 = "Parameter";
                string col3 = "Value";
                string[] cols = { col1, col2, col3 };
                // data table columns
                ds.Tables.Add(dtName);

                foreach (string col in cols)
                {
                    ds.Tables[dtName].Columns.Add(col);
                }

                // read full text
                string fulltext = sr.ReadToEnd();
                sr.Close();

                // split the lines into rows
                string[] rows = fulltext.Split("\n".ToCharArray());
                // Lines were split on \n only; the Trim below removes a trailing \r, so files with
                // Windows line ends work too. The outer loop runs once per header and the inner
                // one once per line, so h headers and n lines make h times n passes.
                foreach (string header in strArray)
                {

                    bool gettingChars = false;
                    string theString = "";
                    int cnt = 0;
                    // The body runs exactly once: theString stays empty, and gettingChars is set
                    // to true at the end of the body.
                    while (gettingChars == false)
                    {
                        string parameterName = header + theString;
                        string[] tempRowSpace = parameterName.Split(new char[] { ',' });
                        parameterName = tempRowSpace[0];
                        // Quotes and ampersands are removed from the header before the ## test.
                        parameterName = parameterName.Replace("'", "");
                        parameterName = parameterName.Replace("&", "");
                        if (parameterName.Length > 0)
                        {
                            // removing the {} attributes
                            Regex rx = new Regex(@"(.*?)+##", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                            // A header with one ##, such as Width##mm, matches Width## and becomes
                            // Width after the next line. A header without ## matches nothing,
                            // gives an empty name, and still adds rows with an empty Parameter.
                            parameterName = rx.Match(parameterName).Value.ToString();
                            // since the previous one don't give you the unique name, lets remove the ##
                            parameterName = parameterName.Replace("##", "");

                            foreach (string line in rows)
                            {
                                string rowTrim = line.Trim();
                                // Lines of one character or fewer, such as a blank final line, are
                                // skipped.
                                if (rowTrim.Length > 1)
                                {
                                    string[] rowSplitSpace = rowTrim.Split(delimiter.ToCharArray());
                                    // Skip and Take pick the single cell in this header's column,
                                    // and a line with fewer cells yields nothing for it.
                                    // Array.IndexOf finds the first header with this text.
                                    foreach (string cell in rowSplitSpace.Skip(Array.IndexOf(strArray, header)).Take(1))
                                    {
                                        // now we can create datarows..  just exclude the header.
                                        if (Array.IndexOf(strArray, header) > 0)
                                        {
                                            // Column 0 holds the type name, so it becomes the Type
                                            // of each row and is never added as a parameter of its
                                            // own.
                                            DataRow datr1;
                                            datr1 = ds.Tables[dtName].NewRow();
                                            datr1[col1] = rowSplitSpace[0];
                                            datr1[col2] = parameterName;
                                            datr1[col3] = cell;
                                            ds.Tables[dtName].Rows.Add(datr1);
                                        }
                                    }
                                }
                            }
                        }
                        gettingChars = true;
                    }
                }
            }
            return ds;
        }

        /// <summary>
        /// retrieve xml information from it, this is safer than reading in text file or code the file - import export style
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="dtName"></param>
        /// <returns>a dataset with the xml info</returns>
        private DataSet getXmlData(string filePath, string dtName)
        {
            // Reads type data from an XML file as text. Each <A:part type="user"> block with a
            // <title> names one type, and each element inside the block becomes a (title, element
            // name, element text) row. Any exception ends the read and returns the rows built so
            // far, so a broken file yields a partial or empty table.
            DataSet ds = new DataSet();
            try
            {
                ArrayList typeCats = new ArrayList();
                XmlDocument XmDoc = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities referenced by
                // the file.
                XmDoc.XmlResolver = null;
                XmDoc.Load(filePath);
                // From here on the document is handled as one string, and all matching is done
                // with regular expressions over OuterXml.
                string xml = XmDoc.OuterXml.ToString();

                // lets find the a:part
                Regex ap = new Regex(@"<A:part type=""user"">(.+?)</A:part>", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                // this contains the titles
                Regex reTitle = new Regex(@"<title>(.+?)</title>", RegexOptions.IgnoreCase | RegexOptions.Multiline);

                // Blocks are matched case-insensitively and lazily, so each match runs from one
                // <A:part type="user"> to the nearest </A:part>.
                MatchCollection matchCollectionAPs = ap.Matches(xml);
                foreach (object parts in matchCollectionAPs)
                {
                    Match match = (Match)parts;
                    string test = match.ToString();
                    if (Regex.Match(match.ToString(), @"<title>(.+?)</title>", RegexOptions.IgnoreCase | RegexOptions.Multiline).Success == true)
                    {
                        string xmlValue = Regex.Match(match.ToString(), @"<title>(.+?)</title>", RegexOptions.IgnoreCase | RegexOptions.Multiline).Value;
                        string xmlDataWithoutTitle = match.ToString().Replace(xmlValue, "");
                        xmlValue = xmlValue.Replace("<title>", "");
                        xmlValue = xmlValue.Replace("</title>", "");
                        // Titles are collected in file order. A title used by two blocks is listed
                        // twice, and its rows are built twice.
                        typeCats.Add(xmlValue);
                    }
                }

                foreach (string tc in typeCats)
                {
                    // A fresh table is used per title, so an element name is kept once per type
                    // and its first value wins.
                    Hashtable table = new Hashtable();


                    Regex xmlElements = new Regex(@"<(.+?)</", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                    // The typeCat table and its three columns are created for the first title
                    // only.
                    bool newTable = !ds.Tables.Contains(dtName);
                    if (newTable)
                    {
                        ds.Tables.Add(dtName);
                    }
                    // avert the 3 columns we are interested in.
                    int cnt = 0;
                    string col1 = "Type";
                    string col2 = "Parameter";
                    string col3 = "Value";
                    if (newTable)
                    {
                        ds.Tables[dtName].Columns.Add(col1);
                        ds.Tables[dtName].Columns.Add(col2);
                        ds.Tables[dtName].Columns.Add(col3);
                    }
                    // read the entire xml file and get only the user part
                    foreach (object parts in matchCollectionAPs)
                    {
                        Match match = (Match)parts;
                        string test = match.ToString();
                        // Regex.Escape lets titles containing characters such as ( or . be matched
                        // literally.
                        if (Regex.Match(match.ToString(), @"<title>" + Regex.Escape(tc) + "</title>", RegexOptions.IgnoreCase | RegexOptions.Multiline).Success == true)
                        {
                            string xmlValue = Regex.Match(match.ToString(), @"<title>" + Regex.Escape(tc) + "</title>", RegexOptions.IgnoreCase | RegexOptions.Multiline).Value;
                            string xmlDataWithoutTitle = match.ToString().Replace(xmlValue, "");
                            xmlValue = xmlValue.Replace("<title>", "");
                            xmlValue = xmlValue.Replace("</title>", "");

                            // The pattern takes text from a < to the nearest </. In a block left
                            // as <A:part type="user"><width unit="mm">950</width><height
                            // unit="mm">1295</height></A:part>, the first match still starts with
                            // the block's own tag, and the next one is <height unit="mm">1295</.
                            MatchCollection mc = xmlElements.Matches(xmlDataWithoutTitle);
                            foreach (Match m in mc)
                            {

                                // Here is a1 example of the formatting we are trying to interpret in the Value column.
                                // { Mandrel_Dimensions | Mandrel_Dimensions | Mandrel_Dimensions | Custom_Height= 1295 | Custom_Upper_Diameter= 950 | Custom_Custom_Post_Income= 82 | Custom_Flange_Thickness= 23 | Custom_Flange_Diameter= 1216 | Custom_Pothole_Diameter= 628 | Custom_Lower_Diameter= 954 | Mandrel_Dimensions| }

                                // Using Regex to extract the individual name value pairs
                                //remove the first a:part
                                string xmlFirst = m.ToString().Replace("<A:part type=\"user\">", "");
                                if (xmlFirst.Length > 3)
                                {
                                    // The element name is the text up to the first space, so the
                                    // tag needs an attribute: <width unit="mm"> gives <width, and
                                    // then width. A tag without a space makes IndexOf return -1,
                                    // Substring throws, and the outer catch returns what was
                                    // built.
                                    xmlFirst = xmlFirst.Substring(0, xmlFirst.IndexOf(' '));
                                    // Text that still starts with <A:part, because the exact
                                    // replace above did not remove the block tag, is skipped.
                                    if (xmlFirst != "<A:part")
                                    {
                                        xmlFirst = xmlFirst.Replace("<", "");

                                        // second part of xml string required ">dddd</"   
                                        string xmlSecond = m.ToString();

                                        string xmlRest = m.ToString().Replace("<A:part type=\"user\">", "");
                                        string restRest = xmlRest;
                                        // Substring(3) starts the search for > inside the tag. For
                                        // <width unit="mm">950</ it finds >950</, which leaves 950
                                        // once > and </ are removed.
                                        xmlSecond = xmlRest.Substring(3);
                                        xmlSecond = Regex.Match(xmlSecond, @">(.+?)</", RegexOptions.IgnoreCase | RegexOptions.Multiline).Value;
                                        // now do the replace of the special functions, chars
                                        xmlSecond = xmlSecond.Replace(">", "");
                                        xmlSecond = xmlSecond.Replace("</", "");
                                        xmlSecond = xmlSecond.Replace("&lt;", "<");
                                        xmlSecond = xmlSecond.Replace("&gt;", ">");
                                        // &amp; is decoded after &lt; and &gt;, so "&amp;lt;"
                                        // becomes the literal text "&lt;" instead of "<".
                                        xmlSecond = xmlSecond.Replace("&amp;", "&");
                                        xmlSecond = xmlSecond.Replace("&quot;", "\"");
                                        xmlSecond = xmlSecond.Replace("&apos;", "'");
                                        // add the values to the hashtable only if they are not already there
                                        if (!table.ContainsKey(xmlFirst))
                                        {
                                            table.Add(xmlFirst, xmlSecond);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // One row is added per distinct element name of this title. Hashtable order is
                    // unspecified, so the rows do not follow file order.
                    foreach (DictionaryEntry e1 in table)
                    {
                        DataRow dr1;
                        dr1 = ds.Tables[dtName].NewRow();
                        dr1[col1] = tc;
                        dr1[col2] = e1.Key.ToString();
                        dr1[col3] = e1.Value.ToString();
                        ds.Tables[dtName].Rows.Add(dr1);
                    }
                }
                return ds;
            }
            catch
            {
                return ds;
            }
        }

        #endregion

        /// <summary>
        /// close the advanced search
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void button4_Click(object sender, System.EventArgs e)
		{
			// Returns OK to whoever showed the dialog and closes it. The button is disabled while
			// a search runs.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

        /// <summary>
        /// not called whichever way I put it, refer to PallaateBottom Advanced Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void button2_Click(object sender, System.EventArgs e)
		{
			
		}
        /// <summary>
        /// Reset filters button has been pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void button3_Click(object sender, System.EventArgs e)
		{
            // Puts every control back to its starting state. Texts are emptied, each match box is
            // set to contains, and comboBox1 goes to index 0, which Search treats as no category.
            // All version boxes are ticked, which yields the 1=1 version filter.
            txtBkeywords.Text = "";
            txtBFileName.Text = "";
            txtBParameterType.Text = "";
            txtBParameterName.Text = "";
			txtBParameterValue.Text = "";
			comboBox1.SelectedIndex = 0;
			cbParameterType.SelectedIndex = 0;
            cbParameterName.SelectedIndex = 0;
            cbParameterValue.SelectedIndex = 0;
            cbFileName.SelectedIndex = 0;
            cbKeywords.SelectedIndex = 0;
			chk2011.CheckState = System.Windows.Forms.CheckState.Checked;
			chk2012.CheckState = System.Windows.Forms.CheckState.Checked;
			chk2013.CheckState = System.Windows.Forms.CheckState.Checked;
			chkUnknown.CheckState = System.Windows.Forms.CheckState.Checked;
		}
        /// <summary>
        /// Cancel button forces background worker to stop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Clicking while no search runs only sets a flag, which the next RunWorkerAsync
            // clears.
            if (backgroundWorker1 != null)
                backgroundWorker1.CancelAsync();
        }

        private void AdvancedSearch_Load(object sender, EventArgs e)
        {
            // The dialog sits at the top right corner of the main window.
            this.Left = f1.Right - this.Width;
            // This aligns the right edges: with the main window's right edge at 1600, a 532 wide
            // dialog gets Left 1068.
            this.Top = f1.Top;
        }

        private void chkIncludeTypeCat_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking this box while the other is already off re-checks it at once, so at least
            // one source of type data is always searched.
            if (chkIncludeTypeCat.Checked == false && chkIncludeTypeParameters.Checked == false)
            {
                chkIncludeTypeCat.Checked = true;
            }
        }

        private void chkIncludeTypeParameters_CheckedChanged(object sender, EventArgs e)
        {
            // Mirror of the handler above, for the parameters box.
            if (chkIncludeTypeCat.Checked == false && chkIncludeTypeParameters.Checked == false)
            {
                chkIncludeTypeParameters.Checked = true;
            }
        }
        #region Windows Form Designer generated code
		#region Method: Dispose(bool disposing)
		/// <summary>
		/// Clean up any used resources
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer-owned components such as errorProvider1; the base form then
			// releases its controls.
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Method: InitializeComponent()
		/// <summary>
		/// Method required for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedSearch));
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cbParameterType = new System.Windows.Forms.ComboBox();
			this.txtBParameterType = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.txtBkeywords = new System.Windows.Forms.TextBox();
			this.txtBParameterName = new System.Windows.Forms.TextBox();
			this.cbParameterName = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.txtBParameterValue = new System.Windows.Forms.TextBox();
			this.cbParameterValue = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.button3 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.txtBFileName = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.cbFileName = new System.Windows.Forms.ComboBox();
			this.cbKeywords = new System.Windows.Forms.ComboBox();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblStatus = new System.Windows.Forms.Label();
			this.chk2013 = new System.Windows.Forms.CheckBox();
			this.chk2012 = new System.Windows.Forms.CheckBox();
			this.chkUnknown = new System.Windows.Forms.CheckBox();
			this.chk2011 = new System.Windows.Forms.CheckBox();
			this.chkIncludeTypeCat = new System.Windows.Forms.CheckBox();
			this.chkIncludeTypeParameters = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(41, 59);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(92, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Filter By Category:";
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Location = new System.Drawing.Point(168, 56);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(165, 21);
			this.comboBox1.TabIndex = 6;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(41, 175);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(65, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Type Name:";
			// 
			// cbParameterType
			// 
			this.cbParameterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbParameterType.FormattingEnabled = true;
			this.cbParameterType.Items.AddRange(new object[] {
            "contains",
            "does not contain"});
			this.cbParameterType.Location = new System.Drawing.Point(373, 175);
			this.cbParameterType.Name = "cbParameterType";
			this.cbParameterType.Size = new System.Drawing.Size(121, 21);
			this.cbParameterType.TabIndex = 12;
			// 
			// txtBParameterType
			// 
			this.txtBParameterType.Location = new System.Drawing.Point(168, 176);
			this.txtBParameterType.Name = "txtBParameterType";
			this.txtBParameterType.Size = new System.Drawing.Size(165, 20);
			this.txtBParameterType.TabIndex = 11;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(42, 316);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 17;
			this.button1.Text = "Search";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(41, 18);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(85, 13);
			this.label3.TabIndex = 9;
			this.label3.Text = "Filter By Version:";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(41, 134);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(76, 13);
			this.label4.TabIndex = 51;
			this.label4.Text = "Keyword Filter:";
			// 
			// txtBkeywords
			// 
			this.txtBkeywords.Location = new System.Drawing.Point(168, 134);
			this.txtBkeywords.Name = "txtBkeywords";
			this.txtBkeywords.Size = new System.Drawing.Size(165, 20);
			this.txtBkeywords.TabIndex = 9;
			// 
			// txtBParameterName
			// 
			this.txtBParameterName.Location = new System.Drawing.Point(168, 218);
			this.txtBParameterName.Name = "txtBParameterName";
			this.txtBParameterName.Size = new System.Drawing.Size(165, 20);
			this.txtBParameterName.TabIndex = 13;
			// 
			// cbParameterName
			// 
			this.cbParameterName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbParameterName.FormattingEnabled = true;
			this.cbParameterName.Items.AddRange(new object[] {
            "contains",
            "does not contain"});
			this.cbParameterName.Location = new System.Drawing.Point(373, 216);
			this.cbParameterName.Name = "cbParameterName";
			this.cbParameterName.Size = new System.Drawing.Size(121, 21);
			this.cbParameterName.TabIndex = 14;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(41, 216);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(89, 13);
			this.label5.TabIndex = 53;
			this.label5.Text = "Parameter Name:";
			// 
			// txtBParameterValue
			// 
			this.txtBParameterValue.Location = new System.Drawing.Point(168, 260);
			this.txtBParameterValue.Name = "txtBParameterValue";
			this.txtBParameterValue.Size = new System.Drawing.Size(165, 20);
			this.txtBParameterValue.TabIndex = 15;
			// 
			// cbParameterValue
			// 
			this.cbParameterValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbParameterValue.FormattingEnabled = true;
			this.cbParameterValue.Items.AddRange(new object[] {
            "contains"});
			this.cbParameterValue.Location = new System.Drawing.Point(373, 260);
			this.cbParameterValue.Name = "cbParameterValue";
			this.cbParameterValue.Size = new System.Drawing.Size(121, 21);
			this.cbParameterValue.TabIndex = 16;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(41, 257);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(88, 13);
			this.label6.TabIndex = 56;
			this.label6.Text = "Parameter Value:";
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(393, 13);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(101, 23);
			this.button3.TabIndex = 5;
			this.button3.Text = "Reset Filters";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// button4
			// 
			this.button4.Location = new System.Drawing.Point(433, 316);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(61, 23);
			this.button4.TabIndex = 19;
			this.button4.Text = "Close";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// txtBFileName
			// 
			this.txtBFileName.Location = new System.Drawing.Point(168, 95);
			this.txtBFileName.Name = "txtBFileName";
			this.txtBFileName.Size = new System.Drawing.Size(165, 20);
			this.txtBFileName.TabIndex = 7;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(41, 95);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(57, 13);
			this.label7.TabIndex = 61;
			this.label7.Text = "File Name:";
			// 
			// cbFileName
			// 
			this.cbFileName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFileName.FormattingEnabled = true;
			this.cbFileName.Items.AddRange(new object[] {
            "contains",
            "does not contain"});
			this.cbFileName.Location = new System.Drawing.Point(373, 95);
			this.cbFileName.Name = "cbFileName";
			this.cbFileName.Size = new System.Drawing.Size(121, 21);
			this.cbFileName.TabIndex = 8;
			// 
			// cbKeywords
			// 
			this.cbKeywords.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbKeywords.FormattingEnabled = true;
			this.cbKeywords.Items.AddRange(new object[] {
            "contains",
            "does not contain"});
			this.cbKeywords.Location = new System.Drawing.Point(373, 134);
			this.cbKeywords.Name = "cbKeywords";
			this.cbKeywords.Size = new System.Drawing.Size(121, 21);
			this.cbKeywords.TabIndex = 10;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(168, 316);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(199, 23);
			this.progressBar1.TabIndex = 66;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(373, 316);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(54, 23);
			this.btnCancel.TabIndex = 18;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblStatus
			// 
			this.lblStatus.AutoSize = true;
			this.lblStatus.Location = new System.Drawing.Point(165, 344);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(0, 13);
			this.lblStatus.TabIndex = 68;
			// 
			// chk2013
			// 
			this.chk2013.AutoSize = true;
			this.chk2013.BackColor = System.Drawing.Color.Transparent;
			this.chk2013.Checked = true;
			this.chk2013.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chk2013.FlatAppearance.BorderSize = 0;
			this.chk2013.Image = ((System.Drawing.Image)(resources.GetObject("chk2013.Image")));
			this.chk2013.Location = new System.Drawing.Point(338, 18);
			this.chk2013.Name = "chk2013";
			this.chk2013.Padding = new System.Windows.Forms.Padding(2);
			this.chk2013.Size = new System.Drawing.Size(49, 18);
			this.chk2013.TabIndex = 4;
			this.chk2013.UseVisualStyleBackColor = false;
			// 
			// chk2012
			// 
			this.chk2012.AutoSize = true;
			this.chk2012.BackColor = System.Drawing.Color.Transparent;
			this.chk2012.Checked = true;
			this.chk2012.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chk2012.FlatAppearance.BorderSize = 0;
			this.chk2012.Image = ((System.Drawing.Image)(resources.GetObject("chk2012.Image")));
			this.chk2012.Location = new System.Drawing.Point(284, 18);
			this.chk2012.Name = "chk2012";
			this.chk2012.Padding = new System.Windows.Forms.Padding(2);
			this.chk2012.Size = new System.Drawing.Size(49, 18);
			this.chk2012.TabIndex = 3;
			this.chk2012.UseVisualStyleBackColor = false;
			// 
			// chkUnknown
			// 
			this.chkUnknown.AutoSize = true;
			this.chkUnknown.BackColor = System.Drawing.Color.Transparent;
			this.chkUnknown.Checked = true;
			this.chkUnknown.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkUnknown.FlatAppearance.BorderSize = 0;
			this.chkUnknown.Image = ((System.Drawing.Image)(resources.GetObject("chkUnknown.Image")));
			this.chkUnknown.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.chkUnknown.Location = new System.Drawing.Point(168, 18);
			this.chkUnknown.Name = "chkUnknown";
			this.chkUnknown.Padding = new System.Windows.Forms.Padding(2);
			this.chkUnknown.Size = new System.Drawing.Size(58, 18);
			this.chkUnknown.TabIndex = 1;
			this.chkUnknown.UseVisualStyleBackColor = false;
			// 
			// chk2011
			// 
			this.chk2011.AutoSize = true;
			this.chk2011.BackColor = System.Drawing.Color.Transparent;
			this.chk2011.Checked = true;
			this.chk2011.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chk2011.FlatAppearance.BorderSize = 0;
			this.chk2011.Image = ((System.Drawing.Image)(resources.GetObject("chk2011.Image")));
			this.chk2011.Location = new System.Drawing.Point(229, 18);
			this.chk2011.Name = "chk2011";
			this.chk2011.Padding = new System.Windows.Forms.Padding(2);
			this.chk2011.Size = new System.Drawing.Size(50, 18);
			this.chk2011.TabIndex = 2;
			this.chk2011.UseVisualStyleBackColor = false;
			// 
			// chkIncludeTypeCat
			// 
			this.chkIncludeTypeCat.AutoSize = true;
			this.chkIncludeTypeCat.Checked = true;
			this.chkIncludeTypeCat.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkIncludeTypeCat.Location = new System.Drawing.Point(44, 290);
			this.chkIncludeTypeCat.Name = "chkIncludeTypeCat";
			this.chkIncludeTypeCat.Size = new System.Drawing.Size(190, 17);
			this.chkIncludeTypeCat.TabIndex = 70;
			this.chkIncludeTypeCat.Text = "Include Type Catalogues in search";
			this.chkIncludeTypeCat.UseVisualStyleBackColor = true;
			this.chkIncludeTypeCat.CheckedChanged += new System.EventHandler(this.chkIncludeTypeCat_CheckedChanged);
			// 
			// chkIncludeTypeParameters
			// 
			this.chkIncludeTypeParameters.AutoSize = true;
			this.chkIncludeTypeParameters.Checked = true;
			this.chkIncludeTypeParameters.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkIncludeTypeParameters.Location = new System.Drawing.Point(237, 290);
			this.chkIncludeTypeParameters.Name = "chkIncludeTypeParameters";
			this.chkIncludeTypeParameters.Size = new System.Drawing.Size(190, 17);
			this.chkIncludeTypeParameters.TabIndex = 71;
			this.chkIncludeTypeParameters.Text = "Include Type Parameters in search";
			this.chkIncludeTypeParameters.UseVisualStyleBackColor = true;
			this.chkIncludeTypeParameters.CheckedChanged += new System.EventHandler(this.chkIncludeTypeParameters_CheckedChanged);
			// 
			// AdvancedSearch
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(516, 362);
			this.ControlBox = false;
			this.Controls.Add(this.chkIncludeTypeParameters);
			this.Controls.Add(this.chkIncludeTypeCat);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.cbKeywords);
			this.Controls.Add(this.cbFileName);
			this.Controls.Add(this.txtBFileName);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.txtBParameterValue);
			this.Controls.Add(this.cbParameterValue);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.txtBParameterName);
			this.Controls.Add(this.cbParameterName);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.txtBkeywords);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.chk2013);
			this.Controls.Add(this.chk2012);
			this.Controls.Add(this.chkUnknown);
			this.Controls.Add(this.chk2011);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.txtBParameterType);
			this.Controls.Add(this.cbParameterType);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.label1);
			this.MaximumSize = new System.Drawing.Size(532, 400);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(16, 400);
			this.Name = "AdvancedSearch";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Advanced Search";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.AdvancedSearch_Load);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
        #endregion // Windows Form Designer generated code

    }
}
