/*
 * Checks the licence against a remote service and keeps an encrypted offline-launch counter in a
 * settings XML file. It also fills the news panel, imports files dropped on the library grid,
 * converts central library paths between absolute and "...\" relative forms, caches per-library
 * download counts with a daily restore point, and deletes shared libraries. Every web call tries
 * the system default proxy with the current Windows credentials first and, on any exception,
 * retries once without a proxy. validateLicence hands off to updateToken (counter reset to 0) or
 * incrementTokenOfflineUser (counter raised), and both rewrite the same settings node, so the
 * token fields must already be loaded. State shared with other forms lives in the static Variables
 * hashtables, keyed by library name, which deleteLibrary and setDownloads change in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Ionic.Zip;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using System.Threading;
using CalroNor.Ltd.net.melnoto.www1;
using System.Xml.Linq;
using System.Linq;
using System.Xml;
using CalroNor.Common.Ext35.Extensions;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Net;
using System.Diagnostics.CodeAnalysis;
using GaldeLio.FamilyExporter;


namespace CalroNor.Ltd
{
    public partial class Form1 : Form
    {
        #region declarations

        /// <summary>
        /// Handed to AdvancedSearch so the search dialog can drive the same thumbnail display.
        /// </summary>
        ThumbnailController m_Controller;
        private string company;
        private string firstName;
        private string lastName;
        private string emailAddress;
        /// <summary>
        /// Written back unchanged as the third part of the encrypted token string whenever the
        /// token is saved.
        /// </summary>
        private DateTime currentTokenCodeDateTime;
        /// <summary>
        /// The machine identifier sent for validation; the Windows profile name is appended to it
        /// once, before the first use in each token method.
        /// </summary>
        private string tokenMacAddress;
        private string tokenGuid;
        /// <summary>
        /// Number of launches made without reaching the service. Once it is above 50, an offline
        /// launch closes the application.
        /// </summary>
        private int tokenCount;
        private string userRole;
        /// <summary>
        /// Paths from the most recent file drop. It starts as an empty array rather than null.
        /// </summary>
        private string[] _results = { };
        private string localFilePath;
        /// <summary>
        /// Name of the grid view currently shown; a file drop sets it to "localL".
        /// </summary>
        private string currentView;
        private long numRows;
        private System.Windows.Forms.Label numRowsLbl;
        private ComboBox comboBox1;

        private DataGridView dataGridView2;
        private TreeView treeView1;
        private MyControls.DelayTextBox textBox1;
        private CheckBox chkUnknown;
        private CheckBox year2012CheckBox;
        private ThumbnailFlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private BackgroundWorker bwRefreshThumbnails;
        private Label lblNewsItems;
        private CheckBox year2013CheckBox;
        private Button button3;
        private Button button4;
        private CheckBox year2014CheckBox;
        /// <summary>
        /// Set to true once a launch has fallen back to the offline counter.
        /// </summary>
        private Boolean offlineMode;
        /// <summary>
        /// Single-user mode; library creation, deletion and the licence manager button are refused
        /// when it is true.
        /// </summary>
        private Boolean isStandalone;
        /// <summary>
        /// Endpoint and account credentials passed to every SecureWebService call in this class.
        /// </summary>
        public string webServiceUrl;
        public string csUser;
        public string csPassword;

        /// <summary>
        /// Family datasets for the local, central and secondary libraries, handed on to
        /// AdvancedSearch.
        /// </summary>
        private DataSet dsFamilies = new DataSet();
        private DataSet dsCentralFamilies = new DataSet();
        private DataSet dsCentralSecondaryFamilies = new DataSet();

        public BindingSource bsFamilies;
        private string currentGrid;
        private string usersWindowsProfileName;
        /// <summary>
        /// Raised while dropped files are imported and lowered when the import ends or fails.
        /// </summary>
        private Boolean blockImageRefresh = false;
        /// <summary>
        /// Despite its name, this holds the full path of the settings XML file itself, which the
        /// token methods load and save whole.
        /// </summary>
        private string envSetttingsDir;
        /// <summary>
        /// XML file listing the shared libraries; each "libraries" element carries at least l_Type
        /// and l_Location.
        /// </summary>
        private string secondaryLibsFilePath;
        /// <summary>
        /// When false, the path conversion methods that check it return their input unchanged.
        /// </summary>
        private bool isCentralLib;
        #endregion

        //Update news feed
        public void displayNewsFeed()
        {
            // If both the proxied call and the direct call fail, the method returns before the
            // panel is touched, so the old news stays on screen.
            DataSet ds = new DataSet();
            // Stops requests from waiting for a 100-Continue reply before the body is sent. The
            // setting is process-wide, so it also affects later requests.
            ServicePointManager.Expect100Continue = false;
            try
            {
                // Asks the default proxy which proxy address serves the service URL and
                // authenticates to it as the logged-on Windows user.
                System.Net.IWebProxy webProxy = System.Net.WebRequest.DefaultWebProxy;
                Uri proxyAddress = webProxy.GetProxy(new Uri(webServiceUrl));
                WebProxy proxy = new WebProxy(proxyAddress);
                proxy.Credentials = CredentialCache.DefaultCredentials;
                SecureWebService feedService = new SecureWebService();
                feedService.Proxy = proxy;
                ds = feedService.GetNewsFeed(csUser, csPassword, company);
            }
            catch (Exception ex)
            {
                // Fallback when the proxied attempt throws for any reason: one plain call with no
                // proxy set.
                try
                {
                    SecureWebService feedService = new SecureWebService();
                    ds = feedService.GetNewsFeed(csUser, csPassword, company);
                }
                catch
                {
                    return;
                }
 
            }


            // Any failure while labels are being built is swallowed, for example when there is no
            // "User" table. Labels added before the failure stay in the panel.
            try
            {
                flowLayoutPanel3.Controls.Clear();
                int newsCount = 0;
                foreach (DataRow dr in ds.Tables["User"].Rows)
                {
                    newsCount = newsCount + 1;
                    Label newsLabel = new Label();
                    newsLabel.ForeColor = Color.White;
                    // Only the first item gets a 12-pixel top margin, so the list starts below the
                    // panel edge and the items that follow sit close together.
                    if (newsCount == 1)
                    {
                        newsLabel.Margin = new Padding(12, 12, 2, 2);
                    }
                    else
                    {
                        newsLabel.Margin = new Padding(12, 0, 2, 2);
                    }


                    // Column 1 comes first, then column 0, followed by a dashed separator line.
                    string message = dr[1] + " - " + dr[0] + "\n---------------------------";
                    using (Graphics g = this.CreateGraphics())
                    {
                        // The text is measured at the fixed 470-pixel width so it wraps. The
                        // height is rounded up so the last wrapped line is not clipped.
                        SizeF size = g.MeasureString(message, newsLabel.Font, 470);
                        newsLabel.Height = (int)Math.Ceiling(size.Height);
                        newsLabel.Text = message;
                    }

                    newsLabel.Width = 470;

                    
                    flowLayoutPanel3.Controls.Add(newsLabel);
                }
                // Takes the lblNewsItems placeholder out of the panel once the news labels are in
                // place. This is reached even when there are no rows.
                flowLayoutPanel3.Controls.Remove(lblNewsItems);
            }
            catch
            {
            }

        }

        #region License Validation

        public bool validateLicence()
        {
            // Stays false unless the server accepts the licence. The offline path returns false as
            // well, with offlineMode set to true.
            Boolean valid = false;


            try
            {
                ServicePointManager.Expect100Continue = false;

                System.Net.IWebProxy webProxy = System.Net.WebRequest.DefaultWebProxy;
                Uri proxyAddress = webProxy.GetProxy(new Uri(webServiceUrl));
                WebProxy proxy = new WebProxy(proxyAddress);
                proxy.Credentials = CredentialCache.DefaultCredentials;
                SecureWebService webService = new SecureWebService();
                webService.Proxy = proxy;
                // The Contains check makes the append happen only once, so calling this again does
                // not stack the profile name onto the identifier.
                if (tokenMacAddress.Contains(usersWindowsProfileName) == false)
                {
                    tokenMacAddress = tokenMacAddress + usersWindowsProfileName;
                }
                // The server checks the user, company, machine identifier and token GUID.
                // Acceptance resets the offline counter through updateToken.
                valid = webService.validateAgainstServer(csUser, csPassword, firstName, lastName, emailAddress, company, tokenMacAddress, tokenGuid);
                if (valid)
                {
                    updateToken();
                }
                else
                {
                    // A rejected licence shows the switch-or-retry dialog and then always ends the
                    // process with exit code 0, whatever the dialog returned.
                    SwitchOrRetryForm retry = new SwitchOrRetryForm(envSetttingsDir, firstName, lastName, company, webServiceUrl, isStandalone, tokenMacAddress, tokenGuid, emailAddress);
                    retry.ShowDialog();
                    System.Environment.Exit(0);
                  
                }
            }
            catch (Exception ex) //Could not connect to URL with proxy
            {
                // Proxy-less retry. If this also throws, the launch is treated as offline rather
                // than rejected.
                try
                {
                    SecureWebService webService = new SecureWebService();
                    if (tokenMacAddress.Contains(usersWindowsProfileName) == false)
                    {
                        tokenMacAddress = tokenMacAddress + usersWindowsProfileName;
                    }
                    valid = webService.validateAgainstServer(csUser, csPassword, firstName, lastName, emailAddress, company, tokenMacAddress, tokenGuid);
                    if (valid)
                    {
                        updateToken();
                    }
                    else
                    {
                        SwitchOrRetryForm retry = new SwitchOrRetryForm(envSetttingsDir, firstName, lastName, company, webServiceUrl, isStandalone, tokenMacAddress, tokenGuid, emailAddress);
                        retry.ShowDialog();
                        System.Environment.Exit(0);                  
                    }

                }
                catch (Exception ex2)
                {
                    // The counter is checked before it is raised. At 50 the launch is still
                    // allowed and the counter becomes 51; at 51 the application closes.
                    if (tokenCount > 50)
                    {
                        MessageBox.Show("Offline mode: Your offline period has expired. To validate your account online, connect to the internet then open CalroNor", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        System.Environment.Exit(0);

                    }
                    else
                    {
                        incrementTokenOfflineUser();
                    }    
                }
            }
            // Reached only for an accepted licence (true) or an allowed offline launch (false),
            // because a rejection or an expired offline period exits first.
            return valid;
        }


        public void incrementTokenOfflineUser()
        {
            try
            {

                // Marks the session as running offline for the rest of the form.
                offlineMode = true;
                if (tokenMacAddress.Contains(usersWindowsProfileName) == false)
                {
                    tokenMacAddress = tokenMacAddress + usersWindowsProfileName;
                }

                EncryptString crypto = new EncryptString();
                // The remaining count is worked out before the increment. For example, with
                // tokenCount 10 the message says 10 more uses, and 11 is stored.
                int subtrVal = 50-tokenCount;
                tokenCount = tokenCount + 1;
                // The settings file is read and closed before it is saved over, so the same path
                // can be written back.
                XmlTextReader xmlReader = new XmlTextReader(envSetttingsDir);
                XmlDocument docCosts = new XmlDocument();
                docCosts.Load(xmlReader);
                xmlReader.Close();
                XmlElement root = docCosts.DocumentElement;
                // If this node is missing, the next line throws and the catch below closes the
                // application.
                XmlNode node = root.SelectSingleNode("/Settings_Table/tvhvhcdcxgdxgxdx");

                // The stored token has four parts joined by "++++": machine identifier, GUID,
                // token date-time and the new count. The whole string is encrypted before it is
                // stored.
                node.InnerText = crypto.EncryptData(tokenMacAddress + "++++" + tokenGuid + "++++" + currentTokenCodeDateTime + "++++" + tokenCount, true);
                docCosts.Save(envSetttingsDir);

                MessageBox.Show("Offline mode: You can use CalroNor " + subtrVal + " times before reconnecting to your account online", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch
            {
                // Any failure to read, change or save the settings file closes the application.
                MessageBox.Show("Could not update token, CalroNor will now close!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                System.Environment.Exit(0);
            }
            

        }

        public void updateToken()
        {
            try
            {
                // Writes the same token layout as incrementTokenOfflineUser but with a count of 0,
                // so each successful online validation restores the full offline allowance.
                EncryptString crypto = new EncryptString();
                XmlTextReader xmlReader = new XmlTextReader(envSetttingsDir);
                XmlDocument docCosts = new XmlDocument();
                docCosts.Load(xmlReader);
                xmlReader.Close();
                XmlElement root = docCosts.DocumentElement;
                XmlNode node = root.SelectSingleNode("/Settings_Table/tvhvhcdcxgdxgxdx");
                // tokenCount itself is left unchanged in memory; only the stored token carries the
                // 0.
                node.InnerText = crypto.EncryptData(tokenMacAddress + "++++" + tokenGuid + "++++" + currentTokenCodeDateTime + "++++" + 0, true);
                docCosts.Save(envSetttingsDir);
            }
            catch
            {
                MessageBox.Show("Could not update token, CalroNor will now close!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                System.Environment.Exit(0);
            }


        }
        #endregion


        #region drag and drop
        private void dataGridView2_DragDrop(object sender, DragEventArgs e)
        {
            // Paths taken from the drop; DragEnter lets only file drops through.
            _results = (string[])(e.Data.GetData(DataFormats.FileDrop, false));
            Boolean newRFAdded = false;

            try
            {
                ArrayList errorFiles = new ArrayList();
                StringBuilder backUpFiles = new StringBuilder();
                // Held up during the import; it is lowered after updateData on success, or in the
                // catch.
                blockImageRefresh = true;
                ArrayList filesToAdd = new ArrayList();
                foreach (string result in _results)
                {
                    // The pattern has an unescaped dot and no anchor, so any path with a character
                    // followed by "rfa" anywhere sets the flag that later shows WhatNext.
                    if (Regex.IsMatch(result, ".rfa"))
                    {
                        newRFAdded = true;
                    }
                    // Paths with a dot, four digits, any character and then "rfa" or "rvt" (for
                    // example "Door.0003.rfa") are set aside as backup copies instead of being
                    // queued for import.
                    if (Regex.IsMatch(result, "\\.\\d\\d\\d\\d.rfa"))
                    {
                        backUpFiles.Append("\n" + result);
                    }
                    else if (Regex.IsMatch(result, "\\.\\d\\d\\d\\d.rvt"))
                    {
                        backUpFiles.Append("\n" + result);
                    }
                    else
                    {
                        filesToAdd.Add(result);
                    }
                }
                // Holds only the paths that did not match a backup pattern; it is used when the
                // user chooses to skip backups.
                String[] tempResults = new String[filesToAdd.Count];
                filesToAdd.CopyTo(tempResults);
                String temp = _results.Select(fP => Path.GetFileNameWithoutExtension(fP)).Join(",");

                // Each backup entry starts with "\n", so a length above 1 means at least one
                // backup was found.
                if (backUpFiles.ToString().Length > 1)
                {
                    backupFilesFound backupsDialog = new backupFilesFound(backUpFiles.ToString());
                    if (backupsDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // A returnVal of 1 imports only the non-backup files. Any other choice, or
                        // a cancelled dialog, imports nothing and leaves errorFiles empty.
                        if ((backupsDialog.returnVal == 1))
                        {

                            errorFiles =SetDataContext(tempResults, false, 0);
                            
                        }
                    }
                }
                else
                {
               
                    // With no backups among the dropped files, every dropped path is imported.
                    errorFiles = SetDataContext(_results, false,0);
                
                }
                // Refreshes the grid data after the import, before the image block is lifted.
                updateData(null, false ,true);
                blockImageRefresh = false;

                // SetDataContext returns one entry per file that failed. They are shown together,
                // one per line, with the count in the caption.
                if (errorFiles.Count > 0)
                {
                    String errorString = "";
                    foreach(string err in errorFiles){
                        errorString = errorString + err + "\n";
                    }
                    MessageBox.Show(errorString,"Errors adding "+errorFiles.Count +" file(s)", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                
                
                }

                // After a drop, the view switches to the first child of the first tree root, and
                // the row count label is refreshed from the grid.
                currentView = "localL";
                treeView1.SelectedNode = treeView1.Nodes[0].Nodes[0];
                numRows = dataGridView2.Rows.Count;
                numRowsLbl.Text = numRows + " Library items";
                treeView1.Focus();
                // The follow-up dialog appears only when it is enabled and at least one dropped
                // path matched the rfa test.
                if (Variables.showWhatsNext == true && newRFAdded == true)
                {
                    WhatNext wn = new WhatNext();
                    wn.ShowDialog();
                }

            }
            catch (Exception ex)
            {
                // Any exception only lowers the image block; no message is shown.
                blockImageRefresh = false;
            }
        }

        private void dataGridView2_DragEnter(object sender, DragEventArgs e)
        {
            // Files are offered as a copy. Any other data gets no effect, so DragDrop is not
            // raised for it.
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) e.Effect = DragDropEffects.Copy;
            else e.Effect = DragDropEffects.None;
           
        }

        public String removeAbsolutePath(String centralLibLocation)
        {
            // Outside central library mode, paths are kept absolute.
            if (isCentralLib == false)
            {
                return centralLibLocation;
            }
            else
            {
                String currentLocation = "";
                try
                {
                    // Splits on the literal "CS\Data\". For example,
                    // "D:\Share\CS\Data\Doors\A.rfa" becomes "...\Doors\A.rfa". If the marker
                    // appears more than once, only the text between the first and second
                    // occurrence is kept.
                    string[] tempRelativetLocation = Regex.Split(centralLibLocation, "CS\\\\Data\\\\");
                    currentLocation = tempRelativetLocation[1];
                    currentLocation = @"...\" + currentLocation;
                    return currentLocation;
                }
                catch (Exception ex)
                {
                    // A path without the marker has no second part, so the index throws and the
                    // input comes back unchanged.
                    return centralLibLocation;
                }
            }
        }
        /// <summary>
        /// Same conversion as removeAbsolutePath, but applied whether or not isCentralLib is set.
        /// </summary>
        public String removeAbsolutePathForSubmitToCentral(String centralLibLocation)
        {

            String currentLocation = "";
            try
            {
                string[] tempRelativetLocation = Regex.Split(centralLibLocation, "CS\\\\Data\\\\");
                currentLocation = tempRelativetLocation[1];
                currentLocation = @"...\" + currentLocation;
                return currentLocation;
            }
            catch (Exception ex)
            {
                return centralLibLocation;
            }
  
        }


        /// <summary>
        /// Reverses the "...\" form without checking isCentralLib.
        /// </summary>
        public String getAbsoluteRelativePathNoCheck(String centralLibLocation, String fileStoreLocation)
        {
            String absoluteLoc = centralLibLocation;
            try
            {
                // The pattern matches any character followed by "..\". For example,
                // "...\Doors\A.rfa" with store "E:\Lib\CS\Data\" gives
                // "E:\Lib\CS\Data\Doors\A.rfa". The store path is joined directly, so it must end
                // with a backslash.
                string[] relativeLocation = Regex.Split(centralLibLocation, ".\\.\\.\\\\");

                absoluteLoc = relativeLocation[1];
                absoluteLoc = fileStoreLocation + absoluteLoc;
                return absoluteLoc;
            }
            catch (Exception ex)
            {
                // A path without the relative marker throws on the index and is returned
                // unchanged.
                return absoluteLoc;
            }
        }


        /// <summary>
        /// Same as getAbsoluteRelativePathNoCheck, but only applied in central library mode;
        /// otherwise the input is returned.
        /// </summary>
        public String getAbsoluteRelativePath(String centralLibLocation, String fileStoreLocation)
        {
            if (isCentralLib == false)
            {
                return centralLibLocation;
            }
            else
            {
                String absoluteLoc = centralLibLocation;
                try
                {
                    string[] relativeLocation = Regex.Split(centralLibLocation, ".\\.\\.\\\\");

                    absoluteLoc = relativeLocation[1];
                    absoluteLoc = fileStoreLocation + absoluteLoc;
                    return absoluteLoc;
                }
                catch (Exception ex)
                {
                    return absoluteLoc;
                }
            }
        }

        /// <summary>
        /// Same conversion as getAbsoluteRelativePathNoCheck, with no isCentralLib check.
        /// </summary>
        public String getAbsoluteRelativePathCentral(String centralLibLocation, String fileStoreLocation)
        {
            String absoluteLoc = centralLibLocation;
            try
            {
                string[] relativeLocation = Regex.Split(centralLibLocation, ".\\.\\.\\\\");

                absoluteLoc = relativeLocation[1];
                absoluteLoc = fileStoreLocation + absoluteLoc;
                return absoluteLoc;
            }
            catch (Exception ex)
            {
                return absoluteLoc;
            }
        }



        #endregion

        #region Thumbnail cache clear

        private void clearThumbnailCacheToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Deletes the current thumbnail cache folder under local application data, with
                // all its contents.
                String currentThumbnailsLocation  = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\CS\Thumbnails\";
                if (Directory.Exists(currentThumbnailsLocation))
                {
                    Directory.Delete(currentThumbnailsLocation, true);
                }
                // The older TS cache folder is removed in the same way.
                String oldThumbsLocation = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\CS\TS\";
                if (Directory.Exists(oldThumbsLocation))
                {
                    Directory.Delete(oldThumbsLocation, true);
                }
                MessageBox.Show("Successfully removed thumbnails! On restarting CalroNor the thumbnails will be regenerated.", "CalroNor");
            }
            catch (Exception ex)
            {
                // On failure the error text is shown. The first folder may already have been
                // deleted by then.
                MessageBox.Show(ex.Message, "CalroNor");
            }

            
        }


        #endregion

        #region Backups

        /// <summary>
        /// Static folder that holds the template downloads XML, which is copied when a library's
        /// downloads file is missing. It is not assigned in this class.
        /// </summary>
        private static String xmlPath;

        /// <summary>
        /// Loads a library's downloads XML into the shared Variables hashtables and returns true on
        /// success or after a successful restore. It waits while the file is locked, keeps one
        /// dated restore copy next to it, and falls back to the newest restore copy when the XML
        /// cannot be parsed. Permission and other failures close the application.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison",
            MessageId = "System.String.Contains(System.String)")]
        public bool setDownloads(string downloadsFileLocation, bool isSecondaryLib, string currentLibName)
        {

            DateTime currentDateTime = new DateTime();
            currentDateTime = DateTime.Now;
            // The short date in the current culture, with slashes turned into dashes so the date
            // can be part of a file name. This gives one restore-point name per day.
            string dateString = currentDateTime.ToShortDateString();
            dateString = dateString.Replace("/", "-");
            dateString = dateString.Replace("00:00:00", "");
            // The restore point sits in the same folder as the downloads file.
            String downloadsBackUp = Path.GetDirectoryName(downloadsFileLocation) + "\\" + dateString + "-restoreDownloads.xml";
            Boolean isLocked = true;
            XElement root = null;
            // A missing downloads file is created from the template. This copy is outside the try,
            // so a failure here goes straight to the caller.
            if (!(File.Exists(downloadsFileLocation)))
            {
                File.Copy(xmlPath + "\\revitDownloads.xml", downloadsFileLocation);
            }
            try
            {
                // checking for lock wait till finished
                if (IsFileLockedForReading(downloadsFileLocation) == true)
                {
                    isLocked = true;

                }
                while (isLocked == true)
                {
                    if (IsFileLockedForReading(downloadsFileLocation) == false)
                    {
                        root = XElement.Load(downloadsFileLocation);
                        isLocked = false;
                    }
                    else
                    {
                        MessageBox.Show("Shared file in use!, Click Ok To Retry", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        System.Threading.Thread.Sleep(250);
                        isLocked = true;
                    }
                }

                // The primary library rebuilds downloadsHash from scratch, mapping c_Id to
                // f_downloads. Entries with a missing element, or a c_Id already added, throw
                // inside the inner try and are skipped.
                if (isSecondaryLib == false)
                {
                    Variables.downloadsHash = new Hashtable();
                    IEnumerable<XElement> families =
from family in root.DescendantsAndSelf("families")
select family;

                    foreach (var family in families)
                    {
                        try
                        {
                            Variables.downloadsHash.Add(family.Element("c_Id").Value.ToString(), family.Element("f_downloads").Value.ToString());
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    // Secondary libraries share one hashtable that is created once and grows
                    // across calls. Keys are the id plus "-" plus the library name, for example
                    // "42-Doors", and reloading a library keeps the first value for each key.
                    if (Variables.secondaryDownloadsHashDownloadValue == null)
                    {
                        Variables.secondaryDownloadsHashDownloadValue = new Hashtable();
                    }
                    IEnumerable<XElement> families =
    from family in root.DescendantsAndSelf("families")
    select family;

                    foreach (var family in families)
                    {
                        try
                        {
                            Variables.secondaryDownloadsHashDownloadValue.Add(family.Element("c_Id").Value.ToString() + "-" + currentLibName, family.Element("f_downloads").Value.ToString());
                        }
                        catch
                        {
                        }
                    }
                }
                try
                {
                    // A restore point is written at most once per day. Right after writing it,
                    // every other "-restoreDownloads" file in the folder is deleted, so only
                    // today's copy remains.
                    if (!(File.Exists(downloadsBackUp)))
                    {
                        root.Save(downloadsBackUp);
                        //Delete duplicate backups
                        string[] files = Directory.GetFiles(Path.GetDirectoryName(downloadsFileLocation));
                        foreach (string filename in files)
                        {
                            if (filename.Contains("-restoreDownloads"))
                            {
                                if (filename != downloadsBackUp)
                                {
                                    try
                                    {
                                        File.Delete(filename);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                return true;
            }
            catch (XmlException ex)
            {
                DirectoryInfo directory = new DirectoryInfo(Path.GetDirectoryName(downloadsFileLocation));
                FileInfo myFile =
                        (from f in directory.GetFiles()
                         where f.Name.Contains("-restoreDownloads")
                         orderby f.LastWriteTime descending
                         select f).FirstOrDefault<FileInfo>();
                if (myFile == null)
                {
                    return false;
                }
                try
                {
                    if (File.Exists(myFile.FullName))
                    {
                        File.Copy(myFile.FullName, downloadsFileLocation, true);
                    }
                    return true;
                }
                catch
                {
                    // One retry after 250 ms, since the copy can fail while another process holds
                    // the file.
                    System.Threading.Thread.Sleep(250);
                    try
                    {
                        File.Copy(myFile.FullName, downloadsFileLocation, true);
                        return true;
                    }
                    catch
                    {
                        MessageBox.Show("Could not restore the downloads file from its restore point!", "CalroNor");
                        return false;
                    }
                }
            }
            catch (SystemException ex1)
            {
                isLocked = false;
                MessageBox.Show("An error occured. Application will now close! The downloads file is read only or you do not have permission to write to this location. Please try again or contact your administrator" + ex1.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                return true;
            }
            catch (Exception ex)
            {
                isLocked = false;
                MessageBox.Show("An error occured. Application will now close!" + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                return true;
            }
        }
        #endregion


        private void button3_Click(object sender, EventArgs e)
        {
            // Only one AdvancedSearch window may be open; a second click while it is open does
            // nothing.
            int numOpen = Application.OpenForms.OfType<AdvancedSearch>().Count();
            if (numOpen == 0)
            {
                // ChangeEnabled is called both before and after the modal search.
                ChangeEnabled();
                // The quick filters are reset to their defaults before the advanced search takes
                // over the grid.
                textBox1.Text = "Search...";
                chkUnknown.Checked = true;
                year2013CheckBox.Checked = true;
                year2014CheckBox.Checked = true;
                year2012CheckBox.Checked = true;
                comboBox1.SelectedIndex = 0;
                // numRows and blockImageRefresh are value types passed without ref, so the dialog
                // gets copies. The form itself is passed so the dialog can reach it.
                AdvancedSearch search = new AdvancedSearch(this, isStandalone, firstName, lastName, treeView1,
                    currentView, isCentralLib, localFilePath,
                    dsCentralFamilies, dsFamilies, dsCentralSecondaryFamilies,
                    dataGridView2, currentGrid, flowLayoutPanel1, m_Controller, numRows, numRowsLbl, blockImageRefresh,
                    bsFamilies
                    );

                search.ShowDialog();
                ChangeEnabled();

            }
        }

        /// <summary>
        /// Focus shows the pressed image, hovering shows the highlight image, and leaving either
        /// restores the normal image; button4 follows the same scheme.
        /// </summary>
        private void button3_Enter(object sender, EventArgs e)
        {
            button3.BackgroundImage = Properties.Resources.AdvancedSearch_Down;
        }
        private void button3_Leave(object sender, EventArgs e)
        {
            button3.BackgroundImage = Properties.Resources.AdvancedSearch;
        }
        private void button3_MouseEnter(object sender, EventArgs e)
        {
            button3.BackgroundImage = Properties.Resources.AdvancedSearch_Over;
        }
        private void button3_MouseLeave(object sender, EventArgs e)
        {
            button3.BackgroundImage = Properties.Resources.AdvancedSearch;
        }
        private void button4_Enter(object sender, EventArgs e)
        {
            button4.BackgroundImage = Properties.Resources.Reset_Filters_Down;
        }
        private void button4_Leave(object sender, EventArgs e)
        {
            button4.BackgroundImage = Properties.Resources.Reset_Filters;

        }
        private void button4_MouseEnter(object sender, EventArgs e)
        {
            button4.BackgroundImage = Properties.Resources.Reset_Filters_Over;
        }
        private void button4_MouseLeave(object sender, EventArgs e)
        {
            button4.BackgroundImage = Properties.Resources.Reset_Filters;
        }

        
        #region File Dropdown Menu

        private void addNewLibraryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (isStandalone == true)
            {
                MessageBox.Show("You cannot create new libraries in the single user version!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                NewLibTypeForm newLibTypeForm = new NewLibTypeForm();
                // Yes creates a library with the flag set to true and then starts a thumbnail
                // refresh. No creates one with the flag set to false, but only for Administrators.
                // Any other result does nothing.
                switch (newLibTypeForm.ShowDialog())
                {
                    case DialogResult.Yes:
                        CreateNewLibrary newLibrary = new CreateNewLibrary(csUser, csPassword, webServiceUrl, company, xmlPath, secondaryLibsFilePath, treeView1, true, dsCentralSecondaryFamilies,userRole, "");
                        newLibrary.ShowDialog();
                        // A new worker is created on each use and replaces the one held in the
                        // field.
                        bwRefreshThumbnails = new System.ComponentModel.BackgroundWorker();
                        bwRefreshThumbnails.DoWork += new DoWorkEventHandler(bwRefreshThumbnails_DoWork);
                        bwRefreshThumbnails.RunWorkerAsync();

                        break;
                    case DialogResult.No:
                        if (userRole != "Administrator")
                        {
                            MessageBox.Show("Only Administrators have permission to create new libraries!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            CreateNewLibrary newLibrary1 = new CreateNewLibrary(csUser, csPassword, webServiceUrl, company, xmlPath, secondaryLibsFilePath, treeView1, false, dsCentralSecondaryFamilies,userRole, "");
                            newLibrary1.ShowDialog();
                        }

                        break;
                }
            }
        }


        private void deleteLibraryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            deleteLibrary("", "");
        }

        /// <summary>
        /// With an empty libName, the user picks a library; otherwise the given name is used
        /// directly. Either way, the chosen name is stored in Variables.submitLibName, which every
        /// later step reads.
        /// </summary>
        public void deleteLibrary(String libName, String libType)
        {
            try
            {
                Boolean isReadOnlyRequired = false;
                // Non-administrators cannot delete Approved or ReadOnly libraries. For other types
                // the picker is opened with the read-only requirement set.
                if (userRole != "Administrator")
                {
                    if (libType == "Approved" || libType == "ReadOnly")
                    {
                        MessageBox.Show("You do not have sufficient priviledges to delete libraries!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    isReadOnlyRequired = true;
                }
                // This check runs after the role check, so a single-user non-administrator asking
                // for an Approved library gets the privilege message instead.
                if (isStandalone == true)
                {
                    MessageBox.Show("You cannot cannot delete libraries in the single user version!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;

                }
               if (libName.Length > 0) { //used for updateAll -> [process] function
                    // The " (Unavailable)" suffix shown in the tree is removed so the name matches
                    // the Variables hashtable keys.
                    libName = libName.Replace(" (Unavailable)", "");
                    Variables.submitLibName = libName;
                } else {
                    Boolean showUnavailable = true;
                    SelectLibrary selectLibrary = new SelectLibrary(showUnavailable, isReadOnlyRequired, libType);
                    if (selectLibrary.ShowDialog(this) == DialogResult.OK)
                    {
                        Variables.submitLibName = selectLibrary.returnVal;
                    }
                    else
                    {
                        return;
                    }
                }
                switch (MessageBox.Show("Are you sure you want to remove this shared library?\nDeleting this library will NOT delete the data stored in the shared folder location.\nIt will only remove the Library from your company’s list of shared libraries.", "CalroNor", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {

                    case DialogResult.Yes:
                        Boolean didDelete = false;
                        // "Open" libraries are removed only from the local shared-libraries file,
                        // matched by type and location. Other types must first be deleted on the
                        // server.
                        if (Variables.secondaryLibType[Variables.submitLibName].ToString().Trim() == "Open")
                        {
                            didDelete = true;
                            XElement reloadDoc = XElement.Load(secondaryLibsFilePath);
                            IEnumerable<XElement> remList =
from type_Of_Library in reloadDoc.DescendantsAndSelf("libraries")
where type_Of_Library.Element("l_Type").Value == "Open"
&& type_Of_Library.Element("l_Location").Value == Variables.secondaryLibLocation[Variables.submitLibName].ToString().Trim()
select type_Of_Library;
                            try
                            {
                                // Count forces the query to run before Remove. Any error here is
                                // ignored and the file is saved anyway.
                                if (remList.Count() > 0)
                                {
                                    remList.Remove();
                                }
                            }
                            catch { }
                            reloadDoc.Save(secondaryLibsFilePath);
                        }
                        else
                        {
                            // call to service
                            ServicePointManager.Expect100Continue = false;

                            SecureWebService webService;
                            try
                            {
                                System.Net.IWebProxy webProxy = System.Net.WebRequest.DefaultWebProxy;
                                Uri proxyAddress = webProxy.GetProxy(new Uri(webServiceUrl));
                                WebProxy proxy = new WebProxy(proxyAddress);
                                proxy.Credentials = CredentialCache.DefaultCredentials;
                                webService = new SecureWebService();
                                webService.Proxy = proxy;
                                didDelete = webService.deleteCompanyLib(csUser, csPassword, company, Variables.submitLibName);

                            }
                            catch (Exception ex) //Could not connect to URL with proxy
                            {
                                try
                                {
                                    webService = new SecureWebService();
                                    didDelete = webService.deleteCompanyLib(csUser, csPassword, company, Variables.submitLibName);
                                }
                                catch
                                {
                                    // If both calls fail, didDelete stays false, so the general
                                    // failure message below appears after this one.
                                    MessageBox.Show("Could not delete library! Internet connection required!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            if (didDelete)
                            {
                                XElement reloadDoc = XElement.Load(secondaryLibsFilePath);
                                // After the server confirms, every entry with the library's
                                // location is removed from the local file, whatever its type.
                                reloadDoc.DescendantsAndSelf("libraries").Where(l => (string)l.Element("l_Location") == Variables.secondaryLibLocation[Variables.submitLibName].ToString().Trim()).Remove();
                                reloadDoc.Save(secondaryLibsFilePath);
                            }
                        }

                        if (didDelete)
                        {//remove from tree
                            TreeNode sharedLibsNode;
                            String tempLibType ="";
                            // The tree category is read from the Variables hashtables before their
                            // entries are removed below. Read-only maps to REFERENCE, Open to
                            // PROJECT and anything else to MODERATED.
                            if (Variables.secondaryLibReadOnly[Variables.submitLibName].ToString().Trim() == "True")
                            {
                                tempLibType = "REFERENCE";
                            }
                            else if (Variables.secondaryLibType[Variables.submitLibName].ToString().Trim() == "Open")
                            {
                                tempLibType = "PROJECT";
                            }
                            else
                            {
                                tempLibType = "MODERATED";
                            }
                            sharedLibsNode = treeView1.Nodes["SHARED LIBRARIES"].Nodes[tempLibType];
                            if (sharedLibsNode.Nodes.Count > 0)//safety check that is unlikely needed
                            {
                                int u;
                                // Walks backwards and removes only the first node whose text is
                                // the name, with or without the " (Unavailable)" suffix.
                                for (u = sharedLibsNode.Nodes.Count - 1; u >= 0; u--)
                                {
                                    if (sharedLibsNode.Nodes[u].Text == Variables.submitLibName || sharedLibsNode.Nodes[u].Text == Variables.submitLibName + " (Unavailable)")
                                    {
                                        sharedLibsNode.Nodes[u].Remove();//removes the node from the tree           
                                        break;
                                    }
                                }
                            }
                            //removes information about shared lib from varibles hashtables
        
                            foreach (DictionaryEntry de in Variables.secondaryLibLocation)
                            {
                                if (de.Key.ToString() == Variables.submitLibName)
                                {
                                    Variables.secondaryLibLocation.Remove(de.Key);
                                    break;
                                }
                            }

                            foreach (DictionaryEntry de in Variables.secondaryLibIsLoaded)
                            {
                                if (de.Key.ToString() == Variables.submitLibName)
                                {
                                    Variables.secondaryLibIsLoaded.Remove(de.Key);
                                    break;
                                }
                            }

                            foreach (DictionaryEntry de in Variables.secondaryLibReadOnly)
                            {
                                if (de.Key.ToString() == Variables.submitLibName)
                                {
                                    Variables.secondaryLibReadOnly.Remove(de.Key);
                                    break;
                                }
                            }

                            foreach (DictionaryEntry de in Variables.secondaryLibType)
                            {
                                if (de.Key.ToString() == Variables.submitLibName)
                                {
                                    Variables.secondaryLibType.Remove(de.Key);
                                    break;
                                }
                            }

                            foreach (DictionaryEntry de in Variables.secondaryLibIsAvailable)
                            {
                                if (de.Key.ToString() == Variables.submitLibName)
                                {
                                    Variables.secondaryLibIsAvailable.Remove(de.Key);
                                    break;
                                }
                            }
                            MessageBox.Show("Successfully deleted library!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("An error occured, could not delete shared library!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        break;
                    case DialogResult.No:
                        return;

                }
            }
            catch (Exception ex)
            {
                // Also catches a name missing from the Variables hashtables, which makes ToString
                // throw on the null lookup.
                MessageBox.Show("Could not delete library! " + ex.Message, "CalroNor");
            }
        }


        #endregion


        private void button10_Click(object sender, EventArgs e)
        {
            // The licence manager is launched only in the networked version; single-user mode
            // shows an upgrade message instead.
            if (isStandalone == true)
            {
                MessageBox.Show("Upgrade to the full Networked Version to use this feature", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                try
                {
                    String fileP = Path.GetDirectoryName(Application.ExecutablePath);
                    // CSLicenceManager.exe is expected next to the running executable. If it fails
                    // to start, nothing is shown.
                    String licencePath = fileP + @"\CSLicenceManager.exe";
                    Process.Start(licencePath);
                }
                catch
                {
                }
            }
        }
        private void button9_Click(object sender, EventArgs e)
        {                
            // Runs the profile-information menu handler with null sender and arguments.
            profileInformationToolStripMenuItem_Click(null, null);
        }


        /// <summary>
        /// Only Administrators may open the list of shared libraries; other roles get an
        /// information message.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison",
            MessageId = "System.String.Contains(System.String)")]
        private void mySharedLibrariesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (userRole != "Administrator")
            {
                MessageBox.Show("Only Administrators have permission to view shared libraries!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MySharedLibs myLibs = new MySharedLibs();
                myLibs.ShowDialog();
            }
        }

    }
}
