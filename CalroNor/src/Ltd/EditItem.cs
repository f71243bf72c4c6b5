/*
 * Builds a dialog for viewing and editing the metadata of the items selected in a caller's
 * DataGridView, and fills its controls from those rows. The constructor stores every argument in
 * fields for the other parts of this partial class, and it must call InitializeComponent before
 * any control is touched. When several rows are selected, each text field shows the value that all
 * rows share, or stays blank if they differ. When one row is selected, it reads type parameters
 * from an .xml file next to the content file, takes the download count from the shared Variables
 * caches, loads the rating image from embedded resources and shows the type catalog buttons if a
 * .txt file exists. A final block disables most editing controls whenever the library is the
 * central one.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Windows.Shell;
using System.Security.Cryptography;
using System.Xml;
using System.Text.RegularExpressions;
using CalroNor.Common;

namespace CalroNor.Ltd
{
    public partial class EditItem : System.Windows.Forms.Form
    {
        private const string StreamName = "BasicFileInfo";
        /// <summary>
        /// Caller's grid. Rows are read from it, and the single-row path also writes the rewritten
        /// rating resource name back into its Rating cell.
        /// </summary>
        System.Windows.Forms.DataGridView dataGrid;
        public string csUser = "YOUR_CS_USER";
        public string csPassword = "YOUR_CS_PASSWORD";
        private int counter;
        /// <summary>
        /// Maps logical column names such as "Category" or "c_Id" to cell indexes. It is the same
        /// Hashtable as the constructor's _dataColumns2, so both names reach the same cells.
        /// </summary>
        System.Collections.Hashtable columnIndexMap;
        /// <summary>
        /// When true, the constructor's last block disables the editing controls, after all earlier
        /// enabling.
        /// </summary>
        bool isCentralLibrary = false;
        string filePath;
        string uId;
        string fName;
        string lName;
        string centralFileStore;
        string userRole; string eAddress;
        string comp;
        System.Data.DataSet catsD;
        System.Data.DataSet centralDataSet;
        System.Data.DataSet localDataSet;
        System.Data.DataTable dtCats;
        string localFilePath;
        string centralFilePath;
        /// <summary>
        /// Column-name map passed in as columnNames. It is stored for use outside the constructor.
        /// </summary>
        System.Collections.Hashtable cN;
        ArrayList arrRows = new ArrayList();
        bool isReadOnly;
        string downLoadsf;
        string xmlPath;
        System.Windows.Forms.BindingSource bsFams;
        
        /// <summary>
        /// Web service address from the caller, kept for use elsewhere in the class.
        /// </summary>
        private string webSUrl = "";
        private DelegateAddImage m_AddImageDelegate;
        private DelegateAddShowMore m_AddShowMoreDelegate;
        private bool updateUploads = false;
        private bool updateDowns = false;
        private bool updateRatings = false;
        /// <summary>
        /// Standalone flag. The constructor also uses the isStandalone argument directly to decide
        /// whether tab selection is intercepted.
        /// </summary>
        private bool isStandA = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox txtBDescription;
        private System.Windows.Forms.TextBox txtBDocType;
        private System.Windows.Forms.TextBox txtBKeywords;
        private System.Windows.Forms.TextBox txtBVersion;
        private System.Windows.Forms.TextBox txtBName;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TextBox txtBSize;
        private System.Windows.Forms.TextBox txtBDownloads;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox txtBSector;
        private System.Windows.Forms.CheckBox ckBName;
        private System.Windows.Forms.CheckBox ckBDownloads;
        private System.Windows.Forms.CheckBox ckBSector;
        private System.Windows.Forms.CheckBox ckBDocType;
        private System.Windows.Forms.CheckBox ckBDescription;
        private System.Windows.Forms.CheckBox ckBKeywords;
        private System.Windows.Forms.CheckBox ckBVersion;
        private System.Windows.Forms.CheckBox ckBCategory;
        private System.Windows.Forms.CheckBox ckBThumbnail;
        private System.Windows.Forms.CheckBox ckBSize;
        private System.Windows.Forms.CheckBox ckBRating;
        private System.Windows.Forms.ComboBox cbCat;
        private System.Windows.Forms.Button btnTypeCatalog;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.CheckBox chkComments;
        private System.Windows.Forms.CheckBox chkModified;
        private System.Windows.Forms.CheckBox chkLastUpdatedBy;
        private System.Windows.Forms.CheckBox chkAuthor;
        private System.Windows.Forms.CheckBox chkStatus;
        private System.Windows.Forms.TextBox txtModifiedDate;
        private System.Windows.Forms.TextBox txtLastUpdatedBy;
        private System.Windows.Forms.TextBox txtAuthor;
        private System.Windows.Forms.ComboBox cbStatus;
        private System.Windows.Forms.TextBox txtComments;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.PictureBox pbRating;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.CheckBox chkCustom3;
        private System.Windows.Forms.TextBox txtCustom3;
        private System.Windows.Forms.CheckBox chkCustom2;
        private System.Windows.Forms.TextBox txtCustom2;
        private System.Windows.Forms.CheckBox chkcustom1;
        private System.Windows.Forms.TextBox txtcustom1;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.CheckBox chkReplaceTags;
        private System.Windows.Forms.CheckBox chkAddTags;
        private System.ComponentModel.BackgroundWorker bwDrawPictureBox;
        private System.Windows.Forms.Button btnCheckout;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbType;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnAddTypeCat;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnViewTypeCat;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btnUploadAttachment;
        private System.Windows.Forms.Button btnDeleteAttachment;
        private System.Windows.Forms.Button btnDownloadAttachment;

        /// <summary>
        /// Each cell value is read with Value.ToString(), so every mapped column the constructor
        /// uses must exist in _dataColumns2 and hold a non-null value in the selected rows.
        /// Otherwise the exception leaves the constructor, except where a try block surrounds the
        /// read.
        /// </summary>
        public EditItem(System.Windows.Forms.DataGridView dg2,System.Collections.Hashtable _dataColumns2, System.Data.DataSet catsDs, bool isCentralLib, string filePath, string userId, string firstName, string lastName,string centralFileStorepath, string uR, System.Data.DataSet dsCentral, System.Data.DataSet dsLocal,System.Data.DataTable catsDT, string centralFP, string localFP, System.Collections.Hashtable columnNames, string company, string emailAddress, bool isStandalone, string webServiceUrl, bool isReadOnly, string downloadsFile, string xmlP, System.Windows.Forms.BindingSource bsFamilies)
        {
            dataGrid = dg2;

            this.bsFams = bsFamilies;
            this.xmlPath = xmlP;
            this.downLoadsf = downloadsFile;
            this.isReadOnly = isReadOnly;
            this.isStandA = isStandalone;
            webSUrl = webServiceUrl;
            // Creates the controls. Every control assignment below depends on this call having
            // run, so no control code may move above it.
            InitializeComponent();


            // Wraps AddImage in a delegate. Code outside the constructor can then invoke it, for
            // example on the UI thread.
            m_AddImageDelegate = new DelegateAddImage(AddImage);

            // The start, add and end handlers are attached before any preview is requested at the
            // end of the constructor, so the events raised then reach this form.
            m_Controller = new ThumbnailController();
            m_Controller.OnStart += new ThumbnailControllerEventHandler(m_Controller_OnStart);
            m_Controller.OnAdd += new ThumbnailControllerEventHandler(m_Controller_OnAdd);
            m_Controller.OnEnd += new ThumbnailControllerEventHandler(m_Controller_OnEnd);
            

            if (isStandalone)
            {
                // Only in standalone mode does DisableTab_Selecting get the chance to cancel a tab
                // change, through the TabControlCancelEventArgs it receives.
                tabControl1.Selecting += new TabControlCancelEventHandler(DisableTab_Selecting);
            }
            // isReadOnly is assigned a second time with the same value, so this line changes nothing.
            this.isReadOnly = isReadOnly;
            this.localFilePath = localFP;
            this.centralFilePath = centralFP;
            this.dtCats = catsDT;
            this.centralDataSet = dsCentral;
            this.localDataSet = dsLocal;
            this.centralFileStore = centralFileStorepath;
            this.userRole = uR;
            this.fName = firstName;
            this.lName = lastName;
            counter = 0;
            columnIndexMap = _dataColumns2;
            this.catsD = catsDs;
            this.isCentralLibrary = isCentralLib;
            this.filePath = filePath;
            this.uId = userId;
            this.cN = columnNames;
            // The first table of catsDs must contain an f_Category column, because the sort, the
            // distinct copy and ValueMember below all use it.
            System.Data.DataTable dt = catsDs.Tables[0];
            
            // DefaultView belongs to the shared table, so this sort order is also what other users
            // of catsDs see through that view.
            dt.DefaultView.Sort = "f_Category";

            cbCat.Name = "Category";
            // ToTable(true, ...) keeps distinct f_Category values in the sorted view order. For
            // example, "Windows", "Doors", "Doors" gives the list "Doors", "Windows".
            cbCat.DataSource = new System.Data.DataView(dt.DefaultView.ToTable(true, new string[] {"f_Category" }));
            // Resolves to the column name "f_Category", so each item's value and displayed text
            // are both the category string.
            cbCat.ValueMember = catsDs.Tables[0].Columns["f_Category"].ColumnName.ToString();
            cbCat.DisplayMember = cbCat.ValueMember;
            this.comp = company;
            this.eAddress = emailAddress;

            // More than one selected row takes the merge path. Zero or one row goes to the else
            // branch, where the loop does nothing if no row is selected.
            if (dg2.SelectedRows.Count > 1)
            {
                // All three type catalog buttons are hidden in the multi-row path.
                btnAddTypeCat.Visible = false;
                btnTypeCatalog.Visible = false;
                btnViewTypeCat.Visible = false;
                // Accumulators for the merge. Each ends holding the value that every selected row
                // shares, or "" if any two rows differ.
                string cat = "";
                string vers = "";
                string keys = "";
                string des = "";
                string dType = "";
                string sect = "";
                string stat = "";
                string auth = "";
                string luby = "";
                string lmoddate = "";
                string comnts = "";
                string c1 = "";
                string c2 = "";
                string c3 = "";

                foreach (DataGridViewRow row in dg2.SelectedRows)
                {
                    // The row at SelectedRows[0] seeds every accumulator. Each later row is
                    // compared with it.
                    if (row == dg2.SelectedRows[0])
                    {
                        cat = row.Cells[Convert.ToInt32(_dataColumns2["Category"])].Value.ToString();
                        vers = row.Cells[Convert.ToInt32(_dataColumns2["Version"])].Value.ToString();
                        keys = row.Cells[Convert.ToInt32(_dataColumns2["Keywords"])].Value.ToString();
                        des = row.Cells[Convert.ToInt32(_dataColumns2["Description"])].Value.ToString();
                        dType = row.Cells[Convert.ToInt32(_dataColumns2["DocType"])].Value.ToString();
                        sect = row.Cells[Convert.ToInt32(_dataColumns2["Sector"])].Value.ToString();
                        stat = row.Cells[Convert.ToInt32(_dataColumns2["Status"])].Value.ToString();
                        auth = row.Cells[Convert.ToInt32(_dataColumns2["Author"])].Value.ToString();
                        luby = row.Cells[Convert.ToInt32(_dataColumns2["LastUpdatedBy"])].Value.ToString();
                        lmoddate = row.Cells[Convert.ToInt32(_dataColumns2["DateModified"])].Value.ToString();
                        comnts = row.Cells[Convert.ToInt32(_dataColumns2["Comments"])].Value.ToString();
                        c1 = row.Cells[Convert.ToInt32(_dataColumns2["custom1"])].Value.ToString();
                        c2 = row.Cells[Convert.ToInt32(_dataColumns2["custom2"])].Value.ToString();
                        c3 = row.Cells[Convert.ToInt32(_dataColumns2["custom3"])].Value.ToString();
                    }
                    else
                    {
                        // Once a value has become "", it can't come back: a later "Doors" no
                        // longer equals "". For example, "Doors", "Doors", "Windows" gives
                        // "Doors", then "Doors", then "".
                        if (cat == row.Cells[Convert.ToInt32(_dataColumns2["Category"])].Value.ToString())
                        {
                            cat = row.Cells[Convert.ToInt32(_dataColumns2["Category"])].Value.ToString();
                        }
                        else
                        {
                            cat = "";
                        }
                        if (vers == row.Cells[Convert.ToInt32(_dataColumns2["Version"])].Value.ToString())
                        {
                            vers = row.Cells[Convert.ToInt32(_dataColumns2["Version"])].Value.ToString();
                        }
                        else
                        {
                            vers = "";
                        }
                        if (keys == row.Cells[Convert.ToInt32(_dataColumns2["Keywords"])].Value.ToString())
                        {
                            keys = row.Cells[Convert.ToInt32(_dataColumns2["Keywords"])].Value.ToString();
                        }
                        else
                        {
                            // Keywords that differ turn on the tag options. Add Tags is checked by
                            // default and Replace Tags becomes selectable, while the keywords box
                            // itself stays blank.
                            chkAddTags.Enabled = true;
                            chkAddTags.Checked = true;
                            chkReplaceTags.Enabled = true;
                            keys = "";
                        }
                        if (des == row.Cells[Convert.ToInt32(_dataColumns2["Description"])].Value.ToString())
                        {
                            des = row.Cells[Convert.ToInt32(_dataColumns2["Description"])].Value.ToString();
                        }
                        else
                        {
                            des = "";
                        }
                        if (dType == row.Cells[Convert.ToInt32(_dataColumns2["DocType"])].Value.ToString())
                        {
                            dType = row.Cells[Convert.ToInt32(_dataColumns2["DocType"])].Value.ToString();
                        }
                        else
                        {
                            dType = "";
                        }
                        if (sect == row.Cells[Convert.ToInt32(_dataColumns2["Sector"])].Value.ToString())
                        {
                            sect = row.Cells[Convert.ToInt32(_dataColumns2["Sector"])].Value.ToString();
                        }
                        else
                        {
                            sect = "";
                        }
                        if (stat == row.Cells[Convert.ToInt32(_dataColumns2["Status"])].Value.ToString())
                        {
                            stat = row.Cells[Convert.ToInt32(_dataColumns2["Status"])].Value.ToString();
                        }
                        else
                        {
                            stat = "";
                        }
                        if (auth == row.Cells[Convert.ToInt32(_dataColumns2["Author"])].Value.ToString())
                        {
                            auth = row.Cells[Convert.ToInt32(_dataColumns2["Author"])].Value.ToString();
                        }
                        else
                        {
                            auth = "";
                        }
                        if (luby == row.Cells[Convert.ToInt32(_dataColumns2["LastUpdatedBy"])].Value.ToString())
                        {
                            luby = row.Cells[Convert.ToInt32(_dataColumns2["LastUpdatedBy"])].Value.ToString();
                        }
                        else
                        {
                            luby = "";
                        }
                        if (lmoddate == row.Cells[Convert.ToInt32(_dataColumns2["DateModified"])].Value.ToString())
                        {
                            lmoddate = row.Cells[Convert.ToInt32(_dataColumns2["DateModified"])].Value.ToString();
                        }
                        else
                        {
                            lmoddate = "";
                        }
                        if (comnts == row.Cells[Convert.ToInt32(_dataColumns2["Comments"])].Value.ToString())
                        {
                            comnts = row.Cells[Convert.ToInt32(_dataColumns2["Comments"])].Value.ToString();
                        }
                        else
                        {
                            comnts = "";
                        }
                        if (c1 == row.Cells[Convert.ToInt32(_dataColumns2["custom1"])].Value.ToString())
                        {
                            c1 = row.Cells[Convert.ToInt32(_dataColumns2["custom1"])].Value.ToString();
                        }
                        else
                        {
                            c1 = "";
                        }
                        if (c2 == row.Cells[Convert.ToInt32(_dataColumns2["custom2"])].Value.ToString())
                        {
                            c2 = row.Cells[Convert.ToInt32(_dataColumns2["custom2"])].Value.ToString();
                        }
                        else
                        {
                            c2 = "";
                        }
                        if (c3 == row.Cells[Convert.ToInt32(_dataColumns2["custom3"])].Value.ToString())
                        {
                            c3 = row.Cells[Convert.ToInt32(_dataColumns2["custom3"])].Value.ToString();
                        }
                        else
                        {
                            c3 = "";
                        }
                    }
                }


                // Name and size belong to a single file, so both are blanked and locked when
                // several rows are edited together.
                txtBName.Text = "";
                txtBName.ReadOnly = true;
                // Selects the shared category. If the rows disagree, the value is "".
                cbCat.SelectedValue = cat; 
                txtBVersion.Text = vers;
                txtBVersion.ReadOnly = true;
                txtBKeywords.Text = keys;
                txtBDescription.Text = des;
                txtBDocType.Text = dType;
                txtBDocType.ReadOnly = true;
                txtBSize.Text = "";
                txtBSector.Text = sect;
                txtBSize.ReadOnly = true;
                txtAuthor.Text = auth;
                // SelectedItem is matched against the combo box items, so a status shared by all
                // rows is selected only if it appears among them.
                cbStatus.SelectedItem = stat;
                txtComments.Text = comnts;
                txtModifiedDate.Text = lmoddate;
                txtLastUpdatedBy.Text = luby;
                // Rating and download count are disabled in the multi-row path, because they
                // belong to one item.
                pbRating.Enabled = false;
                txtBDownloads.Enabled = false;
                txtcustom1.Text = c1;
                txtCustom2.Text = c2;
                txtCustom3.Text = c3;
                // Outside the central library, status is locked and checkout is hidden. In the
                // central library a non-Administrator gets checkout but no status edits, and an
                // Administrator's controls are left as designed.
                if (isCentralLibrary == false)
                {
                    cbStatus.Enabled = false;
                    btnCheckout.Visible = false;
                }
                else
                {
                    if (userRole != "Administrator")
                    {
                        cbStatus.Enabled = false;
                        btnCheckout.Visible = true;
                    }
                }

                // Every field checkbox starts unchecked, in both the multi-row and single-row
                // paths.
                ckBCategory.Checked = false;
                ckBName.Checked = false;
                ckBDescription.Checked = false;
                ckBSector.Checked = false;
                ckBDocType.Checked = false;
                ckBKeywords.Checked = false;
                ckBVersion.Checked = false;
                chkAuthor.Checked = false;
                chkStatus.Checked = false;
                chkComments.Checked = false;
                chkModified.Checked = false;
                chkLastUpdatedBy.Checked = false;
                chkcustom1.Checked = false;
                chkCustom2.Checked = false;
                chkCustom3.Checked = false;
                // A null path is passed because no single content file represents all the selected
                // rows.
                showPreview(null, null, null);
            }
            else
            {



                // With at most one selected row, this loop runs once or not at all.
                foreach (DataGridViewRow row in dataGrid.SelectedRows)
                {
                    if (dataGrid.SelectedRows.Count == 1)
                    {
                        
                        try
                        {
                            // The attachments panel is cleared and refilled through AddFolder. If
                            // that throws, the exception is swallowed and the form goes on without
                            // it.
                            flowLayoutPanel1.Controls.Clear();
                            AddFolder();
                        }
                        catch
                        {
                        }
                        string typeXmlFile = "";
                        try
                        {
                            // Sidecar path: same folder and base name as the resolved Location,
                            // with a .xml extension. For example, C:\Store\Chair.abc gives
                            // C:\Store\Chair.xml. If resolving throws, typeXmlFile stays "", and
                            // File.Exists("") returns false.
                            typeXmlFile = Path.GetDirectoryName(getAbsoluteRelativePath(row.Cells[Convert.ToInt32(_dataColumns2["Location"])].Value.ToString(), centralFileStorepath)) + "\\" + Path.GetFileNameWithoutExtension(getAbsoluteRelativePath(row.Cells[Convert.ToInt32(_dataColumns2["Location"])].Value.ToString(), centralFileStorepath)) + ".xml";
                        }
                        catch
                        { }
                        // Without the sidecar file, the else branch shows an instruction panel
                        // instead of the parameter grid.
                        if (File.Exists(typeXmlFile))
                        {
                            try
                            {
                                XmlDocument xmlDoc = new XmlDocument();
                                // With a null resolver, no external resources such as DTDs are
                                // fetched while loading.
                                xmlDoc.XmlResolver = null;
                                xmlDoc.Load(typeXmlFile);
                                // The XML is searched as serialized text with regular expressions,
                                // not through the DOM. The patterns therefore depend on the exact
                                // prefix, attribute quoting and tag spelling in that text.
                                string xmlString = xmlDoc.OuterXml.ToString();
                                DataTable dt2 = new DataTable();
                                System.Collections.Hashtable ht = new System.Collections.Hashtable();
                                // Matches one <A:part type="user"> block lazily, up to its first
                                // closing </A:part>.
                                Regex userPartRegex = new Regex(@"<A:part type=""user"">(.+?)</A:part>", RegexOptions.IgnoreCase);
                                Regex titleRegex = new Regex(@"<title>(.+?)</title>", RegexOptions.IgnoreCase);
                                // Lazily matches from a "<" to the next "</". Inside a part, each
                                // match takes in one child element's start tag and text.
                                Regex elementRegex = new Regex(@"<(.+?)</", RegexOptions.IgnoreCase);
                                int cnt = 0;
                                // Titles from every user part go into cbType, and the first title
                                // found is selected.
                                foreach (Match m in userPartRegex.Matches(xmlString))
                                {
                                    MatchCollection tt = titleRegex.Matches(m.ToString());
                                    foreach (Match t in tt)
                                    {
                                        cnt++;
                                        string ttl = t.ToString().Replace("<title>", "");
                                        ttl = ttl.Replace("</title>", "");
                                        cbType.Items.Add(ttl);
                                        if (cnt == 1)
                                        {
                                            cbType.SelectedItem = ttl;
                                        }
                                        
                                        
                                    }
                                }
                               
                                // The parameter grid is built from the first user part only. The
                                // break on cCount > 1 stops after it.
                                string paramName = "";
                                string val = "";
                                int cCount = 0;
                                string colOne = "Parameter"; string colTwo = "Value";
                                dt2.Columns.Add(colOne);
                                dt2.Columns.Add(colTwo);
                                MatchCollection userParts = userPartRegex.Matches(xmlString);
                                foreach (Match gh in userParts)
                                {
                                    cCount++;
                                    if (cCount > 1)
                                    {
                                        break;
                                    }
                                    // Takes the full "<title>...</title>" text so it can be cut
                                    // out of the part before it is scanned for parameters.
                                    string title = Regex.Match(gh.ToString(), @"<title>(.+?)</title>", RegexOptions.IgnoreCase).Value;
                                    string partWithoutTitle = gh.ToString().Replace(title, "");
                                    title = title.Replace("<title>", "");
                                    title = title.Replace("</title>", "");

                                    // Each "<name ...>value</" fragment gives one parameter. The
                                    // title has already been cut from partWithoutTitle, so it is not listed as
                                    // a parameter.
                                    MatchCollection lab = elementRegex.Matches(partWithoutTitle);
                                    foreach (Match lb in lab)
                                    {
                                        
                                        // The part's opening tag is removed because the first
                                        // fragment starts at it. For example, <A:part
                                        // type="user"><Width>10</ becomes <Width>10</.
                                        paramName = lb.ToString().Replace("<A:part type=\"user\">", "");

                                        // Fragments of 3 characters or fewer are skipped. The
                                        // name ends at the first space or, for an element
                                        // without attributes, at the ">".
                                        if (paramName.Length > 3)
                                        {
                                            // For example, "<Width type=\"x\">10</" gives
                                            // "<Width". A fragment with no space and no ">" makes
                                            // IndexOfAny return -1, and Substring then throws.
                                            paramName = paramName.Substring(0, paramName.IndexOfAny(new char[] { ' ', '>' }));
                                            // Skips a fragment that still begins with the part tag
                                            // itself.
                                            if (paramName != "<A:part")
                                            {
                                                paramName = paramName.Replace("<", "");

                                                val = lb.ToString().Replace("<A:part type=\"user\">", "");
                                                // Drops the first three characters, so the ">"
                                                // search below starts past the "<" and the start of
                                                // the name. For example, "<Width>1200</" becomes
                                                // "dth>1200</", then ">1200</", then "1200".
                                                val = val.Substring(3);
                                                val = Regex.Match(val, @">(.+?)</", RegexOptions.IgnoreCase).Value;
                                                // The delimiters are stripped before entities are
                                                // decoded, so a decoded ">" or "<" inside the value
                                                // survives.
                                                val = val.Replace(">", "");
                                                val = val.Replace("</", "");
                                                // The standard XML entities are decoded by hand,
                                                // because the value was taken from serialized text.
                                                // "&amp;" is replaced after "&lt;" and "&gt;", so
                                                // "&amp;lt;" becomes "&lt;" and not "<".
                                                val = val.Replace("&lt;", "<");
                                                val = val.Replace("&gt;", ">");
                                                val = val.Replace("&amp;", "&");
                                                val = val.Replace("&quot;", "\"");
                                                val = val.Replace("&apos;", "'");
                                                // If a parameter name appears twice, the first value
                                                // is kept.
                                                if (!ht.ContainsKey(paramName))
                                                {
                                                    ht.Add(paramName, val);
                                                }
                                            }
                                        }

                                    }
                                }



                                // One grid row per parameter, with the name in the Parameter
                                // column and the text in the Value column.
                                foreach (DictionaryEntry lk in ht)
                                {
                                    DataRow dr = dt2.NewRow();
                                    dr[colOne] = lk.Key.ToString();
                                    dr[colTwo] = lk.Value.ToString();

                                    dt2.Rows.Add(dr);
                                }
                                System.Data.DataView dataView = new System.Data.DataView();
                                dataView = new System.Data.DataView(dt2);
                                // Hashtable order is not defined, so the view sorts rows by
                                // parameter name.
                                dataView.Sort = "Parameter ASC";
                                dataGridView1.DataSource = dataView;

                                

                            }
                            catch (XmlException exc)
                            {
                                // Only XmlException is caught here. Other exceptions from the
                                // regex parsing leave the constructor.
                                MessageBox.Show(exc.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                        }
                        else
                        {
                            // Brings the message panel in front of the parameter grid.
                            panel1.BringToFront();
                            label2.Text = "Type parameters missing!" + "\n" 
                                + "\n" + "Type parameters have not been extracted for this family." + "\n" 
                                + "\n" + "If the family is in the work in progress area you should;" + "\n"
                                + "\n" + "1. Run Revit," + "\n" + "\n" + "2. From the addins tab, find the CalroNor Pallet," 
                                + "\n" + "\n" + "3. Choose 'Extract Family Info'.";
                        }
                    }

                    // These fields are filled for the single row whether or not the sidecar XML
                    // exists.
                    txtBName.Text = row.Cells[Convert.ToInt32(_dataColumns2["Name"])].Value.ToString();
                    cbCat.SelectedValue = row.Cells[Convert.ToInt32(_dataColumns2["Category"])].Value.ToString();
                    txtBVersion.Text = row.Cells[Convert.ToInt32(_dataColumns2["Version"])].Value.ToString();
                    txtBVersion.ReadOnly = true;
                    txtBKeywords.Text = row.Cells[Convert.ToInt32(_dataColumns2["Keywords"])].Value.ToString();
                    txtBDescription.Text = row.Cells[Convert.ToInt32(_dataColumns2["Description"])].Value.ToString();
                    txtBDocType.Text = row.Cells[Convert.ToInt32(_dataColumns2["DocType"])].Value.ToString();
                    txtBDocType.ReadOnly = true;
                    txtBSize.Text = row.Cells[Convert.ToInt32(_dataColumns2["FileSize"])].Value.ToString();
                    txtBSize.ReadOnly = true;
                    txtBSector.Text = row.Cells[Convert.ToInt32(_dataColumns2["Sector"])].Value.ToString();
                    txtAuthor.Text = row.Cells[Convert.ToInt32(_dataColumns2["Author"])].Value.ToString();
                    cbStatus.SelectedItem = row.Cells[Convert.ToInt32(_dataColumns2["Status"])].Value.ToString();
                    txtComments.Text = row.Cells[Convert.ToInt32(_dataColumns2["Comments"])].Value.ToString();
                    txtModifiedDate.Text = row.Cells[Convert.ToInt32(_dataColumns2["DateModified"])].Value.ToString();
                    txtLastUpdatedBy.Text = row.Cells[Convert.ToInt32(_dataColumns2["LastUpdatedBy"])].Value.ToString();
                    try
                    {
                        // Any library name other than "isCentral" or "isLocal" uses a separate
                        // cache, keyed by item id and library name together.
                        if (Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal")
                        {
                            try
                            {
                                string rId = row.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString();
                                // The key joins the c_Id cell and the library name. For example,
                                // id "42" in library "Shared" gives "42-Shared".
                                if (Variables.secondaryDownloadsHashDownloadValue.ContainsKey(row.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString() + "-" + Variables.currentLibName))
                                {
                                    txtBDownloads.Text = Variables.secondaryDownloadsHashDownloadValue[row.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString() + "-" + Variables.currentLibName].ToString();
                                }
                                else
                                {
                                    // On the first view of an item in this library, the grid's
                                    // Downloads value is cached. Later opens show the cached
                                    // value, even if the grid value differs.
                                    Variables.secondaryDownloadsHashDownloadValue.Add(row.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString() + "-" + Variables.currentLibName, row.Cells[Convert.ToInt32(_dataColumns2["Downloads"])].Value.ToString());

                                    txtBDownloads.Text = row.Cells[Convert.ToInt32(_dataColumns2["Downloads"])].Value.ToString();
                                }
                            }
                            catch
                            {
                                // If the cache lookup or insertion throws, the grid's Downloads
                                // value is shown directly.
                                txtBDownloads.Text = row.Cells[Convert.ToInt32(_dataColumns2["Downloads"])].Value.ToString();
                            }
                        }
                        else
                        {
                            try
                            {
                                // Hashtable's indexer returns null for a missing key. ToString
                                // then throws, and the catch block caches the grid's value on
                                // first view.
                                txtBDownloads.Text = Variables.downloadsHash[row.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString()].ToString();
                            }
                            catch
                            {
                                Variables.downloadsHash.Add(row.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString(), row.Cells[Convert.ToInt32(_dataColumns2["Downloads"])].Value.ToString());
                                txtBDownloads.Text = row.Cells[Convert.ToInt32(_dataColumns2["Downloads"])].Value.ToString();
                            }
                        }
                    }
                    catch
                    { }
                    txtcustom1.Text = row.Cells[Convert.ToInt32(_dataColumns2["custom1"])].Value.ToString();
                    txtCustom2.Text = row.Cells[Convert.ToInt32(_dataColumns2["custom2"])].Value.ToString();
                    txtCustom3.Text = row.Cells[Convert.ToInt32(_dataColumns2["custom3"])].Value.ToString();
                    Assembly _assembly;


                    _assembly = Assembly.GetExecutingAssembly();

                    // The Rating cell holds a manifest resource name, not a number.
                    string ratingResource = row.Cells[Convert.ToInt32(_dataColumns2["Rating"])].Value.ToString();
                    // A stored namespace prefix is rewritten to this assembly's
                    // CalroNor.Ltd.Images namespace, so GetManifestResourceStream can find the
                    // image.
                    ratingResource = ratingResource.Replace("RevitFactory.ExtractImage.Images", "CalroNor.Ltd.Images");
                    // The rewritten name is written back into the caller's grid cell, so later
                    // reads of this row already use the new prefix.
                    row.Cells[Convert.ToInt32(_dataColumns2["Rating"])].Value = ratingResource;
                    Stream myStream = _assembly.GetManifestResourceStream(ratingResource);
                    Bitmap img = new Bitmap(myStream);
                    pbRating.Image = img;

                    // The enabling set here for central non-Administrators is overridden by the
                    // central-library block at the end, which disables pbRating and cbStatus
                    // again.
                    if (isCentralLibrary == false)//if this not the central library
                    {
   
                        cbStatus.Enabled = false;
                        pbRating.Enabled = false;
                        btnCheckout.Visible = false;
                    }
                    else//if this is the central library
                    {
                        if (userRole != "Administrator")
                        {
                            btnCheckout.Visible = true;
                            
                            // In the central library a non-Administrator can rate only items whose
                            // Author text is not "First Last".
                            if (txtAuthor.Text != firstName + " " + lastName)
                            {
                                pbRating.Enabled = true;
                            }
                            cbStatus.Enabled = false;
                        }
                        else//if user is Administrator
                        {
                            btnCheckout.Visible = true;
                        }
                    }



                    // The download count is shown but never edited on this form.
                    txtBDownloads.ReadOnly = true;

                    // contentFilePath is the content file's full path. It feeds both the catalog lookup
                    // and the preview.
                    string contentFilePath = getAbsoluteRelativePath(row.Cells[Convert.ToInt32(_dataColumns2["Location"])].Value.ToString(), centralFileStorepath);

                    string typeCatalogPath = "";

                    // The catalog path is built only if the content file exists. Otherwise it
                    // stays "", and the check below fails.
                    if (File.Exists(getAbsoluteRelativePath(row.Cells[Convert.ToInt32(_dataColumns2["Location"])].Value.ToString(), centralFileStorepath)))
                    {
                        // Catalog file: same folder and base name as the content file, with .txt.
                        // For example, C:\Store\Chair.abc gives C:\Store\Chair.txt.
                        typeCatalogPath = Path.GetDirectoryName(contentFilePath) + "\\" + Path.GetFileNameWithoutExtension(contentFilePath) + @".txt";
                   }

                    // The catalog buttons change only when the .txt file exists. If it doesn't,
                    // they keep their designer settings.
                    if (File.Exists(typeCatalogPath))
                    {
                        // status is read but never used afterward.
                        string status = row.Cells[Convert.ToInt32(_dataColumns2["Status"])].Value.ToString();
                        // In the local library the type catalog button is shown.
                        if (Variables.currentLibName == "isLocal")
                        {
                            btnTypeCatalog.Visible = true;
                        }
                        else//if central or standalone
                        {
                            if (isReadOnly)
                            {
                                btnTypeCatalog.Visible = false;
                            }
                            else
                            {
                                btnTypeCatalog.Visible = false;
                            }
                        }

                        // Once a catalog exists, the view button is shown in every library.
                        btnViewTypeCat.Visible = true;

                        if (isReadOnly)
                        {
                            btnAddTypeCat.Visible = false;
                        }
                        else
                        {
                            // An existing catalog turns the add button into "Replace". Read-only
                            // mode hides it.
                            btnAddTypeCat.Visible = true;
                            btnAddTypeCat.Text = "Replace";
                        }

                    }



                    ckBCategory.Checked = false;
                    ckBName.Checked = false;
                    ckBDescription.Checked = false;
                    ckBSector.Checked = false;
                    ckBDocType.Checked = false;
                    ckBKeywords.Checked = false;
                    ckBVersion.Checked = false;
                    chkAuthor.Checked = false;
                    chkStatus.Checked = false;
                    chkComments.Checked = false;
                    chkModified.Checked = false;
                    chkLastUpdatedBy.Checked = false;
                    chkcustom1.Checked = false;
                    chkCustom2.Checked = false;
                    chkCustom3.Checked = false;
                    // Passes the resolved content path, so the preview shows this item's file.
                    showPreview(null, null, contentFilePath);
                }
            }

            // Runs after both the multi-row and single-row paths, so in the central library these
            // controls end up disabled even where earlier code enabled them.
            if (isCentralLibrary == true)
            {
                txtBDownloads.Enabled = false;
                pbRating.Enabled = false;
                txtBName.Enabled = false;
                cbCat.Enabled = false;
                txtBVersion.Enabled = false;
                txtBKeywords.Enabled = false;
                txtBDocType.Enabled = false;
                txtBDescription.Enabled = false;
                txtBSector.Enabled = false;
                button7.Enabled = false;
                btnUploadAttachment.Enabled = false;
                btnDeleteAttachment.Enabled = false;
                button8.Enabled = false;
                btnAddTypeCat.Enabled = false;
                button2.Enabled = false;
                button1.Enabled = false;
                cbStatus.Enabled = false;
                txtComments.Enabled = false;
                button5.Enabled = false;
                button6.Enabled = false;
                txtcustom1.Enabled = false;
                txtCustom2.Enabled = false;
                txtCustom3.Enabled = false;
                button10.Enabled = false;
                button11.Enabled = false;
            }
        }

        /// <summary>
        /// Raised to report a thumbnail image size change. The constructor doesn't raise it.
        /// </summary>
        public event ThumbnailImageEventHandler OnImageSizeChanged;
        /// <summary>
        /// Static, so one thumbnail width is shared by every EditItem instance.
        /// </summary>
        private static int _thumbWidth;
        private ImageViewer m_ActiveImageViewer;

        /// <summary>
        /// Created in the constructor. Its start, add and end events are wired to this form's
        /// handlers there.
        /// </summary>
        private ThumbnailController m_Controller;



    }
}
