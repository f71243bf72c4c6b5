/*
 * Handles three actions of the item editing form: copying selected library items out to a folder
 * while counting downloads, replacing a central-library item with a new version and refreshing its
 * grid metadata and thumbnail, and rating an item. The new-version path calls updateDataContext
 * once per metadata column. That method opens the file as OLE structured storage and, when the
 * parsed basic info lacks a value, scans the raw bytes that GetRawBasicFileInfo returns. All three
 * actions walk dataGrid.SelectedRows, find cells by name through columnIndexMap, and compare the
 * Author cell with fName and lName. Download counts live in the shared Variables dictionaries, and
 * each action raises one of the updateDowns, updateUploads or updateRatings flags.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Xml;
using OpenRevitOleStorage.StructuredStorage;
using Ionic.Zip;
using System.Text.RegularExpressions;
using Microsoft.WindowsAPICodePack.Shell;
using System.Drawing.Imaging;
using System.Drawing;
using System.Web.Services.Protocols;
using System.Reflection;

namespace CalroNor.Ltd
{
    public partial class EditItem :  Form
    {
        /// <summary>
        /// Copies each selected row's stored file, plus a same-named .txt file beside it if there
        /// is one, into a folder the user picks, and raises that item's download count. With one
        /// row selected the file goes straight into the chosen folder. With several, each file goes
        /// under CS Downloads\&lt;Version&gt;\&lt;Category&gt;\, so rows with the same file name
        /// but a different version or category do not overwrite each other, and that folder is
        /// shown afterwards. A cancelled folder dialog does nothing.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
            fbd.Description = "Please choose a folder to save content to";

            // Decided after the dialog returns OK and from the selection size alone, so a
            // multi-row selection uses the nested layout even when some of its rows are refused
            // below.
            bool isSingle = true;
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (dataGrid.SelectedRows.Count > 1)
                {
                    isSingle = false;
                }

                // Rows are handled one at a time in SelectedRows order, each with its own check,
                // copy and count, so a refused or failed row does not stop the others.
                foreach (System.Windows.Forms.DataGridViewRow dgvRow in dataGrid.SelectedRows)
                {

                    // columnIndexMap gives each column's position by name as a value that needs
                    // Convert.ToInt32; every cell lookup in this file goes through it.
                    string author = dgvRow.Cells[Convert.ToInt32(columnIndexMap["Author"])].Value.ToString();

                    // The administrator test appears on both sides of the OR, so the condition
                    // reduces to this: the status is anything but "Awaiting Approval", or the user
                    // is an administrator, or the Author cell equals fName and lName joined by one
                    // space. Items awaiting approval can only be downloaded by administrators and
                    // their authors.
                    if(dgvRow.Cells[Convert.ToInt32(columnIndexMap["Status"])].Value.ToString() != "Awaiting Approval" && userRole != "Administrator" || userRole == "Administrator" || author == fName + " " + lName)
                    {
                    // Raised as soon as a row passes the permission check, before the copy is
                    // tried, so it stays set even if the copy below fails.
                    updateDowns = true;

                    // The Location cell is resolved against centralFileStore. A result of zero or
                    // one character counts as no usable path, and the row is reported and skipped.
                    string dloadPath = getAbsoluteRelativePath(dgvRow.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore);

                    if (dloadPath.Length > 1)
                    {
                        string newPath = "";

                        if (isSingle)
                        {
                            newPath = fbd.SelectedPath + "\\" + Path.GetFileName(getAbsoluteRelativePath(dgvRow.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore));
                        }
                        else
                        {
                            // Example: destination D:\Out, Version "Revit 2012", Category "Doors"
                            // and stored file Door.rfa give D:\Out\CS Downloads\Revit
                            // 2012\Doors\Door.rfa.
                            newPath = fbd.SelectedPath + "\\CS Downloads\\" + dgvRow.Cells[Convert.ToInt32(columnIndexMap["Version"])].Value.ToString()
                                    + "\\" + dgvRow.Cells[Convert.ToInt32(columnIndexMap["Category"])].Value.ToString() + "\\" + Path.GetFileName(getAbsoluteRelativePath(dgvRow.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore));

                        }
                        // A failure while copying or counting is shown; that row is skipped and
                        // the count is not raised.
                        try
                        {
                            if (!isSingle)
                            {
                                // Only the nested layout needs new folders. CreateDirectory builds
                                // every missing level and does nothing when they already exist.
                                Directory.CreateDirectory(Path.GetDirectoryName(newPath));
                            }

                            FileInfo dwnFile = new FileInfo(getAbsoluteRelativePath(dgvRow.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore));
                            // Clears the read-only attribute on the stored source file itself, not
                            // on the copy, before it is copied out.
                            dwnFile.IsReadOnly = false;
                            

                            // Overwrite is true, so a file of the same name already at the
                            // destination is replaced without asking.
                            File.Copy(getAbsoluteRelativePath(dgvRow.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore), newPath, true);
                            // copy the accompanying text file to the export folder if it exists
                            string typeCatalogPath = Path.GetDirectoryName(getAbsoluteRelativePath(dgvRow.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore)) + "\\"
                                        + Path.GetFileNameWithoutExtension(getAbsoluteRelativePath(dgvRow.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore)) + ".txt";

                            // The sidecar is looked up beside the stored file under the same base
                            // name, for example Door.rfa pairs with Door.txt. It is written next
                            // to the copied file under the destination's base name.
                            if (File.Exists(typeCatalogPath))
                            {
                                File.Copy(typeCatalogPath, Path.GetDirectoryName(newPath) + "\\" + Path.GetFileNameWithoutExtension(newPath) + ".txt", true);
                            }

                            int curDown = 0;


                            // Items from a named library other than central or local are counted
                            // in secondaryDownloadsHashDownloadValue under the key
                            // "<c_Id>-<library name>", for example "42-LibA", so the same id in
                            // two libraries keeps two counts. This branch updates the text box but
                            // not the grid's Downloads cell.
                            if (Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal")
                            {
                                // Counts are stored as strings and parsed back with
                                // Convert.ToInt32 each time they are raised.
                                if (Variables.secondaryDownloadsHashDownloadValue.ContainsKey(dgvRow.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString() + "-" + Variables.currentLibName))
                                {
                                    curDown = Convert.ToInt32(Variables.secondaryDownloadsHashDownloadValue[dgvRow.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString() + "-" + Variables.currentLibName]);
                                    curDown++;
                                    Variables.secondaryDownloadsHashDownloadValue[dgvRow.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString() + "-" + Variables.currentLibName] = curDown.ToString();
                                    txtBDownloads.Text = curDown.ToString();


                                }
                                else
                                {
                                    // First download of this item in this session: the count
                                    // starts from the grid value plus one; later downloads
                                    // increment the cached value, which updateDownloads saves.
                                    curDown = Convert.ToInt32(dgvRow.Cells[Convert.ToInt32(columnIndexMap["Downloads"])].Value.ToString()) + 1;
                                    // The ContainsKey test above guarantees the key is absent
                                    // here, so Add does not meet a duplicate.
                                    Variables.secondaryDownloadsHashDownloadValue.Add(dgvRow.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString() + "-" + Variables.currentLibName, curDown.ToString());

                                    txtBDownloads.Text = curDown.ToString(); 
                                
                                }

                            }
                            else if (Variables.downloadsHash.ContainsKey(dgvRow.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString()))
                            {
                                // Central and local items are counted in downloadsHash, keyed by
                                // c_Id alone. A repeat download in the session takes the cached
                                // count, for example "8" becomes 9, and writes it to the cache,
                                // the text box and the grid's Downloads cell.
                                curDown = Convert.ToInt32(Variables.downloadsHash[dgvRow.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString()]);
                                curDown++;
                                Variables.downloadsHash[dgvRow.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString()] = curDown.ToString();
                                txtBDownloads.Text = curDown.ToString();
                                dgvRow.Cells[Convert.ToInt32(columnIndexMap["Downloads"])].Value = curDown.ToString();
                            }
                            else
                            {

                                // First download in this session for central or local items; the
                                // count becomes grid value plus one, e.g. 7 in the grid gives 8,
                                // and goes to the grid, which updateDownloads saves.
                                curDown = Convert.ToInt32(dgvRow.Cells[Convert.ToInt32(columnIndexMap["Downloads"])].Value.ToString()) + 1;
                                // The ContainsKey branch above guarantees the key is absent here,
                                // so Add does not meet a duplicate.
                                Variables.downloadsHash.Add(dgvRow.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString(), curDown.ToString());

                                txtBDownloads.Text = curDown.ToString();
                                dgvRow.Cells[Convert.ToInt32(columnIndexMap["Downloads"])].Value = curDown.ToString();

                            }


                        }
                        catch (Exception err)
                        {
                            // A non-numeric Downloads cell also ends here, after the file has
                            // already been copied to the destination.
                            MessageBox.Show("Could not download file! " + err.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                    }
                    else
                    {

                        MessageBox.Show("Invalid source file path. Check file exists and try again" ,"CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    }

                    else
                    {
                        // Shown for a row awaiting approval when the user is neither an
                        // administrator nor its author. Other selected rows are still processed.
                        MessageBox.Show("This file has not been moderated, to download it, you must request that a moderator approves it first!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
           
                    }


                }


                if (!isSingle)
                {
                    // Receives the CS Downloads root, which holds every nested copy made in this
                    // run.
                    ShowFilesForm frm = new ShowFilesForm(fbd.SelectedPath + "\\CS Downloads\\");
                    frm.Show();
                }
               
            }
        }

        /// <summary>
        /// Replaces the stored file of each selected central-library row with a file the user
        /// picks. It then raises FileVersion, refreshes metadata cells and form fields through
        /// updateDataContext, regenerates the thumbnail and shows the preview. The chosen file must
        /// have exactly the stored file's name, compared ordinally, so "Door.rfa" and "door.rfa" do
        /// not match. A file dialog opens once for each selected row that passes the checks.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            // isCentralLibrary gates the whole method. Outside the central library nothing is
            // changed and only the message at the end is shown.
            if (isCentralLibrary)
            {

                foreach (System.Windows.Forms.DataGridViewRow dgvRow in dataGrid.SelectedRows)
                {
                    string author = dgvRow.Cells[Convert.ToInt32(columnIndexMap["Author"])].Value.ToString();

                    // The administrator term appears on both sides, so this reduces to:
                    // administrators and the item's author may always upload, and anyone else only
                    // when the status is neither "Awaiting Approval" nor "Approved".
                    if (dgvRow.Cells[Convert.ToInt32(columnIndexMap["Status"])].Value.ToString() != "Awaiting Approval" && userRole != "Administrator" && dgvRow.Cells[Convert.ToInt32(columnIndexMap["Status"])].Value.ToString() != "Approved" || userRole == "Administrator" || author == fName + " " + lName ) 
                    {
                // This is the Microsoft.Win32 dialog, whose ShowDialog returns a nullable bool
                // rather than a DialogResult; the .Value below reads it.
                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                openFileDialog.Title = "Select new version of file to upload";
                // One filter entry covers the four extensions .rvt, .rfa, .rft and .rte.
                openFileDialog.Filter = "CalroNor Library Files|*.rvt;*.rfa;*.rft;*.rte;";

                if (openFileDialog.ShowDialog().Value)
                {
                    string newFile = Path.GetFileName(openFileDialog.FileName);
                    // Despite its name this holds only the stored file's name, not a path, so the
                    // test below compares bare file names.
                    string oldFilePath = Path.GetFileName(getAbsoluteRelativePath(dgvRow.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore));


                    if (newFile == oldFilePath)
                    {
                    // The chosen file is copied aside before anything is deleted, so a locked or
                    // unreadable file, or the stored file itself, leaves the stored item as it was.
                    string newCopy = Path.GetTempFileName();
                    try
                    {
                        File.Copy(openFileDialog.FileName, newCopy, true);
                    }
                    catch (Exception err)
                    {
                        // GetTempFileName has already created the empty temporary file, so it is
                        // removed before continue moves on to the next selected row.
                        File.Delete(newCopy);
                        MessageBox.Show("Could not create copy of new file! " + err.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        continue;
                    }
                    // updateDataContext looks for the category in an XML sidecar at this same
                    // path. With the sidecar deleted here, the f_Category lookup below finds no
                    // file and returns an empty string, so the Category cell and cbCat keep their
                    // old values.
                    string origXmlFile = Path.GetDirectoryName(getAbsoluteRelativePath(dgvRow.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore)) + "\\"
                                         + Path.GetFileNameWithoutExtension(getAbsoluteRelativePath(dgvRow.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore)) + ".xml";

                    if (File.Exists(origXmlFile))
                    {
                    File.Delete(origXmlFile);
                    }

                    if(File.Exists(getAbsoluteRelativePath(dgvRow.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore)))
                    {
                    File.Delete(getAbsoluteRelativePath(dgvRow.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore));
                    }

                    String ctId = dgvRow.Cells[Convert.ToInt32(columnIndexMap["c_Id"])].Value.ToString();
                    String fId = dgvRow.Cells[Convert.ToInt32(columnIndexMap["f_Id"])].Value.ToString();
                    String cat = dgvRow.Cells[Convert.ToInt32(columnIndexMap["Category"])].Value.ToString();

                    FileInfo file2Copy = new FileInfo(newCopy);
                    // File.Copy on Windows carries attributes across, so clearing read-only on the
                    // temporary copy keeps the replaced stored file free of that flag.
                    file2Copy.IsReadOnly = false;

                    File.Copy(newCopy, getAbsoluteRelativePath(dgvRow.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore), true);
                    File.Delete(newCopy);

                    // FileVersion is a plain counter held in the grid, for example 3 becomes 4.
                    // Only the grid cell changes here.
                    int currentVersion = Convert.ToInt32(dgvRow.Cells[Convert.ToInt32(columnIndexMap["FileVersion"])].Value);
                    currentVersion++;
                    dgvRow.Cells[Convert.ToInt32(columnIndexMap["FileVersion"])].Value = currentVersion;

                        String path = "";

                        // Every failure from here to the thumbnail copy is swallowed, so a row can
                        // end up with some cells refreshed and others not. The upload message
                        // still appears.
                        try
                        {
                        path = getAbsoluteRelativePath(dgvRow.Cells[Convert.ToInt32(columnIndexMap["Location"])].Value.ToString(), centralFileStore);
                        // Each call reopens the file through updateDataContext and gets an empty
                        // string on any failure, so a cell can be overwritten with "".
                        dgvRow.Cells[Convert.ToInt32(columnIndexMap["Product"])].Value = updateDataContext(path, "f_Product");
                        dgvRow.Cells[Convert.ToInt32(columnIndexMap["Build"])].Value = updateDataContext(path, "f_Build");
                        string newCategory = updateDataContext(path, "f_Category");
                        // An empty category keeps the existing Category cell and cbCat selection
                        // rather than blanking them.
                        if(newCategory.Length > 0)
                        {
                        dgvRow.Cells[Convert.ToInt32(columnIndexMap["Category"])].Value = newCategory;
                        cbCat.SelectedValue = newCategory;
                        }
                        dgvRow.Cells[Convert.ToInt32(columnIndexMap["DocType"])].Value = updateDataContext(path, "f_DocType");
                        txtBDocType.Text = dgvRow.Cells[Convert.ToInt32(columnIndexMap["DocType"])].Value.ToString();
                        dgvRow.Cells[Convert.ToInt32(columnIndexMap["Version"])].Value = updateDataContext(path, "f_Version");
                        txtBVersion.Text = dgvRow.Cells[Convert.ToInt32(columnIndexMap["Version"])].Value.ToString();
                        dgvRow.Cells[Convert.ToInt32(columnIndexMap["DateModified"])].Value = updateDataContext(path, "f_DateModified");
                        dgvRow.Cells[Convert.ToInt32(columnIndexMap["FileSize"])].Value = updateDataContext(path, "f_FileSize");
                        txtBSize.Text = dgvRow.Cells[Convert.ToInt32(columnIndexMap["FileSize"])].Value.ToString();
                        // f_author returns the current user's fName and lName, not a value read
                        // from the file, so the uploader becomes the row's Author.
                        dgvRow.Cells[Convert.ToInt32(columnIndexMap["Author"])].Value = updateDataContext(path, "f_author");

                        //save 
                        string itemFolder = Path.GetDirectoryName(path);
                        // The first backslash-digits-hyphen run in the path, with the backslash
                        // and hyphen removed, names the thumbnail cache folder. Example:
                        // ...\Doors\57-Door.rfa gives "57". With no match, restOfPath is empty and
                        // the cache path has no per-item folder.
                        string restOfPath = Regex.Match(path, @"\\\d+-").Value;
                        restOfPath = restOfPath.Replace("\\", "");
                        restOfPath = restOfPath.Replace("-", "");

                        // The Windows shell supplies the thumbnail through ShellFile. The bitmap
                        // is saved beside the stored file as Thumbnail150.png, replacing any
                        // earlier one, and disposed once written.
                        using (ShellFile shellFile = ShellFile.FromFilePath(path))
                        {

                            Bitmap shellThumb = shellFile.Thumbnail.Bitmap;
                            shellThumb.Save(itemFolder + "\\Thumbnail150.png");
                            shellThumb.Dispose();
                        }

                        String thumbPath = "";
                        String copyToPath = "";

                        // The cache follows the same split as the download counts. Named libraries
                        // use LocalApplicationData\CS\TS\<library name>\<digits>\, and central and
                        // local items use LocalApplicationData\CS\Thumbnails\<digits>\.
                        if (Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal")
                        {
                            thumbPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\TS\\" + Variables.currentLibName + "\\" + restOfPath + "\\Thumbnail150.png";
                            copyToPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\TS\\" + Variables.currentLibName + "\\" + restOfPath + "\\";
                        }
                        else
                        {
                            thumbPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\Thumbnails\\" + restOfPath + "\\Thumbnail150.png";
                            copyToPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\Thumbnails\\" + restOfPath + "\\";
                        }

                        if (!Directory.Exists(copyToPath))
                        {
                            Directory.CreateDirectory(copyToPath);
                        }
                        // Overwrite is true, so the new version's thumbnail replaces the cached
                        // one.
                        File.Copy(itemFolder + "\\Thumbnail150.png", thumbPath, true);

                        }
                        catch
                        {
                        }

                        // show preview image after uploading new version
                        try
                        {
                            // Null sender and event arguments are passed along with the path. A
                            // failing preview is ignored, so the message and flag below still
                            // follow.
                            showPreview(null, null, path);
                        }
                        catch
                        {
                        }

                    MessageBox.Show("New Version of file uploaded!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Set once the stored file has been replaced, even if metadata or thumbnail
                    // steps above failed silently.
                    updateUploads = true;

                }
                else
                {
                    // When the names differ nothing has been deleted or copied, so the stored file
                    // stays as it was.
                    MessageBox.Show("The original and new file name do not match. New version not added!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
              
                }
                    }

                }
                    else
                    {
                        MessageBox.Show("This file is awaiting approval or approved: only its author or an administrator can upload a new version!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        
           
                    }
                    


                }
            }
            else
            {
                MessageBox.Show("Files must be submitted to the central library before they can be versioned!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                       
            }
        }

       

        /// <summary>
        /// Returns one display value for a grid column, named by an f_ key, for the file at xiPath.
        /// The file is opened with Storage. If it is not initialized, has no BasicInfo, or the key
        /// is unknown, the result is an empty string. Any exception returns whatever cellData held
        /// at that point. f_DateModified, f_FileSize and f_author use file-system data or the
        /// current user, but they still need a storage that opens.
        /// </summary>
        private string updateDataContext(string xiPath, String columnName)
        {
            String cellData = "";
            Storage storage = null;

            try
            {
                storage = new Storage(xiPath);

                if (storage.IsInitialized == false)
                {
                }
                else
                {
                    // single value data

                    if (storage.BasicInfo != null)
                    {
                        switch (columnName)
                        {
                            case "f_Category":

                            // The category comes from an XML file next to xiPath with the same
                            // base name, not from the storage. The raw outer XML is searched
                            // case-insensitively for <category><term>…</term>, and only the first
                            // match is used, trimmed. A missing or unreadable file leaves the
                            // result empty.
                            String catPath = Path.GetDirectoryName(xiPath) + "/" + Path.GetFileNameWithoutExtension(xiPath) + ".xml";

                            if (File.Exists(catPath))
                            {
                                try
                                {
                                    XmlDocument xDoc = new XmlDocument();
                                    xDoc.Load(catPath);
                                    string xml = xDoc.OuterXml.ToString();
                                    Regex rx = new Regex(@"<category><term>(.+?)</term>", RegexOptions.IgnoreCase);

                                    MatchCollection matches = rx.Matches(xml);

                                    foreach (Match match in matches)
                                    {
                                        string cat = match.ToString();

                                        cat = cat.Replace("<category><term>", "");
                                        cat = cat.Replace("</term>", "");

                                        cellData = cat.Trim();
                                        break;
                                    }
                                }
                                catch
                                {
                                }
                                
                            }
                            break;
                            


                            case "f_Product":

                            // Two different markers are returned: "<Unknown>" when the parsed
                            // product is Unknown, and "Unknown" without brackets when the file is
                            // not structured storage. The product test runs first.
                            if (storage.BasicInfo.Product.ToString() == "Unknown")
                            {
                                cellData = "<Unknown>";
                            }
                            else if (StructuredStorageUtils.IsFileStucturedStorage(xiPath) == false)
                            {
                                cellData = "Unknown";
                            }
                            else
                            {
                                cellData = storage.BasicInfo.Product.ToString();
                            }
                        
                            break;

                        case "f_Build":

                                    // A parsed BuildTimeStamp longer than one character is used as
                                    // it stands. Otherwise the build is searched for in the raw
                                    // basic-info stream.
                                    if (storage.BasicInfo.BuildTimeStamp.Length > 1)
                                    {
                                        cellData = storage.BasicInfo.BuildTimeStamp;
                                    }
                                    else
                                    {

                                        if (StructuredStorageUtils.IsFileStucturedStorage(xiPath) == false)
                                        {
                                            cellData = "Unknown";
                                        }

                                        else
                                        {
                                            byte[] fileInfoRow2 = GetRawBasicFileInfo(xiPath);
                                            string basicInfoString2 = System.Text.Encoding.Unicode.GetString(fileInfoRow2);
                                            string[] unicodeSplitArray2 = basicInfoString2.Split(new string[] { "\0", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                                            // The raw bytes are decoded as big-endian UTF-16 and
                                            // split on null characters and CRLF, dropping empty
                                            // pieces. Every piece containing "(Build:" is trimmed,
                                            // and the last such piece wins.
                                            basicInfoString2 = System.Text.Encoding.BigEndianUnicode.GetString(fileInfoRow2);
                                            string[] bigEndianunicodeSplitArray2 = basicInfoString2.Split(new string[] { "\0", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);


                                            foreach (string item in bigEndianunicodeSplitArray2)
                                            {
                                                string itemContent = item;

                                                //build name
                                                if (itemContent.Contains("(Build:"))
                                                {
                                                    string build = "";

                                                    try
                                                    {
                                                        // Example trace: a piece ending in "(Build:
                                                        // 1234_5(x64))" matches from "(Build:" to the end.
                                                        // It then loses the "(Build:" prefix, the doubled
                                                        // closing bracket becomes one and spaces are
                                                        // removed, leaving "1234_5(x64)".
                                                        build = System.Text.RegularExpressions.Regex.Match(itemContent, @"\(Build:.+").Value;
                                                        build = build.Replace("(Build:", "");
                                                        build = build.Replace("))", ")");
                                                        build = build.Replace(" ", "");
                                                    }
                                                    catch
                                                    {
                                                        build = "Unknown";
                                                    }

                                                    cellData = build;
                                                }

                                            }

                                        }

                                    }
                                break;

                            case "f_DocType":

                                // DocType is taken as parsed, through ToString.
                                cellData = storage.BasicInfo.DocType.ToString();

                             break;


                            // The product strings for 2010 to 2012 are checked first, and any
                            // Architecture, Structure or MEP edition of a year maps to the same
                            // label. Otherwise the first six characters of RevitBuild are read as
                            // a number. For example, a build starting "200805" gives 200805, which
                            // lies in 200803 to 200902 and so yields "Revit 2009"; numbers outside
                            // both ranges give "<Unknown>". A RevitBuild shorter than six
                            // characters or not numeric throws, and the outer catch returns an
                            // empty string.
                            case "f_Version":

                                //version of revit file 2011/2012 will be the same as version of uploading application
                                if (storage.BasicInfo.RevitBuild.Contains("Autodesk Revit Architecture 2010") || storage.BasicInfo.RevitBuild.Contains("Autodesk Revit Structure 2010") || storage.BasicInfo.RevitBuild.Contains("Autodesk Revit MEP 2010"))
                                {
                                    cellData = "Revit 2010";
                                }
                                else if (storage.BasicInfo.RevitBuild.Contains("Autodesk Revit Architecture 2011") || storage.BasicInfo.RevitBuild.Contains("Autodesk Revit Structure 2011") || storage.BasicInfo.RevitBuild.Contains("Autodesk Revit MEP 2011"))
                                {
                                    cellData = "Revit 2011";
                                }
                                else if (storage.BasicInfo.RevitBuild.Contains("Autodesk Revit Architecture 2012") || storage.BasicInfo.RevitBuild.Contains("Autodesk Revit Structure 2012") || storage.BasicInfo.RevitBuild.Contains("Autodesk Revit MEP 2012"))
                                {
                                    cellData = "Revit 2012";
                                }
                                else
                                {
                                    //take first 6 characters from "Revit Build" to find version number
                                    if (storage.BasicInfo.RevitBuild.Length > 1)
                                    {
                                        int buildNo = Convert.ToInt32(storage.BasicInfo.RevitBuild.Substring(0, 6));

                                        if (buildNo >= 200703 && buildNo <= 200802)
                                        {
                                            cellData = "Revit 2008";
                                        }
                                        else if (buildNo >= 200803 && buildNo <= 200902)
                                        {
                                            cellData = "Revit 2009";
                                        }
                                        else
                                        {
                                            cellData = "<Unknown>";
                                        }
                                    }
                                    else if (storage.BasicInfo.Product.ToString() == "Unknown" && storage.BasicInfo.RevitBuild == "" && storage.BasicInfo.Platform.ToString() == "Unknown")
                                    {
                                        // Reached only when product, build and platform were all
                                        // unparsed. The raw stream is then scanned as in the
                                        // f_Build case. A piece containing "Revit Build:" maps to
                                        // 2014 if it mentions 2014, or else to 2013 if it mentions
                                        // 2013. A later match overwrites an earlier one, and with
                                        // no match the result stays empty.
                                        if (StructuredStorageUtils.IsFileStucturedStorage(xiPath) == false)
                                        {
                                            cellData = "Unknown";
                                        }
                                        else
                                        {
                                            byte[] fileInfoRow = GetRawBasicFileInfo(xiPath);

                                            string basicInfoString = System.Text.Encoding.Unicode.GetString(fileInfoRow);
                                            string[] unicodeSplitArray = basicInfoString.Split(new string[] { "\0", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                                            basicInfoString = System.Text.Encoding.BigEndianUnicode.GetString(fileInfoRow);
                                            string[] bigEndianunicodeSplitArray = basicInfoString.Split(new string[] { "\0", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                                            foreach (string item in bigEndianunicodeSplitArray)
                                            {
                                                string itemContent = item;

                                                // version/build number
                                                if (itemContent.Contains("Revit Build:"))
                                                {
                                                    if (itemContent.Contains("2014"))
                                                    {
                                                        cellData = "Revit 2014";
                                                    }
                                                    else if (itemContent.Contains("2013"))
                                                    {
                                                        cellData = "Revit 2013";
                                                    }

                                                }

                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Any other combination of parsed fields gives "Unknown".
                                        cellData = "Unknown";
                                    }
                                }

                                break;

                            

                        case "f_DateModified":

                            // Local last-write time, formatted with the current culture's default
                            // DateTime text.
                            cellData = File.GetLastWriteTime(xiPath).ToString();

                            break;

                        case "f_FileSize":
                                
                                FileInfo fi = new FileInfo(xiPath);

                                 // Example: 1,572,864 bytes divided by 1024 twice is 1.5, shown as
                                 // "1.50 MB".
                                 string readableSize = ConvertBytesToMegabytes(fi.Length).ToString("0.00") + " MB";

                                 cellData = readableSize;

                            break;

                        case "f_author":
                            // Taken from the signed-in user's names, joined by one space to match
                            // the Author comparisons elsewhere.
                            cellData = fName + " " + lName;
                        break;


                        default:
                        break;
                    
                    
                        }
                    }
                }

                 return cellData;
            }
            catch
            {
                // Returns the value built so far, often an empty string, so callers never see the
                // exception.
                return cellData;
            }
        }


        /// <summary>
        /// Opens revitFileName as an OLE compound file and returns the whole content of the stream
        /// named by StreamName as raw bytes, which callers decode as text. Throws
        /// NotSupportedException when the file is not structured storage or lacks that stream.
        /// updateDataContext tests the first condition before calling, and the second ends in its
        /// outer catch.
        /// </summary>
        internal static byte[] GetRawBasicFileInfo(string revitFileName)
        {
            if (!StructuredStorageUtils.IsFileStucturedStorage(revitFileName))
            {
                throw new NotSupportedException("File is not a structured storage file");
            }
            using (var root = new StructuredStorageRoot(revitFileName))
            {
                if (!root.BaseRoot.StreamExists(StreamName))
                    throw new NotSupportedException(string.Format("File doesn't contain {0} stream", StreamName));

               var p =  root.BaseRoot.GetStreamInfo(StreamName);

                using (var stream = p.GetStream(FileMode.Open, FileAccess.Read))
                {
                    // The buffer is sized to the stream's reported length and filled by a single
                    // Read call. Both the stream and the root are disposed on return.
                    var bytes = new byte[stream.Length];

                    stream.Read(bytes, 0, bytes.Length);

                    return bytes;

                }
                
            }
        }

        private static double ConvertBytesToMegabytes(long bytes)
        {
            // Binary megabytes: two divisions by 1024, done in float because of the f suffix, then
            // widened to double.
            return (bytes / 1024f) / 1024f;
        }

        /// <summary>
        /// Rating is refused in the stand-alone edition, flagged by isStandA. Otherwise each
        /// selected row whose Author is not the current user opens a ChangeRating dialog, given the
        /// grid, columnIndexMap and this form's location. After OK, the row's Rating cell is read
        /// as an embedded resource name, and that image is shown in pbRating.
        /// </summary>
        private void pbRating_Click(object sender, EventArgs e)
        {

            if(isStandA)
            {
                MessageBox.Show("Upgrade to the full Networked Version to use this feature", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            else
            {

            foreach (System.Windows.Forms.DataGridViewRow dgvRow in dataGrid.SelectedRows)
            {

                string author = dgvRow.Cells[Convert.ToInt32(columnIndexMap["Author"])].Value.ToString();

                if (author == fName + " " + lName)
                {
                    // Compared as an exact string with fName and lName joined by a space, the same
                    // rule as the author checks above. Later selected rows are still handled.
                    MessageBox.Show("You are the author. You cannot rate your own listing!", "Calronor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    ChangeRating frm = new ChangeRating(dataGrid, columnIndexMap, this.Location);

                    if (frm.ShowDialog(this) == DialogResult.OK)
                    {
                        // Raised on OK only; a cancelled dialog leaves the flag and the image
                        // unchanged.
                        updateRatings = true;


                        Assembly assm = Assembly.GetExecutingAssembly();

                        string ratingResource = dgvRow.Cells[Convert.ToInt32(columnIndexMap["Rating"])].Value.ToString();

                        // Rating values that name the RevitFactory.ExtractImage.Images namespace
                        // are rewritten to CalroNor.Ltd.Images and stored back into the cell. The
                        // lookup below searches only the executing assembly, by this exact
                        // rewritten name.
                        ratingResource = ratingResource.Replace("RevitFactory.ExtractImage.Images", "CalroNor.Ltd.Images");
                        dgvRow.Cells[Convert.ToInt32(columnIndexMap["Rating"])].Value = ratingResource;


                        Stream stream = assm.GetManifestResourceStream(ratingResource);
                        Bitmap bmp = new Bitmap(stream);

                        pbRating.Image = bmp;

                    }
                }

               
            }

            }
        }
    }
}
