/*
 * Manages family thumbnails for the form. A background task clears the local "In Use" cache
 * folder. Other code refreshes cached Thumbnail150.png copies under LocalApplicationData\CS,
 * either for one file or for every family in each available library's XML index. Another method
 * shows the selected grid row's thumbnail in pictureBox1, and others build thumbnail tiles in flow
 * layout panels as m_Controller raises events. A thumbnail is taken from a Thumbnail150.png beside
 * the family file, or made from the Windows shell thumbnail and saved there first, then copied
 * into a cache folder chosen by library and by whether the path contains "From Rejected".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using System.Runtime.InteropServices;
using System.Management;
using System.Xml.Linq;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.WindowsAPICodePack.Shell;
using System.Security.AccessControl;
using System.Security.Principal;






using Ionic.Zip;










using System.Text.RegularExpressions;
using System.Security.Cryptography;

namespace CalroNor.Ltd
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Clears the ReadOnly flag on every file under %LocalAppData%\CS\In Use and then deletes
        /// the folder recursively, because a recursive delete fails on read-only files. Every error
        /// is swallowed. If the folder is missing, GetFiles throws into the inner catch and the
        /// Exists check then skips the delete.
        /// </summary>
        private void bwCleanUpFolders_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                //cleanup the In Use folder
                string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\CS\In Use" + @"\";
                try
                {
                    string[] files = Directory.GetFiles(path, "*.*", SearchOption.AllDirectories);

                    foreach (string file in files)
                    {
                        string source_file = file;
                        // Because path already ends in a backslash, this rebuilds the same file as
                        // source_file with one extra separator, so the attributes read and changed
                        // are those of the enumerated file.
                        string destination_file = path + @"\" + source_file.Substring(path.Length);
                        FileAttributes d_attributes = File.GetAttributes(destination_file);

                        if ((d_attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            File.SetAttributes(destination_file, d_attributes ^ FileAttributes.ReadOnly);
                    }
                }
                catch { }
                // Reached even when clearing flags stopped partway, because the loop's exception
                // is caught before this point. The delete is still attempted.
                if (Directory.Exists(path))
                {
                    try
                    {
                        // A file that is still open makes the recursive delete throw, and the
                        // folder is then left in place with no message.
                        Directory.Delete(path, true);
                    }
                    catch { }
                }
            }
            catch { }

        }
        #region openpreview

        /// <summary>
        /// Makes sure one family file has a Thumbnail150.png beside it, creating one from the shell
        /// thumbnail if needed. It then copies that image over the cached copy for
        /// Variables.currentLibName, whatever the timestamps, and offers to refresh the library. A
        /// null fileName throws inside the try and ends in the error box.
        /// </summary>
        private void RefreshSingleThumbnails_DoWork(string fileName)
        {
            try{
            //Check fileName
            if(fileName.Length > 1)
            {
                if (File.Exists(fileName))
                {
                    string workingDir = System.IO.Path.GetDirectoryName(fileName);
                    // The item id is the run of digits after "CS\Data\" or a "From Rejected" folder.
                    // For "...\CS\Data\123-Door\Door.rfa" it is "123". With no match, itemId stays empty and
                    // the cache path falls back to the folder root.
                    string itemId = Regex.Match(fileName, @"(?<=(CS\\Data|From Rejected[^\\]*)\\)\d+").Value;
                    itemId = itemId.Replace(@"\", "");
                    itemId = itemId.Replace("-", "");
                    itemId = itemId.Replace("CS", "");
                    itemId = itemId.Replace("Data", "");

                    string toCopyPath = "";
                    string directoryCheckPath = "";

                    // Any library name other than the two special values is treated as a secondary
                    // library with its own cache folders. For currentLibName "Site" and
                    // "...\CS\Data\123-Door\Door.rfa", the target is
                    // "%LocalAppData%\CS\TS\Site\123\Thumbnail150.png". A "From Rejected" path
                    // would use "\CS\From Rejected-Site-\123\" instead.
                    if (Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal")
                    {
                        if (fileName.Contains("From Rejected"))
                        {
                            toCopyPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                                @"\CS\From Rejected-" + Variables.currentLibName + @"-\" + itemId + @"\Thumbnail150.png";
                            directoryCheckPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                                @"\CS\From Rejected-" + Variables.currentLibName + @"-\" + itemId + @"\";
                        }
                        else
                        {
                            toCopyPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                                @"\CS\TS\" + Variables.currentLibName + @"\" + itemId + @"\Thumbnail150.png";
                            directoryCheckPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                                @"\CS\TS\" + Variables.currentLibName + @"\" + itemId + @"\";
                        }
                    }
                    else
                    {
                        // For "isCentral" or "isLocal", the cache folders carry no library name:
                        // "\CS\From Rejected\<id>\" or "\CS\Thumbnails\<id>\".
                        if (fileName.Contains("From Rejected"))
                        {
                            toCopyPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                                @"\CS\From Rejected\" + itemId + @"\Thumbnail150.png";
                            directoryCheckPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                                @"\CS\From Rejected\" + itemId + @"\";
                        }
                        else
                        {
                            toCopyPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                                @"\CS\Thumbnails\" + itemId + @"\Thumbnail150.png";
                            directoryCheckPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                                @"\CS\Thumbnails\" + itemId + @"\";
                        }

                    }

                    // File.GetAttributes also works on folders. A working folder that is a reparse
                    // point is left alone, so nothing is written beside the file and nothing is
                    // cached.
                    if ((File.GetAttributes(workingDir) & FileAttributes.ReparsePoint) != FileAttributes.ReparsePoint)
                    {
                        // A thumbnail already saved beside the family file is reused as it is,
                        // without making a new one.
                        if (File.Exists(workingDir + @"\Thumbnail150.png"))
                        {
                            // File.Copy needs the destination folder to exist. CreateDirectory
                            // also creates any missing parent folders under CS.
                            if (!Directory.Exists(directoryCheckPath))
                            {
                                Directory.CreateDirectory(directoryCheckPath);
                            }
                            // Overwrite is true, so an older cached copy is replaced.
                            File.Copy(workingDir + @"\Thumbnail150.png", toCopyPath, true);

                        }
                        else
                        {
                            // When no saved thumbnail exists, the shell's thumbnail for the family
                            // file is saved beside it first. Later refreshes then reuse that file
                            // instead of asking the shell again.
                            var shellFile = ShellFile.FromFilePath(fileName);
                            Bitmap shellThumb = shellFile.Thumbnail.Bitmap;
                            using (FileStream fs = File.Create(workingDir + @"\Thumbnail150.png")) shellThumb.Save(fs, System.Drawing.Imaging.ImageFormat.Png); // by stream: GDI+ under Mono takes no backslash paths
                            // The bitmap is disposed only after the save has finished writing to
                            // the stream.
                            shellThumb.Dispose();

                            if (!Directory.Exists(directoryCheckPath))
                            {
                                Directory.CreateDirectory(directoryCheckPath);
                            }
                            File.Copy(workingDir + @"\Thumbnail150.png", toCopyPath, true);
                        }
                    
                    }
                }
                // Owning the box with a new TopMost form keeps the prompt above other windows.
                DialogResult dg = MessageBox.Show(new Form { TopMost = true },"Thumbnail downloaded! Do you want to refresh the library?", "CalroNor", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

               
                if (dg != System.Windows.Forms.DialogResult.Yes)
                {            
                }
                else
                {
                    // Only a Yes answer runs button12_Click, and it passes null for both sender
                    // and event args.
                    button12_Click(null, null);
                }
            }
            }
            catch (System.Exception ex)
            {
                // Any exception above, such as a failed shell thumbnail, a failed copy or a null
                // fileName, ends in this one generic message.
                MessageBox.Show(new Form { TopMost = true }, "An error occured! Could not download thumbnail!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Refreshes the cache for every library. The central index comes first, followed by each
        /// secondary index whose availability flag reads "True". Each XML index is loaded, and if
        /// it does not parse it is restored once from its newest "-restorerevitCLib" file. Then
        /// every listed family's thumbnail is cached, copying only when the thumbnail beside the
        /// family file is newer than the cached one. A failing family is skipped. A failure outside
        /// a family ends the whole refresh without a message.
        /// </summary>
        private void bwRefreshThumbnails_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                ArrayList libs = new ArrayList();

                libs.Add(centralFilePath);
                // secondaryLibLocation maps a library name to its index file path, and the same
                // name is the key into secondaryLibIsAvailable.
                foreach (DictionaryEntry entry in Variables.secondaryLibLocation)
                {
                    // The flag is compared through ToString, so a bool true and the string "True"
                    // both pass.
                    if (Variables.secondaryLibIsAvailable[entry.Key] .ToString() == "True")
                    {
                        libs.Add(entry.Value.ToString());
                    }
                }
                // i counts libraries as they are visited. The central path is always added first,
                // so i > 1 marks a secondary library and picks the secondary cache layout below.
                int i = 0;
                foreach (string libloc in libs)
                {

                    string libName = "";
                    // The library name is found by looking up the path among the secondary
                    // locations. If two names share one path, the first wins. The central index
                    // normally matches none of them and keeps an empty name.
                    foreach (DictionaryEntry entry in Variables.secondaryLibLocation)
                    {
                        if (entry.Value.ToString() == libloc)
                        {
                            libName = entry.Key.ToString();
                            break;
                        }
                    }
                    XElement doc = null;
                    bool loadFailed = true;
                    bool restored = false;
                    bool trySecondary = false;
                    string workingParent = System.IO.Path.GetDirectoryName(libloc);
                    // Family locations in the index are resolved against the "Data" folder that
                    // sits next to the index file.
                    String workingDir = workingParent + "\\Data\\";
                    i++;
                    if (i > 1)
                    {
                        trySecondary = true;
                    }
                    else
                    {
                        trySecondary = false;
                    }

                    try
                    {
                        if (IsFileLockedForReading(libloc))
                        {
                            loadFailed = true;
                        }
                        // This loop repeats the load once after a restore attempt. If the file is
                        // locked for reading, or the restore does not parse either, the loop ends
                        // without loading it.
                        while (loadFailed)
                        {
                            if (!IsFileLockedForReading(libloc))
                            {
                                try
                                {
                                    // XElement.Load parses the whole index. A parse error goes to
                                    // the catch, which may restore the file and let the loop try
                                    // the load once more.
                                    doc = XElement.Load(libloc);
                                    loadFailed = false;
                                }
                                catch
                                {
                                    // A second parse failure after one restore gives up on this
                                    // library and leaves doc null.
                                    if (restored)
                                    {
                                        break;
                                    }
                                    restored = true;
                                    // Select the folder where we’re going to search for the file
                                    var dir = new DirectoryInfo(System.IO.Path.GetDirectoryName(libloc));

                                    // Create the sort criteria
                                    var filterAndSortCriteria =
                                        from f in dir.GetFiles()
                                        where f.Name.Contains("-restorerevitCLib")
                                        orderby f.LastWriteTime descending
                                        select f;
                                    // First throws when no file in the folder contains
                                    // "-restorerevitCLib". That exception leaves this catch and
                                    // reaches the SystemException handler below, which shows the
                                    // read-only message and calls Application.Exit.
                                    FileInfo latestRestore = filterAndSortCriteria.First();
                                    try
                                    {
                                        if (File.Exists(latestRestore.FullName))
                                        {
                                            // The newest backup overwrites the index in place, and
                                            // the next pass of the loop parses it again.
                                            File.Copy(latestRestore.FullName, libloc, true);
                                        }
                                    }
                                    catch
                                    {
                                        // A failed copy gets a single retry after a 250 ms pause.
                                        // If the retry also fails, the process ends.
                                        Thread.Sleep(250);
                                        try
                                        {
                                            File.Copy(latestRestore.FullName, libloc, true);
                                        }
                                        catch
                                        {
                                            MessageBox.Show(new Form { TopMost = true }, "Corrupt library data in " + libloc + " could not re-create from restore point. Try restarting or restore from a backup!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            // Environment.Exit ends the process at once with exit
                                            // code 0, without the normal closing of forms.
                                            Environment.Exit(0);
                                        }
                                    }

                                }

                            }
                            else
                            {
                                // The index became locked between attempts, so the loop ends and
                                // this library is skipped.
                                loadFailed = false;
                            }
                        }

                    }

                    catch (System.SystemException ex)
                    {
                        // SystemException covers most runtime errors, including I/O, access and
                        // InvalidOperation errors, so the general handler below catches little.
                        // Application.Exit does not stop this method: it goes on to the null check
                        // and may continue with the next library.
                        loadFailed = false;
                        MessageBox.Show("An error occured. Application will now close! The central library is read only or you do not have permission to write to this location. Please try again or contact your administrator" + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Application.Exit();
                    }
                    catch (Exception ex)
                    {
                        loadFailed = false;
                        MessageBox.Show("An error occured. Application will now close!" + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Application.Exit();
                    }
                    // A locked or unreadable index leaves doc null, and that library is skipped.
                    if (doc == null)
                    {
                        continue;
                    }
                    // Picks every "families" element except those with f_Id "273", sorted by c_Id
                    // as an integer. The query runs when the foreach starts, outside the
                    // per-family try. A missing or non-numeric c_Id therefore throws into the
                    // outermost catch and stops the refresh of all remaining libraries.
                    IOrderedEnumerable<XElement> query =
                  from families in doc.Descendants("families")
                  where families.Element("f_Id").Value != "273"
                  orderby int.Parse(families.Element("c_Id").Value) ascending
                  select families;

                    foreach (var family in query)
                    {
                        try
                        {
                            // Entries whose resolved location is one character or shorter, or
                            // names no existing file, are skipped without a message.
                            string theLocation = getAbsoluteRelativePathNoCheck((string)family.Element("f_Location"), workingDir);
                            if (theLocation.Length > 1)
                            {
                                if (File.Exists(theLocation))
                                {
                                    string workingDir2 = Path.GetDirectoryName(theLocation);
                                    string itemId = "";
                                    // The cache id comes from the digits in the path. For libName
                                    // "Site" and "...\From Rejected-Site-\45\X.rfa", the match is
                                    // "From Rejected-Site-\45". Removing "\", "From Rejected",
                                    // "Site" and "-" in turn leaves "45".
                                    if (workingDir2.Contains("From Rejected"))
                                    {
                                        if (workingDir2.Contains("From Rejected-" + libName + "-"))
                                        {
                                            itemId = Regex.Match(theLocation, @"From Rejected-" + Regex.Escape(libName) + @"-\\\d+").Value;
                                            itemId = itemId.Replace(@"\", "");
                                            itemId = itemId.Replace("From Rejected", "");
                                            itemId = itemId.Replace(libName, "");
                                            itemId = itemId.Replace("-", "");
                                            itemId = itemId.Replace("CS", "");
                                        }
                                        else
                                        {
                                            // For an unnamed rejected folder, "...\From
                                            // Rejected\45\X.rfa" matches "From Rejected\45".
                                            // Removing the backslash and "From Rejected" leaves
                                            // "45".
                                            itemId = Regex.Match(theLocation, @"From Rejected\\\d+").Value;
                                            itemId = itemId.Replace(@"\", "");
                                            itemId = itemId.Replace("From Rejected", "");
                                            itemId = itemId.Replace("CS", "");
                                        }
                                    }
                                    else
                                    {
                                        // The digits must be followed by a hyphen.
                                        // "...\CS\Data\123-Door\Door.rfa" matches "CS\Data\123-",
                                        // and removing "\", "-", "CS" and "Data" leaves "123". A
                                        // folder with no hyphen gives an empty id.
                                        itemId = Regex.Match(theLocation, @"CS\\\Data\\\d+-").Value;
                                        itemId = itemId.Replace(@"\", "");
                                        itemId = itemId.Replace("-", "");
                                        itemId = itemId.Replace("CS", "");
                                        itemId = itemId.Replace("Data", "");
                                    }



                                    string toCopyPath = "";
                                    string directoryCheckPath = "";
                                    // The cache layout here depends on the library's position in
                                    // the list, while the single-file refresh and the preview use
                                    // Variables.currentLibName. Both must produce the same folders
                                    // for the preview to find these copies.
                                    if (trySecondary)
                                    {
                                        if (theLocation.Contains("From Rejected"))
                                        {
                                            toCopyPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                                            @"\CS\From Rejected-" + libName + @"-\" + itemId + @"\Thumbnail150.png";
                                            directoryCheckPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                                                @"\CS\From Rejected-" + libName + @"-\" + itemId + @"\";
                                        }
                                        else
                                        {
                                            toCopyPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                                            @"\CS\TS\" + libName + @"\" + itemId + @"\Thumbnail150.png";
                                            directoryCheckPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                                                @"\CS\TS\" + libName + @"\" + itemId + @"\";
                                        }
                                    }
                                    else
                                    {
                                        if (theLocation.Contains("From Rejected"))
                                        {
                                            toCopyPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                                               @"\CS\From Rejected\" + itemId + @"\Thumbnail150.png";
                                            directoryCheckPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                                               @"\CS\From Rejected\" + itemId + @"\";
                                        }
                                        else
                                        {
                                            toCopyPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                                        @"\CS\Thumbnails\" + itemId + @"\Thumbnail150.png";
                                            directoryCheckPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                                                @"\CS\Thumbnails\" + itemId + @"\";
                                        }
                                    }
                                    // Reparse-point folders are skipped, as in the single-file
                                    // refresh.
                                    if ((File.GetAttributes(workingDir2) & FileAttributes.ReparsePoint) != FileAttributes.ReparsePoint)
                                    {
                                        if (File.Exists(workingDir2 + @"\Thumbnail150.png"))
                                        {
                                            // If the thumbnail beside the file is not newer than
                                            // the cached copy by last-write time, the cache is
                                            // left unchanged. An equal timestamp also counts as
                                            // current.
                                            DateTime savedThumbDateTime = File.GetLastWriteTime(workingDir2 + @"\Thumbnail150.png");
                                            if (File.Exists(toCopyPath))
                                            {
                                                DateTime cachedThumbDateTime = File.GetLastWriteTime(toCopyPath);
                                                if (savedThumbDateTime > cachedThumbDateTime)
                                                {
                                                    File.Copy(workingDir2 + @"\Thumbnail150.png", toCopyPath, true);
                                                }

                                            }
                                            else
                                            {
                                                // The folder is created only on this path, because
                                                // an existing cached file means its folder already
                                                // exists.
                                                if (!Directory.Exists(directoryCheckPath))
                                                {
                                                    Directory.CreateDirectory(directoryCheckPath);
                                                }
                                                File.Copy(workingDir2 + @"\Thumbnail150.png", toCopyPath, true);

                                            }

                                        }
                                        else
                                        {
                                            // With no thumbnail beside the family, the shell
                                            // thumbnail is written there, so the library folder
                                            // needs write access. Any failure is caught for this
                                            // family alone.
                                            var shellFile = ShellFile.FromFilePath(theLocation);
                                            Bitmap shellThumb = shellFile.Thumbnail.Bitmap;
                                            using (FileStream fs = File.Create(workingDir2 + @"\Thumbnail150.png")) shellThumb.Save(fs, System.Drawing.Imaging.ImageFormat.Png); // by stream: GDI+ under Mono takes no backslash paths
                                            shellThumb.Dispose();

                                            if (!Directory.Exists(directoryCheckPath))
                                            {
                                                Directory.CreateDirectory(directoryCheckPath);
                                            }
                                            File.Copy(workingDir2 + @"\Thumbnail150.png", toCopyPath, true);
                                        }

                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// These match AddImage(string, int) and ShowMore(int), which is the shape Control.Invoke
        /// needs to re-run those calls on the UI thread.
        /// </summary>
        private delegate void DelegateAddImage(string fileName, int rowIndex);
        private delegate void DelegateAddShowMore(int rowIndex);

        private void m_Controller_OnStart(object sender, ThumbnailControllerEventArgs e)
        {

            ChangeEnabled();

        }

        /// <summary>
        /// AddImage moves itself to the UI thread, so this handler can be raised from the
        /// controller's thread.
        /// </summary>
        private void m_Controller_OnAdd(object sender, ThumbnailControllerEventArgs e)
        {
            AddImage(e.ImageFilename, e.rowIndex);
            this.Invalidate();
        }

        private void m_Controller_OnShowMore(object sender, ThumbnailControllerEventArgs e)
        {
            ShowMore(e.rowIndex);
            this.Invalidate();
        }

        /// <summary>
        /// Moves itself to the UI thread, then shows the done status, disables Cancel with its
        /// inactive image and calls ChangeEnabled. AddFolder sets these controls the other way.
        /// </summary>
        private void m_Controller_OnEnd(object sender, ThumbnailControllerEventArgs e)
        {
            if (this.InvokeRequired)
            {

                this.Invoke(new ThumbnailControllerEventHandler(m_Controller_OnEnd), new object[] { sender, e });
                return;
            }

            progressImg.BackgroundImage = CalroNor.Ltd.Properties.Resources.Status_Done_38x23;

            progressImg.Visible = true;
            btnCancel.Enabled = false;
            ChangeEnabled();
            btnCancel.BackgroundImage = CalroNor.Ltd.Properties.Resources.Button_Cancel_Down_91x23;

        }

        /// <summary>
        /// Adds a link after the tiles saying how many are shown. The link area starts after
        /// "Displaying first ", the digits and ". ". For rowIndex 100 the digits take 3 characters,
        /// so the link covers 21 characters from position 22, which is exactly "Click to show
        /// more...".
        /// </summary>
        private void ShowMore(int rowIndex)
        {
            try
            {
                if (this.InvokeRequired)
                {

                    this.Invoke(m_AddShowMoreDelegate, new object[] { rowIndex });
                    return;
                }
                //Add the link to the layout
                LinkLabel linkLabel1 = new LinkLabel();
                int length = rowIndex.ToString().Length;
                linkLabel1.Links.Add(19 + length, 21);
                linkLabel1.Text = "Displaying first " + rowIndex + ". Click to show more...";
                linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);
                Font myFont = new Font("Arial", 20, FontStyle.Italic, GraphicsUnit.Pixel);

                linkLabel1.Width = flowLayoutPanel1.Width;
                linkLabel1.TextAlign = ContentAlignment.BottomCenter;
                linkLabel1.Font = myFont;
                linkLabel1.LinkColor = Color.White;
                linkLabel1.ForeColor = Color.LightBlue;
                // The final width is 50 pixels narrower than the panel.
                linkLabel1.Width = flowLayoutPanel1.Width - 50;

                // A flow break after the link makes any later tile start on a new row.
                flowLayoutPanel1.SetFlowBreak(linkLabel1, true);
                flowLayoutPanel1.Controls.Add(linkLabel1);

            }
            catch { }
        }

        /// <summary>
        /// The clicked link removes itself before AddFolder runs, so only one "show more" link
        /// stays in the panel.
        /// </summary>
        void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkLabel ll = (LinkLabel)sender;
            flowLayoutPanel1.Controls.Remove(ll);

            AddFolder();
        }

        /// <summary>
        /// Starts the controller on dataGridView2 and switches the status image and the Cancel
        /// button to their active state until OnEnd resets them.
        /// </summary>
        private void AddFolder()
        {
            m_Controller.AddFolder(dataGridView2);
            progressImg.BackgroundImage = CalroNor.Ltd.Properties.Resources.Status_DownloadThumbs_155x23;

            progressImg.Visible = true;
            btnCancel.BackgroundImage = CalroNor.Ltd.Properties.Resources.Button_Cancel_Active_91x23;
            btnCancel.Enabled = true;
        }

        /// <summary>
        /// Shows the selected row's thumbnail. The cached path uses the row's c_Id, while the
        /// refresh methods name cache folders after digits parsed from the file path. The two match
        /// only when the folder number equals c_Id. Errors such as no current row are swallowed and
        /// the picture stays as it was.
        /// </summary>
        private void bwDrawPictureBox_DoWork(object sender, DoWorkEventArgs e)
        {
            // The grid and the picture box belong to the UI thread, so the work is handed to it.
            if (this.InvokeRequired)
            {
                this.Invoke(new DoWorkEventHandler(bwDrawPictureBox_DoWork), new object[] { sender, e });
                return;
            }
            try
            {
                // _dataColumns maps a column name to its index in the grid.
                string uniqueID = dataGridView2.CurrentRow.Cells[Convert.ToInt32(_dataColumns["c_Id"])].Value.ToString();

                string fileName = "";
                string absFilename = "";
                string myLocation = dataGridView2.CurrentRow.Cells[Convert.ToInt32(_dataColumns["Location"])].Value.ToString();
                if (Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal")
                {
                    if (myLocation.Contains("From Rejected"))
                    {
                        fileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                            @"\CS\From Rejected-" + Variables.currentLibName + @"-\" + uniqueID + @"\Thumbnail150.png";
                        // A secondary library resolves locations against the Data folder next to
                        // its index file. The central and local libraries resolve against
                        // centralFileStoreFilePath.
                        absFilename = getAbsoluteRelativePath(dataGridView2.CurrentRow.Cells[Convert.ToInt32(_dataColumns["Location"])].Value.ToString(), System.IO.Path.GetDirectoryName(Variables.secondaryLibLocation[Variables.currentLibName].ToString()) + @"\Data\");
                    }
                    else
                    {
                        fileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                            @"\CS\TS\" + Variables.currentLibName + @"\" + uniqueID + @"\Thumbnail150.png";
                        absFilename = getAbsoluteRelativePath(dataGridView2.CurrentRow.Cells[Convert.ToInt32(_dataColumns["Location"])].Value.ToString(), System.IO.Path.GetDirectoryName(Variables.secondaryLibLocation[Variables.currentLibName].ToString()) + @"\Data\");
                    }

                }
                else
                {
                    if (myLocation.Contains("From Rejected"))
                    {
                        fileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                            @"\CS\From Rejected\" + uniqueID + @"\Thumbnail150.png";
                        absFilename = getAbsoluteRelativePath(dataGridView2.CurrentRow.Cells[Convert.ToInt32(_dataColumns["Location"])].Value.ToString(), centralFileStoreFilePath);
                    }
                    else
                    {
                        fileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                            @"\CS\Thumbnails\" + uniqueID + @"\Thumbnail150.png";
                        absFilename = getAbsoluteRelativePath(dataGridView2.CurrentRow.Cells[Convert.ToInt32(_dataColumns["Location"])].Value.ToString(), centralFileStoreFilePath);
                    }
                    
                }


                string status = dataGridView2.CurrentRow.Cells[Convert.ToInt32(_dataColumns["Status"])].Value.ToString();
                // The cached copy is used only when it exists and isCentralLib is true. Otherwise
                // the thumbnail is taken from the shell for the family file itself.
                if (System.IO.File.Exists(fileName) && isCentralLib)
                {


                    // Rejected rows whose resolved path contains both "\From Rejected" and "Local"
                    // skip the cache even when a cached copy exists.
                    if(status == "Rejected" && absFilename.Contains(@"\From Rejected") && absFilename.Contains("Local"))
                    {
                        
                        var shellFile = ShellFile.FromFilePath(getAbsoluteRelativePath(dataGridView2.CurrentRow.Cells[Convert.ToInt32(_dataColumns["Location"])].Value.ToString(), centralFileStoreFilePath));

                        Bitmap shellThumb = shellFile.Thumbnail.Bitmap;
                        pictureBox1.Image = shellThumb;
                    }
                    else
                    {

                        // ReadWrite sharing lets the refresh workers overwrite the cached
                        // thumbnail while it is open here. The bitmap is a copy, so the stream can
                        // be closed.
                        System.IO.FileStream fs = System.IO.File.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
                        Bitmap bmp;
                        using (Image streamed = Image.FromStream(fs)) bmp = new Bitmap(streamed);
                        pictureBox1.Image = bmp;
                        fs.Close();
                    }
                }
                else
                {
                    // This shell lookup also covers rows whose cache has not been filled yet.
                    var shellFile = ShellFile.FromFilePath(absFilename);

                    Bitmap shellThumb = shellFile.Thumbnail.Bitmap;
                    pictureBox1.Image = shellThumb;
                }
            }catch(Exception ex){

            }
            
           
        }

        /// <summary>
        /// Owner-draws each tree node. The background rectangle starts 2 pixels left and runs 100
        /// pixels past the measured text. The selected node is bold on ActiveCaption with
        /// ControlLightLight text. Nodes named as one of the six section headings are bold, and the
        /// node whose text is "My Rejected" is drawn in dark grey.
        /// </summary>
        private void treeView1_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            Font font = e.Node.NodeFont ?? e.Node.TreeView.Font;

            Size size = TextRenderer.MeasureText(e.Node.Text, font);
            Rectangle bounds = new Rectangle(e.Bounds.X-2, e.Bounds.Y, size.Width+100, e.Bounds.Height);

            Color foreColor = SystemColors.ControlLightLight;
            Color backColor = e.Node.BackColor;

            if (e.Node == e.Node.TreeView.SelectedNode )
            {
                font = new Font(e.Node.NodeFont ?? e.Node.TreeView.Font, FontStyle.Bold);
                if ((e.State & TreeNodeStates.Focused) != 0)
                {
                    backColor = SystemColors.ActiveCaption;
                    foreColor = SystemColors.ControlLightLight;
                }
                else
                {
                    backColor = SystemColors.ActiveCaption;
                    foreColor = SystemColors.ControlLightLight;
                }
            }
            else
            {
                // This node is matched by its Text, while the section headings below are matched
                // by Name.
                if (e.Node.Text == "My Rejected")
                {
                    Color c = Color.FromArgb(60, 60, 60);
                    foreColor = c;
                }
                if(e.Node.Name == "SHARED LIBRARIES" || e.Node.Name == "LOCAL PC" || e.Node.Name == "GROUPS" ||
                e.Node.Name == "MODERATED" || e.Node.Name == "PROJECT" || e.Node.Name == "REFERENCE")
                {
                    font = new Font(e.Node.NodeFont ?? e.Node.TreeView.Font, FontStyle.Bold);
                }
                else
                {
                    font = new Font(e.Node.NodeFont ?? e.Node.TreeView.Font, FontStyle.Regular);
                }
            }

            // A node with no BackColor of its own takes the tree's background colour, so a
            // Color.Empty brush is never used.
            if (backColor == Color.Empty)
                backColor = e.Node.TreeView.BackColor;

            
                SolidBrush backBrush = new SolidBrush(backColor);
                e.Graphics.FillRectangle(backBrush, bounds);

                Rectangle textRect = bounds;

                //Paint text
                TextRenderer.DrawText(e.Graphics, e.Node.Text, font, textRect, foreColor, TextFormatFlags.Default);
                //Free resources
                backBrush.Dispose();
        }

        

        private void Form1_Load(object sender, EventArgs e)
        {
        }

       

        /// <summary>
        /// Only sets m_Controller.CancelScanning, so stopping the scan is left to the controller.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            m_Controller.CancelScanning = true;
        }

        /// <summary>
        /// Adds one 120×170 ImageViewer tile to flowLayoutPanel1 on the UI thread. The tile gets a
        /// tooltip with the file name without extension, the click, key and context-menu handlers,
        /// and the form's size-change event. The tile for row 0 becomes the active viewer and
        /// selects the first grid row. Errors are swallowed, so a failing tile is simply missing.
        /// </summary>
        private void AddImage(string imageFilename, int rowIndex)
        {

            try
            {

                if (this.InvokeRequired)
                {

                    this.Invoke(m_AddImageDelegate, new object[] { imageFilename, rowIndex });
                    return;
                }

                ImageViewer imageViewer = new ImageViewer();
                imageViewer.Dock = DockStyle.None; // docked tiles break the scrolling of Mono's FlowLayoutPanel
                imageViewer.LoadImage(imageFilename, 120, 170, rowIndex, dataGridView2);
                ToolTip ImageToolTip = new ToolTip();
                ImageToolTip.SetToolTip(imageViewer, Path.GetFileNameWithoutExtension(imageFilename));

                imageViewer.Width = 120;
                imageViewer.Height = 170;
                imageViewer.IsThumbnail = true;
                imageViewer.MouseClick += new MouseEventHandler(imageViewer_MouseClick);
                imageViewer.KeyDown += new KeyEventHandler(DataGridView_KeyDown);
                imageViewer.ContextMenuStrip = contextMenuStrip1;
                // Each tile subscribes to OnImageSizeChanged, so one size change reaches every
                // tile added this way.
                this.OnImageSizeChanged += new ThumbnailImageEventHandler(imageViewer.ImageSizeChanged);
                flowLayoutPanel1.Controls.Add(imageViewer);

                if (rowIndex == 0)
                {
                    //Activate the first one
                    imageViewer.IsActive = true;
                    m_ActiveImageViewer = imageViewer;
                    if (dataGridView2.RowCount > 0)
                    {
                        // Clearing CurrentCell first makes the next assignment a real change, even
                        // when row 0 was already current. Cells[1] needs the grid to have at least
                        // two columns.
                        dataGridView2.CurrentCell = null;
                        dataGridView2.CurrentCell = dataGridView2.Rows[rowIndex].Cells[1];
                        dataGridView2.Rows[rowIndex].Selected = true;
                    }
                }

            }
            catch { }
        }
        /// <summary>
        /// The same UI-thread pattern as AddImage, for 70×70 dashBoardViewer tiles in
        /// flowLayoutPanel2. It uses an Action&lt;string, string&gt; for Invoke, and it wires no
        /// handlers, adds no tooltip and makes no tile active.
        /// </summary>
        private void AddImageDashBoard(string imageFilename, string filename)
        {

            try
            {

                if (this.InvokeRequired)
                {

                    this.Invoke(new Action<string, string>(AddImageDashBoard), new object[] { imageFilename, filename });
                    return;
                }
                dashBoardViewer imageViewer = new dashBoardViewer();
                imageViewer.Dock = DockStyle.None; // docked tiles break the scrolling of Mono's FlowLayoutPanel
                imageViewer.LoadImageDashBoard(imageFilename, 70, 70, filename);

                imageViewer.Width = 70;
                imageViewer.Height = 70;
                imageViewer.IsThumbnail = true;
                flowLayoutPanel2.Controls.Add(imageViewer);

            }
            catch { }
        }

    }
}
