/*
 * Drives the desktop main window through reflection to test the local and shared library features.
 * Each test opens a prepared library, calls the window's own handlers by name, then checks the
 * grid, the library XML on disk, copied files and the texts of any modal windows. A timer started
 * in the constructor looks for new modal forms every 100 ms. It records each form's message or
 * title in dialogs, then lets the test's answer function click a button or else closes the form,
 * so calls that show a modal box return instead of blocking. Dispose stops that timer, closes
 * leftover forms and clears the static shared-library tables so the next test in the collection
 * starts from the prepared state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using CalroNor.Ltd;
using Ionic.Zip;
using Xunit;
using RootStorage = OpenMcdf.RootStorage;

namespace CalroNor.Tests
{
    /// <summary>
    /// Adding files to the local library, downloads, drag-out, refresh, delete, export, backup and print, through the
    /// main window behind the licence step; modal windows are answered by a timer.
    /// </summary>
    [Collection("Desktop")]
    public class LocalLibraryTests : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread and keeps firing while a modal loop
        /// pumps messages; that is what lets it reach boxes shown from inside a called handler.
        /// </summary>
        private readonly Timer watch = new Timer { Interval = 100 };
        /// <summary>
        /// Texts of every modal form seen, in order of appearance; tests compare the whole list, so
        /// a missing or extra box fails them.
        /// </summary>
        private readonly List<string> dialogs = new List<string>();
        /// <summary>
        /// HashSet.Add returns false for a form already seen, so a modal form that stays open
        /// across several ticks is recorded and answered only once.
        /// </summary>
        private readonly HashSet<Form> seen = new HashSet<Form>();
        /// <summary>
        /// Set per test: return true when the form has been handled, for example by clicking a
        /// button; false makes the timer close the form.
        /// </summary>
        private Func<Form, bool> answer = f => false;
        private DesktopLibrary lib;
        private DataGridView grid;

        public LocalLibraryTests()
        {
            watch.Tick += (s, e) =>
            {
                // ToList takes the matches before the loop runs, and the Where clause also marks
                // each form as seen.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && seen.Add(f)).ToList())
                {
                    // Message boxes keep their text in the private msgbox_text field; other forms,
                    // which lack it, fall back to their title.
                    dialogs.Add(f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as string ?? f.Text);
                    // BeginInvoke defers the answer until this tick returns, so a click that
                    // closes the form or opens the next modal box does not run inside the timer
                    // handler.
                    f.BeginInvoke(new Action(() => { if (!answer(f)) f.Close(); }));
                }
            };
            watch.Start();
        }

        public void Dispose()
        {
            watch.Dispose();
            // Every form but the main window is closed here; the main window goes with lib.Dispose
            // below.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != lib.Window).ToList()) f.Close();
            // These tables are static on Variables, so without clearing them one test's secondary
            // library would still be registered in the next.
            foreach (Hashtable h in new[] { Variables.secondaryLibLocation, Variables.secondaryLibReadOnly, Variables.secondaryLibType, Variables.secondaryLibIsLoaded, Variables.secondaryLibIsAvailable, Variables.secondaryDownloadsHashDownloadValue }) h.Clear();
            Variables.showWhatsNext = true;
            lib.Dispose();
        }

        /// <summary>
        /// A library a test built beforehand is reused, as the secondary-library test does, so role
        /// and view only apply while lib is still null.
        /// </summary>
        private void Open(string role = "User", string view = "localL")
        {
            lib = lib ?? new DesktopLibrary(role, view);
            lib.Open();
            grid = lib.Get<DataGridView>("dataGridView2");
        }

        private object Call(string method, params object[] args)
        {
            // Looks the member up on Form1 whatever its access, so handlers and private helpers
            // can be run on the open window; an unknown name leaves GetMethod null and the Invoke
            // throws.
            return typeof(Form1).GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Invoke(lib.Window, args);
        }

        private static bool Click(Form f, string text)
        {
            // Captions may carry an ampersand for the access key, so it is stripped before
            // comparing; First throws when no button matches, and the true result lets it end an
            // answer expression.
            f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
            return true;
        }

        private string[] Names()
        {
            // Sorted so the assertions do not depend on the grid's row order.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["tbName"].Value).OrderBy(n => n).ToArray();
        }

        private void Select(params string[] names)
        {
            DataGridViewRow[] rows = grid.Rows.Cast<DataGridViewRow>().Where(r => names.Contains((string)r.Cells["tbName"].Value)).ToArray();
            // The current row becomes the last matching row in grid order; Last throws when no
            // name matches, and the rows are selected only after the current cell moves.
            grid.CurrentCell = rows.Last().Cells["tbName"];
            foreach (DataGridViewRow row in rows) row.Selected = true;
        }

        // A family file as Revit writes it: a compound file whose BasicFileInfo stream names the build.
        private string Family(string path, string build)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var root = RootStorage.Create(path))
            using (var stream = root.CreateStream("BasicFileInfo"))
            {
                // The stream holds UTF-16 text, one CRLF-ended line per field, with the whole
                // build string after the label, e.g. Autodesk Revit 2014 (Build:
                // 20130308_1515(x64)).
                byte[] data = Encoding.Unicode.GetBytes("Worksharing: Not enabled\r\nRevit Build: " + build + "\r\n");
                stream.Write(data, 0, data.Length);
            }
            return path;
        }

        private DataRow LocalRow(string name)
        {
            DataSet saved = new DataSet();
            // Reads the saved library file rather than the grid, so assertions see what was
            // written to disk.
            saved.ReadXml(lib.LocalLib);
            // The name goes into the filter between apostrophes, so it must not contain one;
            // SingleOrDefault gives null when the row is absent and throws on duplicates.
            return saved.Tables[0].Select("f_Name = '" + name + "'").SingleOrDefault();
        }

        private static string Downloads(string file, string cId)
        {
            // Returns the f_downloads text of the families entry with that c_Id, or null when
            // there is none.
            return XElement.Load(file).Elements("families").Where(f => f.Element("c_Id").Value == cId).Select(f => f.Element("f_downloads").Value).SingleOrDefault();
        }

        [Fact]
        public void AddFilesAndAFolder_ListsThemInTheLocalLibraryWithWhatTheFilesTell()
        {
            Open();
            // Only the next-step box is answered with OK; any other modal form is closed by the
            // timer.
            answer = f => f is WhatNext && Click(f, "OK");
            // Door is added as a single file and Window through its folder, where Window.xml
            // supplies the category and notes.txt is not listed; Chair is already in the prepared
            // library.
            string door = Family(lib.Root + "/in/Door.rfa", "Autodesk Revit Architecture 2011 (Build: 20100326_1700(x64))");
            Family(lib.Root + "/in/set/Window.rfa", "Autodesk Revit 2014 (Build: 20130308_1515(x64))");
            File.WriteAllText(lib.Root + "/in/set/Window.xml", "<entry><category><term>Windows</term><scheme>adsk:revit</scheme></category></entry>");
            File.WriteAllText(lib.Root + "/in/set/notes.txt", "notes");

            Call("AddToLocalLibrary", (object)new[] { door });
            Call("AddToLocalLibrary", (object)new[] { lib.Root + "/in/set" });

            Assert.Equal(new[] { "Chair", "Door", "Window" }, Names());
            Assert.Equal("3 Library items", lib.Get<Label>("numRowsLbl").Text);
            Assert.Equal("localL", lib.Get<TreeView>("treeView1").SelectedNode.Name);
            DataRow row = LocalRow("Door");
            // The build line gives version, product and build: Autodesk Revit Architecture 2011
            // (Build: 20100326_1700(x64)) becomes Revit 2011, Architecture and 20100326_1700(x64).
            Assert.Equal(new object[] { "Revit 2011", "Architecture", "20100326_1700(x64)", "Family", "Missing Basic Info", "Ann Lee", door, "0" },
                new[] { "f_Version", "f_Product", "f_Build", "f_DocType", "f_status", "f_author", "f_Location", "c_Id" }.Select(c => row[c].ToString()));
            row = LocalRow("Window");
            // Window's build line has no word between Revit and the year, so its product is
            // <Unknown>.
            Assert.Equal(new[] { "Windows", "Revit 2014", "<Unknown>", "20130308_1515(x64)" }, new[] { "f_Category", "f_Version", "f_Product", "f_Build" }.Select(c => row[c].ToString()));
            Assert.Equal(new[] { "What next?", "What next?" }, dialogs);
        }

        [Fact]
        public void DropOntoTheGrid_AsksAboutBackupFilesAndAddsTheOthers()
        {
            Open("User", "mainL");
            // The backup question is answered with Continue and the next-step box with OK.
            answer = f => f is backupFilesFound ? Click(f, "Continue") : f is WhatNext && Click(f, "OK");
            string door = Family(lib.Root + "/in/Door.rfa", "Autodesk Revit Architecture 2012 (Build: 20110309_2315(x64))");
            string backup = Family(lib.Root + "/in/Door.0001.rfa", "Autodesk Revit Architecture 2012 (Build: 20110309_2315(x64))");

            // The drop handler is called directly with a file-drop data object; Door.0001.rfa is
            // the one the backup question concerns and it is left out.
            Call("dataGridView2_DragDrop", grid, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { door, backup }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

            Assert.Equal(new[] { "Backup files found", "What next?" }, dialogs);
            Assert.Equal(new[] { "Chair", "Door" }, Names());
            // The drop happens while mainL is showing, yet the family is saved in the local
            // library file.
            Assert.Equal("Revit 2012", LocalRow("Door")["f_Version"]);
            Assert.Null(LocalRow("Door.0001"));
        }

        [Fact]
        public void DownloadSelected_CopiesTheFilesAndCountsEachDownload()
        {
            Open("User", "mainL");
            // A text file beside the family in listing 274's Data folder is expected to be copied
            // with it.
            File.WriteAllText(lib.CentralData + "1-274-Doors-5/Door Single.txt", "Type,Width");
            Select("Door Single", "Window Fixed");

            // With two families the copies go under CS Downloads by version and category; with
            // one, as below, straight into the chosen folder.
            Call("DownloadSelected", lib.Root + "/out");

            Assert.True(File.Exists(lib.Root + "/out/CS Downloads/Revit 2013/Doors/Door Single.rfa"));
            Assert.True(File.Exists(lib.Root + "/out/CS Downloads/Revit 2013/Doors/Door Single.txt"));
            Assert.True(File.Exists(lib.Root + "/out/CS Downloads/Revit 2012/Windows/Window Fixed.rfa"));
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is ShowFilesForm);
            Select("Door Single");
            Call("DownloadSelected", lib.Root + "/out");

            Assert.True(File.Exists(lib.Root + "/out/Door Single.rfa"));
            string downloads = lib.Root + "/share/CS/revitDownloads.xml";
            // c_Id 1 starts at 5, as the preview test shows, and both downloads of Door Single
            // count: 5 + 2 = 7.
            Assert.Equal(new[] { "7", "274" }, new[] { Downloads(downloads, "1"), Downloads(downloads, "2") });
            // The grid cell shows the new count without a reload.
            Assert.Equal("7", grid.CurrentRow.Cells["tbdownloads"].FormattedValue);
        }

        [Fact]
        public void DraggingThePreviewOut_CopiesTheShownFileOnceAndCountsIt()
        {
            Open("User", "mainL");
            Select("Window Fixed", "Door Single");
            // The preview shows the current row's family, which is Door Single as the copied file
            // below proves.
            Call("showPreview", null, EventArgs.Empty);
            PictureBox preview = lib.Get<PictureBox>("pictureBox1");
            // Mono's X11 drag runs until the mouse button is released: the release waits in the window's queue.
            MethodInfo post = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
                .Single(m => m.Name == "PostMessage" && m.GetParameters()[0].ParameterType == typeof(IntPtr));
            // Deleted first so the read below can only see the copy this drag writes.
            string temp = Path.Combine(Path.GetTempPath(), "Door Single.rfa");
            File.Delete(temp);

            // Two messages go into the preview's queue before the drag starts, so the drag loop
            // finds a release waiting and returns; the message type is taken from PostMessage's
            // own parameter.
            for (int i = 0; i < 2; i++) post.Invoke(null, new object[] { preview.Handle, Enum.ToObject(post.GetParameters()[1].ParameterType, 0x202), IntPtr.Zero, IntPtr.Zero });
            Call("pictureBox1_MouseDown", preview, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            // DoEvents runs what is left in the queue before the file is checked.
            Application.DoEvents();

            Assert.Equal("Door Single", File.ReadAllText(temp));
            File.Delete(temp);
            string downloads = lib.Root + "/share/CS/revitDownloads.xml";
            // Only the dragged family is counted: c_Id 1 goes from 5 to 6, and c_Id 2 still has no
            // entry.
            Assert.Equal(new[] { "6", null }, new[] { Downloads(downloads, "1"), Downloads(downloads, "2") });
        }

        [Fact]
        public void RefreshSelectAllAndDelete_WorkOnTheLocalLibrary()
        {
            Open();
            // Appends a copy of the last entry, with f_Id 275 and Stool in place of Chair,
            // straight into the saved XML, so only the refresh button can bring it into the grid.
            File.WriteAllText(lib.LocalLib, File.ReadAllText(lib.LocalLib).Replace("</NewDataSet>",
                XElement.Load(lib.LocalLib).Elements("families").Last().ToString().Replace("<f_Id>274</f_Id>", "<f_Id>275</f_Id>").Replace("Chair", "Stool") + "</NewDataSet>"));

            Call("button12_Click", null, EventArgs.Empty);
            Call("selectAllMenuItem_Click", null, EventArgs.Empty);

            Assert.Equal(new[] { "Chair", "Stool" }, Names());
            Assert.Equal(2, grid.SelectedRows.Count);
            // Every modal form, the delete confirmation included, is answered with Yes.
            answer = f => Click(f, "Yes");
            Select("Chair");
            Call("deleteToolStripMenuItem_Click", null, EventArgs.Empty);

            Assert.Equal(new[] { "Stool" }, Names());
            Assert.Null(LocalRow("Chair"));
            // Deleting drops the listing from the library file but leaves the family file on disk.
            Assert.True(File.Exists(lib.Root + "/local/Chair.rfa"));
        }

        [Fact]
        public void Export_WritesTheSelectedListingsAndTheirFilesAsALibrary()
        {
            Open("Administrator", "mainL");
            Select("Door Single", "Desk");

            Call("ExportSelected", lib.Root + "/export");

            XElement exported = XElement.Load(lib.Root + "/export/revitCLib.xml");
            // Locations in the exported XML are relative, ...\\ plus the listing id folder, e.g.
            // ...\\274\\Door Single.rfa, and the file itself is copied to Data/274.
            Assert.Equal(new[] { "...\\274\\Door Single.rfa", "...\\277\\Desk.rfa" }, exported.Elements("families").Select(f => f.Element("f_Location").Value).OrderBy(l => l));
            Assert.Equal("Door Single", File.ReadAllText(lib.Root + "/export/Data/274/Door Single.rfa"));
            // The export reports in one message box whose text starts with the listing count.
            Assert.StartsWith("2 listing(s) exported", dialogs.Single());
        }

        [Fact]
        public void Backup_ZipsTheMainLibraryWithItsFiles()
        {
            Open("Administrator", "mainL");

            Call("BackupLibrary", lib.Root + "/backup.zip");

            using (ZipFile zip = ZipFile.Read(lib.Root + "/backup.zip"))
                Assert.Superset(new HashSet<string> { "revitCLib.xml", "revitDownloads.xml", "Data/1-274-Doors-5/Door Single.rfa" }, new HashSet<string>(zip.EntryFileNames));
            Assert.StartsWith("Library backed up to", dialogs.Single());
        }

        [Fact]
        public void PrintPreview_LaysTheGridOutOnAPage()
        {
            Open("User", "mainL");

            Call("printPreviewToolStripMenuItem_Click", null, EventArgs.Empty);

            // Without printers the preview is refused with a message; the page is still laid out
            // below by calling PrintPage directly.
            if (PrinterSettings.InstalledPrinters.Count == 0) Assert.Equal(new[] { "No printers are installed." }, dialogs);
            using (Bitmap page = new Bitmap(850, 1100))
            using (Graphics g = Graphics.FromImage(page))
            {
                // A page of 850 by 1100 hundredths of an inch with 50-unit margins, drawn onto a
                // bitmap instead of a printer.
                PrintPageEventArgs e = new PrintPageEventArgs(g, new Rectangle(50, 50, 750, 1000), new Rectangle(0, 0, 850, 1100), null);
                typeof(PrintDGV).GetMethod("PrintPage", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { null, e });
                Assert.False(e.HasMorePages);
                // The static rowIndex reaches the row count when every row fit on this one page,
                // in line with HasMorePages being false.
                Assert.Equal(grid.Rows.Count, typeof(PrintDGV).GetField("rowIndex", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
            }
        }

        [Fact]
        public void AFileAlreadyInTheLibrary_IsNotAddedAgain()
        {
            Open();

            // Called with a path already stored in the library; the duplicate comes back as a
            // message in the returned list.
            ArrayList errors = (ArrayList)Call("SetDataContext", new[] { lib.Root + "/local/Chair.rfa" }, false, 0);

            Assert.Equal(new[] { lib.Root + "/local/Chair.rfa is already in the library" }, errors.Cast<string>());
            Assert.Equal(new[] { "Chair" }, Names());
        }

        [Fact]
        public void BackupFilesFound_CancelAddsNothing()
        {
            Open();
            // Every modal form, the backup question included, is closed without a button; that
            // adds neither file, though the next-step box still appears.
            answer = f => false;
            string door = Family(lib.Root + "/in/Door.rfa", "Autodesk Revit Architecture 2012 (Build: 20110309_2315(x64))");

            Call("AddToLocalLibrary", (object)new[] { door, Family(lib.Root + "/in/Door.0001.rfa", "Autodesk Revit Architecture 2012 (Build: 20110309_2315(x64))") });

            Assert.Equal(new[] { "Backup files found", "What next?" }, dialogs);
            Assert.Null(LocalRow("Door"));
        }

        [Fact]
        public void SecondaryLibraryDownloads_AreCountedInItsOwnFile()
        {
            lib = new DesktopLibrary("User", "mainL");
            // The shared library is added before Open so the window loads it at start-up; it holds
            // one listing, Door Second.
            string second = lib.AddSharedLibrary("Second", "Approved", false, new[] { new[] { "300", "Doors", "Door Second", "Revit 2013", "Approved", "Bob Roe", "1" } });
            // The shared library's own downloads file starts c_Id 1 at 7.
            File.WriteAllText(Path.GetDirectoryName(second) + "/revitDownloads.xml", "<NewDataSet><families><c_Id>1</c_Id><f_downloads>7</f_downloads></families></NewDataSet>");
            Open();
            TreeView tree = lib.Get<TreeView>("treeView1");
            // Nodes.Find matches on the node's key, which for a shared library is its path.
            tree.SelectedNode = tree.Nodes.Find(second, true).Single();
            Select("Door Second");

            Call("DownloadSelected", lib.Root + "/out");

            Assert.Equal("8", Downloads(Path.GetDirectoryName(second) + "/revitDownloads.xml", "1"));
            // The cached count is keyed by c_Id and library name, here 1-Second, and rises from 7
            // to 8 like the file.
            Assert.Equal("8", Variables.secondaryDownloadsHashDownloadValue["1-Second"]);
            // The main library's c_Id 1 is untouched and stays at 5.
            Assert.Equal("5", Downloads(lib.Root + "/share/CS/revitDownloads.xml", "1"));
            Assert.Equal("Door Second", File.ReadAllText(lib.Root + "/out/Door Second.rfa"));
        }

        [Fact]
        public void AnUnreadableDownloadsFile_IsRestoredFromItsRestorePoint()
        {
            Open("User", "mainL");
            string downloads = lib.Root + "/share/CS/revitDownloads.xml";
            // The restore point holds a readable count of 9 for c_Id 2, while the current file is
            // cut off mid-element and cannot be parsed.
            File.WriteAllText(lib.Root + "/share/CS/01-01-2020-restoreDownloads.xml", "<NewDataSet><families><c_Id>2</c_Id><f_downloads>9</f_downloads></families></NewDataSet>");
            File.WriteAllText(downloads, "<NewDataSet><families>");

            // true after the broken file has been replaced with the restore point's contents.
            Assert.True((bool)Call("setDownloads", downloads, false, ""));
            Assert.Equal("9", Downloads(downloads, "2"));
        }

        [Fact]
        public void ALibraryWithoutCustomColumns_IsUpdatedWithTheColumnsTheProgramReads()
        {
            // The window is built by hand instead of through Open, so the edited library is loaded
            // before checkForUpdates runs.
            lib = new DesktopLibrary();
            // Removes the empty f_custom1 element from every entry.
            File.WriteAllText(lib.LocalLib, File.ReadAllText(lib.LocalLib).Replace("<f_custom1 />", ""));
            lib.Window = new Form1(lib.CsFolder);
            lib.Window.ReadSettings();
            lib.Get<DataSet>("dsFamilies").ReadXml(lib.LocalLib);

            Call("checkForUpdates", true);

            // Each entry must end with exactly one f_custom1, compared without case, so a column
            // added twice fails.
            Assert.All(XElement.Load(lib.LocalLib).Elements("families"), f => Assert.Equal(new[] { "f_custom1" }, f.Elements().Select(c => c.Name.LocalName).Where(n => n.ToLower() == "f_custom1")));
            // Two modal forms appear on the way; only their number is checked.
            Assert.Equal(2, dialogs.Count);
        }
    }
}
