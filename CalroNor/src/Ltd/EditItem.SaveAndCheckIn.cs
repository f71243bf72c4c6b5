/*
 * Handles the item editing form's save, check-in, preview and drag-out actions for the rows
 * selected in dataGrid. Edits flow one way: TextChanged and SelectedIndexChanged handlers tick a
 * per-field checkbox, and save copies only the ticked fields into every selected row. On a name
 * change, save renames the file and its sidecar files on disk; on a status change, it sends
 * approval or rejection emails through SecureWebService; it then calls updateData for each
 * modified row. Check-in clears a file's Author document property when it holds the current user's
 * name, and several handlers reset the Edit Listing button. Shared state includes columnIndexMap,
 * fName/lName, userRole, isCentralLibrary and the library paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Reflection;
using System.Web.Services;
using System.Windows.Forms;
using System.Xml.Linq;
using CalroNor.Ltd.net.melnoto.www1;
using DSOFile;
using System.Runtime.InteropServices;


namespace CalroNor.Ltd
{
    public partial class EditItem : Form
    {
        /// <summary>
        /// Looks only at the first selected row: its Location, resolved against
        /// Variables.centralFileStorePath, gives the file's folder, and the subfolder A beside the
        /// file holds its attachments. Every file there matching the image, Word, Excel or PDF
        /// patterns is handed to m_Controller.AddFolderAttachment in one call. Any exception, such
        /// as a missing Location column or an unreadable folder, is swallowed and nothing is added.
        /// </summary>
        void AddFolder()
        {
            try
            {
                ArrayList arrList = new ArrayList();
                string attachmentFolder = "";

                foreach (DataGridViewRow row in dataGrid.SelectedRows)
                {
                    string fp = getAbsoluteRelativePath(row.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), Variables.centralFileStorePath);
                    // Example: a Location resolving to C:\Store\Doors\Door1.ext gives
                    // C:\Store\Doors\A; the break stops later selected rows from being used.
                    attachmentFolder = System.IO.Path.GetDirectoryName(fp) + "\\A";
                    break;
                }

                // With no selection, attachmentFolder stays empty and Directory.Exists returns false, so no
                // attachments are added.
                if (Directory.Exists(attachmentFolder))
                {
                    string[] arrFiles = GetFiles(attachmentFolder, "*.png|*.jpg|*.jpeg|*.doc|*.docx|*.xls|*.pdf", SearchOption.TopDirectoryOnly);
                    m_Controller.AddFolderAttachment(arrFiles);
                }
            }
            catch { }
        }

        /// <summary>
        /// Splits a '|'-separated list of wildcard patterns and runs Directory.GetFiles once per
        /// pattern over the same folder and search depth.
        /// </summary>
        public static string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
        {
            string[] searchPatterns = searchPattern.Split('|');
            List<string> files = new List<string>();
            foreach (string sp in searchPatterns)
                files.AddRange(System.IO.Directory.GetFiles(path, sp, searchOption));
            // Sorting the combined list gives one alphabetical order instead of results grouped by
            // pattern.
            files.Sort();
            return files.ToArray();
        }

        /// <summary>
        /// Closes without calling save, so ticked fields are not written.
        /// </summary>
        void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Shows a preview of fp in pictureBox1, or an embedded placeholder image when the file
        /// does not exist, and records fp for dragging.
        /// </summary>
        private void showPreview(object sender, EventArgs e, string fp)
        {

            Stream myStream = null;
            Bitmap bmp = null;

            try
            {
                if (!File.Exists(fp))
                {
                    // Gets a reference to the current assembly
                    Assembly MyAssembly = Assembly.GetExecutingAssembly();

                    // The placeholder comes from a resource embedded in the executing assembly, so
                    // it does not depend on the file store.
                    myStream = MyAssembly.GetManifestResourceStream("CalroNor.Ltd.Images.ThumbMissing.png");
                    bmp = new Bitmap(myStream);
                    pictureBox1.Image = bmp;
                }
                else
                {
                    // A new worker is created on every call, and the loop below pumps messages
                    // with Application.DoEvents until it finishes. The method therefore returns
                    // only after the worker is done while the window keeps repainting. Other UI
                    // events, including another call here, can run during the wait.
                    bwDrawPictureBox = new BackgroundWorker();
                    bwDrawPictureBox.DoWork += new DoWorkEventHandler(bwDrawPictureBox_DoWork);
                    bwDrawPictureBox.RunWorkerAsync();
                    while (bwDrawPictureBox.IsBusy)
                    {
                        Application.DoEvents();
                    }
                }
                // The Tag carries the path to pictureBox1_MouseDown, which copies this file for
                // dragging. It is set even when the placeholder is shown, and an exception earlier
                // leaves the previous Tag in place.
                pictureBox1.Tag = fp;
            }
            catch { }
        }

        /// <summary>
        /// Saves without closing, then, for the central library, disables the editing controls and
        /// clears every field tick; button5_Click runs the same steps.
        /// </summary>
        void button2_Click(object sender, EventArgs e)
        {
            save(false);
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
                // Clearing the ticks matters: save writes only ticked fields, so leftover ticks
                // would rewrite those fields on the next save.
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
            }
            // Resetting the text and colours shows the listing as no longer being edited.
            btnCheckout.Text = "Edit Listing";
            btnCheckout.BackColor = Color.Transparent; ;
            btnCheckout.ForeColor = SystemColors.ControlText;
        }

        /// <summary>
        /// Checks in every selected row and closes the form; button4_Click does the same.
        /// </summary>
        void button3_Click_1(object sender, EventArgs e)
        {
            
            // The dialog is shown modally with a message and 500; its result is not used, and
            // check-in runs whatever it returns.
            Checkout frm = new Checkout("Checking in, please wait!", 500);
            if (frm.ShowDialog() == DialogResult.OK)
            {
            }

            DataRowView drv;
            foreach (DataGridViewRow row in dataGrid.SelectedRows)
            {
                drv = (DataRowView)row.DataBoundItem;
                // Each selected row is checked in on its own before the form closes.
                checkin(row);
            }
            this.Close();
        }

        /// <summary>
        /// Saves and closes, unless save finds a name clash and keeps the form open.
        /// </summary>
        void button1_Click(object sender, EventArgs e)
        {
            save(true);
        }

        void txtBName_TextChanged(object sender, EventArgs e)
        {
            // Ticks the name flag so save writes the name. TextChanged also fires when code
            // assigns Text, so filling the box from code ticks it too.
            ckBName.Checked = true;
        }

        void txtBCategory_TextChanged(object sender, EventArgs e)
        {
            ckBCategory.Checked = true;
        }

        void txtBVersion_TextChanged(object sender, EventArgs e)
        {
            ckBVersion.Checked = true;
        }

        void txtBKeywords_TextChanged(object sender, EventArgs e)
        {
            ckBKeywords.Checked = true;
        }

        void txtBDocType_TextChanged(object sender, EventArgs e)
        {
            ckBDocType.Checked = true;
        }

        void txtBDescription_TextChanged(object sender, EventArgs e)
        {
            ckBDescription.Checked = true;
        }

        void txtBSector_TextChanged(object sender, EventArgs e)
        {
            ckBSector.Checked = true;
        }

        /// <summary>
        /// Choosing a category ticks the same flag as txtBCategory_TextChanged; save then reads
        /// cbCat.SelectedValue.
        /// </summary>
        void cbCat_SelectedIndexChanged(object sender, EventArgs e)
        {
            ckBCategory.Checked = true;
        }

        /// <summary>
        /// For the central library, opens the row's file through DSOFile to read its OLE summary
        /// properties and clears Author only when it equals the current user's full name. Other
        /// libraries only get the button reset.
        /// </summary>
        private void checkin(DataGridViewRow r)
        {
            if (isCentralLibrary == true)
            {
                // The path is resolved against centralFileStore here, while AddFolder uses
                // Variables.centralFileStorePath.
                string fp = getAbsoluteRelativePath(r.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore);
                DSOFile.OleDocumentPropertiesClass DSODCOPClass = new DSOFile.OleDocumentPropertiesClass();
                
                try
                {
                    // Opening falls back to read-only when write access is missing, so Author can
                    // still be read; any failure in this block is swallowed.
                    DSODCOPClass.Open(fp, false, DSOFile.dsoFileOpenOptions.dsoOptionOpenReadOnlyIfNoWriteAccess);
                      // Only the current user's own lock is cleared. Close(true) saves the change,
                      // and the Close(false) in finally then runs as well.
                      if (DSODCOPClass.SummaryProperties.Author == fName + " " + lName)
                        {
                            DSODCOPClass.SummaryProperties.Author = "";
                            DSODCOPClass.Close(true);
                        }
                }
                catch { }
                finally
                { DSODCOPClass.Close(false); }
             }
               
            // The button is reset for every row, including non-central ones where no document is
            // touched.
            btnCheckout.Text = "Edit Listing";
            btnCheckout.BackColor = Color.Transparent; ;
            btnCheckout.ForeColor = SystemColors.ControlText;
        }

        /// <summary>
        /// Starts a drag of the previewed file for each selected row the user may download, and
        /// raises that row's download count.
        /// </summary>
        void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            
            try
            {
                string author;
                string tempPath = Path.GetTempPath();
                foreach (DataGridViewRow row in dataGrid.SelectedRows)
                {
                   
                    author = row.Cells[Convert.ToInt32(columnIndexMap["Author"])].Value.ToString();
                    // && binds tighter than ||, so a row passes if its status is not Awaiting
                    // Approval, or the user is Administrator, or the user is the author. Example:
                    // status Awaiting Approval, role Editor, author someone else fails every part
                    // and shows the message.
                    if (row.Cells[Convert.ToInt32(columnIndexMap["Status"])].Value.ToString() != "Awaiting Approval" && userRole != "Administrator" || userRole == "Administrator" || author == fName + " " + lName)
                    {
                        // Only the left button starts a drag; a permitted click with another
                        // button does nothing.
                        if (e.Button == MouseButtons.Left)
                        {
                            PictureBox p = (PictureBox)sender;
                            string originalfilepath = p.Tag.ToString();

                            // Dragging a temp copy means the drop target never receives the store
                            // file itself; an existing temp copy with the same name is
                            // overwritten.
                            string newfilepath = tempPath + "\\" + Path.GetFileName(p.Tag.ToString());
                            File.Copy(p.Tag.ToString(), newfilepath, true);

                            // The count is raised in the grid cell before the drag starts, so it
                            // counts even if the drop is cancelled.
                            int iDowns = Convert.ToInt32(row.Cells[Convert.ToInt32(columnIndexMap["Downloads"])].Value) + 1;
                            row.Cells[Convert.ToInt32(columnIndexMap["Downloads"])].Value = iDowns;
                           
                            DataObject dataObj = new DataObject();
                            dataObj.SetData(DataFormats.FileDrop, new string[] { newfilepath });
                            // DoDragDrop blocks until the drop ends. With several rows selected,
                            // the same Tag file is dragged once per permitted row.
                            this.DoDragDrop(dataObj, DragDropEffects.Copy | DragDropEffects.Link);
                        }
                    }
                    else
                    {
                        
                        // Shown for each row that fails the check, whichever mouse button was
                        // pressed.
                        MessageBox.Show("This file has not been moderated, to download it, you must request that a moderator approves it first!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                
            }
            catch { }
        }

        /// <summary>
        /// Opens the .txt file that sits beside each selected row's file. Example: Location
        /// resolving to C:\Lib\Door.ext opens C:\Lib\Door.txt.
        /// </summary>
        void btnTypeCatalog_Click(object sender, EventArgs e)
        {
            string p;
            foreach (DataGridViewRow row in dataGrid.SelectedRows)
            {
                p = Path.GetDirectoryName(getAbsoluteRelativePath(row.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore)) + "\\" + Path.GetFileNameWithoutExtension(getAbsoluteRelativePath(row.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore)) + ".txt";
                // Process.Start opens the file with its associated program; nothing here catches a
                // missing file.
                Process.Start(p);;
            }
        }

        void button6_Click(object sender, EventArgs e)
        {
            // Same as button1_Click: save and close unless a name clash keeps the form open.
            save(true);
        }

        /// <summary>
        /// Writes every ticked field into each selected row, renames files for a new name, records
        /// status changes and sends the related emails, then calls updateData per modified row.
        /// close asks for the form to close at the end; a name clash clears it.
        /// </summary>
        public void save(bool close)
        {

            bool modify = false;
            bool multiSave = false;
            string status = "";
            ArrayList arrList = new ArrayList();

            if (dataGrid.SelectedRows.Count > 1)
            {
                multiSave = true;
            }
            // A multi-row rejection is refused before any row is touched, so nothing is saved.
            if (multiSave && chkStatus.Checked && Convert.ToString(cbStatus.SelectedItem) == "Rejected")
            {
                MessageBox.Show("Select a single listing to update the status", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Collects the authors of rows given a non-rejected status in a multi-row save, for
            // the summary emails after the loop.
            ArrayList csvString = new ArrayList();

            foreach (DataGridViewRow row in dataGrid.SelectedRows)
            {
                // c_id is read before any edit and is passed to updateData for central-library
                // rows.
                string c_id = row.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString();

                DataRowView view = (DataRowView)row.DataBoundItem;
                view.BeginEdit(); // Mono applies each cell at once: a row leaving the grid's filter would vanish mid-save

                // The ratings, downloads and uploads flags are set outside this method. Any one of
                // them marks each row modified even when no field is ticked.
                if (updateRatings == true)
                {
                    modify = true;
                }

                if (updateDowns == true)
                {
                    modify = true;

                }

                if (updateUploads == true)
                {
                    modify = true;

                }

                if (ckBCategory.Checked)
                {
                    modify = true;
                    // The stored value is the combo box's SelectedValue, not its displayed text.
                    row.Cells[Convert.ToInt32(columnIndexMap["Category"])].Value = cbCat.SelectedValue.ToString();
                }

                // Add mode merges the comma-separated tags from txtBKeywords into the row's
                // existing keywords instead of replacing them.
                if (chkAddTags.Enabled == true && chkAddTags.Checked == true)
                {
                    modify = true;
                        string[] newTags; 
                        string txtKeywordColValue = txtBKeywords.Text.ToString();
                        newTags = txtKeywordColValue.Split(',');
                        foreach (string str in newTags)
                        {
                            // The cell is re-read for each tag, so tags appended earlier in this
                            // loop count too. Contains matches substrings, so a tag found inside a
                            // longer one is skipped. Example: cell "wood,steel" with text
                            // "steel,glass" becomes "wood,steel,glass".
                            string dgCellValue = row.Cells[Convert.ToInt32(columnIndexMap["Keywords"])].Value.ToString();
                            if (dgCellValue.Contains(str))
                            {
                            }
                            else
                            {
                                // A comma goes in front only when the cell already holds more than
                                // one character; an empty cell takes the first tag bare.
                                if (dgCellValue.Length > 1)
                                {
                                    row.Cells[Convert.ToInt32(columnIndexMap["Keywords"])].Value += "," + str;
                                }
                                else
                                {
                                    row.Cells[Convert.ToInt32(columnIndexMap["Keywords"])].Value += str;
                                }
                            }
                        }
                }
                else
                {
                    // Without add mode, the ticked keywords replace the cell's text entirely.
                    if (ckBKeywords.Checked)
                    {
                        modify = true;
                        row.Cells[Convert.ToInt32(columnIndexMap["Keywords"])].Value = txtBKeywords.Text;
                    }
                }

                if (ckBDescription.Checked)
                {
                    modify = true;
                    row.Cells[Convert.ToInt32(columnIndexMap["Description"])].Value = txtBDescription.Text;
                }

                if (ckBSector.Checked)
                {
                    modify = true;
                    row.Cells[Convert.ToInt32(columnIndexMap["Sector"])].Value = txtBSector.Text;
                }

                if (chkComments.Checked)
                {
                    modify = true;
                    row.Cells[Convert.ToInt32(columnIndexMap["Comments"])].Value = txtComments.Text;
                }

               
                // custom1 to custom3 follow the same tick-then-copy rule as the fields above.
                if (chkcustom1.Checked)
                {
                    modify = true;
                    row.Cells[Convert.ToInt32(columnIndexMap["custom1"])].Value = txtcustom1.Text;
                }

                if (chkCustom2.Checked)
                {
                    modify = true;
                    row.Cells[Convert.ToInt32(columnIndexMap["custom2"])].Value = txtCustom2.Text;
                }

                if (chkCustom3.Checked)
                {
                    modify = true;
                    row.Cells[Convert.ToInt32(columnIndexMap["custom3"])].Value = txtCustom3.Text;
                }
            
            // A new name renames the file on disk together with its .xml and .txt sidecars, unless
            // another library entry already uses that name.
            if (ckBName.Checked)
            {
                modify = true;
                
                try
                {
                    // A name of zero or one character is ignored, although the row is still marked
                    // modified.
                    if (txtBName.Text.Length > 1)
                    {

                string oldFileName = Path.GetFileName( getAbsoluteRelativePath(row.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore));
                // thisCat is read after the Category cell may have been set above, so the clash
                // check uses the new category.
                string thisCat = row.Cells[Convert.ToInt32(columnIndexMap["Category"])].Value.ToString();
                string thisVersion = row.Cells[Convert.ToInt32(columnIndexMap["Version"])].Value.ToString();
                
                    XElement xmlDoc = null;
                    // The shared XML library is loaded only when IsFileLocked reports it free;
                    // otherwise the name stays unchanged and a warning is shown.
                    if (IsFileLocked(centralFilePath) == false)
                    {
                        xmlDoc = XElement.Load(centralFilePath);

                        // A clash is any families element whose f_Name, f_Category and f_Version
                        // equal the new name and the row's category and version.
                        var q = (from c in xmlDoc.DescendantsAndSelf("families")
                        where c.Element("f_Name").Value == txtBName.Text &&
                            c.Element("f_Category").Value == thisCat &&
                            c.Element("f_Version").Value == thisVersion
                        select c);

                        if (q.Count() > 0)
                        {
                           // Clearing close keeps the form open so the user can pick another name;
                           // the row's other ticked fields are still saved.
                           close = false;
                            MessageBox.Show("The file name is already in use in the main library for a '" + thisVersion + "' file with a category of '" + thisCat + "'.\n" +
                                "Please choose an alternative name.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            string fp = getAbsoluteRelativePath(row.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore);
                            // Only the old file name at the end of the path is swapped; the
                            // folder parts stay as they are.
                            string newfp = fp.Substring(0, fp.Length - oldFileName.Length) + txtBName.Text + Path.GetExtension(getAbsoluteRelativePath(row.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore));

                            // Example: fp C:\Store\Doors\Old.ext with new name New gives
                            // C:\Store\Doors\New.ext. If that file already exists, File.Move
                            // throws an IOException, its message is shown, and no cell changes.
                            File.Move(fp, newfp);

                            string xmlWiki = "";
                            string xmlNewWiki = "";
                            try
                            {
                                // The sidecar paths are built from the Location cell, which still
                                // holds the old path until it is reassigned at the end of this
                                // block. Reassigning it earlier would point these paths at the new
                                // name.
                                xmlWiki = Path.GetDirectoryName(getAbsoluteRelativePath(row.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore)) + "\\" + Path.GetFileNameWithoutExtension(getAbsoluteRelativePath(row.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore)) + ".xml";
                                // Only the final extension of the new path is swapped.
                                xmlNewWiki = Path.ChangeExtension(newfp, ".xml");
                            }
                            catch
                            {
                            }
                            // A missing .xml sidecar is skipped; if its path could not be built,
                            // it stays empty and File.Exists is false.
                            if (File.Exists(xmlWiki)) { File.Move(xmlWiki, xmlNewWiki); }

                            string typeCatFilePath = "";
                            string newTypeCatFilePath = "";
                            try
                            {
                                typeCatFilePath = Path.GetDirectoryName(getAbsoluteRelativePath(row.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore)) + "\\" + Path.GetFileNameWithoutExtension(getAbsoluteRelativePath(row.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore)) + ".txt";
                                newTypeCatFilePath = Path.ChangeExtension(newfp, ".txt");

                            }
                            catch
                            {
                            }
                            // The .txt file is the one btnTypeCatalog_Click opens, so it moves
                            // with the item to stay reachable.
                            if (File.Exists(typeCatFilePath)) { File.Move(typeCatFilePath, newTypeCatFilePath); }

                            // Name and Location are updated only after the main move succeeds; a
                            // failure above skips both.
                            row.Cells[Convert.ToInt32(columnIndexMap["Name"])].Value = txtBName.Text;
                            row.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value = removeAbsolutePath(newfp);
                            
                        }
                    }
                    else
                    {
                        MessageBox.Show("Shared library file in use. Please try again later!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    
                    }
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                        // A COM error while renaming is reported as the library being in use.
                        MessageBox.Show("Shared library file in use. Please try again later!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    
                }
                catch (IOException ie)
                {
                    // None of these failure paths clears close, so save(true) still closes the
                    // form afterwards.
                    MessageBox.Show(ie.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception et)
                {
                    MessageBox.Show("Could not create copy of new file! " + et.Message);
                }
            }

            // A ticked status is written to every selected row. A single-row approval or rejection
            // emails the author, and a multi-row approval queues the author for a summary email.
            if (chkStatus.Checked)
            {
                modify = true;
                // status keeps the last row's choice. Every row takes the same combo value, so
                // this is the multi-save status tested after the loop.
                status = cbStatus.SelectedItem.ToString();
                row.Cells[Convert.ToInt32(columnIndexMap["Status"])].Value = cbStatus.SelectedItem.ToString();
                string sStatus = cbStatus.SelectedItem.ToString();
                if (multiSave == false)
                {
                    if (sStatus == "Approved")
                    {
                        string nameAsString = row.Cells[Convert.ToInt32(columnIndexMap["Author"])].Value.ToString();
                        string fn = row.Cells[Convert.ToInt32(columnIndexMap["Name"])].Value.ToString();
                        // Only the first two space-separated words of Author are used as first and
                        // last name.
                        string[] arrNameSplit = nameAsString.Split(' ');
                        string fname = arrNameSplit[0].ToString();
                        string lname = arrNameSplit[1].ToString();
                        string output = "Success!";
                        // No email is sent when the saver is the author, and output stays
                        // Success!.
                        if (nameAsString != fName + " " + lName)
                        {
                            ServicePointManager.Expect100Continue = false;
                            //  Create the web service object
                            try
                            {
                                // The first attempt routes the call through the system default
                                // proxy for webSUrl with the logged-on user's credentials. Any
                                // failure triggers one retry without a proxy, and only a second
                                // failure shows the connection message.
                                System.Net.IWebProxy myWebProxy = WebRequest.DefaultWebProxy;
                                Uri proxyURI = myWebProxy.GetProxy(new Uri(webSUrl));
                                WebProxy myProxy = new WebProxy(proxyURI);
                                myProxy.Credentials = CredentialCache.DefaultCredentials;
                                SecureWebService getdata = new SecureWebService();
                                getdata.Proxy = myProxy;
                                output = getdata.sendEmailFromApp(csUser, csPassword, "listingApproved", fname, lname, fName, lName, fn, eAddress, "", userRole, comp);
                            }
                            catch (Exception)
                            {
                                try
                                {
                                    SecureWebService getdata = new SecureWebService();
                                    output = getdata.sendEmailFromApp(csUser, csPassword, "listingApproved", fname, lname, fName, lName, fn, eAddress, "", userRole, comp);
                                }
                                catch
                                {
                                    MessageBox.Show("Could not send email to moderators! Internet connection required!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                }
                            }
                        }
                        // Any reply other than the exact text Success! is shown as an error; the
                        // status change itself is kept.
                        if (output != "Success!")
                        {
                            MessageBox.Show(output, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                    }
                    else if (sStatus == "Rejected")
                    {
                        if (dataGrid.SelectedRows.Count > 1)
                        {
                            MessageBox.Show("Select a single listing to update the status", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        else
                        {
                            // A rejection also sends the comment text. Any error in this block,
                            // such as an Author without a second word, is swallowed with no
                            // message.
                            string output = "Success!";
                            try
                            {
                                string nameAsString = row.Cells[Convert.ToInt32(columnIndexMap["Author"])].Value.ToString();
                                string[] arrNameSplit = nameAsString.Split(' ');
                                string fname = arrNameSplit[0].ToString();
                                string lname = arrNameSplit[1].ToString();
                                string comment = txtComments.Text;
                                if (nameAsString != fName + " " + lName)
                                {
                                    ServicePointManager.Expect100Continue = false;
                                    //  Create the web service object
                                    try
                                    {
                                        System.Net.IWebProxy myWebProxy = WebRequest.DefaultWebProxy;
                                        Uri proxyURI = myWebProxy.GetProxy(new Uri(webSUrl));
                                        WebProxy myProxy = new WebProxy(proxyURI);
                                        myProxy.Credentials = CredentialCache.DefaultCredentials;
                                        SecureWebService getdata = new SecureWebService();
                                        getdata.Proxy = myProxy;
                                        output = getdata.sendEmailFromApp(csUser, csPassword, "listingRejected", fname, lname, fName, lName, row.Cells[Convert.ToInt32(columnIndexMap["Name"])].Value.ToString(), eAddress, comment, userRole, comp);
                                    }
                                    catch (Exception)
                                    {
                                        try
                                        {
                                            SecureWebService getdata = new SecureWebService();
                                            output = getdata.sendEmailFromApp(csUser, csPassword, "listingRejected", fname, lname, fName, lName, row.Cells[Convert.ToInt32(columnIndexMap["Name"])].Value.ToString(), eAddress, comment, userRole, comp);
                                        }
                                        catch
                                        {
                                            MessageBox.Show("Could not send email to moderators! Internet connection required!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                        }
                                    }
                                }
                            }
                            catch { }
                            if (output != "Success!")
                            {
                                MessageBox.Show(output, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            }
                        }
                    }
                }
                else
                {
                    try
                    {
                        if (sStatus == "Rejected")
                        {
                            if (dataGrid.SelectedRows.Count > 1)
                            {
                                MessageBox.Show("Select a single listing to update the status", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        else
                        {
                            // In a multi-row save, each row's author is queued here for the
                            // summary emails after the loop.
                            csvString.Add(row.Cells[Convert.ToInt32(columnIndexMap["Author"])].Value.ToString());

                        }
                    }
                    catch { }
                }
            }
              
                // modify is shared by all rows and never reset, but the flags it follows are the
                // same for every row, so rows agree.
                if (modify)
                {
                    row.Cells[Convert.ToInt32(columnIndexMap["LastUpdatedBy"])].Value = fName + " " + lName;
                }

                if (modify == true)
                {
                    // updateData runs once per modified row; only central-library saves pass the
                    // row's c_id.
                    if (isCentralLibrary == true)
                    {
                        updateData(c_id, true, false);
                    }
                    else
                    {
                        updateData("", false, true);
                    }
                }
                // EndEdit commits the row's changes to the bound data, ending the edit begun
                // before any field was written.
                view.EndEdit();
            }
            // A multi-row approval sends one summary email per distinct author instead of one per
            // row.
            if (multiSave == true && status.Length > 0)
            {
                if (status == "Approved")
                {
                    // Example: authors Ann Lee, Ann Lee and Bo Ray give two emails, minus any name
                    // equal to the saver's.
                    ArrayList arrNameList = RemoveDups(csvString);
                    foreach (string dynStr in arrNameList)
                    {
                        string nameAsString = dynStr;
                        string[] arrNameSplit = nameAsString.Split(' ');
                        string fname = arrNameSplit[0].ToString();
                        string lname = arrNameSplit[1].ToString();
                        string output = "Success!";
                        // sStatus becomes listingApproved, the same type name the single-row path
                        // sends.
                        string sStatus = "listing" + status;
                        if (nameAsString != fName + " " + lName)
                        {
                            ServicePointManager.Expect100Continue = false;
                            //  Create the web service object
                            try
                            {
                                System.Net.IWebProxy myWebProxy = WebRequest.DefaultWebProxy;
                                Uri proxyURI = myWebProxy.GetProxy(new Uri(webSUrl));
                                WebProxy myProxy = new WebProxy(proxyURI);
                                myProxy.Credentials = CredentialCache.DefaultCredentials;
                                SecureWebService getdata = new SecureWebService();
                                getdata.Proxy = myProxy;
                                output = getdata.sendSummaryEmailFromApp(csUser, csPassword, sStatus, fname, lname, fName, lName, "", eAddress, "", userRole, comp);
                            }
                            catch (Exception)
                            {
                                try
                                {
                                    SecureWebService getdata = new SecureWebService();
                                    output = getdata.sendSummaryEmailFromApp(csUser, csPassword, sStatus, fname, lname, fName, lName, "", eAddress, "", userRole, comp);
                                }
                                catch
                                {
                                    MessageBox.Show("Could not send email to moderators! Internet connection required!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                }
                            }
                        }
                        if (output != "Success!")
                        {
                            MessageBox.Show(output, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                    }
                }
            }
            // The Checkout dialog is shown after every save that gets this far, and its result is
            // ignored.
            Checkout frm = new Checkout("Checking in, please wait!", 500);
            if (frm.ShowDialog() == DialogResult.OK)
            {
            }
            if (close)
            {
                this.Close();
            }

        }

        /// <summary>
        /// Returns the trimmed, case-sensitive distinct strings in sorted order. Example: " Ann
        /// Lee", "Ann Lee", "Bo Ray" gives "Ann Lee", "Bo Ray". Every item must be a string, or the
        /// foreach cast throws.
        /// </summary>
        ArrayList RemoveDups(ArrayList items)
        {
            ArrayList noDups = new ArrayList();
            foreach (string str in items)
            {
                if (noDups.Contains(str.Trim()) == false)
                {
                    noDups.Add(str.Trim());
                }
            }
            noDups.Sort();
            return noDups;
        }

        /// <summary>
        /// Same steps as button3_Click_1: check in each selected row, then close.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            
            Checkout frm = new Checkout("Checking in, please wait!", 500);
            if (frm.ShowDialog() == DialogResult.OK)
            {
            }

            DataRowView drv;
            foreach (DataGridViewRow row in dataGrid.SelectedRows)
            {
                drv = (DataRowView)row.DataBoundItem;
                checkin(row);
            }
            this.Close();
        }

        /// <summary>
        /// Same steps as button2_Click: save without closing, then lock the inputs for the central
        /// library.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
           save(false);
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
            }
           btnCheckout.Text = "Edit Listing";
            btnCheckout.BackColor = Color.Transparent; ;
            btnCheckout.ForeColor = SystemColors.ControlText;
        }

        /// <summary>
        /// Typing a comment ticks the comments flag, so save writes txtComments into each row.
        /// </summary>
        private void txtComments_TextChanged(object sender, EventArgs e)
        {
            chkComments.Checked = true;
        }

        /// <summary>
        /// Any status choice ticks the status flag, so the next save writes it and may send
        /// approval or rejection emails.
        /// </summary>
        private void cbStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            chkStatus.Checked = true;
        }

        
    }

}
