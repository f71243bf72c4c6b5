/*
 * Writes an edited grid row back to a library's shared XML file and its separate downloads XML
 * file, and holds the edit dialog's button, checkbox and thumbnail handlers. updateData picks the
 * library file from Variables.currentLibName, loads it once the lock check passes, copies the
 * row's cells into every matching "families" element, and calls updateDownloads to store the
 * download count. It then saves the library file and checks the row in. Both XML writers poll the
 * file with a 250 ms pause and a message box per attempt until it is free. Cell positions come
 * from columnIndexMap, keyed by column name, which every grid read here depends on.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using System.Linq;
using System.Threading;
using System.IO;
using System.Xml.Linq;
using System.Drawing.Imaging;
using Microsoft.WindowsAPICodePack.Shell;

namespace CalroNor.Ltd
{
    public partial class EditItem : Form
    {
        /// <summary>
        /// Pushes the grid row whose c_Id cell equals idOfRowToUpdate into the central or secondary
        /// library XML when updateCentral is set, then rewrites the local data set file when
        /// updateLocal is set. The two flags are independent, so passing only updateLocal skips all
        /// XML work. Any exception that escapes the inner handlers, such as a missing row or a
        /// missing XML element, ends in a single generic error message and leaves the file unsaved.
        /// </summary>
        public void updateData(string idOfRowToUpdate, bool updateCentral, bool updateLocal)
        {
            
            try
            {
                if (updateCentral)
                {
                    string loadPath = "";
                    string readPath = "";
                    DataSet ds;

                    bool isReadOnly = false;
                    bool isCentral;
                    
                    // Any library name other than the two markers "isCentral" and "isLocal" is
                    // treated as a secondary library, whose file path and read-only flag are
                    // looked up by that name in the Variables tables.
                    if (Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal")
                    {
                        isCentral = true;
                        loadPath = Path.GetDirectoryName((string)Variables.secondaryLibLocation[Variables.currentLibName]) + @"\Data\";
                        readPath = (string)Variables.secondaryLibLocation[Variables.currentLibName];
                        ds = centralDataSet;
                        // The read-only flag is stored as an object in the table, so
                        // Convert.ToBoolean accepts a bool or a string such as "True"; a missing
                        // entry converts from null to false.
                        isReadOnly = Convert.ToBoolean((Variables.secondaryLibReadOnly[Variables.currentLibName]));
                    }
                    else
                    {
                        isCentral = isCentralLibrary;
                        loadPath = centralFileStore;
                        readPath = centralFilePath;
                        ds = centralDataSet;
                        isReadOnly = false;
                    }
                    // Returning here also skips the local data set write, even when updateLocal
                    // was requested.
                    if (isReadOnly)
                    {
                        MessageBox.Show("This library is read only!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    var currRow = dataGrid.CurrentRow;
                    // First throws when no grid row has this id, which falls through to the outer
                    // handler and its error message before the file is touched.
                    var rowToUpdate = dataGrid.Rows.Cast<DataGridViewRow>().Where(r => (r.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString() == idOfRowToUpdate)).First();
                    bool retry = true;

                    XElement doc = null;
                    try
                    {
                        retry = true;

                        // Polls until the lock check passes; the loop has no attempt limit, so it
                        // only ends once the file is free or loading throws.
                        while (retry)
                        {
                            if (!IsFileLockedForReading(readPath))
                            {
                                doc = XElement.Load(readPath);
                                retry = false;
                            }
                            else
                            {
                                MessageBox.Show("Shared file in use!, Click Ok To Retry", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                Thread.Sleep(250);
                                retry = true;
                            }
                        }


                    }
                    catch (SystemException sdebug)
                    {
                        // When loading fails, the error is shown but doc stays null, so the
                        // following query throws and the outer handler reports a second message
                        // without saving anything.
                        retry = false;
                        MessageBox.Show("An error occured!" + sdebug.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch (Exception generror)
                    {
                        retry = false;
                        MessageBox.Show("An error occured!" + generror.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // Get all family documents for family
                    string cId = idOfRowToUpdate;
                    // A "families" element matches when its c_Id child text equals the id exactly,
                    // without trimming; an element lacking c_Id makes Element return null and
                    // throws. More than one match means every match gets the same values.
                    var docFamilies = doc.DescendantsAndSelf("families").Where(r => (r.Element("c_Id").Value.ToString() == cId));

                    // loop through family documents and all the fields.

                    foreach (var fam in docFamilies)
                    {
                        // Each f_ element must already exist: Element returns null for a missing
                        // name, and setting Value on it throws, aborting the whole update. The
                        // element names mix cases (f_Name but f_author), and XML names are
                        // case-sensitive.
                        fam.Element("f_Category").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["Category"])].Value.ToString();
                        fam.Element("f_Description").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["Description"])].Value.ToString();
                        fam.Element("f_Name").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["Name"])].Value.ToString();
                        fam.Element("f_Keywords").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["Keywords"])].Value.ToString();
                        fam.Element("f_Sector").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["Sector"])].Value.ToString();
                        fam.Element("f_FileSize").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["FileSize"])].Value.ToString();
                        fam.Element("f_Version").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["Version"])].Value.ToString();
                        fam.Element("f_DateModified").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["DateModified"])].Value.ToString();
                        fam.Element("f_DocType").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["DocType"])].Value.ToString();
                        fam.Element("f_Product").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["Product"])].Value.ToString();
                        fam.Element("f_Build").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["Build"])].Value.ToString();
                        fam.Element("f_Location").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString();
                        var temp = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString();
                        fam.Element("f_author").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["Author"])].Value.ToString();
                        fam.Element("f_fileVersion").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["FileVersion"])].Value.ToString();
                        fam.Element("f_lastUpdatedBy").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["LastUpdatedBy"])].Value.ToString();
                        fam.Element("f_status").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["Status"])].Value.ToString();
                        fam.Element("f_comments").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["Comments"])].Value.ToString();
                        fam.Element("f_rating").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["Rating"])].Value.ToString();

                        // The custom fields are tried first with capitalised names and, if any of
                        // the three is missing, all three are written again under the lower-case
                        // names, for example "f_custom1". If the lower-case elements are also
                        // absent, the exception reaches the outer handler.
                        try
                        {
                            fam.Element("f_Custom1").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["custom1"])].Value.ToString();
                            fam.Element("f_Custom2").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["custom2"])].Value.ToString();
                            fam.Element("f_Custom3").Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["custom3"])].Value.ToString();
                        }
                        catch
                        {
                            fam.Element("f_Custom1".ToLower()).Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["custom1"])].Value.ToString();
                            fam.Element("f_Custom2".ToLower()).Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["custom2"])].Value.ToString();
                            fam.Element("f_Custom3".ToLower()).Value = rowToUpdate.Cells[Convert.ToInt32(columnIndexMap["custom3"])].Value.ToString();
                        }

                    }
                    // The download count is written to its own file before the library file is
                    // saved, so a later save failure still leaves the downloads file updated.
                    updateDownloads(rowToUpdate, true, false, downLoadsf);

                    // Save XML and all data
                    try
                    {
                        retry = true;

                        while (retry)
                        {
                            // The check-in runs only after a successful save and inside the same
                            // try, so a save that throws skips the check-in and shows the error
                            // instead.
                            if (!IsFileLockedForWriting(readPath))
                            {
                                doc.Save(readPath);
                                checkin(rowToUpdate);
                                retry = false;
                            }
                            else
                            {
                                MessageBox.Show("Shared file in use!, Click Ok To Retry", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                Thread.Sleep(250);
                                retry = true;
                            }
                        }

                    }
                    catch (SystemException sdebug)
                    {
                        retry = false;
                        MessageBox.Show("An error occured!" + sdebug.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch (Exception generror)
                    {
                        retry = false;
                        MessageBox.Show("An error occured!" + generror.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                // Serialises the whole local data set to localFilePath, replacing the file's
                // previous contents.
                if (updateLocal)
                {
                    localDataSet.WriteXml(localFilePath);
                }
            }
            catch (Exception udata)
            {
                // Catches anything not handled above, such as a null cell value or a missing grid
                // row, and appends the exception message to the notice.
                MessageBox.Show("An error occured while updating the library." + udata.Message, "CalroNor");
            }
        }

        /// <summary>
        /// Stores the row's download count in the downloads XML file named by downloadsFile, adding
        /// a new "families" entry when the id is not yet listed. Secondary libraries prefer the
        /// count from Variables.secondaryDownloadsHashDownloadValue; the central and local
        /// libraries use the grid's Downloads cell. Every exception is swallowed at the end, so
        /// callers get no signal that the count was not saved.
        /// </summary>
        private void updateDownloads(DataGridViewRow r, bool updateCentral, bool updateLocal, string downloadsFile)
        {
            try
            {
                if (updateCentral)
                {
                    string loadPath = "";

                    // With an empty downloadsFile, loadPath stays empty, the copy below throws an
                    // ArgumentException, and the error message is shown.
                    if (downloadsFile.Length > 0)
                    {
                        loadPath = downloadsFile;
                    }

                    bool retry = true;

                    XElement doc = null;

                    try
                    {
                        // A missing downloads file is first created by copying the
                        // revitDownloads.xml template from xmlPath, so loading always has a
                        // document to read.
                        if (!System.IO.File.Exists(loadPath))
                        {
                            System.IO.File.Copy(xmlPath + @"\revitDownloads.xml", loadPath);
                        }

                        if (IsFileLockedForReading(loadPath))
                        {
                            retry = true;
                        }

                        // retry is already true here, so this loop always runs at least once, the
                        // same lock-polling pattern as in updateData.
                        while (retry)
                        {
                            if (!IsFileLockedForReading(loadPath))
                            {
                                doc = XElement.Load(loadPath);
                                retry = false;
                            }
                            else
                            {
                                MessageBox.Show("Shared file in use!, Click Ok To Retry", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                Thread.Sleep(250);
                                retry = true;
                            }
                        }

                        // Get all family documents for family
                        string cId = r.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString().Trim();
                        // Unlike updateData, the id is trimmed here, so an id cell with
                        // surrounding spaces still matches a c_Id stored without them.
                        var docFamilies = doc.DescendantsAndSelf("families").Where(r1 => (r1.Element("c_Id").Value.ToString() == cId));

                        // Same secondary-library test as in updateData; it decides where the
                        // download count is read from.
                        if (Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal")
                        {
                            // With no match, a new "families" element is appended after the last
                            // existing one and then filled with c_Id and f_downloads. Last throws
                            // if the file holds no "families" element at all, which the
                            // SystemException handler reports.
                            if (docFamilies.Count() < 1)
                            {
                                doc.Descendants("families").Last().AddAfterSelf(new XElement("families", ""));
                                doc.Descendants("families").Last().Add(new XElement("c_Id", cId));
                                try
                                {
                                    // The table key joins id and library name with a hyphen: id
                                    // "42" in library "Shared" gives "42-Shared". A missing key
                                    // yields null, ToString throws, and the catch falls back to
                                    // the grid cell before any element is added.
                                    doc.Descendants("families").Last().Add(new XElement("f_downloads", Variables.secondaryDownloadsHashDownloadValue[cId + "-" + Variables.currentLibName].ToString()));
                                    
                                }
                                catch
                                {
                                    doc.Descendants("families").Last().Add(new XElement("f_downloads", r.Cells[Convert.ToInt32(columnIndexMap["Downloads"])].Value.ToString()));
                                }
                            }
                            else
                            {
                                foreach (var item in docFamilies)
                                {
                                    XElement d = item;
                                    int downloads;
                                    try
                                    {
                                        // Converting to int means a non-numeric stored count or
                                        // cell throws a FormatException; in the fallback this
                                        // escapes the inner catch and is reported by the
                                        // SystemException handler.
                                        downloads = Convert.ToInt32(Variables.secondaryDownloadsHashDownloadValue[cId + "-" + Variables.currentLibName].ToString());
                                    }
                                    catch
                                    {
                                        downloads = Convert.ToInt32(r.Cells[Convert.ToInt32(columnIndexMap["Downloads"])].Value.ToString());
                                    }

                                    d.Element("f_downloads").Value = downloads.ToString();
                                }
                            }
                        }
                        else
                        {
                            if (docFamilies.Count() < 1)
                            {
                                doc.Descendants("families").Last().AddAfterSelf(new XElement("families", ""));
                                doc.Descendants("families").Last().Add(new XElement("c_Id", cId));
                                doc.Descendants("families").Last().Add(new XElement("f_downloads", r.Cells[Convert.ToInt32(columnIndexMap["Downloads"])].Value.ToString()));
                            }
                            else
                            {
                                foreach (var item in docFamilies)
                                {
                                    XElement d = item;
                                    // The grid cell must hold an integer; Convert.ToInt32 of text
                                    // such as "12" gives 12, and then the element is rewritten as
                                    // "12".
                                    int downloads = Convert.ToInt32(r.Cells[Convert.ToInt32(columnIndexMap["Downloads"])].Value.ToString());
                                    d.Element("f_downloads").Value = downloads.ToString();
                                }
                            }
                        }

                        retry = true;

                        if (IsFileLockedForWriting(loadPath))
                        {
                            retry = true;
                        }

                        // Saves only once the write lock check passes, with no attempt limit, like
                        // the loading loop.
                        while (retry)
                        {
                            if (!IsFileLockedForWriting(loadPath))
                            {
                                doc.Save(loadPath);
                                retry = false;
                            }
                            else
                            {
                                MessageBox.Show("Shared file in use!, Click Ok To Retry", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                Thread.Sleep(250);
                                retry = true;
                            }
                        }

                    }
                    catch (SystemException sdebug)
                    {
                        // Reports IO, XML and conversion failures; other exceptions reach the
                        // silent outer catch.
                        retry = false;
                        MessageBox.Show("An error occured!" + sdebug.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                // Rewrites the local data set file, as in updateData; updateData itself always
                // passes false here.
                if (updateLocal)
                {
                    localDataSet.WriteXml(localFilePath);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the first installed GDI+ encoder whose MimeType equals mimeType exactly, for
        /// example "image/png", or null when none matches.
        /// </summary>
        private static ImageCodecInfo GetEncoderInfo(String mimeType)
        {
            int j;
            ImageCodecInfo[] encoders;
            encoders = ImageCodecInfo.GetImageEncoders();
            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }

        /// <summary>
        /// Reports a file as locked when it cannot be opened for read and write with no sharing at
        /// all. A missing file raises FileNotFoundException, which is an IOException, so it also
        /// counts as locked; other failures such as UnauthorizedAccessException are not caught and
        /// propagate to the caller.
        /// </summary>
        protected virtual bool IsFileLocked(string file)
        {
            FileStream stream = null;

            try
            {
                // FileShare.None fails if any other handle on the file is open, so even a reader
                // in another process makes this report true.
                stream = File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)

                return true;
            }
            finally
            {
                // The test handle is closed right away so the check itself does not leave the file
                // locked for the code that follows.
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }


        /// <summary>
        /// Calls save with true; button10 calls the same method with false.
        /// </summary>
        private void button11_Click(object sender, EventArgs e)
        {
            save(true);
        }

        /// <summary>
        /// Calls save with false, then, for the central library only, locks every editing control
        /// and clears the field checkboxes. The checkout button is reset to "Edit Listing" with
        /// default colours in both cases.
        /// </summary>
        private void button10_Click(object sender, EventArgs e)
        {
            save(false);
            if (isCentralLibrary == true)
            {
                txtBDownloads.Enabled = false;
                pbRating.Enabled = false;
                txtBName.Enabled = false;
                cbCat.Enabled= false;
                txtBVersion.Enabled = false;
                txtBKeywords.Enabled = false;
                txtBDocType.Enabled = false;
                txtBDescription.Enabled = false;
                txtBSector.Enabled = false;

                button7.Enabled = false;
                btnDeleteAttachment.Enabled = false;
                btnUploadAttachment.Enabled = false;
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

                // Clearing these checkboxes after disabling the fields matters because the
                // TextChanged handlers below tick their checkbox whenever a custom field changes.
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
            btnCheckout.BackColor = Color.Transparent;
            btnCheckout.ForeColor = System.Drawing.SystemColors.ControlText;
        }

        /// <summary>
        /// Shows a modal Checkout dialog, ignores its result, checks in each selected grid row, and
        /// closes the form. Rows are checked in only after the dialog returns, whatever button
        /// closed it.
        /// </summary>
        private void button9_Click(object sender, EventArgs ex)
        {
            Checkout frm = new Checkout("Checking in, please wait!", 500);
            if (frm.ShowDialog() == DialogResult.OK)
            {
            }

            foreach (DataGridViewRow dr in dataGrid.SelectedRows)
            {
                DataRowView dgrow = (DataRowView)dr.DataBoundItem;
                checkin(dr);
            }

            this.Close();
        }

        /// <summary>
        /// Editing a custom field ticks its checkbox so the field is marked as changed.
        /// </summary>
        private void txtcustom1_TextChanged(object sender, EventArgs e)
        {
            chkcustom1.Checked = true;
        }

        private void txtCustom2_TextChanged(object sender, EventArgs e)
        {
            chkCustom2.Checked = true;
        }

        private void txtCustom3_TextChanged(object sender, EventArgs e)
        {
            chkCustom3.Checked = true;
        }
        /// <summary>
        /// The Click handlers from here on do nothing; they exist only so the designer's event
        /// wiring resolves.
        /// </summary>
        private void txtBName_Click(object sender, EventArgs e)
        {
        }

        private void txtBDownloads_Click(object sender, EventArgs e)
        {
        }

        private void cbCat_Click(object sender, EventArgs e)
        {
        }

        private void txtBVersion_Click(object sender, EventArgs e)
        {
        }

        private void txtBKeywords_Click(object sender, EventArgs e)
        {
        }

        private void txtBDocType_Click(object sender, EventArgs e)
        {
        }

        private void txtBDescription_Click(object sender, EventArgs e)
        {
        }

        private void txtBSector_Click(object sender, EventArgs e)
        {
        }

        private void cbStatus_Click(object sender, EventArgs e)
        {
        }

        private void txtComments_Click(object sender, EventArgs e)
        {
        }

        private void txtcustom1_Click(object sender, EventArgs e)
        {
        }

        private void txtCustom2_Click(object sender, EventArgs e)
        {
        }

        private void txtCustom3_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds a TreeNode tree that mirrors an XML node. Each child gets a tree node named after
        /// it (for example "#text" for a text node), and a node without children replaces its tree
        /// node's text with its own trimmed outer XML. For &lt;a&gt;&lt;b&gt;x&lt;/b&gt;&lt;/a&gt;,
        /// the node for a gets a child "b", and that gets a child "#text" whose text becomes "x".
        /// </summary>
        private void AddNode(XmlNode inXmlNode, TreeNode inTreeNode)
        {
            if (inXmlNode.HasChildNodes)
            {
                var nodeList = inXmlNode.ChildNodes;
                for (int i = 0; i <= nodeList.Count - 1; i++)
                {
                    var xNode = inXmlNode.ChildNodes[i];
                    inTreeNode.Nodes.Add(new TreeNode(xNode.Name));
                    // The new node is fetched back by index i, which only matches when inTreeNode
                    // had no children before the call; pre-existing children would shift the
                    // index.
                    var tNode = inTreeNode.Nodes[i];
                    AddNode(xNode, tNode);
                }
            }
            else
            {
                inTreeNode.Text = inXmlNode.OuterXml.Trim();
            }
        }

        /// <summary>
        /// Add Tags and Replace Tags act as exclusive options: checking one unchecks the other.
        /// Unchecking raises the other handler, but that handler acts only on a checked state, so
        /// the calls do not loop.
        /// </summary>
        private void chkAddTags_CheckedChanged(object sender, EventArgs e)
        {
            if (chkAddTags.Checked == true)
            {
                chkReplaceTags.Checked = false;
            }
        }

        /// <summary>
        /// The warning is shown each time Replace Tags becomes checked, before Add Tags is cleared.
        /// </summary>
        private void chkReplaceTags_CheckedChanged(object sender, EventArgs e)
        {
            if (chkReplaceTags.Checked == true)
            {
                MessageBox.Show("Warning: Replace Tags will replace all previous data in this field from the selected items. If you are unsure, click Add Tags", "CalroNor",MessageBoxButtons.OK, MessageBoxIcon.Warning);
                chkAddTags.Checked = false;
            }
        }

        /// <summary>
        /// Runs on a background worker and reads the current grid row. Cached thumbnails live under
        /// the local application data folder, in a per-library folder for secondary libraries.
        /// The grid is read and the picture box set on the UI thread through dataGrid.Invoke: the
        /// dialog may have no handle yet while its constructor waits for this worker.
        /// </summary>
        private void bwDrawPictureBox_DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker waits on Invoke for each grid read, so the UI thread must stay free to
            // process the call while this runs.
            string cId = (string)dataGrid.Invoke(new Func<string>(() => dataGrid.CurrentRow.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString()));

            string dir = "";
            // Builds the cached thumbnail path, for example ...\CS\TS\Shared\42\Thumbnail150.png
            // for a secondary library named Shared, or ...\CS\Thumbnails\42\Thumbnail150.png
            // otherwise.
            if (Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal")
            {
                dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\CS\TS\" + Variables.currentLibName + @"\" + cId + @"\" + @"Thumbnail150.png";
            }
            else
            {
                dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\CS\Thumbnails\" + cId + @"\" + @"Thumbnail150.png";
            }

            // The Location cell is resolved against centralFileStore by getAbsoluteRelativePath,
            // so the shell can load the item's own file when the cache is not used.
            string currLoc = (string)dataGrid.Invoke(new Func<string>(() => getAbsoluteRelativePath(dataGrid.CurrentRow.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore)));
            string currStatus = (string)dataGrid.Invoke(new Func<string>(() => dataGrid.CurrentRow.Cells[Convert.ToInt32(columnIndexMap["Status"])].Value.ToString()));

            // The cache is used only for the central library; in every other case, and whenever
            // the cached file is missing, the shell thumbnail of the item's own file is drawn
            // instead.
            if (new FileInfo(dir).Exists && isCentralLibrary == true)
            {
                // Rejected items whose path contains both "\From Rejected" and "Local" bypass the
                // cache and show the live shell thumbnail; both Contains tests are case-sensitive.
                if (currStatus == "Rejected" && currLoc.Contains(@"\From Rejected") && currLoc.Contains("Local"))
                {
                    ShellFile rLinkShell = Microsoft.WindowsAPICodePack.Shell.ShellFile.FromFilePath(currLoc);
                    Bitmap pic = rLinkShell.Thumbnail.Bitmap;

                    // The bitmap is created on the worker thread and only assigned on the UI
                    // thread, because the picture box must be set from the thread that owns it.
                    dataGrid.Invoke(new Action(() => pictureBox1.Image = pic));
                }
                else
                {
                    // The cache file is opened with read/write sharing so another process writing
                    // the thumbnail does not block it. A bitmap read from a stream needs that
                    // stream while it is drawn, so a copy is shown and the file is closed on
                    // every path.
                    using (var fs1 = System.IO.File.Open(dir, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                    using (Bitmap cached = new Bitmap(fs1))
                    {
                        Bitmap bmp = new Bitmap(cached);
                        dataGrid.Invoke(new Action(() => pictureBox1.Image = bmp));
                    }
                }
            }
            else
            {
                // ShellFile.FromFilePath throws when currLoc does not resolve to an existing file;
                // the exception ends the worker and the picture box keeps its old image.
                ShellFile rLinkShell = Microsoft.WindowsAPICodePack.Shell.ShellFile.FromFilePath(currLoc);
                Bitmap pic = rLinkShell.Thumbnail.Bitmap;

                dataGrid.Invoke(new Action(() => pictureBox1.Image = pic));
            }
        }

    }
}
