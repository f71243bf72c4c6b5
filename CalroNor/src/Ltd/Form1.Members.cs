/*
 * Filters, previews, writes back and imports library rows for the main window. goSearch combines
 * the selected node's own RowFilter with the search, version and category boxes, then refreshes
 * either the grid or the thumbnail panel and calls showPreview. Grid edits go back to the shared
 * library XML through updateData, and download counts go through updateDownloads to a
 * revitDownloads.xml beside that file. SetDataContext turns chosen or dropped files into new rows.
 * Several methods share one rule: a currentLibName of "isCentral" or "isLocal" means the main
 * library, and any other value is the key of a secondary library.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using Ionic.Zip;
using OpenRevitOleStorage.StructuredStorage;

namespace CalroNor.Ltd
{
    public partial class Form1
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr GetModuleHandle(string moduleName);
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procName);
        [DllImport("kernel32.dll")]
        private static extern IntPtr GetCurrentProcess();
        [DllImport("kernel32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool IsWow64Process(IntPtr hProcess, [MarshalAs(UnmanagedType.Bool)] out bool wow64Process);

        /// <summary>
        /// Remembers which view's RowFilter was captured, so that repeated searches build on the
        /// node's own filter rather than on the previous search's filter.
        /// </summary>
        private DataView searchView;
        private string searchFilter;

        // Applies the search box, the version boxes and the category box to the view of the selected node.
        public void goSearch()
        {
            try
            {
                // The binding source holds the selected node's DataView. Anything else, or a view
                // with no table, leaves nothing to filter, and the method returns quietly.
                DataView view = bsFamilies.DataSource as DataView;
                if (view == null || view.Table == null) return;
                // A different view means a different node was selected, so its base RowFilter is
                // captured once, before this method overwrites it. Without this step each search
                // would nest the earlier search terms inside the new filter.
                if (view != searchView) { searchView = view; searchFilter = view.RowFilter; }
                // An empty base filter becomes "1=1" so every " and ..." clause has a left side;
                // for example, base "" with category Doors gives "(1=1) and f_Category = 'Doors'".
                string filter = "(" + (searchFilter.Length > 0 ? searchFilter : "1=1") + ")";
                bool[] boxes = { chkUnknown.Checked, year2012CheckBox.Checked, year2013CheckBox.Checked, year2014CheckBox.Checked };
                // Versions are restricted only when some, but not all, boxes are checked; all
                // checked and none checked both leave every version in.
                if (boxes.Any(b => b) && !boxes.All(b => b))
                {
                    List<string> versions = new List<string>();
                    if (chkUnknown.Checked) versions.AddRange(new[] { "<Unknown>", "Revit 2008", "Revit 2009", "Revit 2010", "Revit 2011" });
                    // Index i from 1 to 3 maps to 2011 + i. For example, boxes {false, true,
                    // false, true} give "f_Version in ('Revit 2012','Revit 2014')".
                    for (int i = 1; i < 4; i++) if (boxes[i]) versions.Add("Revit " + (2011 + i));
                    filter += " and f_Version in ('" + string.Join("','", versions) + "')";
                }
                // Index 0 adds no category clause. Single quotes are doubled because the DataView
                // expression syntax needs them doubled inside a string literal.
                if (comboBox1.SelectedIndex > 0) filter += " and f_Category = '" + comboBox1.Text.Replace("'", "''") + "'";
                // The exact text "Search..." counts as no search. Each other word must match the
                // name, keywords or description, and all words must match.
                if (textBox1.Text != "Search...")
                    foreach (string word in textBox1.Text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        // Quotes are doubled, and [, ], * and % are wrapped in brackets so they
                        // match literally in the LIKE pattern; for example, "50%" becomes like
                        // '%50[%]%'.
                        string like = " like '%" + Regex.Replace(word.Replace("'", "''"), @"[\[\]\*%]", "[$0]") + "%'";
                        filter += " and (f_Name" + like + " or f_Keywords" + like + " or f_Description" + like + ")";
                    }
                view.RowFilter = filter;
                // numRows is the count after the filter, so the label shows how many items
                // matched, not the total.
                numRows = view.Count;
                numRowsLbl.Text = numRows + " Library items";
                // In thumbnail mode the scan is told to stop and the panel is cleared. Then
                // AddFolder starts again from row 0 with one interval, so the thumbnails follow
                // the new filter.
                if (currentGrid == "image")
                {
                    while (!m_Controller.CancelScanning)
                    {
                        m_Controller.CancelScanning = true;
                        flowLayoutPanel1.Controls.Clear();
                    }
                    m_Controller.RowIndexStart = 0;
                    m_Controller.NumberOfIntervals = 1;
                    AddFolder();
                    flowLayoutPanel1.BringToFront();
                }
                else dataGridView2.BringToFront();
                // Refreshes the preview for whichever row is current after filtering.
                showPreview(null, null);
            }
            catch { }
        }

        // Shows the preview of the current row and keeps its file in pictureBox1.Tag for the drag out.
        private void showPreview(object sender, EventArgs e)
        {
            string fp = "";
            // The location column's index comes from _dataColumns and is resolved against the
            // central file store. If there is no current row, or any other failure, fp stays ""
            // and the missing-thumbnail image is shown.
            try { fp = getAbsoluteRelativePath(dataGridView2.CurrentRow.Cells[Convert.ToInt32(_dataColumns["Location"])].Value.ToString(), Variables.centralFileStorePath); }
            catch { }
            try
            {
                if (!File.Exists(fp))
                    pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("CalroNor.Ltd.Images.ThumbMissing.png"));
                else
                {
                    // The picture is drawn on a background worker, but the UI thread pumps
                    // messages until the worker finishes, so this method returns only after
                    // drawing is done.
                    BackgroundWorker bwDrawPictureBox = new BackgroundWorker();
                    bwDrawPictureBox.DoWork += new DoWorkEventHandler(bwDrawPictureBox_DoWork);
                    bwDrawPictureBox.RunWorkerAsync();
                    while (bwDrawPictureBox.IsBusy) Application.DoEvents();
                }
                // The tag is set even when the file is missing, so the drag out always sees the
                // path of the row now shown.
                pictureBox1.Tag = fp;
            }
            catch { }
        }

        // Writes the grid row with this c_Id back to its shared library file, and/or the local library.
        public void updateData(string idOfRowToUpdate, bool updateCentral, bool updateLocal)
        {
            if (updateCentral)
            {
                // LibraryFile picks the secondary library's file when one is being viewed, and
                // otherwise the main central file.
                string readPath = LibraryFile();
                // First needs a grid row with this c_Id; with none it throws, and nothing is
                // written.
                DataGridViewRow row = dataGridView2.Rows.Cast<DataGridViewRow>().First(r => r.Cells[Convert.ToInt32(_dataColumns["c_Id"])].Value.ToString() == idOfRowToUpdate);
                XElement doc = XElement.Load(readPath);
                // Every families element carrying this c_Id is updated, so duplicate entries all
                // receive the same values.
                foreach (XElement fam in doc.DescendantsAndSelf("families").Where(f => f.Element("c_Id").Value == idOfRowToUpdate))
                {
                    // createDataTable's column ordinals are used as grid cell indexes, so the
                    // grid's column order must match that table's column order.
                    foreach (DataColumn column in createDataTable().Columns)
                    {
                        // Falls back to the capitalised "f_Custom" spelling when the lower-case
                        // element is absent from the file.
                        XElement field = fam.Element(column.ColumnName) ?? fam.Element(column.ColumnName.Replace("f_custom", "f_Custom"));
                        // Ids and the download count are never overwritten here. The count goes to
                        // the downloads file beside the library file in the next step.
                        if (field != null && column.ColumnName != "f_Id" && column.ColumnName != "c_Id" && column.ColumnName != "f_downloads")
                            field.Value = Convert.ToString(row.Cells[column.Ordinal].Value);
                    }
                    updateDownloads(row, true, false, Path.GetDirectoryName(readPath) + "\\revitDownloads.xml");
                }
                // The file is saved even when no element matched the id.
                doc.Save(readPath);
            }
            // The local library is written whole from dsFamilies, not row by row.
            if (updateLocal) dsFamilies.WriteXml(localFilePath);
        }

        // Keeps the row's download count in the library's downloads file ("" = the main library's).
        private void updateDownloads(DataGridViewRow r, bool updateCentral, bool updateLocal, string downloadsFile)
        {
            try
            {
                if (updateCentral)
                {
                    // An empty downloadsFile means the main library's revitDownloads.xml, found
                    // beside centralFilePath.
                    string loadPath = downloadsFile.Length > 0 ? downloadsFile : Path.GetDirectoryName(centralFilePath) + "\\revitDownloads.xml";
                    string cId = r.Cells[Convert.ToInt32(_dataColumns["c_Id"])].Value.ToString().Trim();
                    string downloads = r.Cells[Convert.ToInt32(_dataColumns["Downloads"])].Value.ToString();
                    // A missing downloads file is first seeded from the template copy in xmlPath.
                    if (!File.Exists(loadPath)) File.Copy(xmlPath + "\\revitDownloads.xml", loadPath);
                    XElement doc = XElement.Load(loadPath);
                    XElement fam = doc.DescendantsAndSelf("families").FirstOrDefault(f => f.Element("c_Id").Value == cId);
                    // An unknown c_Id gets a new entry after the last existing families element; a
                    // known one has its count replaced.
                    if (fam == null) doc.Descendants("families").Last().AddAfterSelf(new XElement("families", new XElement("c_Id", cId), new XElement("f_downloads", downloads)));
                    else fam.Element("f_downloads").Value = downloads;
                    doc.Save(loadPath);
                    // Keeps the in-memory caches in step with the file. Secondary libraries are
                    // keyed "cId-libName", for example "42-Projects", and the main and local
                    // libraries by c_Id alone.
                    if (Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal") Variables.secondaryDownloadsHashDownloadValue[cId + "-" + Variables.currentLibName] = downloads;
                    else Variables.downloadsHash[cId] = downloads;
                }
                if (updateLocal) dsFamilies.WriteXml(localFilePath);
            }
            catch { }
        }

        // Adds the files (and the Revit files inside folders) as new rows of the local or central data set, with what
        // each file tells of itself (as EditItem's updateDataContext reads it); returns the ones that could not be added.
        public ArrayList SetDataContext(string[] results, bool isCentral, int cId)
        {
            ArrayList errorFiles = new ArrayList();
            // New rows go into the first table of the central or the local data set, as isCentral
            // chooses.
            DataTable table = (isCentral ? dsCentralFamilies : dsFamilies).Tables[0];
            // New f_Id values continue from the table's current maximum; for example, a maximum of
            // 120 makes the first added file 121.
            long fId = Convert.ToInt64(table.Compute("max(f_Id)", ""));
            // Folders are expanded to the Revit files inside them before the loop.
            foreach (string result in LibraryFiles(results))
            {
                try
                {
                    // A location already in the table is reported and skipped rather than added
                    // twice.
                    if (table.Select("f_Location = '" + result.Replace("'", "''") + "'").Length > 0) { errorFiles.Add(result + " is already in the library"); continue; }
                    long size = new FileInfo(result).Length;
                    BasicFileInfo info = new Storage(result).BasicInfo;
                    string revitBuild = info.RevitBuild, category = "";
                    // When BasicInfo gives no build, the raw stream is decoded as both
                    // little-endian and big-endian UTF-16 and joined, so the "Revit Build:" text
                    // is found in either byte order. A NotSupportedException leaves the build
                    // empty.
                    if (revitBuild.Length == 0 && StructuredStorageUtils.IsFileStucturedStorage(result))
                        try
                        {
                            byte[] raw = EditItem.GetRawBasicFileInfo(result);
                            revitBuild = Regex.Match(Encoding.Unicode.GetString(raw) + "\n" + Encoding.BigEndianUnicode.GetString(raw), @"Revit Build: ([^\r\n\0]*)").Groups[1].Value;
                        }
                        catch (NotSupportedException) { }
                    // The year comes from "Revit" followed by 20xx. The stamp is eight digits, an
                    // underscore, four digits and "(xNN)", and serves as the build when BasicInfo
                    // has none.
                    Match year = Regex.Match(revitBuild, @"Revit\D*(20\d\d)"), stamp = Regex.Match(revitBuild, @"\d{8}_\d{4}\(x\d\d\)");
                    int n;
                    // The first six characters are read as a number for older builds; for example,
                    // "20080101_1900" gives 200801, which falls in 200703–200802 and is listed as
                    // "Revit 2008".
                    int.TryParse(revitBuild.Substring(0, Math.Min(6, revitBuild.Length)), out n);
                    string partAtom = Path.ChangeExtension(result, ".xml");
                    // The category is taken from a same-named .xml file beside the file: the first
                    // <category><term> text, trimmed.
                    if (File.Exists(partAtom)) category = Regex.Match(File.ReadAllText(partAtom), @"<category><term>(.+?)</term>", RegexOptions.IgnoreCase).Groups[1].Value.Trim();
                    DataRow row = table.NewRow();
                    // The values are positional and follow createDataTable's column order. For
                    // example, a 5,242,880-byte file shows "5.00 MB".
                    object[] values = { ++fId, category, Path.GetFileNameWithoutExtension(result), "", "", "", (size / 1024f / 1024f).ToString("0.00") + " MB",
                        year.Success ? "Revit " + year.Groups[1].Value : n >= 200703 && n <= 200802 ? "Revit 2008" : n >= 200803 && n <= 200902 ? "Revit 2009" : "<Unknown>",
                        File.GetLastWriteTime(result).ToString(), info.DocType.ToString(), info.Product.ToString() == "Unknown" ? "<Unknown>" : info.Product.ToString(),
                        info.BuildTimeStamp.Length > 1 ? info.BuildTimeStamp : stamp.Success ? stamp.Value : "<Unknown>", result, cId, firstName + " " + lastName, 1,
                        firstName + " " + lastName, "Missing Basic Info", "", 0, "CalroNor.Ltd.Images.0stars.png", "", "", "" };
                    DataTable names = createDataTable();
                    // Only columns that the target table actually has receive values; a value
                    // whose column is absent is dropped.
                    for (int i = 0; i < values.Length; i++)
                        if (table.Columns.Contains(names.Columns[i].ColumnName)) row[names.Columns[i].ColumnName] = values[i];
                    table.Rows.Add(row);
                }
                catch (Exception ex)
                {
                    // Any failure for one file is recorded with its message, and the loop goes on
                    // with the rest.
                    errorFiles.Add(result + ": " + ex.Message);
                }
            }
            return errorFiles;
        }

        // The paths as given, a folder giving the Revit files inside it.
        private static IEnumerable<string> LibraryFiles(IEnumerable<string> paths)
        {
            // Folders are searched recursively for .rvt, .rfa, .rft and .rte files, with case
            // ignored. A path that is not a folder is passed through as given, even if it does not
            // exist.
            return paths.SelectMany(p => Directory.Exists(p) ? Directory.GetFiles(p, "*", SearchOption.AllDirectories).Where(f => Regex.IsMatch(f, @"\.(rvt|rfa|rft|rte)$", RegexOptions.IgnoreCase)) : new[] { p });
        }

        // "open" opens a read-only copy from CS\In Use; "edit" opens the library file itself,
        // checking it out (OLE Author) first in a shared library.
        private void editInRevit(string mode)
        {
            if (dataGridView2.SelectedRows.Count == 0) { MessageBox.Show("Please select a listing.", "CalroNor"); return; }
            foreach (DataGridViewRow row in dataGridView2.SelectedRows)
            {
                try
                {
                    // A row whose item awaits approval is skipped after MayDownload shows its
                    // message.
                    if (!MayDownload(row)) continue;
                    string file = getAbsoluteRelativePath(row.Cells[Convert.ToInt32(_dataColumns["Location"])].Value.ToString(), Variables.centralFileStorePath);
                    if (mode == "open")
                    {
                        string inUse = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\In Use\\";
                        Directory.CreateDirectory(inUse);
                        // The old copy's read-only attribute is cleared first, because File.Copy
                        // cannot overwrite a read-only destination.
                        if (File.Exists(inUse + Path.GetFileName(file))) File.SetAttributes(inUse + Path.GetFileName(file), FileAttributes.Normal);
                        File.Copy(file, inUse + Path.GetFileName(file), true);
                        // The copy is marked read-only so that changes are not saved over it.
                        File.SetAttributes(inUse + Path.GetFileName(file), FileAttributes.ReadOnly);
                        file = inUse + Path.GetFileName(file);
                    }
                    else if (isCentralLib)
                    {
                        // In a shared library, the file's Author summary property serves as the
                        // checkout marker. An empty author or the user's own name lets the user
                        // take the file, and the file is saved with their name.
                        DSOFile.OleDocumentProperties doc = new DSOFile.OleDocumentPropertiesClass();
                        doc.Open(file, false, DSOFile.dsoFileOpenOptions.dsoOptionUseMBCStringsForNewSets);
                        string owner = doc.SummaryProperties.Author;
                        if (!string.IsNullOrEmpty(owner) && owner != firstName + " " + lastName)
                        {
                            // Another user holds the file, so it is closed without saving and this
                            // row is skipped.
                            doc.Close(false);
                            MessageBox.Show("Library item cannot be updated! Currently checked out to user " + owner + " please try again later!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            continue;
                        }
                        doc.SummaryProperties.Author = firstName + " " + lastName;
                        doc.Close(true);
                    }
                    // Opens the file, or its copy, with the application associated to its type.
                    // Edit mode in the local library does no checkout.
                    Process.Start(file);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Could not open the file in Revit! " + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        // The shared library file of the current view: a secondary library's, else the main one.
        private string LibraryFile()
        {
            // secondaryLibLocation is keyed by library name and holds the path of that library's
            // file.
            return Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal" ? Variables.secondaryLibLocation[Variables.currentLibName].ToString() : centralFilePath;
        }

        // Items awaiting approval go out only to administrators and their authors (as pictureBox1_MouseDown).
        private bool MayDownload(DataGridViewRow row)
        {
            // Allowed when the status is anything other than "Awaiting Approval", when the user is
            // an Administrator, or when the row's author equals the user's full name.
            if (row.Cells[Convert.ToInt32(_dataColumns["Status"])].Value.ToString() != "Awaiting Approval" || userRole == "Administrator"
                || row.Cells[Convert.ToInt32(_dataColumns["Author"])].Value.ToString() == firstName + " " + lastName) return true;
            MessageBox.Show("This file has not been moderated, to download it, you must request that a moderator approves it first!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }

        protected virtual bool IsFileLockedForWriting(string file)
        {
            // An exclusive read-write open fails with an IOException while another handle is open.
            // Other exceptions, such as access denied, are not caught here.
            try { File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close(); }
            catch (IOException) { return true; }
            return false;
        }

        protected virtual bool IsFileLockedForReading(string file)
        {
            // A shared read open fails with an IOException while another process holds the file
            // open for writing.
            try { File.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read).Close(); }
            catch (IOException) { return true; }
            return false;
        }

        // Switches the browsing controls off while a dialog or a thumbnail scan runs, and on again after.
        private void ChangeEnabled()
        {
            // Runs itself again on the UI thread when called from a worker, such as the thumbnail
            // scan.
            if (InvokeRequired) { Invoke(new MethodInvoker(ChangeEnabled)); return; }
            // Each control is toggled, not set, so calls must come in pairs: one call switches the
            // controls off and the next switches them back on.
            foreach (Control control in new Control[] { treeView1, textBox1, chkUnknown, year2012CheckBox, year2013CheckBox, year2014CheckBox, comboBox1, button3, button4 })
                control.Enabled = !control.Enabled;
        }

        private void button8_Click(object sender, EventArgs e)
        {
            button8.BackgroundImage = Properties.Resources.Tab_Dashboard_Active;
            button5.BackgroundImage = Properties.Resources.Tab_ListView;
            button6.BackgroundImage = Properties.Resources.Tab_Thumbnails;
            progressImg.Visible = false;
            flowLayoutPanel2.BringToFront();
            flowLayoutPanel3.BringToFront();
            displayNewsFeed();
            // Tiles of the newest listings of the selected view.
            flowLayoutPanel2.Controls.Clear();
            // The tiles come from the first 24 rows in the grid's current sort and filter order.
            foreach (DataGridViewRow row in dataGridView2.Rows.Cast<DataGridViewRow>().Take(24))
            {
                string file = getAbsoluteRelativePath(row.Cells[Convert.ToInt32(_dataColumns["Location"])].Value.ToString(), Variables.centralFileStorePath);
                AddImageDashBoard(file, file);
            }
        }

        // Reloads the libraries from their files and shows the selected node again.
        private void button12_Click(object sender, EventArgs e)
        {
            try
            {
                // Both data sets are cleared before reading so that reloaded rows replace the old
                // ones instead of merging with them.
                dsFamilies.Clear();
                dsFamilies.ReadXml(localFilePath);
                dsCentralFamilies.Clear();
                dsCentralFamilies.ReadXml(centralFilePath);
                dsCentralSecondaryFamilies.Tables.Clear();
                setDownloads(Path.GetDirectoryName(centralFilePath) + "\\revitDownloads.xml", false, "");
                // The secondary download cache is emptied before only the available secondary
                // libraries fill it again.
                Variables.secondaryDownloadsHashDownloadValue.Clear();
                foreach (string name in Variables.secondaryLibLocation.Keys)
                    if ((bool)Variables.secondaryLibIsAvailable[name]) setDownloads(Path.GetDirectoryName(Variables.secondaryLibLocation[name].ToString()) + "\\revitDownloads.xml", true, name);
                // Calling the AfterSelect handler rebuilds the view of the current node from the
                // reloaded data.
                if (treeView1.SelectedNode != null) treeView1_AfterSelect(treeView1, new TreeViewEventArgs(treeView1.SelectedNode));
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not refresh the library! " + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void button15_Click(object sender, EventArgs e)
        {
            editInRevit("edit");
        }

        private void editSelectedInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView2.SelectedRows.Count == 0) { MessageBox.Show("Please select a listing.", "CalroNor"); return; }
            // Only one EditItem dialog may be open at a time.
            if (Application.OpenForms.OfType<EditItem>().Count() > 0)
            {
                MessageBox.Show("You currently have an open dialog box, please close or save and try again!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            bool secondary = Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal";
            string fPath = LibraryFile();
            // The browsing controls are off while the modal dialog is open, and the matching call
            // after ShowDialog turns them back on.
            ChangeEnabled();
            // A secondary library's files are kept in a Data folder beside its library file, and
            // its read-only flag comes from secondaryLibReadOnly. The main library uses
            // centralFileStoreFilePath and is never read-only here.
            EditItem editItem = new EditItem(dataGridView2, _dataColumns, dsAllCats, secondary || isCentralLib, filePath, userId, firstName, lastName,
                secondary ? Path.GetDirectoryName(fPath) + "\\Data\\" : centralFileStoreFilePath, userRole, secondary ? dsCentralSecondaryFamilies : dsCentralFamilies, dsFamilies, dtCategories,
                fPath, localFilePath, columnNames, company, emailAddress, isStandalone, webServiceUrl, secondary && Convert.ToBoolean(Variables.secondaryLibReadOnly[Variables.currentLibName]),
                Path.GetDirectoryName(fPath) + "\\revitDownloads.xml", xmlPath, bsFamilies);
            editItem.ShowDialog();
            ChangeEnabled();
        }

        private void imageViewer_MouseClick(object sender, MouseEventArgs e)
        {
            ImageViewer viewer = sender as ImageViewer;
            if (viewer == null) return;
            // Without Ctrl, the other tiles are deactivated and the clicked row becomes the only
            // selection; with Ctrl, the clicked row is added to the selection.
            if (Control.ModifierKeys != Keys.Control)
            {
                foreach (ImageViewer other in flowLayoutPanel1.Controls.OfType<ImageViewer>()) other.IsActive = false;
                dataGridView2.ClearSelection();
                // viewer.index is the grid row index of the tile, so the grid and the thumbnails
                // stay in step.
                dataGridView2.CurrentCell = dataGridView2.Rows[viewer.index].Cells[1];
            }
            m_ActiveImageViewer = viewer;
            viewer.IsActive = true;
            dataGridView2.Rows[viewer.index].Selected = true;
            showPreview(null, null);
        }

        private void DataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects every row and Enter opens the editor. All other keys are left
            // unhandled.
            if (e.Control && e.KeyCode == Keys.A) dataGridView2.SelectAll();
            else if (e.KeyCode == Keys.Enter) editSelectedInfoToolStripMenuItem_Click(sender, e);
            else return;
            e.Handled = true;
        }

        // Adds files and the Revit files of folders to the local library the way a drop onto the grid does.
        private void AddToLocalLibrary(string[] paths)
        {
            // Wraps the expanded file list as a FileDrop copy and hands it to the grid's drop
            // handler, so the rules for adding files are the same as for a drag and drop.
            dataGridView2_DragDrop(this, new DragEventArgs(new DataObject(DataFormats.FileDrop, LibraryFiles(paths).ToArray()), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        private void AddFilesDialog(string title)
        {
            OpenFileDialog dialog = new OpenFileDialog { Multiselect = true, Title = title, Filter = "CalroNor Library Files|*.rvt;*.rfa;*.rft;*.rte" };
            // Nothing is added when the dialog is cancelled.
            if (dialog.ShowDialog(this) == DialogResult.OK) AddToLocalLibrary(dialog.FileNames);
        }

        private void addFilesToLibaryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddFilesDialog("Add Files To Library");
        }

        private void addFolderToLibraryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog { Description = "Add Folder To Library" };
            // The folder is expanded to its Revit files by AddToLocalLibrary.
            if (dialog.ShowDialog(this) == DialogResult.OK) AddToLocalLibrary(new[] { dialog.SelectedPath });
        }

        private void importToLibraryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddFilesDialog("Import To Library");
        }

        // Saves the main shared library (its file, downloads and Data folder) into a zip file.
        private void backupLibraryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The suggested file name carries today's date in yyyy-MM-dd form.
            SaveFileDialog dialog = new SaveFileDialog { Title = "Backup Library", Filter = "Zip files|*.zip", FileName = "CalroNor Library " + DateTime.Now.ToString("yyyy-MM-dd") + ".zip" };
            if (dialog.ShowDialog(this) == DialogResult.OK) BackupLibrary(dialog.FileName);
        }

        private void BackupLibrary(string zipFile)
        {
            try
            {
                using (ZipFile zip = new ZipFile())
                {
                    // Adds the whole folder that holds centralFilePath, with its subfolders, so
                    // the library file, the downloads file and the Data folder are all included.
                    zip.AddDirectory(Path.GetDirectoryName(centralFilePath));
                    zip.Save(zipFile);
                }
                MessageBox.Show("Library backed up to " + zipFile, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not back up the library! " + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
