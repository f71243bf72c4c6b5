/*
 * Builds the File menu according to the user's role, switches between the list and thumbnail
 * views, handles thumbnail clicks and drags, formats grid cells, and upgrades library XML files in
 * place. Each thumbnail is tied to a dataGridView2 row. A click selects that row and can open the
 * edit dialog, and a drag copies the file to the temp folder and raises the row's download count.
 * The currentGrid string, either "data" or "image", records which view is visible, and the tab
 * buttons and the search box both read and set it. The two check methods read the library XML from
 * disk, close the application when a library cannot be used, and append fields that older library
 * files lack.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using CalroNor.Ltd.Properties;
using Ionic.Zip;
using System.Diagnostics;
using System.Reflection;
using System.Web;

namespace CalroNor.Ltd
{
    public partial class Form1
    {
        /// <summary>
        /// Fills the File dropdown according to userRole and configures the file-related menu
        /// items. Only the items passed to AddRange appear in this dropdown, so the smart group,
        /// sync, page setup and print preview items are configured here but are not added to it.
        /// </summary>
        public void fileToolStripMenuItemInitialize()
        {
            #region File

            // Any role other than exactly "Administrator" (an ordinal, case-sensitive comparison)
            // gets the shorter list, without the export and backup entries.
            if (userRole != "Administrator")
            {
                this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.importToLibraryToolStripMenuItem, this.newGroupToolStripMenuItem, this.addFilesToLibaryToolStripMenuItem, this.addFolderToLibraryToolStripMenuItem, this.exitApplicationToolStripMenuItem });

                this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
                this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
                this.fileToolStripMenuItem.Text = "File";
            }
            else
            {
                // Administrators also get exportObject and backupLibraryToolStripMenuItem; the
                // order of this array is the order the items appear in the menu.
                this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.importToLibraryToolStripMenuItem, this.exportObject, this.newGroupToolStripMenuItem, this.addFilesToLibaryToolStripMenuItem, this.addFolderToLibraryToolStripMenuItem, this.backupLibraryToolStripMenuItem, this.exitApplicationToolStripMenuItem });
                this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
                this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
                this.fileToolStripMenuItem.Text = "File";
            }
            //
            // newSmartGroupToolStripMenuItem
            //
            this.newSmartGroupToolStripMenuItem.Name = "newSmartGroupToolStripMenuItem";
            this.newSmartGroupToolStripMenuItem.ShortcutKeyDisplayString = "CTRL + S";
            // ShortcutKeys makes Ctrl+S fire the click handler while the form has focus;
            // ShortcutKeyDisplayString is only the text shown beside the item.
            this.newSmartGroupToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.newSmartGroupToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.newSmartGroupToolStripMenuItem.Text = "New Smart Group";
            this.newSmartGroupToolStripMenuItem.Click += new System.EventHandler(this.newSmartGroupToolStripMenuItem_Click);
            //
            // newGroupToolStripMenuItem
            //
            this.newGroupToolStripMenuItem.Name = "newGroupToolStripMenuItem";
            // The display string is empty and ShortcutKeys is not set, so this item has no
            // keyboard shortcut.
            this.newGroupToolStripMenuItem.ShortcutKeyDisplayString = "";
            this.newGroupToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.newGroupToolStripMenuItem.Text = "New Group";
            this.newGroupToolStripMenuItem.Click += new System.EventHandler(this.newGroupToolStripMenuItem_Click);
            //
            // editSmartGroupToolStripMenuItem
            //
            this.editSmartGroupToolStripMenuItem.Name = "editSmartGroupToolStripMenuItem";
            this.editSmartGroupToolStripMenuItem.ShortcutKeyDisplayString = "CTRL + G";
            // Ctrl+G opens smart group editing; the display string must be kept in step with
            // ShortcutKeys by hand.
            this.editSmartGroupToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G)));
            this.editSmartGroupToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.editSmartGroupToolStripMenuItem.Text = "Edit Smart Group";
            this.editSmartGroupToolStripMenuItem.Click += new System.EventHandler(this.editSmartGroupToolStripMenuItem_Click);
            //
            // addFilesToLibaryToolStripMenuItem
            //
            this.addFilesToLibaryToolStripMenuItem.Name = "addFilesToLibaryToolStripMenuItem";
            this.addFilesToLibaryToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.addFilesToLibaryToolStripMenuItem.Text = "Add Files To Libary";
            this.addFilesToLibaryToolStripMenuItem.Click += new System.EventHandler(this.addFilesToLibaryToolStripMenuItem_Click);
            //
            // addFolderToLibraryToolStripMenuItem
            //
            this.addFolderToLibraryToolStripMenuItem.Name = "addFolderToLibraryToolStripMenuItem";
            this.addFolderToLibraryToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.addFolderToLibraryToolStripMenuItem.Text = "Add Folder To Library";
            this.addFolderToLibraryToolStripMenuItem.Click += new System.EventHandler(this.addFolderToLibraryToolStripMenuItem_Click);
            //
            // importItems
            //
            this.importToLibraryToolStripMenuItem.Name = "importToLibraryToolStripMenuItem";
            this.importToLibraryToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.importToLibraryToolStripMenuItem.Text = "Import To Library";
            this.importToLibraryToolStripMenuItem.Click += new System.EventHandler(this.importToLibraryToolStripMenuItem_Click);

            //
            // backupLibraryToolStripMenuItem
            //
            this.backupLibraryToolStripMenuItem.Name = "backupLibraryToolStripMenuItem";
            this.backupLibraryToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.backupLibraryToolStripMenuItem.Text = "Backup Library";
            this.backupLibraryToolStripMenuItem.Click += new System.EventHandler(this.backupLibraryToolStripMenuItem_Click);
            //
            // sToolStripMenuItem
            //
            this.sToolStripMenuItem.Name = "sToolStripMenuItem";
            this.sToolStripMenuItem.ShortcutKeyDisplayString = "CTRL + Y";
            // Ctrl+Y triggers library synchronisation through sToolStripMenuItem_Click.
            this.sToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.sToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.sToolStripMenuItem.Text = "Syncronise Library";
            this.sToolStripMenuItem.Click += new System.EventHandler(this.sToolStripMenuItem_Click);
            //
            // pageSetupToolStripMenuItem
            //
            this.pageSetupToolStripMenuItem.Name = "pageSetupToolStripMenuItem";
            this.pageSetupToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.pageSetupToolStripMenuItem.Text = "Page Setup";
            this.pageSetupToolStripMenuItem.Click += new System.EventHandler(this.pageSetupToolStripMenuItem_Click);
            //
            // printPreviewToolStripMenuItem
            //
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.printPreviewToolStripMenuItem.Text = "Print With Preview";
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
            //
            // exitApplicationToolStripMenuItem
            //
            this.exitApplicationToolStripMenuItem.Name = "exitApplicationToolStripMenuItem";
            this.exitApplicationToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.exitApplicationToolStripMenuItem.Text = "Exit Application";
            this.exitApplicationToolStripMenuItem.Click += new System.EventHandler(this.exitApplicationToolStripMenuItem_Click);

            #endregion File
        }

        /// <summary>
        /// List view tab: swaps the tab images to mark the list as active, hides the progress
        /// image, records "data" in currentGrid and raises the grid. The grid is not reloaded, so
        /// it shows whatever the last search left in it.
        /// </summary>
        private void button5_Click(object sender, System.EventArgs e)
        {
            this.button6.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Thumbnails;
            this.button8.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Dashboard;
            this.button5.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_ListView_Active;
            progressImg.Visible = false;
            currentGrid = "data";

            // BringToFront only changes z-order; flowLayoutPanel1 keeps its thumbnails underneath,
            // ready for the next switch.
            dataGridView2.BringToFront();
        }

        /// <summary>
        /// Thumbnail tab: thumbnails are rebuilt only when another view was active. When
        /// currentGrid is already "image", the existing panel is just raised, so repeated clicks do
        /// not restart the scan.
        /// </summary>
        public void button6_Click(object sender, System.EventArgs e)
        {
            this.button6.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Thumbnails_Active;
            this.button8.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Dashboard;
            this.button5.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_ListView;

            if (currentGrid != "image")
            {
                // The loop body runs at most once, because it sets CancelScanning to true and that
                // ends the loop. When scanning was already cancelled, the panel is not cleared
                // here.
                while (!m_Controller.CancelScanning)
                {
                    m_Controller.CancelScanning = !m_Controller.CancelScanning;
                    flowLayoutPanel1.Controls.Clear();
                }

                // Paging on the controller is reset before AddFolder so that thumbnails start
                // again from the first row.
                m_Controller.RowIndexStart = 0;
                m_Controller.NumberOfIntervals = 1;
                AddFolder();

                flowLayoutPanel1.BringToFront();

                // currentGrid is set after AddFolder, so textBox1_TextChanged and later tab clicks
                // treat the thumbnail view as current.
                currentGrid = "image";
            }
            else
            {
                flowLayoutPanel1.BringToFront();
            }
        }

        /// <summary>
        /// Does the same rebuild as button6_Click but without the currentGrid check, for callers
        /// that need fresh thumbnails even while the thumbnail view is already showing.
        /// </summary>
        public void displayThumbnails()
        {
            this.button6.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Thumbnails_Active;
            this.button8.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Dashboard;
            this.button5.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_ListView;

            while (!m_Controller.CancelScanning)
            {
                m_Controller.CancelScanning = !m_Controller.CancelScanning;
                flowLayoutPanel1.Controls.Clear();
            }

            m_Controller.RowIndexStart = 0;
            m_Controller.NumberOfIntervals = 1;
            AddFolder();

            flowLayoutPanel1.BringToFront();

            currentGrid = "image";
        }

        /// <summary>
        /// Thumbnail click handler, where each thumbnail's Tag holds the index of its dataGridView2
        /// row. The event must carry MouseEventArgs, because the cast throws for any other
        /// EventArgs.
        /// </summary>
        private void PictureBox_Click(object sender, EventArgs e)
        {
            MouseEventArgs ev = (MouseEventArgs)e;
            Control c = (Control)sender;
            // Setting CurrentCell to the row's Name cell moves the grid's current row, and
            // Selected adds that row to the selection. The loop then clears every other selected
            // row, leaving one. For example, with rows 2 and 5 selected and Tag "7", row 7 ends up
            // current and selected while rows 2 and 5 are deselected.
            dataGridView2.CurrentCell = dataGridView2.Rows[System.Convert.ToInt32(c.Tag.ToString())].Cells[System.Convert.ToInt32(_dataColumns["Name"])];
            dataGridView2.Rows[System.Convert.ToInt32(c.Tag.ToString())].Selected = true;
            foreach (DataGridViewRow row in dataGridView2.SelectedRows)
            {
                if (row.Index != System.Convert.ToInt32(c.Tag.ToString()))
                {
                    row.Selected = false;
                }
            }

            // The preview is refreshed for the newly selected row before any right-click dialog
            // opens.
            showPreview(null, null);

            // Only a right click opens the edit dialog; a left click just selects the row and
            // shows its preview.
            if (ev.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if (dataGridView2.SelectedRows.Count > 0)
                {
                    // A second EditItem is refused while one is open, since every EditItem works
                    // on the same grid and data sets.
                    if (Application.OpenForms.OfType<EditItem>().Count() == 0)
                    {
                        // ChangeEnabled is called on both sides of the modal dialog, so whatever
                        // it changes applies while EditItem is open and is applied again after it
                        // closes.
                        ChangeEnabled();
                        string fsPath = "";
                        string fPath = "";
                        DataSet centralFamilies;
                        bool isReadOnly;
                        bool isCentralLibrary;

                        // Any library name other than the two markers "isCentral" and "isLocal" is
                        // a secondary library, looked up by name in the Variables tables.
                        // Secondary libraries always count as central and take their read-only
                        // flag from secondaryLibReadOnly.
                        if (Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal")
                        {
                            isCentralLibrary = true;

                            //Make sure that the secondary fs path here is the Data Directory for teh library.. since downloading will write to the main app folder
                            fsPath = System.IO.Path.GetDirectoryName(Variables.secondaryLibLocation[Variables.currentLibName].ToString()) + "\\Data\\";
                            // With a secondary location of D:\Libs\Office\lib.xml, the fsPath set
                            // above is D:\Libs\Office\Data\ and fPath is the XML file itself.
                            fPath = Variables.secondaryLibLocation[Variables.currentLibName].ToString();
                            centralFamilies = dsCentralSecondaryFamilies;
                            isReadOnly = Convert.ToBoolean(Variables.secondaryLibReadOnly[Variables.currentLibName]);
                        }
                        else
                        {
                            // For the main library, isCentralLib decides central status and
                            // editing is never read-only on this path.
                            isCentralLibrary = isCentralLib;
                            fsPath = centralFileStoreFilePath;
                            fPath = centralFilePath;
                            centralFamilies = dsCentralFamilies;
                            isReadOnly = false;
                        }
                        
                        // The downloads XML is taken from the folder of fPath, so it always
                        // belongs to whichever library fPath points to.
                        string downloadsFile = System.IO.Path.GetDirectoryName(fPath) + "\\revitDownloads.xml";
                        EditItem editItem = new EditItem(dataGridView2, _dataColumns, dsAllCats, isCentralLibrary, filePath, userId, firstName, lastName, fsPath, userRole, centralFamilies, dsFamilies, dtCategories, fPath, localFilePath, columnNames, company, emailAddress, isStandalone, webServiceUrl, isReadOnly, downloadsFile, xmlPath, bsFamilies);
                        // ShowDialog blocks until EditItem closes, so the second ChangeEnabled
                        // runs only afterwards.
                        editItem.ShowDialog();

                        ChangeEnabled();
                    }
                    else
                    {
                        MessageBox.Show("You currently have an open dialog box, please close or save and try again!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    MessageBox.Show("Please select a listing.", "CalroNor");
                }
            }
        }

        /// <summary>
        /// Opens the vendor web page through the default handler. Unlike
        /// userGuideToolStripMenuItem_Click, there is no exception handling here.
        /// </summary>
        private void label5_Click(object sender, EventArgs e)
        {
            Process.Start("http://vendor-site.example/");
        }

        /// <summary>
        /// Drag-out of the preview image. Here the PictureBox Tag holds a file path rather than a
        /// row index, and the row used is dataGridView2.CurrentRow. Wrapping CurrentRow in a
        /// one-element array makes the foreach run exactly once, and a null current row ends in the
        /// general catch below.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                string tempPath = Path.GetTempPath();

                foreach (DataGridViewRow row in new[] { dataGridView2.CurrentRow })
                {
                    // The author cell is compared with "first last" built from the signed-in
                    // user's names, so authors can drag out their own items even while they await
                    // approval.
                    string authorFullName = row.Cells[System.Convert.ToInt32(_dataColumns["Author"])].Value.ToString();

                    //You can only drag the file to another application if it has been approved.
                    if ((row.Cells[Convert.ToInt32(_dataColumns["Status"])].Value.ToString() != "Awaiting Approval" && userRole != "Administrator")
                        || (userRole == "Administrator") || (authorFullName == firstName + " " + lastName))
                    {
                        // Only the left button starts a drag; other buttons do nothing, even for
                        // permitted rows.
                        if (e.Button == System.Windows.Forms.MouseButtons.Left)
                        {
                            // Copy the files to a new temp folder.
                            PictureBox clickedPb = (PictureBox)sender;
                            string imgLoc = clickedPb.Tag.ToString();
                            // The temp copy keeps the original file name, and File.Copy
                            // overwrites, so dragging the same file again replaces the earlier
                            // temp copy.
                            string tempCopy = tempPath + "\\" + Path.GetFileName(clickedPb.Tag.ToString());

                            File.Copy(clickedPb.Tag.ToString(), tempCopy, true);

                            // FormattedValue is parsed rather than Value, so a count already
                            // replaced by dataGridView2_CellFormatting from the downloads cache is
                            // the one incremented. For example, a cell showing 4 becomes 5.
                            int downloads = System.Convert.ToInt32(row.Cells[System.Convert.ToInt32(_dataColumns["Downloads"])].FormattedValue) + 1;
                            // The grid cell is updated before the drag starts; writing the count
                            // to disk is left to updateDownloads afterwards.
                            row.Cells[System.Convert.ToInt32(_dataColumns["Downloads"])].Value = downloads;

                            DataObject dragData = new DataObject();
                            // FileDrop with the temp path hands receiving applications a file copy
                            // rather than the library original.
                            dragData.SetData(DataFormats.FileDrop, new[] { tempCopy });
                            // DoDragDrop blocks until the drop completes or is cancelled, and its
                            // result is not checked, so the download is recorded even when the
                            // drag is abandoned.
                            DoDragDrop(dragData, DragDropEffects.Copy | DragDropEffects.Link);

                            if (Variables.currentLibName == "isCentral" || Variables.currentLibName != "isLocal")
                            {
                                string downFile = "";
                                // downFile stays empty unless a secondary library is active. A
                                // failed lookup of the secondary location is swallowed and also
                                // leaves it empty.
                                if (Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal")
                                {
                                    try
                                    {
                                        downFile = System.IO.Path.GetDirectoryName(Variables.secondaryLibLocation[Variables.currentLibName].ToString()) + "\\revitDownloads.xml";
                                    }
                                    catch { }
                                }
                                updateDownloads(row, true, false, downFile);
                            }
                            else
                            {
                                updateDownloads(row, false, true, "");
                            }
                        }
                    }
                    else
                    {
                        //Only let people download if this is approved, or if this is an admin section                        
                        MessageBox.Show("This file has not been moderated, to download it, you must request that a moderator approves it first!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (IOException ex)
            {
                // Only an IOException, such as one from File.Copy, is reported; any other
                // exception, including a missing grid column, is swallowed by the catch below.
                MessageBox.Show("Could not copy the file to drag it! " + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Divides by 1024 as a float, so 2048 gives 2.0 and 1536 gives 1.5; the float result is
        /// widened to double on return.
        /// </summary>
        private static double ConvertKilobytesToMegabytes(long kilobytes)
        {
            return kilobytes / 1024f;
        }

        #region context menu
        private void manageGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens ManageGroup modally with the local library path, the grid, the column map and
            // the tree; nothing is refreshed here when it closes.
            ManageGroup mg = new ManageGroup(localFilePath, dataGridView2, _dataColumns, treeView1);
            mg.ShowDialog();
        }

        private void inviteUserToLibraryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Invitations need the networked edition and the Administrator role, checked in that
            // order.
            if (isStandalone)
            {
                MessageBox.Show("Upgrade to the full Networked Version to use this feature", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                if (userRole == "Administrator")
                {
                    // Each opening gets a fresh Guid passed to InviteUser; the dialog result is
                    // tested, but nothing follows on OK.
                    Guid g = Guid.NewGuid();
                    InviteUser iu = new InviteUser(g, envSetttingsDir, company, centralEnvSetttingsDir, webServiceUrl, emailAddress);
                    if (iu.ShowDialog(this) == DialogResult.OK)
                    {
                    }
                }
                else
                {
                    MessageBox.Show("You do not have sufficient priviledges to invite other users!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }
        #endregion

        private void printDocument1_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            PrintDGV.Print_DataGridView(dataGridView2);
        }

        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            PrintDGV.Print_DataGridView(dataGridView2);
        }
        
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            
            // Skipped while isReset is set or before isinitialised, so programmatic clears of the
            // box and startup do not trigger a search.
            if (!isReset && isinitialised)
            {
                // The thumbnail view is kept if it is active; otherwise the list tab is marked and
                // currentGrid becomes "data" before goSearch runs.
                if (currentGrid == "image")
                {
                    this.button8.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Dashboard;
                    this.button5.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_ListView;
                    this.button6.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Thumbnails_Active;
                    currentGrid = "image";
                }
                else
                { 
                    this.button8.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Dashboard;
                    this.button5.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_ListView_Active;
                    this.button6.BackgroundImage = global::CalroNor.Ltd.Properties.Resources.Tab_Thumbnails;
                    currentGrid = "data";
                }
                goSearch();
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Environment.Exit ends the whole process at once, including background threads such
            // as thumbnail scanning, rather than letting them keep it alive.
            Environment.Exit(0);
        }

        private void userGuideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the online user guide in the default browser; any failure to start it
                // shows an error box.
                Process.Start("http://issuu.com/vendor/docs/quick_start_guide?mode=window&viewMode=singlePage");
            }
            catch
            {
                MessageBox.Show("User guide not found!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void profileInformationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the signed-in user's details modally; the dialog result is not acted on.
            Profile iu = new Profile(firstName, lastName, userRole, emailAddress, company);
            if (iu.ShowDialog(this) == DialogResult.OK)
            {
            }
        }

        private void installAutodeskPluginToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Starts an installer at a fixed path. The success box appears as soon as the
                // process has started, without waiting for the installer to finish, and a failure
                // to start shows the path.
                Process.Start(@"C:\\CS Templates\CalroNorPluginInst2014.exe");
                MessageBox.Show("CalroNor Plugin(s) Successfully Installed!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch
            {
                MessageBox.Show(@"C:\\CS Templates\CalroNorPluginInst2014.exe does not exist!");
            }
        }

        #region DataGridView Functionality
        /// <summary>
        /// Formats dataGridView2 cells: greys rows awaiting approval, swaps in cached download
        /// counts for central libraries, and turns the Rating value into an image. Any exception,
        /// such as a missing column key, leaves that cell unformatted because of the final catch.
        /// </summary>
        private void dataGridView2_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                Object status = dataGridView2[System.Convert.ToInt32(_dataColumns["Status"]), e.RowIndex].Value;
                if ((e.RowIndex > (-1)) && (e.ColumnIndex >= (-1)))
                {
                    // Every cell of a row whose Status is "Awaiting Approval" is drawn in
                    // ControlDark, not only the status cell.
                    if ((status != null) && (status.Equals("Awaiting Approval")))
                    {
                        e.CellStyle.ForeColor = SystemColors.ControlDark;
                    }
                }

                if (isCentralLib)
                {
                    // c_Id is read for every cell of a central library row but is used only for
                    // the Downloads column.
                    string cId = dataGridView2[System.Convert.ToInt32(_dataColumns["c_Id"]), e.RowIndex].Value.ToString();

                    if (e.ColumnIndex == System.Convert.ToInt32(_dataColumns["Downloads"]))
                    {
                        if (e.Value != null)
                        {
                            // Secondary libraries key the cache by id and library name, so c_Id 15
                            // in library Office looks up "15-Office"; the main library uses the id
                            // alone in downloadsHash.
                            if (Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal")
                            {
                                if (Variables.secondaryDownloadsHashDownloadValue.ContainsKey(cId + "-" + Variables.currentLibName))
                                {
                                    // The value is replaced only when the cached count differs
                                    // from the bound one. The cache value is parsed as an int, so
                                    // a non-numeric entry throws and is swallowed by the outer
                                    // catch.
                                    if (e.Value.ToString() != Variables.secondaryDownloadsHashDownloadValue[cId + "-" + Variables.currentLibName].ToString())
                                    {
                                        e.Value = (int.Parse(Variables.secondaryDownloadsHashDownloadValue[cId + "-" + Variables.currentLibName].ToString()));
                                    }
                                }
                            }
                            else
                            {
                                if (Variables.downloadsHash.ContainsKey(cId))
                                {
                                    if (e.Value.ToString() != Variables.downloadsHash[cId].ToString())
                                    {
                                        e.Value = int.Parse(Variables.downloadsHash[cId].ToString());
                                    }
                                }
                            }
                        }
                    }
                }

                if (e.ColumnIndex == System.Convert.ToInt32(_dataColumns["Rating"]))
                {
                    if (e.Value != null)
                    {
                        // Rating cells hold the manifest resource name of a star image. The old
                        // namespace prefix is rewritten to CalroNor.Ltd.Images so that names
                        // stored by older libraries resolve in this assembly.
                        string resourceName = e.Value.ToString();
                        resourceName = resourceName.Replace("RevitFactory.ExtractImage.Images", "CalroNor.Ltd.Images");
                        var assembly = Assembly.GetExecutingAssembly();
                        // GetManifestResourceStream returns null for an unknown name, and
                        // Image.FromStream then throws, so an unknown rating falls back to
                        // errorimage.
                        var stream = assembly.GetManifestResourceStream(resourceName);
                        string[] names = assembly.GetManifestResourceNames();

                        try
                        {
                            e.Value = System.Drawing.Image.FromStream(stream);
                        }
                        catch 
                        {
                            e.Value = errorimage;
                        }
                    }
                    else
                    {
                        e.Value = errorimage;
                    }
                }
            }
            catch (Exception) { }
        }

        private void dataGridView2_DataError(object sender, DataGridViewDataErrorEventArgs anError)
        {
            // Each data error context that matches one of these values is announced in its own
            // message box before any exception handling below.
            if (anError.Context == DataGridViewDataErrorContexts.Commit)
            {
                MessageBox.Show("Commit error");
            }
            if (anError.Context == DataGridViewDataErrorContexts.CurrentCellChange)
            {
                MessageBox.Show("Cell change");
            }
            if (anError.Context == DataGridViewDataErrorContexts.Parsing)
            {
                MessageBox.Show("parsing error");
            }
            if (anError.Context == DataGridViewDataErrorContexts.LeaveControl)
            {
                MessageBox.Show("leave control error");
            }

            // For a ConstraintException, error text is set on both the row and the cell so the
            // grid shows its error markers, and setting ThrowException to false stops the grid
            // from rethrowing. Other exceptions keep the default ThrowException.
            if ((anError.Exception) is ConstraintException)
            {
                DataGridView view = (DataGridView)sender;
                view.Rows[anError.RowIndex].ErrorText = "an error";
                view.Rows[anError.RowIndex].Cells[anError.ColumnIndex].ErrorText = "an error";

                anError.ThrowException = false;
            }
        }
        #endregion

        #region XMLStuff

        /// <summary>
        /// Checks that the central library stores relative file locations and closes the
        /// application if it does not, or if the file cannot be read. Only the first family that
        /// passes the filter decides: a relative location returns at once, and any other location
        /// exits.
        /// </summary>
        public void checkForRelativeFilePathsUpdates()
        {
            DataSet ds;
            string filePath;
            string fileType;
            ds = dsCentralFamilies;
            filePath = centralFilePath;
            fileType = "Central";

            //Make sure that the relative file path for this library has been properly going through.
            try
            {
                // Load throws for a missing or malformed file, which reaches the catch and closes
                // the application.
                XElement xDoc = XElement.Load(filePath);
                if (System.IO.File.Exists(filePath))
                {
                    // Families whose c_Id is "273" or whose status is "Rejected" are skipped. A
                    // family missing either element makes .Value throw, which also ends in the
                    // catch.
                    var element = from families in xDoc.DescendantsAndSelf("families")
                                  where (families.Element("c_Id").Value != "273" && families.Element("f_status").Value != "Rejected")
                                  select families;

                    foreach (XElement fs in element)
                    {
                        string result = fs.Element("f_Location").Value;

                        // A location counts as relative when it contains the ...\ marker; entries
                        // containing "From Rejected" are also accepted.
                        if (!result.Contains(@"...\") && !result.Contains("From Rejected"))
                        {
                            if (!isStandalone)
                            {
                                // A new TopMost form as owner keeps the message above other
                                // windows.
                                MessageBox.Show(new Form { TopMost = true }, "Your library is from an older version of CalroNor and requires an admin update. Please contact your library administrator.\nCalroNor will now close!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                MessageBox.Show(new Form { TopMost = true }, "Your library is from an older version of CalroNor and requires an update.\nYou can upgrade your library using the CS Library Upgrader!\nCalroNor will now close!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            // Exit code 0 ends the process straight from inside the loop, so
                            // nothing after the check runs.
                            Environment.Exit(0);
                        }
                        else
                        {
                            return;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(new Form { TopMost = true }, "An error occured while validating your library paths.\n" + ex.Message + "\nThe application will now close.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }
        }

        //This checks whether the current library files include the values we have created. A 'logger' as it were.. For the updates.
        public void checkForUpdates(bool isLocal)
        {
            // isLocal chooses the local or the central library; ds supplies the columns to test
            // and filePath the XML to rewrite.
            DataSet ds;
            string filePath;
            string fileType;
            if (isLocal)
            {
                ds = dsFamilies;
                filePath = localFilePath;
                fileType = "Local";
            }
            else
            {
                ds = dsCentralFamilies;
                filePath = centralFilePath;
                fileType = "Central";
            }

            // c is only a probe for the checks below. The DataColumnCollection string indexer
            // returns null for a missing column, so .ColumnName throws, and the catch upgrades the
            // file for that field.
            var c = new DataGridViewTextBoxColumn();


            //Check for downloads
            try { c.DataPropertyName = ds.Tables[0].Columns["f_downloads"].ColumnName.ToString(); }
            catch
            {
                // UpdateRequired is a field, so the notice appears once across all missing fields,
                // and once across a local and a central call.
                if (!UpdateRequired)
                {
                    MessageBox.Show("Your " + fileType + " libary is from an older version of CalroNor.\nUpdating please be patient!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                UpdateRequired = true;
                // Each missing field reloads, edits and saves the file separately, so a library
                // missing all five fields is rewritten five times. Only the file changes, and ds
                // keeps its old columns.
                XElement xdoc = XElement.Load(filePath);
                if (System.IO.File.Exists(filePath))
                {
                    var result = from families in xdoc.DescendantsAndSelf("families")
                                 select families;
                    foreach (XElement family in result)
                    {
                        // Every families element gets an f_downloads of "0", so counts start from
                        // zero after the upgrade.
                        family.Add(new XElement("f_downloads", "0"));
                    }
                    xdoc.Save(filePath);
                }
            }

            //Check for rating.
            try { c.DataPropertyName = ds.Tables[0].Columns["f_rating"].ColumnName.ToString(); }
            catch
            {
                if (!UpdateRequired)
                {
                    MessageBox.Show("Your " + fileType + " libary is from an older version of CalroNor.\nUpdating please be patient!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                UpdateRequired = true;
                XElement xdoc = XElement.Load(filePath);
                if (System.IO.File.Exists(filePath))
                {
                    var result = from families in xdoc.DescendantsAndSelf("families")
                                 select families;
                    foreach (XElement family in result)
                    {
                        // Families get the zero-star resource name, which
                        // dataGridView2_CellFormatting turns into an image from this assembly.
                        family.Add(new XElement("f_rating", "CalroNor.Ltd.Images.0stars.png"));
                    }
                    xdoc.Save(filePath);
                }
            }

            //custom1
            try { c.DataPropertyName = ds.Tables[0].Columns["f_custom1"].ColumnName.ToString(); }
            catch
            {
                if (!UpdateRequired)
                {
                    MessageBox.Show("Your " + fileType + " libary is from an older version of CalroNor.\nUpdating please be patient!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                UpdateRequired = true;
                XElement xdoc = XElement.Load(filePath);
                if (System.IO.File.Exists(filePath))
                {
                    var result = from families in xdoc.DescendantsAndSelf("families")
                                 select families;
                    foreach (XElement family in result)
                    {
                        // The custom fields are added as empty elements, so later reads find the
                        // element rather than null.
                        family.Add(new XElement("f_custom1", ""));
                    }
                    xdoc.Save(filePath);
                }
            }

            //custom2
            try { c.DataPropertyName = ds.Tables[0].Columns["f_custom2"].ColumnName.ToString(); }
            catch
            {
                if (!UpdateRequired)
                {
                    MessageBox.Show("Your " + fileType + " libary is from an older version of CalroNor.\nUpdating please be patient!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                UpdateRequired = true;
                XElement xdoc = XElement.Load(filePath);
                if (System.IO.File.Exists(filePath))
                {
                    var result = from families in xdoc.DescendantsAndSelf("families")
                                 select families;
                    foreach (XElement family in result)
                    {
                        family.Add(new XElement("f_custom2", ""));
                    }
                    xdoc.Save(filePath);
                }
            }

            //custom3 
            try { c.DataPropertyName = ds.Tables[0].Columns["f_custom3"].ColumnName.ToString(); }
            catch
            {
                if (!UpdateRequired)
                {
                    MessageBox.Show("Your " + fileType + " libary is from an older version of CalroNor.\nUpdating please be patient!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                UpdateRequired = true;
                XElement xdoc = XElement.Load(filePath);
                if (System.IO.File.Exists(filePath))
                {
                    var result = from families in xdoc.DescendantsAndSelf("families")
                                 select families;
                    foreach (XElement family in result)
                    {
                        family.Add(new XElement("f_custom3", ""));
                    }
                    xdoc.Save(filePath);
                }
            }
            // The closing notice names the version in ver whenever an upgrade happened in this
            // call or an earlier one; the method itself returns normally after showing it.
            if (UpdateRequired)
            {
                MessageBox.Show(fileType + " Library updated for version " + ver + "\nThe application will now close.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        #endregion
    }
}
