/*
 * Starts the main window. The internal constructor prepares the per-user settings folder and
 * copies any missing default XML files into it. The public constructor then runs FirstRunSetup,
 * ReadSettings, the licence check and LoadLibrary, in that order, because each step needs the
 * paths the step before it wrote or read. ReadSettings derives the central paths and
 * Variables.currentLibName from the saved view. LoadLibrary fills the data sets and the
 * secondary-library dictionaries, builds the tree, the columns and the thumbnail controller, and
 * selects the saved view last.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using CalroNor.Ltd.net.melnoto.www1;

namespace CalroNor.Ltd
{
    public partial class Form1
    {
        private string centralFilePath, centralFileStoreFilePath, centralEnvSetttingsDir, columnSetttingsDir, filePath, userId;
        private string firstNameRemoveQuotes, lastNameRemoveQuotes, ver;
        private bool UpdateRequired, isReset, isinitialised, isExistingLib, shiftModified;
        private DataSet dsAllCats = new DataSet();
        private DataTable dtCategories;
        private Hashtable _dataColumns, columnNames;
        private Image errorimage;
        private ImageViewer m_ActiveImageViewer;
        private TreeNode m_ClickedNode, m_PreviousSelectNode;
        private DelegateAddImage m_AddImageDelegate;
        private DelegateAddShowMore m_AddShowMoreDelegate;
        public event ThumbnailImageEventHandler OnImageSizeChanged;

        /// <summary>
        /// FirstRunSetup may write the library locations into the settings file, and ReadSettings
        /// reads them back, so the order of these calls matters.
        /// </summary>
        public Form1() : this(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\")
        {
            FirstRunSetup();
            ReadSettings();
            validateLicence();
            LoadLibrary();
        }

        // The window before its start-up steps: the public constructor goes on with setup, registration,
        // the settings and the licence; tests build it here and call ReadSettings and LoadLibrary.
        internal Form1(string csFolder)
        {
            InitializeComponent();
            // xmlPath is the folder of the running assembly, which holds the default XML
            // templates.
            xmlPath = Path.GetDirectoryName(typeof(Form1).Assembly.Location);
            envSetttingsDir = csFolder + "revitEnvSettings.xml";
            secondaryLibsFilePath = csFolder + "revitSLib.xml";
            columnSetttingsDir = csFolder + "revitColumns.xml";
            Directory.CreateDirectory(csFolder);
            // Defaults are copied only when a file is missing, so the user's existing settings are
            // kept.
            foreach (string f in new[] { "revitEnvSettings.xml", "revitSLib.xml", "revitColumns.xml" })
                if (!File.Exists(csFolder + f)) File.Copy(xmlPath + "\\" + f, csFolder + f);
            usersWindowsProfileName = Environment.UserName;
            webServiceUrl = new SecureWebService().Url;
            csUser = "SERVICE_USER_PLACEHOLDER";
            csPassword = "SERVICE_PASSWORD_PLACEHOLDER";
            ver = Application.ProductVersion;
        }

        private void FirstRunSetup()
        {
            // Holding Shift at start-up forces the setup to run again, even after the first run.
            shiftModified = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
            XmlDocument doc = new XmlDocument();
            doc.Load(envSetttingsDir);
            // Setup runs only when firstRun reads "1", or when Shift was held.
            if (doc.SelectSingleNode("/Settings_Table/firstRun").InnerText != "1" && !shiftModified) return;
            if (isStandalone) standaloneSetupBrowseDialog(); else setCentralLibLocation();
            LocalLibLocationBrowseDialog();
            SetCentralPaths();
            // Uses the MAC address of the first non-loopback interface that has one, or "" when
            // none does. It is joined with the Windows user name to identify the machine to
            // Register.
            string mac = NetworkInterface.GetAllNetworkInterfaces().Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => n.GetPhysicalAddress().ToString()).FirstOrDefault(a => a.Length > 0) ?? "";
            // A fresh GUID is made on each setup and passed both as it is and through
            // GuidToBase64.
            Guid regKey = Guid.NewGuid();
            Register register = new Register(centralFilePath, centralFileStoreFilePath, regKey, envSetttingsDir, isStandalone, centralEnvSetttingsDir, mac + usersWindowsProfileName, GuidToBase64(regKey), isExistingLib, webServiceUrl);
            // Cancelling registration ends the process.
            if (register.ShowDialog() != DialogResult.OK) Environment.Exit(0);
            // The file is reloaded from disk before the flag is written, so the save keeps
            // whatever the file holds after the dialog.
            doc.Load(envSetttingsDir);
            doc.SelectSingleNode("/Settings_Table/firstRun").InnerText = "0";
            doc.Save(envSetttingsDir);
        }

        private void SetCentralPaths()
        {
            // The central library and its Data folder sit beside the central config file; for
            // example, a config at X:\Lib\cfg.xml gives X:\Lib\revitCLib.xml and X:\Lib\Data\.
            centralFilePath = Path.GetDirectoryName(centralEnvSetttingsDir) + "\\revitCLib.xml";
            centralFileStoreFilePath = Variables.centralFileStorePath = Path.GetDirectoryName(centralEnvSetttingsDir) + "\\Data\\";
        }

        internal void ReadSettings()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(envSetttingsDir);
            // Reads a child of Settings_Table. A missing element makes the call throw, which stops
            // start-up.
            Func<string, string> node = n => doc.SelectSingleNode("/Settings_Table/" + n).InnerText;
            firstName = node("firstname");
            lastName = node("lastname");
            emailAddress = node("username");
            company = node("company");
            userId = node("userid");
            filePath = node("f_LibLocation");
            localFilePath = node("f_l_LibLocation");
            centralEnvSetttingsDir = node("f_c_ConfigLocation");
            currentView = node("f_CurrentView");
            // The quote-doubled names are for use inside DataView filter strings.
            firstNameRemoveQuotes = firstName.Replace("'", "''");
            lastNameRemoveQuotes = lastName.Replace("'", "''");
            EncryptString crypto = new EncryptString();
            // If decryption or parsing fails, the role and token fields keep their earlier values.
            try
            {
                userRole = crypto.DecryptData(node("dyehjhakllag"), true);
                // The decrypted token has four parts split on "++++": a MAC address, a GUID, a
                // date and a count.
                string[] token = Regex.Split(crypto.DecryptData(node("tvhvhcdcxgdxgxdx"), true), @"\+\+\+\+");
                tokenMacAddress = token[0];
                tokenGuid = token[1];
                currentTokenCodeDateTime = Convert.ToDateTime(token[2]);
                tokenCount = Convert.ToInt32(token[3]);
            }
            catch { }
            SetCentralPaths();
            // Every view except "localL" counts as a central one.
            isCentralLib = Variables.isCentral = currentView != "localL";
            // "localL" maps to isLocal, and "mainL" and "rejectedL" map to isCentral. Any other
            // view is a secondary library's name and is used as it stands.
            Variables.currentLibName = currentView == "localL" ? "isLocal" : currentView == "mainL" || currentView == "rejectedL" ? "isCentral" : currentView;
            // A missing local library offers a browse dialog, and the application exits if the
            // file is still missing afterwards.
            if (!File.Exists(localFilePath))
            {
                updateLocalLibBrowseDialog();
                if (!File.Exists(localFilePath)) Environment.Exit(0);
            }
            // A missing central library or file store shows its dialog and then always exits, so
            // the application must be started again.
            if (!File.Exists(centralFilePath)) { updateCentralLibBrowseDialog(); Environment.Exit(0); }
            if (!Directory.Exists(centralFileStoreFilePath)) { updateCentralFileStoreLibBrowseDialog(); Environment.Exit(0); }
        }

        internal void LoadLibrary()
        {
            // InferTypedSchema gives the columns typed values, which the max(f_Id) computation in
            // SetDataContext relies on.
            dsFamilies.ReadXml(localFilePath, XmlReadMode.InferTypedSchema);
            dsCentralFamilies.ReadXml(centralFilePath, XmlReadMode.InferTypedSchema);
            // Runs the check with true first and with false only if no update is needed yet; if
            // either check requires an update, the process exits.
            checkForUpdates(true);
            if (!UpdateRequired) checkForUpdates(false);
            if (UpdateRequired) Environment.Exit(0);
            checkForRelativeFilePathsUpdates();
            setDownloads(Path.GetDirectoryName(centralFilePath) + "\\revitDownloads.xml", false, "");
            dsAllCats.ReadXml(xmlPath + "\\revitCategories.xml");
            dtCategories = dsAllCats.Tables[0];
            // The category box lists each category once, in alphabetical order.
            comboBox1.Items.AddRange(dtCategories.Rows.Cast<DataRow>().Select(r => r["f_Category"].ToString()).Distinct().OrderBy(c => c).ToArray());

            // The library entry with l_Id "0" is skipped.
            foreach (XElement lib in XElement.Load(secondaryLibsFilePath).DescendantsAndSelf("libraries").Where(l => l.Element("l_Id").Value != "0"))
            {
                string name = lib.Element("l_Name").Value, location = lib.Element("l_Location").Value;
                Variables.secondaryLibLocation[name] = location;
                Variables.secondaryLibReadOnly[name] = lib.Element("l_ReadOnly").Value;
                Variables.secondaryLibType[name] = lib.Element("l_Type").Value;
                Variables.secondaryLibIsLoaded[name] = "false";
                // A secondary library counts as available when a Data folder exists beside its
                // file. Download counts are loaded only for available libraries.
                Variables.secondaryLibIsAvailable[name] = Directory.Exists(Path.GetDirectoryName(location) + "\\Data\\");
                if ((bool)Variables.secondaryLibIsAvailable[name])
                    setDownloads(Path.GetDirectoryName(location) + "\\revitDownloads.xml", true, name);
            }

            treeView1.Nodes.Clear();
            // The node keys "localL", "mainL" and "rejectedL" are the same values that currentView
            // saves.
            treeView1.Nodes.Add("LOCAL PC", "LOCAL PC").Nodes.Add("localL", "Local Library", 5, 5);
            TreeNode shared = treeView1.Nodes.Add("SHARED LIBRARIES", "SHARED LIBRARIES");
            foreach (string type in new[] { "MODERATED", "PROJECT", "REFERENCE" }) shared.Nodes.Add(type, type);
            shared.Nodes["MODERATED"].Nodes.Add("mainL", "Main Library", 5, 5).Nodes.Add("rejectedL", "My Rejected", 1, 1);
            foreach (string name in Variables.secondaryLibLocation.Keys.Cast<string>().OrderBy(k => k))
            {
                string location = Variables.secondaryLibLocation[name].ToString();
                bool readOnly = Variables.secondaryLibReadOnly[name].ToString().Trim() == "True";
                string text = name + ((bool)Variables.secondaryLibIsAvailable[name] ? "" : " (Unavailable)");
                // Read-only libraries go under REFERENCE, libraries of type "Open" under PROJECT,
                // and all others under MODERATED.
                TreeNode parent = shared.Nodes[readOnly ? "REFERENCE" : Variables.secondaryLibType[name].ToString().Trim() == "Open" ? "PROJECT" : "MODERATED"];
                // Secondary nodes are keyed by their location, and their rejected child by the
                // location plus " Rejected"; read-only libraries get no rejected child.
                if (readOnly) parent.Nodes.Add(location, text, 1, 1);
                else parent.Nodes.Add(location, text, 5, 5).Nodes.Add(location + " Rejected", "My Rejected", 1, 1);
            }
            TreeNode groups = treeView1.Nodes.Add("GROUPS", "GROUPS");
            string localDir = Path.GetDirectoryName(localFilePath);
            // Group files in the local library's folder are listed by name without the
            // "_group.xml" suffix.
            foreach (string group in Directory.GetFiles(localDir, "*_group.xml").OrderBy(g => g))
                groups.Nodes.Add(Path.GetFileName(group).Replace("_group.xml", ""), Path.GetFileName(group).Replace("_group.xml", ""), 5, 5);
            if (Directory.Exists(localDir + "\\Groups\\"))
                foreach (string group in Directory.GetFiles(localDir + "\\Groups\\", "--*_group.xml", SearchOption.AllDirectories).OrderBy(g => g))
                {
                    string key = Path.GetFileName(group).Replace("_group.xml", "");
                    // The text between the dashes is removed from the label; for example, key
                    // "--a--Doors" is shown as "Doors".
                    groups.Nodes.Add(key, Regex.Replace(key, "--.*.--", ""), 5, 5);
                }
            treeView1.ExpandAll();

            // _dataColumns maps column names to grid column indexes, which the other methods use
            // to read row cells.
            _dataColumns = new SetDataColumns().returnDataColumns();
            columnNames = new Hashtable();
            // columnNames maps each grid column's data property to its header text, before the
            // grid stops generating columns.
            foreach (DataGridViewColumn column in dataGridView2.Columns) columnNames[column.DataPropertyName] = column.HeaderText;
            dataGridView2.AutoGenerateColumns = false;
            bsFamilies = new BindingSource();
            errorimage = Properties.Resources._0stars;
            XmlDocument columns = new XmlDocument();
            columns.Load(columnSetttingsDir);
            // Each row holds a menu item, its grid column and its element in the column settings
            // file.
            object[,] shown = { { toolStripMenuItemCategory, tbCat, "category" }, { toolStripMenuItemFileName, tbName, "fname" }, { toolStripMenuItemDescription, tbDescription, "description" },
                { toolStripMenuItemKeywords, tbKeywords, "keywords" }, { toolStripMenuItemSector, tbSector, "sector" }, { toolStripMenuItemFileSize, tbFileSize, "filesize" },
                { toolStripMenuItemVersion, tbVersion, "version" }, { toolStripMenuItemDateModified, tbDateMod, "modified" }, { toolStripMenuItemDocType, tbDocType, "doctype" },
                { toolStripMenuItemProduct, tbProduct, "product" }, { toolStripMenuItemBuild, tbBuild, "build" }, { toolStripMenuItemAuthor, tbAuthor, "author" },
                { toolStripMenuItemFileVersion, tbfileVersion, "fversion" }, { toolStripMenuItemLastUpdatedBy, tblastUpdatedBy, "lastupdate" }, { toolStripMenuItemStatus, tbstatus, "status" },
                { toolStripMenuItemComments, tbcomments, "comments" }, { toolStripMenuItemDownloads, tbdownloads, "downloads" }, { toolStripMenuItemRating, tbrating, "rating" },
                { toolStripMenuItemCustom1, tbcustom1, "custom1" }, { toolStripMenuItemCustom2, tbcustom2, "custom2" }, { toolStripMenuItemCustom3, tbcustom3, "custom3" } };
            for (int i = 0; i < shown.GetLength(0); i++)
            {
                XmlNode setting = columns.SelectSingleNode("/Columns_Table/" + shown[i, 2]);
                ((ToolStripMenuItem)shown[i, 0]).Checked = ((DataGridViewColumn)shown[i, 1]).Visible = setting == null || setting.InnerText == "True";
            }
            initializeHeaders();
            fileToolStripMenuItemInitialize();
            contextMenuStrip1Initialize();

            // The controller's events drive the thumbnail panel, and the two delegates let the
            // panel be updated from the scan's thread.
            m_Controller = new ThumbnailController();
            m_Controller.OnStart += new ThumbnailControllerEventHandler(m_Controller_OnStart);
            m_Controller.OnAdd += new ThumbnailControllerEventHandler(m_Controller_OnAdd);
            m_Controller.OnShowMore += new ThumbnailControllerEventHandler(m_Controller_OnShowMore);
            m_Controller.OnEnd += new ThumbnailControllerEventHandler(m_Controller_OnEnd);
            m_AddImageDelegate = new DelegateAddImage(AddImage);
            m_AddShowMoreDelegate = new DelegateAddShowMore(ShowMore);
            currentGrid = "data";

            bwCleanUpFolders.RunWorkerAsync();
            bwRefreshThumbnails.RunWorkerAsync();
            displayNewsFeed();

            // Finds the node for the saved view by its key.
            TreeNode[] view = treeView1.Nodes.Find(currentView, true);
            if (view.Length == 0 && Variables.secondaryLibLocation.ContainsKey(currentView))
                view = treeView1.Nodes.Find(Variables.secondaryLibLocation[currentView].ToString(), true);
            // Falls back to the local library when the saved view has no node.
            treeView1.SelectedNode = view.Length > 0 ? view[0] : treeView1.Nodes["LOCAL PC"].Nodes["localL"];
            // Selecting the node above raises AfterSelect while isinitialised is still false, so
            // this flag is set only afterwards.
            isinitialised = true;
        }
    }
}
