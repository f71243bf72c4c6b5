using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using System.IO;
using System.ComponentModel;
using System.Text.RegularExpressions;

using GaldeLio.FamilyExporter;
using System.Linq.Expressions;

namespace CalroNor.Ltd
{
    /// <summary>
    /// Class for the advanced search functionality.
    /// </summary>
    public partial class AdvancedSearch : Form
    {
        /// <summary>
        /// Folder that holds the category list. The constructor joins it to the file name with a
        /// backslash, so this value needs no trailing separator.
        /// </summary>
        static string xmlPath = @"C:\\CS Templates";
        /// <summary>
        /// View that carries the search result. button1_Click replaces it with a new view on each
        /// search, DoWork reads it and appends to its RowFilter on the worker thread, and AddFolder
        /// passes it on for display.
        /// </summary>
        DataView dv;
        /// <summary>
        /// The constructor replaces this instance, and handlers are attached only to the
        /// constructor's instance.
        /// </summary>
        BackgroundWorker backgroundWorker1 = new BackgroundWorker();
        String viewFilterStr = "";
        /// <summary>
        /// Both are cleared on each search. viewQueryStr is concatenated into every row filter that
        /// button1_Click builds.
        /// </summary>
        String viewQueryStr = "";
        /// <summary>
        /// Collects one " and ( c_Id &lt;&gt; … and f_Id &lt;&gt; … ) " clause for each row that
        /// DoWork rejects. It is cleared just before the worker starts and appended to dv.RowFilter
        /// after the loop.
        /// </summary>
        private string advancedRowFilter;
        /// <summary>
        /// Result for the row DoWork is testing. The host check and the parameter branches set it,
        /// and the end of each iteration reads it.
        /// </summary>
        bool matchFound = false;
        /// <summary>
        /// Keyword text with each single quote doubled, so O'Neil becomes O''Neil and stays one
        /// literal inside the '%…%' of a like clause.
        /// </summary>
        String textBStr = "";
        /// <summary>
        /// File-name text with quotes doubled in the same way, split into terms later in
        /// button1_Click.
        /// </summary>
        String textBFileNameStr = "";
        /// <summary>
        /// Appended to the end of every filter. It is reset to empty before each search.
        /// </summary>
        String standAloneRestrict = "";

        /// <summary>
        /// Holds either "" or "not" and is spliced between the column and like. With "does not
        /// contain", the clause reads "f_Keywords not like '%x%'".
        /// </summary>
        String keywordsContains = "";
        String fileNameContains = "";
        /// <summary>
        /// Set from the Parameter Name and Type Name combos. DoWork reads them to decide which test
        /// it negates.
        /// </summary>
        bool paramNameContains = true;
        bool paramTypeContains = true;
        /// <summary>
        /// Holds the f_Category column of the category table. The constructor sets it.
        /// </summary>
        DataColumn[] keyColumns;

        /// <summary>
        /// Filled from the category XML file in the constructor. dtAllCats takes its first table.
        /// </summary>
        DataSet dsAllCats = new DataSet("categories");
        DataTable dtAllCats = new DataTable();

        /// <summary>
        /// Its first table is the source of the new view that each search builds.
        /// </summary>
        DataSet dsCentralFamilies;

        FlowLayoutPanel flowLayoutPanel1;
        /// <summary>
        /// Raised only from backgroundWorker1_RunWorkerCompleted. The constructor subscribes
        /// MainForm_BackgroundWorkFinished to it.
        /// </summary>
        private event EventHandler BackgroundWorkFinished; // Event for updating MainForm.
        /// <summary>
        /// Stored from the searchPallete argument. Its flowLayoutPanel1, m_Controller, dv and
        /// numRows members are updated when results are shown.
        /// </summary>
        SearchPallete f1;

        /// <summary>
        /// Maps the names Location, c_Id and f_Id to values that DoWork passes through
        /// Convert.ToInt32 and uses as column indexes into each DataRowView.
        /// </summary>
        Hashtable _dataColumns;

        public AdvancedSearch(SearchPallete searchPallete, DataSet dsCentral, FlowLayoutPanel flp, ThumbnailController m_cont, DataView view)
        {
            // InitializeComponent must run first, because it creates the combos whose
            // SelectedIndex is set below and adds their items.
            InitializeComponent();
            // Index 0 of cbHost is "Any", which button1_Click and DoWork treat as no host test.
            this.cbHost.SelectedIndex = 0;
            this.BackgroundWorkFinished += this.MainForm_BackgroundWorkFinished; // Forcing update of grid/thumbs.

            //..Set the datacolumns hashtable.
            SetDataColumns setDc = new SetDataColumns();
            this._dataColumns = setDc.returnDataColumns();

            //..Set the background worker properties.
            this.backgroundWorker1 = new BackgroundWorker();
            // ReportProgress throws InvalidOperationException if WorkerReportsProgress is false,
            // and CancelAsync does the same if WorkerSupportsCancellation is false. DoWork and
            // btnCancel_Click rely on both flags being true.
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.WorkerReportsProgress = true;
            // DoWork runs on a pool thread. ProgressChanged and RunWorkerCompleted come back
            // through the UI thread's synchronization context when RunWorkerAsync is called from
            // the UI thread, so those handlers can touch controls.
            this.backgroundWorker1.DoWork +=
                new DoWorkEventHandler(backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged +=
                new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            //--advanced search combo boxes
            cbParameterType.SelectedIndex = 0;
            // Index 0 of each of these combos is "contains", so a new form starts with positive
            // matching. button1_Click compares their Text with "contains".
            cbParameterName.SelectedIndex = 0;
            cbParameterValue.SelectedIndex = 0;
            cbFileName.SelectedIndex = 0;
            cbKeywords.SelectedIndex = 0;
            //--



            this.f1 = searchPallete;
            this.flowLayoutPanel1 = flp;
            this.dv = view;
            this.dsCentralFamilies = dsCentral;
            // A missing or malformed category file throws here, and the form is not constructed.
            dsAllCats.ReadXml(xmlPath + "\\" + "revitCategories.xml");
            //..Sort Categories
            dtAllCats = dsAllCats.Tables[0];

            this.keyColumns = new System.Data.DataColumn[] { this.dtAllCats.Columns["f_Category"] };

            // For the 'Select Category' item in the categories dropdown.
            DataRow dr = dtAllCats.NewRow();
            // Placeholder entry. button1_Click treats index 0 as no category chosen, so this row
            // has to sort to the top of the list.
            dr["f_Category"] = "....Select Category....";
            dtAllCats.Rows.Add(dr);

            dtAllCats.DefaultView.Sort = "f_Category";
            // ToTable(true, …) keeps distinct category names in the default view's sort order. A
            // name that appears twice in the file shows once, and the list is ordered by
            // f_Category.
            this.comboBox1.DataSource = new DataView(dtAllCats.DefaultView.ToTable(true, "f_Category"));
            // Display and value are the same column, so SelectedValue in button1_Click is the
            // category text itself.
            this.comboBox1.DisplayMember = "f_Category";
            this.comboBox1.ValueMember = "f_Category";
        }

        /// <summary>
        /// Refreshes the library view once the search has finished.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_BackgroundWorkFinished(object sender, EventArgs e)
        {
            // Runs on the UI thread, because RunWorkerCompleted raises it. Resetting the bar and
            // enabling Close undoes what button1_Click did when the search started.
            this.progressBar1.Value = 0;
            button4.Enabled = true;
            lblStatus.Text = "Search Complete!";            
            // ............................
            f1.flowLayoutPanel1.Controls.Clear();
            // Clears the panel and resets the paging fields before AddFolder reloads the
            // controller with the filtered view. updateGrid uses the same sequence.
            f1.m_Controller.RowIndexStart = 0;
            f1.m_Controller.NumberOfIntervals = 1;
            this.AddFolder();
            f1.flowLayoutPanel1.BringToFront();
            // dv.Count counts the rows that pass the final RowFilter, so rows excluded by DoWork's
            // appended clauses are not included.
            f1.numRows.Text = this.dv.Count + " Library items";

            // typeParamCount counts the families DoWork could not test for a host. button1_Click
            // resets it, so with host Wall and three families lacking xml data, this warning names
            // 3 for that search only.
            if (Variables.typeParamCount > 0)
                MessageBox.Show("Your search results may be inaccurate: CalroNor could not search " + Variables.typeParamCount + " families due to the type parameter information missing.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Reloads the thumbnail controller with the current dataview.
        /// </summary>
        public void AddFolder()
        {
            // Points f1.dv at this form's view. button1_Click replaced that view, so the display
            // gets the search result and not the view passed to the constructor.
            this.f1.dv = this.dv;
            this.f1.m_Controller.AddFolder(this.dv);
            this.btnCancel.Enabled = true;
        }

        // Method for updating the progressbar.
        // Must only be used when called from search thread - BackgroundWorker1.
        private void backgroundWorker1_ProgressChanged(object sender,
            ProgressChangedEventArgs e)
        {
            // DoWork reports a running row count, not a percentage. For a 250-row view the bar
            // rises to 100, reads 0 from row 101 onwards, and ends at 100 after the final report.
            // The clamp keeps Value inside the bar's 0–100 range, where a larger value would
            // throw.
            int progress = e.ProgressPercentage;
            this.progressBar1.Value = progress > 100 ? 0 : progress;
        }

        /// <summary>
        /// Occurs when the background search has finished.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_RunWorkerCompleted(
            object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled search still raises BackgroundWorkFinished, so the library view is
            // refreshed with the filter from button1_Click alone. A failed search leaves the
            // library view as it was.
            if (e.Cancelled == true)
            {
                // The cancelled case falls through and still raises BackgroundWorkFinished below.
                MessageBox.Show("The search has been cancelled");
            }
            else if (e.Error != null)
            {
                // e.Error holds the exception that escaped DoWork, for example a null first line
                // in a .txt file.
                MessageBox.Show("The search has failed: " + e.Error.Message);
                this.progressBar1.Value = 0;
                button4.Enabled = true;
                lblStatus.Text = "Search Failed!";
                return;
            }

            // The constructor always subscribes, but the null check keeps the raise valid when no
            // handler is attached.
            if (this.BackgroundWorkFinished != null)
            {
                this.BackgroundWorkFinished(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Fired from the backgound thread - searches a txt file for a parameter value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            
            // sender is the backgroundWorker1 that raised DoWork. Its CancellationPending and
            // ReportProgress are used below.
            BackgroundWorker worker = sender as BackgroundWorker;
            // Start time for the duration text placed in e.Result.
            DateTime starttime = DateTime.Now;

            e.Result = "";
            // Row counter passed to ReportProgress as the progress value.
            Int32 rows = 0;

            // The loop sees only rows that passed button1_Click's category, version, keyword and
            // file-name filter. This method does not change the RowFilter until after the loop, so
            // the set being enumerated stays fixed.
            foreach (DataRowView drw in dv)
            {
                rows++;
                worker.ReportProgress(rows, DateTime.Now);
                // Adds 50 ms to every row, so a 200-row view takes at least 10 seconds whatever
                // the file sizes.
                Thread.Sleep(50);

                // Checked once per row, before any file is opened. Returning here sets Cancelled
                // for RunWorkerCompleted and skips the RowFilter update at the end, so no
                // exclusions from this run are applied.
                if (worker.CancellationPending == true)
                {
                    e.Cancel = true;
                    return;
                }

                //..Format the path to get the file.
                String txtFile = Path.GetDirectoryName(
                    getAbsoluteRelativePath(
                    drw[Convert.ToInt32(this._dataColumns["Location"])].ToString(),
                    Variables.centralFileStorePath)) + @"\" +
                    Path.GetFileNameWithoutExtension(getAbsoluteRelativePath(
                    drw[Convert.ToInt32(this._dataColumns["Location"])].ToString(),
                    Variables.centralFileStorePath)) + ".txt";

                //..Format the path to get the file.
                String xmlFile = Path.GetDirectoryName(
                    getAbsoluteRelativePath(
                    drw[Convert.ToInt32(this._dataColumns["Location"])].ToString(),
                    Variables.centralFileStorePath)) + @"\" +
                    Path.GetFileNameWithoutExtension(getAbsoluteRelativePath(
                    drw[Convert.ToInt32(this._dataColumns["Location"])].ToString(),
                    Variables.centralFileStorePath)) + ".xml";
                // Both side-file paths reuse the Location's folder and base name with a new
                // extension, so D\Lib\Door.ext gives D\Lib\Door.txt and D\Lib\Door.xml. Every
                // helper names its table "typeCat", so Merge joins their rows into one table.
                String dtName = "typeCat";

                //..Txt file may not exist (e.g. user only has xml files).
                DataSet dsTxtData = new DataSet();
                // Empty datasets stand in when a file is absent or excluded. Then Tables[dtName]
                // is null, AsEnumerable throws in the branches below, and their catch blocks turn
                // that into no match.
                DataSet dsXmlData = new DataSet();
                DataSet dsHostData = new DataSet();

                // Only read the txt file if it exists and the user wants type catalogue info in searches.
                if ((File.Exists(txtFile)) && (this.chkIncludeTypeCat.Checked))
                {
                    // getTxtData checks that the file exists again and returns an empty dataset if
                    // it does not.
                    dsTxtData = this.getTxtData(txtFile, dtName);
                }

                // True by default, so when the host is "Any" only the parameter tests decide the
                // row.
                bool hostMatch = true;
                // Reset for each family, so one without an xml file does not keep the previous
                // family's result.
                matchFound = false;

                //..If the file is a family, then get the xml data.
                if ((File.Exists(xmlFile)) && (this.chkIncludeTypeParameters.Checked))
                {
                    // The xml rows are read even for a host-only search. They are only queried if
                    // a parameter box has text.
                    dsXmlData = this.getXmlData(xmlFile, dtName);
                    // DoWork reads the host that button1_Click copied into Variables.hostType
                    // before starting the worker, not the combo itself.
                    if (Variables.hostType != "Any")
                    {
                        dsHostData = getXmlHostData(xmlFile, dtName, Variables.hostType);
                        // getXmlHostData returns a table only when some Host element matches.
                        // Setting matchFound here keeps the row in a host-only search, where no
                        // parameter branch runs to set it.
                        if (dsHostData.Tables.Count > 0)
                        {
                            hostMatch = true;
                            matchFound = true;
                        }
                        else
                        {
                            // A false hostMatch excludes the row at the end whatever the parameter
                            // branches find.
                            hostMatch = false;
                        }
                    }
                }
                else
                {
                //the family could not be searched for its host as the parameters are missing or excluded from the search

                    if (Variables.hostType != "Any")
                    {
                    // Counted when a host was asked for but no xml data was read. Such a row
                    // survives only if a parameter branch below finds a match in its txt rows.
                    Variables.typeParamCount = Variables.typeParamCount +1;
                    }
                }

                //..Merge the datasets.
                dsTxtData.Merge(dsXmlData);

                // txtBParameterType is the "Type Name" box and is tested against the Type column,
                // while txtBParameterName is the "Parameter Name" box and is tested against
                // Parameter. paramTypeContains comes
                // from the combo beside the Type Name box, so it negates the Type test, and
                // paramNameContains negates the Parameter test. These five branches cover every
                // combination button1_Click accepts, because a value is rejected without a
                // parameter name. When all three boxes are empty, none of them runs and matchFound
                // keeps what the host check left.
                if (txtBParameterType.Text.Length > 0 && txtBParameterName.Text.Length > 0 && txtBParameterValue.Text.Length > 0)
                {
                    // After the merge, the typeCat table holds the txt rows followed by the xml
                    // rows. The tables have no primary key, so nothing is deduplicated. A family
                    // matches when any single row meets every condition at once.
                    try
                    {
                        // This default query covers the contains/contains case, and the chain
                        // below replaces it for the other three flag pairs. Example: Type "600"
                        // with "does not contain", Parameter "width" and Value "900" keeps a row
                        // of "800x2100", "Width", "900", because each comparison is made in lower
                        // case. The Value test is never negated.
                        var foundRows = from r in dsTxtData.Tables[dtName].AsEnumerable()
                                        where r.Field<string>("Type").ToLower().Contains(txtBParameterType.Text.ToLower())
                                        && r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                        && r.Field<string>("Value").ToLower().Contains(txtBParameterValue.Text.ToLower())
                                        select r;

                        if (paramNameContains && !paramTypeContains)
                        {
                            foundRows = from r in dsTxtData.Tables[dtName].AsEnumerable()
                                        where !r.Field<string>("Type").ToLower().Contains(txtBParameterType.Text.ToLower())
                                        && r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                        && r.Field<string>("Value").ToLower().Contains(txtBParameterValue.Text.ToLower())
                                        select r;
                        }
                        else if (!paramNameContains && paramTypeContains)
                        {
                            foundRows = from r in dsTxtData.Tables[dtName].AsEnumerable()
                                        where r.Field<string>("Type").ToLower().Contains(txtBParameterType.Text.ToLower())
                                        && !r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                        && r.Field<string>("Value").ToLower().Contains(txtBParameterValue.Text.ToLower())
                                        select r;
                        }
                        else if (!paramNameContains && !paramTypeContains)
                        {
                            foundRows = from r in dsTxtData.Tables[dtName].AsEnumerable()
                                        where !r.Field<string>("Type").ToLower().Contains(txtBParameterType.Text.ToLower())
                                        && !r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                        && r.Field<string>("Value").ToLower().Contains(txtBParameterValue.Text.ToLower())
                                        select r;
                        }
                        // Count() is where the deferred query actually runs. A null cell makes
                        // Field<string> return null and ToLower throw, and the catch below then
                        // counts the whole family as no match.
                        if (foundRows.Count() > 0 && hostMatch == true)
                        {
                            matchFound = true;
                        }
                        else
                        {
                            matchFound = false;
                        }
                    }
                    catch
                    {
                        // Any exception here counts as no match, including the missing table when
                        // neither side file was read.
                        matchFound = false;
                    }
                }

                //look for just name and type but no value
                else if (txtBParameterType.Text.Length > 0 && txtBParameterName.Text.Length > 0 && txtBParameterValue.Text.Length < 1)
                {
                    try
                    {
                        // Type and Parameter tests without a Value. Negation follows the same four
                        // flag pairs as the branch above.
                        var foundRows = from r in dsTxtData.Tables[dtName].AsEnumerable()
                                        where r.Field<string>("Type").ToLower().Contains(txtBParameterType.Text.ToLower())
                                        && r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                        select r;

                        if (paramNameContains && !paramTypeContains)
                        {
                            foundRows = from r in dsTxtData.Tables[dtName].AsEnumerable()
                                        where !r.Field<string>("Type").ToLower().Contains(txtBParameterType.Text.ToLower())
                                        && r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                        select r;
                        }
                        else if (!paramNameContains && paramTypeContains)
                        {
                            foundRows = from r in dsTxtData.Tables[dtName].AsEnumerable()
                                        where r.Field<string>("Type").ToLower().Contains(txtBParameterType.Text.ToLower())
                                        && !r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                        select r;
                        }
                        else if (!paramNameContains && !paramTypeContains)
                        {
                            foundRows = from r in dsTxtData.Tables[dtName].AsEnumerable()
                                        where !r.Field<string>("Type").ToLower().Contains(txtBParameterType.Text.ToLower())
                                        && !r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                        select r;
                        }
                        if (foundRows.Count() > 0 && hostMatch == true)
                        {
                            matchFound = true;
                        }
                        else
                        {
                            matchFound = false;
                        }
                    }
                    catch
                    {
                        matchFound = false;
                    }
                }
                //lookfor just name no value or type
                else if (txtBParameterType.Text.Length > 0 && txtBParameterName.Text.Length < 1 && txtBParameterValue.Text.Length < 1)
                {
                    try
                    {
                        // Only the Type Name box has text, so only paramTypeContains decides
                        // whether the Type test is negated.
                        var foundRows = from r in dsTxtData.Tables[dtName].AsEnumerable()
                                        where r.Field<string>("Type").ToLower().Contains(txtBParameterType.Text.ToLower())
                                        select r;

                        if (!paramTypeContains)
                        {
                            foundRows = from r in dsTxtData.Tables[dtName].AsEnumerable()
                                        where !r.Field<string>("Type").ToLower().Contains(txtBParameterType.Text.ToLower())
                                        select r;
                        }


                        if (foundRows.Count() > 0 && hostMatch == true)
                        {
                            matchFound = true;
                        }
                        else
                        {
                            matchFound = false;
                        }
                    }
                    catch
                    {
                        matchFound = false;
                    }
                }
                // looking for just a type

                else if (txtBParameterType.Text.Length < 1 && txtBParameterName.Text.Length > 0 && txtBParameterValue.Text.Length < 1)
                {
                    try
                    {
                        // Only the Parameter Name box has text. The Type column is not tested, and
                        // paramTypeContains has no effect.
                        var foundRows = from r in dsTxtData.Tables[dtName].AsEnumerable()
                                        where r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                        select r;

                        if (!paramNameContains)
                        {
                            foundRows = from r in dsTxtData.Tables[dtName].AsEnumerable()
                                        where !r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                        select r;
                        }
                        if (foundRows.Count() > 0 && hostMatch == true)
                        {
                            matchFound = true;
                        }
                        else
                        {
                            matchFound = false;
                        }
                    }
                    catch
                    {
                        matchFound = false;
                    }
                }
                //looking for type and value
                else if (txtBParameterType.Text.Length < 1 && txtBParameterName.Text.Length > 0 && txtBParameterValue.Text.Length > 0)
                {
                    try
                    {
                        // Parameter Name and Value without a Type. Only the Parameter test can be
                        // negated, and a Value is accepted only because button1_Click refused a
                        // Value without a name.
                        var foundRows = from r in dsTxtData.Tables[dtName].AsEnumerable()
                                        where r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                        && r.Field<string>("Value").ToLower().Contains(txtBParameterValue.Text.ToLower())
                                        select r;

                        if (!paramNameContains)
                        {
                            foundRows = from r in dsTxtData.Tables[dtName].AsEnumerable()
                                        where !r.Field<string>("Parameter").ToLower().Contains(txtBParameterName.Text.ToLower())
                                        && r.Field<string>("Value").ToLower().Contains(txtBParameterValue.Text.ToLower())
                                        select r;
                        }
                        if (foundRows.Count() > 0 && hostMatch == true)
                        {
                            matchFound = true;
                        }
                        else
                        {
                            matchFound = false;
                        }
                    }
                    catch
                    {
                        matchFound = false;
                    }
                }

                // If the row is not found, then filter it out - using an appended formatted rowfilter
                // i.e. filter on the f_Id# and c_Id# rows.
                if (!(matchFound) || hostMatch == false)
                {
                    // Example: a row with c_Id 42 and f_Id 7 adds " and ( c_Id <> 42 and f_Id <> 7
                    // ) ", which removes every row having either that c_Id or that f_Id. The ids
                    // are spliced in unquoted, so both columns must hold numbers. The leading
                    // "and" relies on the filter before it being non-empty.
                    advancedRowFilter += " and ( c_Id <> " +
                        drw[Convert.ToInt32(this._dataColumns["c_Id"])].ToString() + " and f_Id <> " +
                        drw[Convert.ToInt32(this._dataColumns["f_Id"])].ToString() + " ) ";
                }
            }
            // A last report of 100 leaves the bar full, whatever the row count was.
            worker.ReportProgress(100);
            TimeSpan searchTime = DateTime.Now - starttime;
            // The time from starttime to the end of the loop, in milliseconds.
            e.Result = "Duration: " + searchTime.TotalMilliseconds.ToString() + " ms.";
            // Applied once, after every row has been tested, so the view's membership changes in a
            // single step. Example result: "f_Category = 'Doors'… and ( c_Id <> 42 and f_Id <> 7 )
            // ".
            this.dv.RowFilter = (this.dv.RowFilter + advancedRowFilter);
        }

        public void updateGrid()
        {
            // When called from a thread other than the UI thread, it re-enters itself through
            // Invoke, which waits for the UI thread to run it. Otherwise it refreshes the display
            // the same way MainForm_BackgroundWorkFinished does. button1_Click calls it when no
            // worker is needed.
            if (this.InvokeRequired == true)
            {
                this.Invoke(new MethodInvoker(updateGrid));
            }
            else
            {
                f1.flowLayoutPanel1.Controls.Clear();
                f1.m_Controller.RowIndexStart = 0;
                f1.m_Controller.NumberOfIntervals = 1;
                this.AddFolder();
                f1.flowLayoutPanel1.BringToFront();
                f1.numRows.Text = this.dv.Count + " Library items";
            }
        }


        private void butCancel_Click(object sender, EventArgs e)
        {
            // Only sets CancellationPending. DoWork acts on it at its next row check.
            this.backgroundWorker1.CancelAsync();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The whole click runs inside a try whose catch is empty, so an exception after
            // validation ends the click with no message. The Close button may then stay disabled.
            try
            {
                // A running search reads dv and advancedRowFilter until it ends, so no new one starts
                // before then.
                if (this.backgroundWorker1.IsBusy)
                {
                    MessageBox.Show("A search is already in progress!", "CalroNor",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                //..VALIDATION.
                if (comboBox1.SelectedIndex > 0)
                {
                    // Index 0 is the placeholder row, so only a real category clears the error.
                    // Otherwise the search stops here.
                    this.errorProvider1.SetError(comboBox1, string.Empty);
                }
                else
                {
                    this.errorProvider1.SetError(comboBox1, "You must select a category!");
                    return;
                }
                // A search with every text box empty still runs, filtering by category and
                // version, and by host through the worker if a host is chosen.
                if (txtBParameterType.Text == string.Empty &&
                    txtBParameterName.Text == string.Empty && txtBkeywords.Text == string.Empty && txtBFileName.Text == string.Empty && txtBParameterValue.Text == string.Empty)
                {
                    this.errorProvider1.SetError(txtBParameterType, string.Empty);
                    this.errorProvider1.SetError(txtBParameterName, string.Empty);
                }
                else
                {
                    // Example: Value "900" with Parameter Name empty shows the error and returns
                    // before any filter or shared field changes.
                    if (txtBParameterName.Text == string.Empty && txtBParameterValue.Text != string.Empty)
                    {
                        this.errorProvider1.SetError(txtBParameterName, "You must specify a Parameter Name Before searching a Parameter Value!");
                        return;
                    }
                    else
                    {
                        this.errorProvider1.SetError(txtBParameterType, string.Empty);
                        this.errorProvider1.SetError(txtBParameterName, string.Empty);
                    }
                }

                //..------------

                if (f1.Height < 640)
                {
                    f1.Height = 640;
                               
                }
                f1.panel2.Visible = true;
                    // Close stays disabled until one of three places enables it again:
                    // MainForm_BackgroundWorkFinished, the failure branch of RunWorkerCompleted,
                    // or the quick path at the end of this method.
                    button4.Enabled = false;
                lblStatus.Text = "Reading Library...";


                // Single quotes are doubled so each term stays inside its '%…%' literal in the
                // RowFilter expression.
                textBStr = txtBkeywords.Text.Replace("'", "''");
                textBFileNameStr = txtBFileName.Text.Replace("'", "''");

                // These fields are reset on every click, so nothing from an earlier search's
                // settings carries over.
                standAloneRestrict = ""; 

                keywordsContains = "";
                fileNameContains = "";
                paramNameContains = true;
                paramTypeContains = true;




                // Compared by Text, so "does not contain" or any other item gives false, or "not"
                // for the two string flags below.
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

                // Variables used for appending version numbers to string.
                StringBuilder versionFilter = new StringBuilder();

                // Each of the 16 checkbox combinations reaches exactly one branch: all or none
                // (2), each set of three (4), each pair (6) and each single box (4). The Unknown
                // box stands for '<Unknown>' and the older version strings together. Clauses are
                // joined with or and no outer parentheses, so every caller wraps versionFilter in
                // "(…)" before joining it with and.
                if ((chkUnknown.Checked == true) && (chk2013.Checked == true) && (chk2014.Checked == true) && (chk2012.Checked == true) ||
                        (chkUnknown.Checked == false) && (chk2013.Checked == false) && (chk2014.Checked == false) && (chk2012.Checked == false))
                {
                    // All or no versions selected - do not filter.
                }
                else if ((chkUnknown.Checked == true) && (chk2013.Checked == true) && (chk2012.Checked == true))
                {
                    // Three boxes, with 2014 left out: Unknown's set plus 2013 and 2012.
                    versionFilter.Append("  f_Version = 'Revit 2010' or f_Version = 'Revit 2011'  or f_Version = 'Revit 2013' or f_Version = 'Revit 2009' or f_Version = '<Unknown>' or f_Version = 'Revit 2012'  ");
                }
                else if ((chkUnknown.Checked == true) && (chk2013.Checked == true) && (chk2014.Checked == true))
                {
                    versionFilter.Append("  f_Version = 'Revit 2010' or f_Version = 'Revit 2013' or f_Version = 'Revit 2009' or f_Version = '<Unknown>' or f_Version = 'Revit 2011' or f_Version = 'Revit 2014'   ");
                }
                else if ((chkUnknown.Checked == true) && (chk2012.Checked == true) && (chk2014.Checked == true) )
                {
                    versionFilter.Append("  f_Version = 'Revit 2011' or f_Version = 'Revit 2014'   or f_Version = 'Revit 2010' or f_Version = 'Revit 2009' or f_Version = '<Unknown>' or f_Version = 'Revit 2012'  ");
                }
                else if ((chk2014.Checked == true) && (chk2013.Checked == true) && (chk2012.Checked == true))
                {
                    // The three numbered versions, without the Unknown set.
                    versionFilter.Append("  f_Version = 'Revit 2014' or f_Version = 'Revit 2013' or f_Version = 'Revit 2012'  ");
                }
                else if ((chk2014.Checked == true) && (chk2013.Checked == true))
                {
                    // Exactly two boxes from here down. The three-box branches above have already
                    // taken every set of three.
                    versionFilter.Append("  f_Version = 'Revit 2014' or f_Version = 'Revit 2013'  ");
                }
                else if ((chk2013.Checked == true) && (chk2012.Checked == true))
                {
                    versionFilter.Append("  f_Version = 'Revit 2013' or f_Version = 'Revit 2012'  ");
                }
                else if ((chk2013.Checked == true) && (chkUnknown.Checked == true))
                {
                    versionFilter.Append("  f_Version = 'Revit 2010' or f_Version = 'Revit 2011'  " + 
                        " or f_Version = 'Revit 2013' or f_Version = 'Revit 2009' or f_Version = '<Unknown>'  ");
                }
                else if ((chk2014.Checked == true) && (chk2012.Checked == true))
                {
                    versionFilter.Append(" f_Version = 'Revit 2014' or f_Version = 'Revit 2012'  ");
                }
                else if ((chk2012.Checked == true) && (chkUnknown.Checked == true))
                {
                    versionFilter.Append(" f_Version = 'Revit 2012' or f_Version = 'Revit 2011'  " + 
                        " or f_Version = 'Revit 2010' or f_Version = 'Revit 2009' or f_Version = '<Unknown>'  ");
                }
                else if ((chk2014.Checked == true) && (chkUnknown.Checked == true))
                {
                    versionFilter.Append(" f_Version = 'Revit 2011' or f_Version = 'Revit 2014' " + 
                        " or f_Version = 'Revit 2010' or f_Version = 'Revit 2009' or f_Version = '<Unknown>'  ");
                }
                else if (chk2014.Checked == true)
                {
                    // Single-box branches are reached only when exactly one box is checked.
                    versionFilter.Append("f_Version = 'Revit 2014'");
                }
                else if (chk2013.Checked == true)
                {
                    versionFilter.Append("f_Version = 'Revit 2013'");
                }
                else if (chkUnknown.Checked == true)
                {
                    versionFilter.Append("f_Version = 'Revit 2009' or f_Version = 'Revit 2011' " + 
                        "or f_Version = '<Unknown>'  or f_Version = 'Revit 2010'");
                }
                else if (chk2012.Checked  == true)
                {
                    versionFilter.Append("f_Version = 'Revit 2012'");
                }

                // The view passed to the constructor is replaced by a new view of the table,
                // sorted by c_Id descending. Its filter is cleared so filters from an earlier
                // search do not stack. AddFolder points f1.dv at it when the results are shown.
                dv = new DataView(dsCentralFamilies.Tables[0]);
                // The sort sets the order in which DoWork visits rows and the order passed to
                // AddFolder.
                dv.Sort = "c_Id DESC";
                dv.RowFilter = "";

                //..Split the textbox text into an array (10 terms maximum).
                char[] _del = { ' ' };
                // Splits on spaces into at most 10 terms, and the tenth keeps the rest of the
                // text. Twelve words give nine single terms and one term "j k l" matched as a
                // whole phrase.
                string[] textBArray = textBStr.Split(_del, 10, StringSplitOptions.RemoveEmptyEntries);
                int textBArrayCount = textBArray.Count();
                int counter = 0;

                //..Set the filefilter array here too.
                string[] textBfileNameArray = textBFileNameStr.Split(_del, 10, StringSplitOptions.RemoveEmptyEntries);
                int textBfileNameArrayCount = textBfileNameArray.Count();
                int counter2 = 0;


                StringBuilder textQuery = new StringBuilder();

                // With a single keyword the version clause goes in here. This is why the filter
                // below adds the version only when textBArrayCount is not 1.
                if (textBArrayCount == 1) //there is a single keyword
                {

                    if (versionFilter.ToString().Length > 0)
                    {
                        textQuery.Append("(" + versionFilter.ToString() +
                            ") and ( f_Keywords " + keywordsContains + " like '%" + textBArray[0] + "%' )");
                    }
                    else
                    {
                        textQuery.Append("( f_Keywords " + keywordsContains + 
                            " like '%" + textBArray[0] + "%' )");
                    }
                }
                else if (textBArrayCount > 1) //there are many keywords
                {

                    // Several keywords, with every term required. For "door steel" this gives "(
                    // f_Keywords  like '%door%') and ( f_Keywords  like '%steel%' )". The first
                    // term opens the group, middle terms close one and open the next, and the last
                    // term closes. With "not", each term must be absent.
                    textQuery.Append("(");

                    foreach (string f in textBArray)
                    {
                        counter++;

                        if (counter == 1)
                        {
                            textQuery.Append(" f_Keywords " + keywordsContains + " like '%" + f + "%'");

                        }
                        else if (counter < textBArray.Count())
                        {
                            textQuery.Append(") and ( f_Keywords " + keywordsContains +
                                " like '%" + f + "%'");

                        }
                        else if (counter == textBArray.Count())
                        {
                            textQuery.Append(") and ( f_Keywords " + keywordsContains +
                                " like '%" + f + "%' )");
                        }
                    }
                }

                // File-name terms are joined to the keyword clauses with " and " only when keyword
                // terms exist. Otherwise they start the expression, as in " ( f_Name  like
                // '%frame%' )".
                if (textBfileNameArrayCount == 1) //there is a single search term
                {
                    if (textBArrayCount > 0)
                    {

                        textQuery.Append(" and ( f_Name " + fileNameContains + 
                            " like '%" + textBfileNameArray[0] + "%' )");
                    }
                    else
                    {
                        textQuery.Append(" ( f_Name " + fileNameContains +
                            " like '%" + textBfileNameArray[0] + "%' )");
                    }
                }
                else if (textBfileNameArrayCount > 1) //there are many search terms
                {
                    // Several file-name terms use the same open, chain and close pattern as the
                    // keywords.
                    if (textBArrayCount > 0)
                    {
                        textQuery.Append(" and ");
                    }

                    textQuery.Append("(");

                    foreach (string f in textBfileNameArray)
                    {

                        counter2++;

                        if (counter2 == 1)
                        {
                            textQuery.Append(" f_Name " + fileNameContains + 
                                " like '%" + f + "%'");

                        }
                        else if (counter2 < textBfileNameArray.Count())
                        {
                            textQuery.Append(") and ( f_Name " + fileNameContains +
                                " like '%" + f + "%'");

                        }

                        else if (counter2 == textBfileNameArray.Count())
                        {
                            textQuery.Append(") and ( f_Name " + fileNameContains +
                                " like '%" + f + "%' )");
                        }
                    }
                }

                try
                {
                    // SelectedValue is the category text, because ValueMember is f_Category. Its
                    // quotes are doubled for the literal.
                    String categoryNow = this.comboBox1.SelectedValue.ToString().Replace("'", "''");

                    // With keyword or file-name text, the expression built above comes first. The
                    // category, version, viewQueryStr, the fixed f_Id exclusion and
                    // standAloneRestrict follow in that order.
                    if (textBStr.Length > 0 || textBFileNameStr.Length > 0)
                    {
                        if (versionFilter.ToString().Length > 0)
                        {
                            dv.RowFilter = textQuery.Append(" and ( f_Category = '" +
                                categoryNow + "'  )").ToString() + (textBArrayCount == 1 ? "" : " and (" + versionFilter.ToString() + ")") + viewQueryStr + " and f_Id not in (273) " + standAloneRestrict;
                        }
                        else
                        {
                            advancedRowFilter = textQuery.Append(" and ( f_Category = '" +
                                categoryNow + "'  )").ToString() + viewQueryStr + " and f_Id not in (273) " + standAloneRestrict;

                            //..Set the advanced search row filter.
                            dv.RowFilter = textQuery.Append(" and ( f_Category = '" +
                                categoryNow + "'  )").ToString() + viewQueryStr + " and f_Id not in (273) " + standAloneRestrict;
                        }

                    }
                    else
                    {
                        // With no text terms the filter starts at the category test. The version
                        // is added only when some boxes, but not all, are checked.
                        if (versionFilter.ToString().Length > 0)
                        {
                            dv.RowFilter = "f_Category = '" + categoryNow + 
                                "' and (" + versionFilter.ToString() + ")" + viewQueryStr + " and f_Id not in (273) " + standAloneRestrict;
                        }
                        else
                        {
                            dv.RowFilter = "f_Category = '" + categoryNow + 
                                "'" + viewQueryStr + " and f_Id not in (273) " + standAloneRestrict;
                        }

                    }
                }
                catch (Exception)
                {
                    // An invalid expression makes the RowFilter setter throw, so dv keeps the
                    // empty filter set above, and the click carries on to the worker check.
                    MessageBox.Show("Invalid query!");
                }

                // Copied to a static before the worker starts, because DoWork reads the host from
                // Variables.hostType.
                Variables.hostType = this.cbHost.SelectedItem.ToString();

                // These must be reset before RunWorkerAsync, because DoWork appends to
                // advancedRowFilter and adds to typeParamCount.
                advancedRowFilter = "";
                matchFound = false;
                Variables.typeParamCount = 0;

                // If there are search values, then go into the background thread and
                // read the text from the files area in the library.
                //
                // i.e. They are looking for some deep matching, and there are txt
                // files that need reading.
                if (((txtBParameterType.Text.Length > 0) || (txtBParameterName.Text.Length > 0) ||
                    (txtBParameterValue.Text.Length > 0) || this.cbHost.SelectedItem.ToString() != "Any" ) &&
                    ((this.chkIncludeTypeParameters.Checked == true) || (this.chkIncludeTypeCat.Checked == true)))
                {
                    // The worker runs only when a parameter box has text or a host other than Any
                    // is chosen, and at least one side-file source is included. The CheckedChanged
                    // handlers keep at least one source checked, so a keyword or file-name search
                    // takes the quick path.
                    this.lblStatus.Text = "Reading Parameters...";
                    //..If clicked and already running a search - stop the 'new' search.
                    if (!this.backgroundWorker1.IsBusy)
                    {
                        // Returns at once. Results arrive later through RunWorkerCompleted.
                        this.backgroundWorker1.RunWorkerAsync();
                    }
                    else
                    {
                        MessageBox.Show("A search is already in progress!", "CalroNor",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                //..Otherwise read from the grid - as quick as possible.
                else
                {
                    // Quick path: the filter is already on dv, so the display is refreshed now on
                    // the UI thread.
                    lblStatus.Text = "Search Complete!";
                    this.updateGrid();
                    button4.Enabled = true;
                }
            }
        
           
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Gets the absolute path out of a relative path (need to store relative paths in the sql
        /// compact db - otherwise databind errors).
        /// </summary>
        /// <param name="centralLibLocation"></param>
        /// <returns></returns>
        public string getAbsoluteRelativePath(string centralLibLocation, string fileStoreLocation)
        {
            // The input is returned unchanged whenever the split finds no separator.
            string absolutePath = centralLibLocation;
            try
            {
                // The pattern is any character followed by "..\". For "..\..\Family\Door.ext" the
                // first match is "\..\", which leaves rx[1] = "Family\Door.ext", and with a store
                // of "D:\Store\" the result is "D:\Store\Family\Door.ext". The store path
                // therefore needs its trailing separator. With no match there is no rx[1], the
                // index throws, and the catch returns the input.
                string[] rx = System.Text.RegularExpressions.Regex.Split(centralLibLocation, @".\.\.\\");
                absolutePath = rx[1];
                absolutePath = fileStoreLocation + absolutePath;
                return absolutePath;
            }
            catch (Exception)
            {
                return absolutePath;
            }
        }

        public static bool ContainsString(string s1, string s2)
        {
            // Case-insensitive substring test using the current culture's ToLower. A null argument
            // throws.
            return s1.ToLower().Contains(s2.ToLower());
        }




        /// <summary>
        /// Gets the type catalog layer data in a txt file.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="dtName"></param>
        /// <returns></returns>
        private DataSet getTxtData(string filePath, string dtName)
        {
            // The first line is a comma-separated header. Column 0 is the type name, and each
            // later column becomes one parameter. For the header "Type,W##a,H##b" and the line
            // "T1,10,20", the method returns the rows (T1, W, 10) and (T1, H, 20). An empty file
            // makes ReadLine return null, and Split then throws to the caller.
            DataSet dsTxtData = new DataSet();

            /*
            Set up variables for storing the type/parameter/value
            information in a txt file.
            */

            if (File.Exists(filePath))
            {
                String delimiter = ",";
                // Read by ReadLine and then ReadToEnd, so the header line is not among allLines.
                StreamReader reader = new StreamReader(filePath);
                /*
                 * Pick up the type/parameter/value strings here.
                 * These strings must be present in the txt file.
                 */
                String[] column_names = reader.ReadLine().Split(delimiter.ToCharArray());
                String typeCol = "Type";
                String paramCol = "Parameter";
                String valueCol = "Value";
                String[] dataCols = { "Type", "Parameter", "Value" };

                dsTxtData.Tables.Add(dtName);

                // Add the required datacolumns.
                foreach (String str in dataCols)
                {
                    dsTxtData.Tables[dtName].Columns.Add(str);
                }


                string entireText = reader.ReadToEnd();
                reader.Close();
                // Split on "\n" only. The Trim below removes the "\r" of CRLF line endings and any
                // outer spaces, but cells are not trimmed one by one.
                string[] allLines = entireText.Split("\n".ToCharArray());

                // Each header is one parameter column. The inner while runs once, because
                // noFinalResult is set true at its end and catalogLine stays empty.
                foreach (String header in column_names)
                {
                    
                    bool noFinalResult = false;
                    String catalogLine = "";
                    while (noFinalResult == false)
                    {
                        String parameterName = header + catalogLine;
                        //..Split the string on the comma.
                        string[] parts = parameterName.Split(new char[] { ',' });

                        //..First position of array is the type catalog value.
                        parameterName = parts[0];
                        // Quotes and ampersands are removed from the parameter name.
                        parameterName = parameterName.Replace("'", "");
                        parameterName = parameterName.Replace("&", "");
                        
                        // Keep the header text up to the closing ##.

                        if (parameterName.Length > 0)
                        {
                            // Keeps the matched text that ends in ## and then drops the ## marks,
                            // so "W##a" gives "W". A header without ## yields an empty match, and
                            // its rows are still added with an empty parameter name.
                            Regex rTcEnd = new Regex(@"(.*?)+##", RegexOptions.IgnoreCase);
                            parameterName = rTcEnd.Match(parameterName).Value.ToString();
                            parameterName = parameterName.Replace("##", "");

                            // Now deal with parameter/value pairs.
                            foreach (String line in allLines)
                            {
                                String trimmedLine = line.Trim();
                                // Lines of one character or less, including blank lines and bare
                                // "\r", are skipped.
                                if (trimmedLine.Length > 1)
                                {
                                    // For header index i, Skip(i).Take(1) yields cells[i] when the
                                    // line has that many cells. A shorter line simply adds no row
                                    // for that column.
                                    String[] cells = trimmedLine.Split(delimiter.ToCharArray());
                                    //..Ignore first 0 position, as it's the type catalog value.

                                    foreach (String cell in cells.Skip(Array.IndexOf(column_names, header)).Take(1))
                                    {
                                    	 // Index 0 is the type column, so it adds no rows of its
                                    	 // own and supplies the Type of every other row through
                                    	 // cells[0].
                                    	 if (Array.IndexOf(column_names, header) > 0)
                                        {
                                            DataRow dr = dsTxtData.Tables[dtName].NewRow();
                                            dr[typeCol] = cells[0];
                                            dr[paramCol] = parameterName;
                                            dr[valueCol] = cell;
                                            dsTxtData.Tables[dtName].Rows.Add(dr);
                                        }

                                    }
                                }
                            }
                        }

                        noFinalResult = true;
                    }
                }
            }
            // Returns an empty dataset when the file does not exist.
            return dsTxtData;
        }

        /// <summary>
        /// Get the type/parameter/value info from the xml file - much nicer
        /// format!!!!!!!!!!!!! :-)
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private DataSet getXmlData(string filePath, string dtName)
        {
            // Works on the document text with regexes rather than walking the DOM.
            // XmlDocument.Load still rejects a malformed file, and the catch then returns what has
            // been built so far. By default Load drops whitespace-only text between elements, so
            // OuterXml keeps each part on one line, where ".", which does not cross line breaks,
            // can span it.
            DataSet dsXmlData = new DataSet();
            try
            {
                // Collection of matched strings for Types.
                ArrayList typeStrings = new ArrayList();

                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(filePath);

                // Get the XML string from the document.
                string xmlString = doc.OuterXml.ToString();

                // Do the actual element (not the attribute) matches.
                Regex elementRgx = new Regex("<A:part type=\"user\">(.+?)</A:part>",
                                                RegexOptions.IgnoreCase);

                // First pass: collect the title text of every user part. The second pass re-scans
                // all parts for each collected title.
                MatchCollection elementMatches = elementRgx.Matches(xmlString);

                /*
                 * Now get the allowed matches for the Types.
                 * The Types are equivalent to a family in the library - hence the solution.
                 */
                foreach (Match match in elementMatches)
                {
                    if (Regex.Match(match.ToString(),"<title>(.+?)</title>",
                        RegexOptions.IgnoreCase).Success)
                    {
                        String typeMatch = Regex.Match(match.ToString(),"<title>(.+?)</title>",
                                RegexOptions.IgnoreCase).Value;

                        // Format the matched type - remove the tags.
                        typeMatch = typeMatch.Replace("<title>", "");
                        typeMatch = typeMatch.Replace("</title>", "");

                        // Add to collection of Types.
                        typeStrings.Add(typeMatch);
                    }
                }

                foreach (String type in typeStrings)
                {
                    Hashtable elementHashtable = new Hashtable();

                    // Matches from each "<" up to the next "</", giving one opening tag and its
                    // text.
                    Regex childRgx = new Regex("<(.+?)</",
                                                RegexOptions.IgnoreCase);

                    String dtCol = "Type";
                    String paramCol = "Parameter";
                    String valueCol = "Value";

                    //..Add the datatable and its datacolumns once.
                    if (!dsXmlData.Tables.Contains(dtName))
                    {
                        // The table and its three columns are created on the first type, so a file
                        // with no user parts returns a dataset without a typeCat table.
                        dsXmlData.Tables.Add(dtName);
                        dsXmlData.Tables[dtName].Columns.Add(dtCol);
                        dsXmlData.Tables[dtName].Columns.Add(paramCol);
                        dsXmlData.Tables[dtName].Columns.Add(valueCol);
                    }

                    MatchCollection matches = elementRgx.Matches(xmlString);
                    foreach (Match match in matches)
                    {
                        // The title is escaped so characters such as "(" or "+" in a type name are
                        // matched literally.
                        if (Regex.Match(match.ToString(),"<title>" + Regex.Escape(type) + "</title>",
                            RegexOptions.IgnoreCase).Success)
                        {
                            String typeMatch = Regex.Match(match.ToString(),"<title>" + Regex.Escape(type) + "</title>",
                                   RegexOptions.IgnoreCase).Value;

                            // The remainder of the matched child node is here.
                            String restOfNode = match.ToString().Replace(typeMatch, "");

                            // Format the matched type - remove the tags.
                            typeMatch = typeMatch.Replace("<title>", "");
                            typeMatch = typeMatch.Replace("</title>", "");

                            MatchCollection childMatches = childRgx.Matches(restOfNode);

                            foreach (Match childMatch in childMatches)
                            {
                                // Removing the leading part tag.
                                String formattedChild = childMatch.ToString().Replace("<A:part type=\"user\">", "");

                                // Ignore any very short strings.
                                if (formattedChild.Length > 3)
                                {
                                    // Get the field name.
                                    formattedChild = formattedChild.Substring(0, formattedChild.IndexOf(' '));
                                    if (formattedChild != "<A:part")
                                    {
                                        formattedChild = formattedChild.Replace("<", "");

                                        // Find the respective value.
                                        String fieldValue = childMatch.ToString().Replace("<A:part type=\"user\">", "");
                                        // Drops three leading characters, then takes the first
                                        // ">…</" span. For "<width type=…>900</" the value is
                                        // "900".
                                        fieldValue = fieldValue.Substring(3);
                                        fieldValue = Regex.Match(fieldValue, ">(.+?)</",
                                                RegexOptions.IgnoreCase).Value;
                                        fieldValue = fieldValue.Replace(">", "");
                                        fieldValue = fieldValue.Replace("</", "");
                                        // OuterXml re-escapes text, so entities are turned back
                                        // here. &amp; is handled after &lt; and &gt;, so
                                        // "&amp;lt;" ends as the literal "&lt;" rather than "<".
                                        fieldValue = fieldValue.Replace("&lt;", "<");
                                        fieldValue = fieldValue.Replace("&gt;", ">");
                                        fieldValue = fieldValue.Replace("&amp;", "&");
                                        fieldValue = fieldValue.Replace("&quot;", "\"");
                                        fieldValue = fieldValue.Replace("&apos;", "'");

                                        // A child element could occur more than once - only add these fields once.
                                        if (!elementHashtable.ContainsKey(formattedChild))
                                        {
                                            elementHashtable.Add(formattedChild, fieldValue);
                                        }
                                    }
                                }
                            }
                        }
                    }


                    /* 
                     * The final part - Add the Parameter/Value pairs into dataset with the
                     * correct structure (i.e. so that they are of the same structure as the
                     * txt output).
                     */
                    foreach (DictionaryEntry entry in elementHashtable)
                    {
                        // One row per field, with the same Type/Parameter/Value layout getTxtData
                        // produces, so Merge in DoWork lines up the columns.
                        DataRow dr = dsXmlData.Tables[dtName].NewRow();
                        dr[dtCol] = type;
                        dr[paramCol] = entry.Key.ToString();
                        dr[valueCol] = entry.Value.ToString();
                        dsXmlData.Tables[dtName].Rows.Add(dr);
                    }

                }
                return dsXmlData;
            }
            catch
            {
                return dsXmlData;
            }
        }

        private DataSet getXmlHostData(string filePath, string dtName, string hostName)
        {
            // A dataset with a table means the host matched, and one without a table means it did
            // not. DoWork checks only Tables.Count, so the row's contents are not read there.
            DataSet dsHostData = new DataSet();
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(filePath);

                // Get the XML string from the document.
                string xmlString = doc.OuterXml.ToString();

                // Do the actual element (not the attribute) matches.
                Regex hostRgx = new Regex("<Host>(.+?)</Host>",
                                                RegexOptions.IgnoreCase);
                MatchCollection hostMatches = hostRgx.Matches(xmlString);

                /*
                 * Look for a host element that matches the requested host.
                 */

                foreach (Match match in hostMatches)
                {
                    // hostName is used as a regex pattern against the whole element, tags
                    // included, and matched case-insensitively. "wall" therefore matches
                    // "<Host>Wall</Host>".
                    if (Regex.Match(match.ToString(), hostName,
                        RegexOptions.IgnoreCase).Success)
                    {
                        String hostMatch = Regex.Match(match.ToString(), "<Host>(.+?)</Host>",
                                RegexOptions.IgnoreCase).Value;

                        // Format the matched host - remove the tags.
                        hostMatch = hostMatch.Replace("<Host>", "");
                        hostMatch = hostMatch.Replace("</Host>", "");

                        //..Add the datatable here.
                        dsHostData.Tables.Add(dtName);

                        String dtCol = "Type";
                        String paramCol = "Parameter";
                        String valueCol = "Value";

                        //..Add the datacolumns here.
                        dsHostData.Tables[dtName].Columns.Add(dtCol);
                        dsHostData.Tables[dtName].Columns.Add(paramCol);
                        dsHostData.Tables[dtName].Columns.Add(valueCol);

                        // Get the appropriate child nodes into a collection.
                        Hashtable elementHashtable = new Hashtable();

                        // Add the appropriate data to the hashtable.
                        if (!elementHashtable.ContainsKey("Host"))
                        {
                            elementHashtable.Add("Host", hostName);
                        }

                        /* 
                         * The final part - Add the host row into the dataset with the
                         * same structure as the txt output.
                         */
                        foreach (DictionaryEntry entry in elementHashtable)
                        {
                            DataRow dr = dsHostData.Tables[dtName].NewRow();
                            dr[dtCol] = hostName;
                            dr[paramCol] = "";
                            dr[valueCol] = "Host";
                            dsHostData.Tables[dtName].Rows.Add(dr);
                            // Returns on the first matching Host element, so the typeCat table is
                            // added only once and never twice.
                            return dsHostData;
                        }
                    }
                }
                return dsHostData;
            }
            catch
            {
                // Load or parse failures give an empty dataset, which DoWork reads as a host
                // mismatch.
                return dsHostData;
            }
        }



        private void button4_Click(object sender, EventArgs e)
        {
            // The form reports OK to whatever showed it, and then closes.
            this.DialogResult = DialogResult.OK;

            //..Close the form.
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears the advanced search fields.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button3_Click(object sender, EventArgs e)
        {
            // Puts the fields back to the constructor's defaults. cbHost and the two include
            // checkboxes are left as they are.
            txtBkeywords.Text = "";
            txtBFileName.Text = "";

            txtBParameterType.Text = "";
            txtBParameterName.Text = "";
            txtBParameterValue.Text = "";
            

            // Selects the placeholder category again, so the next search is refused until a
            // category is chosen.
            comboBox1.SelectedIndex = 0;
            
            cbParameterType.SelectedIndex = 0;
            cbParameterName.SelectedIndex = 0;
            cbParameterValue.SelectedIndex = 0;
            cbFileName.SelectedIndex = 0;
            cbKeywords.SelectedIndex = 0;

            this.chk2014.CheckState = CheckState.Checked;
            this.chk2012.CheckState = CheckState.Checked;
            this.chk2013.CheckState = CheckState.Checked;
            this.chkUnknown.CheckState = CheckState.Checked;
        }

        /// <summary>
        /// Cancels the running search.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // When no search is running this only sets a flag that the next DoWork does not see,
            // because RunWorkerAsync resets CancellationPending.
            if (this.backgroundWorker1 != null) this.backgroundWorker1.CancelAsync();
        }

        /// <summary>
        /// Together the two handlers keep at least one side-file source included. Unchecking the
        /// last checked box checks it again, and that second Checked change raises this handler
        /// once more, finds one box checked and stops.
        /// </summary>
        private void chkIncludeTypeCat_CheckedChanged(object sender, EventArgs e)
        {
            // If both are unchecked - check the Type cat check box.
            if ((!this.chkIncludeTypeCat.Checked) && (!this.chkIncludeTypeParameters.Checked))
            {
                this.chkIncludeTypeCat.Checked = true;
            }
        }

        /// <summary>
        /// Host data comes only from the xml file, so excluding type parameters resets cbHost to
        /// "Any" and disables it. Including them enables it again.
        /// </summary>
        private void chkIncludeTypeParameters_CheckedChanged(object sender, EventArgs e)
        {
            // If both are unchecked - check the parameters check box.
            if ((!this.chkIncludeTypeCat.Checked) && (!this.chkIncludeTypeParameters.Checked))
            {
                this.chkIncludeTypeParameters.Checked = true;
                // Enable the host combo box.
                this.cbHost.Enabled = true;
            }

            if (!this.chkIncludeTypeParameters.Checked)
            {
                this.cbHost.SelectedIndex = 0;
                this.cbHost.Enabled = false;
            }
            else
            {
                this.cbHost.Enabled = true;
            }
        }


    }
}
