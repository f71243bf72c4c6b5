/*
 * Handles the menu and button actions on the listings selected in dataGridView2: downloading
 * copies, deleting, group membership, exporting, filling details from the main library and
 * submitting to it. Grid cells are reached through _dataColumns, which maps a column name to its
 * index, or through each row's bound DataRow. isCentralLib and Variables.currentLibName decide
 * whether a change is written to an XML file directly or persisted through updateData. Each action
 * catches its own exceptions and reports them in a message box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace CalroNor.Ltd
{
    public partial class Form1
    {
        private void selectAllMenuItem_Click(object sender, EventArgs e)
        {
            dataGridView2.SelectAll();
            // Marks every ImageViewer in flowLayoutPanel1 active, so the viewers follow the grid's
            // full selection.
            foreach (ImageViewer viewer in flowLayoutPanel1.Controls.OfType<ImageViewer>()) viewer.IsActive = true;
        }

        private void downloadThumbnailInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Acts only on the current row, not on the whole selection, and resolves its Location
            // cell against the central file store.
            if (dataGridView2.CurrentRow != null)
                RefreshSingleThumbnails_DoWork(getAbsoluteRelativePath(dataGridView2.CurrentRow.Cells[Convert.ToInt32(_dataColumns["Location"])].Value.ToString(), Variables.centralFileStorePath));
        }

        // Download Selected (as EditItem's download): one file goes into the chosen folder, several into
        // CS Downloads\<version>\<category>\ there; each download is counted.
        private void button16_Click(object sender, EventArgs e)
        {
            if (dataGridView2.SelectedRows.Count == 0) { MessageBox.Show("Please select a listing.", "CalroNor"); return; }
            FolderBrowserDialog dialog = new FolderBrowserDialog { Description = "Please choose a folder to save content to" };
            if (dialog.ShowDialog(this) == DialogResult.OK) DownloadSelected(dialog.SelectedPath);
        }

        private void DownloadSelected(string folder)
        {
            // Decided once before the loop: one selected row goes straight into the chosen folder,
            // while several go into per-version and per-category subfolders.
            bool single = dataGridView2.SelectedRows.Count == 1;
            foreach (DataGridViewRow row in dataGridView2.SelectedRows)
            {
                // Rows that MayDownload rejects are skipped without a message and are not counted.
                if (!MayDownload(row)) continue;
                try
                {
                    string file = getAbsoluteRelativePath(row.Cells[Convert.ToInt32(_dataColumns["Location"])].Value.ToString(), Variables.centralFileStorePath);
                    // For example, folder C:\Out with Version 2020 and Category Doors gives
                    // C:\Out\CS Downloads\2020\Doors\ when several rows are selected, and C:\Out\
                    // for a single row.
                    string to = folder + (single ? "" : "\\CS Downloads\\" + row.Cells[Convert.ToInt32(_dataColumns["Version"])].Value + "\\" + row.Cells[Convert.ToInt32(_dataColumns["Category"])].Value) + "\\";
                    Directory.CreateDirectory(to);
                    File.Copy(file, to + Path.GetFileName(file), true);
                    // A companion .txt file with the same base name is copied alongside when it
                    // exists.
                    if (File.Exists(Path.ChangeExtension(file, ".txt"))) File.Copy(Path.ChangeExtension(file, ".txt"), to + Path.GetFileNameWithoutExtension(file) + ".txt", true);
                    // Raises the displayed count by one before updateDownloads persists it.
                    row.Cells[Convert.ToInt32(_dataColumns["Downloads"])].Value = Convert.ToInt32(row.Cells[Convert.ToInt32(_dataColumns["Downloads"])].FormattedValue) + 1;
                    // The local library records the count in place; any other library writes it to
                    // revitDownloads.xml beside the library file.
                    if (Variables.currentLibName == "isLocal") updateDownloads(row, false, true, "");
                    else updateDownloads(row, true, false, Path.GetDirectoryName(LibraryFile()) + "\\revitDownloads.xml");
                }
                catch (Exception ex)
                {
                    // A failure reports only that row, and the loop goes on with the next one.
                    MessageBox.Show("Could not download the file! " + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Opens the CS Downloads root whenever several rows were selected, whether or not any
            // copy succeeded.
            if (!single) new ShowFilesForm(folder + "\\CS Downloads\\").Show();
        }

        // Removes the selected listings from the library (its file, or the local library); the items' files stay.
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView2.SelectedRows.Count == 0) return;
            if (MessageBox.Show("Are you sure you want to delete the selected listing(s) from the library?", "CalroNor", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            try
            {
                // The DataRows are collected first because removing them from their table while
                // walking SelectedRows would change that collection mid-loop.
                List<DataRow> rows = dataGridView2.SelectedRows.Cast<DataGridViewRow>().Select(r => ((DataRowView)r.DataBoundItem).Row).ToList();
                if (isCentralLib)
                {
                    XElement doc = XElement.Load(LibraryFile());
                    // Removes every families element whose c_Id text equals the row's, so
                    // duplicates go as well.
                    foreach (DataRow row in rows) doc.DescendantsAndSelf("families").Where(f => f.Element("c_Id").Value == row["c_Id"].ToString()).Remove();
                    doc.Save(LibraryFile());
                }
                foreach (DataRow row in rows) row.Table.Rows.Remove(row);
                // The central library was already saved above; only a local library is persisted
                // through updateData.
                if (!isCentralLib) updateData(null, false, true);
                // The count comes from the binding source, so it reflects any active filter.
                numRows = bsFamilies.Count;
                numRowsLbl.Text = numRows + " Library items";
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not delete the listing(s)! " + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // A group named "--LIB--NAME" belongs to the secondary library LIB and lives in Groups\LIB\.
        private string GroupFile(string key)
        {
            string dir = Path.GetDirectoryName(localFilePath);
            // For example, key "--Shared--Doors" splits into "", "Shared" and "Doors" and gives
            // <dir>\Groups\Shared\--Shared--Doors_group.xml, while key "Doors" gives
            // <dir>\Doors_group.xml.
            return (key.StartsWith("--") ? dir + "\\Groups\\" + key.Split(new[] { "--" }, StringSplitOptions.None)[1] : dir) + "\\" + key + "_group.xml";
        }

        // Offers the groups of the current library and adds the selected listings' c_Id to the chosen one.
        private void addToGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Secondary libraries tag their group names with "--<library>--"; the main library
            // uses untagged names.
            string prefix = Variables.secondaryLibLocation.ContainsKey(Variables.currentLibName) ? "--" + Variables.currentLibName + "--" : "";
            ContextMenuStrip groups = new ContextMenuStrip();
            foreach (TreeNode group in treeView1.Nodes["GROUPS"].Nodes)
                if (prefix.Length > 0 ? group.Name.StartsWith(prefix) : !group.Name.StartsWith("--"))
                    groups.Items.Add(group.Text, null, (s, a) =>
                    {
                        // Each menu item's handler captures its own group node and loads that
                        // group's file only when it is clicked.
                        XElement doc = XElement.Load(GroupFile(group.Name));
                        foreach (DataGridViewRow row in dataGridView2.SelectedRows)
                        {
                            string cId = row.Cells[Convert.ToInt32(_dataColumns["c_Id"])].Value.ToString();
                            // Ids are stored as lowercase c_id elements, and an id already present
                            // is not added again.
                            if (!doc.Elements("c_id").Any(c => c.Value == cId)) doc.Add(new XElement("c_id", cId));
                        }
                        doc.Save(GroupFile(group.Name));
                        MessageBox.Show("Added to group " + group.Text + "!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    });
            // A disabled placeholder keeps the menu from opening empty.
            if (groups.Items.Count == 0) groups.Items.Add("No groups - create one with New Group").Enabled = false;
            groups.Show(Cursor.Position);
        }

        private void deleteFromGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The group comes from the tree's selected node; if none is selected, the
                // resulting exception is caught and reported.
                TreeNode group = treeView1.SelectedNode;
                XElement doc = XElement.Load(GroupFile(group.Name));
                foreach (DataGridViewRow row in dataGridView2.SelectedRows)
                    doc.Elements("c_id").Where(c => c.Value == row.Cells[Convert.ToInt32(_dataColumns["c_Id"])].Value.ToString()).Remove();
                doc.Save(GroupFile(group.Name));
                // Re-running the selection handler reloads the group's listing without the removed
                // items.
                treeView1_AfterSelect(treeView1, new TreeViewEventArgs(group));
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occured! " + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Writes the selected listings with their files into a folder as a library: revitCLib.xml and Data\<f_Id>\.
        private void exportObject_Click(object sender, EventArgs e)
        {
            if (dataGridView2.SelectedRows.Count == 0) { MessageBox.Show("Please select a listing.", "CalroNor"); return; }
            FolderBrowserDialog dialog = new FolderBrowserDialog { Description = "Export the selected listings to" };
            if (dialog.ShowDialog(this) == DialogResult.OK) ExportSelected(dialog.SelectedPath);
        }

        private void ExportSelected(string folder)
        {
            try
            {
                // Clone copies only the schema, so the export holds just the rows added below.
                DataTable export = ((DataView)bsFamilies.DataSource).Table.Clone();
                export.TableName = "families";
                foreach (DataGridViewRow row in dataGridView2.SelectedRows)
                {
                    DataRow source = ((DataRowView)row.DataBoundItem).Row;
                    string file = getAbsoluteRelativePath(source["f_Location"].ToString(), Variables.centralFileStorePath);
                    string itemFolder = folder + "\\Data\\" + source["f_Id"] + "\\";
                    Directory.CreateDirectory(itemFolder);
                    foreach (string part in new[] { file, Path.ChangeExtension(file, ".xml"), Path.ChangeExtension(file, ".txt") })
                        if (File.Exists(part)) File.Copy(part, itemFolder + Path.GetFileName(part), true);
                    // Rows.Add returns the new row, whose f_Location is rewritten relative to the
                    // export. For example, f_Id 12 with file door.rfa becomes ...\12\door.rfa, and
                    // the source row is left unchanged.
                    export.Rows.Add(source.ItemArray)["f_Location"] = "...\\" + source["f_Id"] + "\\" + Path.GetFileName(file);
                }
                DataSet exportSet = new DataSet("NewDataSet");
                exportSet.Tables.Add(export);
                // The DataSet named NewDataSet with a families table is written as a NewDataSet
                // root holding one families element per listing.
                exportSet.WriteXml(folder + "\\revitCLib.xml");
                MessageBox.Show(export.Rows.Count + " listing(s) exported to " + folder, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not export the listing(s)! " + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Fills the empty details of local listings from an approved listing of the same name in the main library.
        private void scanforOtherVersionlMenuItem_Click(object sender, EventArgs e)
        {
            // Each match row holds the local f_Id followed by the six fields in this order, which
            // is why the copy loop reads match[i + 1].
            DataTable matches = createMatchingDataTable();
            string[] fields = { "f_Description", "f_Keywords", "f_Sector", "f_custom1", "f_custom2", "f_custom3" };
            foreach (DataGridViewRow row in dataGridView2.SelectedRows)
            {
                DataRow local = ((DataRowView)row.DataBoundItem).Row;
                // Quotes in the name are doubled for the DataTable filter expression. Only
                // approved rows other than f_Id 273 qualify, and the first hit is used.
                DataRow other = dsCentralFamilies.Tables[0].Select("f_Name = '" + local["f_Name"].ToString().Replace("'", "''") + "' and f_Id <> 273 and f_status = 'Approved'").FirstOrDefault();
                if (other == null) continue;
                DataRow match = matches.Rows.Add(new object[] { local["f_Id"] }.Concat(fields.Select(f => other[f])).ToArray());
                for (int i = 0; i < fields.Length; i++)
                    if (local[fields[i]].ToString().Length == 0) local[fields[i]] = match[i + 1];
            }
            // Persists only when something matched; the message is shown either way.
            if (matches.Rows.Count > 0) updateData(null, false, true);
            MessageBox.Show(matches.Rows.Count + " of " + dataGridView2.SelectedRows.Count + " listing(s) found in the main library; their empty details were filled in.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        // Copies the selected local listings into the main library's store as new items awaiting approval.
        private void submitForApprovalMenuItem1_Click(object sender, EventArgs e)
        {
            if (dataGridView2.SelectedRows.Count == 0) { MessageBox.Show("Please select a listing.", "CalroNor"); return; }
            try
            {
                XElement central = XElement.Load(centralFilePath);
                // New c_Ids continue from the highest existing one: with a maximum of 41, the
                // listings get 42, 43 and so on. A library with no c_Id makes Max throw, and that
                // is reported below.
                long cId = central.Descendants("c_Id").Select(c => Convert.ToInt64(c.Value)).Max();
                foreach (DataGridViewRow row in dataGridView2.SelectedRows)
                {
                    DataRow local = ((DataRowView)row.DataBoundItem).Row;
                    string file = local["f_Location"].ToString();
                    // For example, c_Id 42, f_Id 7, category Doors and user u give
                    // Data\42-7-Doors-u\ beside the central settings.
                    string folder = Path.GetDirectoryName(centralEnvSetttingsDir) + "\\Data\\" + (++cId) + "-" + local["f_Id"] + "-" + local["f_Category"] + "-" + userId + "\\";
                    Directory.CreateDirectory(folder);
                    foreach (string part in new[] { file, Path.ChangeExtension(file, ".xml"), Path.ChangeExtension(file, ".txt") })
                        if (File.Exists(part)) File.Copy(part, folder + Path.GetFileName(part), true);
                    XElement families = new XElement("families");
                    // The element gets every column of the createDataTable schema in that order;
                    // columns the local table lacks are written empty.
                    foreach (DataColumn column in createDataTable().Columns)
                        families.Add(new XElement(column.ColumnName, local.Table.Columns.Contains(column.ColumnName) ? local[column.ColumnName].ToString() : ""));
                    families.Element("c_Id").Value = cId.ToString();
                    families.Element("f_Location").Value = removeAbsolutePathForSubmitToCentral(folder + Path.GetFileName(file));
                    // A standalone setup approves a submission at once; otherwise it waits for
                    // approval with its download count reset to zero.
                    families.Element("f_status").Value = isStandalone ? "Approved" : "Awaiting Approval";
                    families.Element("f_downloads").Value = "0";
                    central.Add(families);
                }
                central.Save(centralFilePath);
                // Reloads the in-memory main library so later lookups, such as the scan for
                // matching listings, see the new items.
                dsCentralFamilies.Clear();
                dsCentralFamilies.ReadXml(centralFilePath);
                MessageBox.Show(dataGridView2.SelectedRows.Count + " listing(s) added to the main library" + (isStandalone ? "!" : ", awaiting approval!"), "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not submit the listing(s)! " + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
