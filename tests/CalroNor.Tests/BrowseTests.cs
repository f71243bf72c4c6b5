/*
 * Drives the main window over a DesktopLibrary on disk by selecting tree nodes and clicking
 * buttons and menu items, then reads results back from the grid's shown names, labels, the saved
 * settings XML and cache files. A UI timer started in the constructor records every modal form
 * once and hands it to the current answer action on that form's own message loop. The form is
 * recorded by its message text when it has a private msgbox_text field, otherwise by its title.
 * Helpers pump Application.DoEvents after each action so the window's handlers run before anything
 * is asserted, and WaitFor polls background work for about ten seconds. Dispose stops the timer,
 * removes the library and clears the static shared-library tables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using CalroNor.Ltd;
using Xunit;

namespace CalroNor.Tests
{
    /// <summary>The main window's browsing, view, preview, column and search jobs; modal windows are answered by a timer.</summary>
    [Collection("Desktop")]
    public class BrowseTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so every test gets its own library folder.
        /// </summary>
        private readonly DesktopLibrary lib = new DesktopLibrary();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, and only while a message loop runs: a
        /// modal dialog's loop or a DoEvents call.
        /// </summary>
        private readonly System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer { Interval = 100 };
        /// <summary>
        /// HashSet.Add returns false for a form already seen, so a dialog still closing on a later
        /// tick is not recorded or answered twice.
        /// </summary>
        private readonly HashSet<Form> seen = new HashSet<Form>();
        private readonly List<string> dialogs = new List<string>();
        /// <summary>
        /// Default reply: close whatever dialog appears; tests replace it when a dialog needs more.
        /// </summary>
        private Action<Form> answer = f => f.Close();
        private TreeView tree;
        private DataGridView grid;

        public BrowseTests()
        {
            watch.Tick += (s, e) =>
            {
                // ToList takes a snapshot, since answering a form can change Application.OpenForms
                // while it is being enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && seen.Add(f)).ToList())
                {
                    // The null-conditional keeps a form without the private field from throwing;
                    // such a form is recorded by its title.
                    dialogs.Add(f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as string ?? f.Text);
                    // BeginInvoke queues the reply so it runs after the tick returns, inside the
                    // dialog's own loop, rather than re-entering the timer handler.
                    f.BeginInvoke(new Action(() => answer(f)));
                }
            };
            watch.Start();
        }

        public void Dispose()
        {
            // The timer goes first, so no tick can fire against a window that is being disposed.
            watch.Dispose();
            lib.Dispose();
            // These tables are static and outlive the window; clearing them keeps one test's
            // shared-library entries from reaching the next.
            foreach (var table in new[] { Variables.secondaryLibLocation, Variables.secondaryLibReadOnly, Variables.secondaryLibType, Variables.secondaryLibIsLoaded, Variables.secondaryLibIsAvailable })
                table.Clear();
        }

        private void Open()
        {
            // The window exists only once opened, so its controls are looked up after this call.
            lib.Open();
            tree = lib.Get<TreeView>("treeView1");
            grid = lib.Get<DataGridView>("dataGridView2");
        }

        private string[] Shown()
        {
            // Names are sorted so that assertions do not depend on grid order; a name cell that is
            // not a string maps to null.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["tbName"].Value as string).OrderBy(n => n).ToArray();
        }

        private string[] Select(string key)
        {
            // Find searches the whole tree by node key and [0] takes the first match, so a key
            // with no node throws. Setting SelectedNode runs the tree's selection handlers, and
            // DoEvents lets work they posted finish before the grid is read.
            tree.SelectedNode = tree.Nodes.Find(key, true)[0];
            Application.DoEvents();
            return Shown();
        }

        private void Click(string button)
        {
            lib.Get<Button>(button).PerformClick();
            Application.DoEvents();
        }

        private static bool WaitFor(Func<bool> done)
        {
            // Up to 200 polls of 50 ms each, about ten seconds, pumping messages so that worker
            // completion events reach the UI thread; the last call reports whether the condition
            // held.
            for (int i = 0; i < 200 && !done(); i++) { Application.DoEvents(); Thread.Sleep(50); }
            return done();
        }

        private string Setting(string node)
        {
            // Reads the settings file the window saves, so a remembered view can be checked on
            // disk.
            return XElement.Load(lib.CsFolder + "revitEnvSettings.xml").Element(node).Value;
        }

        private static string[] Row(int i, string name, string version, string status)
        {
            // Builds a row in CentralRows order. f_Id is 300 + i, the category alternates, the
            // name, version and status are given, the author is fixed and c_Id is i. For i = 2
            // that is f_Id 302, category Doors, c_Id 2.
            return new[] { (300 + i).ToString(), i % 2 == 0 ? "Doors" : "Windows", name, version, status, "Ann Lee", i.ToString() };
        }

        [Fact]
        public void TreeNodesShowTheirRowsAndTheViewIsRemembered()
        {
            // Two shared libraries: one with an approved and a rejected row, and one whose Data
            // folder is deleted later in the test.
            string project = lib.AddSharedLibrary("Project A", "Open", false, new[] { Row(1, "Gate", "Revit 2013", "Approved"), Row(2, "Gate Old", "Revit 2013", "Rejected") });
            string gone = lib.AddSharedLibrary("Archive", "Approved", false, new[] { Row(1, "Shelf", "Revit 2013", "Approved") });
            // The group file lists c_id 1 and 4, so the Entrance node shows the central items with
            // those ids, Door Single and Desk.
            File.WriteAllText(lib.Root + "/local/Entrance_group.xml", "<NewDataSet><c_id>1</c_id><c_id>4</c_id></NewDataSet>");
            Open();

            // The expected names come from DesktopLibrary's rows: the local library holds only
            // Chair, and the rejected node shows only the rejected central item.
            Assert.Equal(new[] { "Chair" }, Select("localL"));
            Assert.Equal("1 Library items", lib.Get<Label>("numRowsLbl").Text);
            Assert.Equal(new[] { "Door Old" }, Select("rejectedL"));
            // A shared library's node key is the path of its revitCLib.xml. The child key with "
            // Rejected" shows only its rejected row, while the bare key shows all its rows.
            Assert.Equal(new[] { "Gate Old" }, Select(project + " Rejected"));
            Assert.Equal(new[] { "Gate", "Gate Old" }, Select(project));
            // Selecting a shared library stores its name as the current view; after the main node,
            // mainL is stored again.
            Assert.Equal("Project A", Setting("f_CurrentView"));
            Assert.Equal(new[] { "Desk", "Door Single" }, Select("Entrance"));
            Assert.Equal(new[] { "Desk", "Door Single", "Window Fixed" }, Select("mainL"));
            Assert.Equal("mainL", Setting("f_CurrentView"));

            // Each pair names a node key and the context menu that a right click on that node must
            // open.
            foreach (var node in new[] { Tuple.Create("PROJECT", "contextMenuStripProject"), Tuple.Create(project, "contextMenuStripProjectChild") })
            {
                Rectangle bounds = tree.Nodes.Find(node.Item1, true)[0].Bounds;
                // OnMouseUp is protected, so it is invoked by reflection with a right-button event
                // two pixels inside the node's bounds.
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Right, 1, bounds.X + 2, bounds.Y + 2, 0) });
                ContextMenuStrip menu = lib.Get<ContextMenuStrip>(node.Item2);
                Assert.True(menu.Visible);
                menu.Close();
            }

            // Without its Data folder the second shared library shows no rows and raises the
            // unavailable message, and the stored view stays mainL.
            Directory.Delete(Path.GetDirectoryName(gone) + "/Data", true);
            Assert.Empty(Select(gone));
            Assert.Contains(dialogs, d => d.StartsWith("Library unavailable!"));
            Assert.Equal("mainL", Setting("f_CurrentView"));
        }

        [Fact]
        public void ListThumbnailsAndDashboardViewsShowTheRows()
        {
            // 35 rows, more than the 30 tiles the first page of thumbnails shows, so a show-more
            // link must appear.
            string project = lib.AddSharedLibrary("Project A", "Open", false, Enumerable.Range(1, 35).Select(i => Row(i, "Item " + i, "Revit 2013", "Approved")).ToArray());
            // The service is started before the news entry is inserted and before Open, so the
            // dashboard can read that entry.
            lib.StartService();
            // The service proxy is created after StartService has written the local server's URL
            // into the settings, so this call reaches that server.
            new CalroNor.Ltd.net.melnoto.www1.SecureWebService().insertNewsFeed("", "", "Door Single was approved", "Acme", "Ann Lee");
            Open();
            // The start's thumbnail refresh must finish before the view is switched and counted.
            Assert.True(WaitFor(() => !lib.Get<BackgroundWorker>("bwRefreshThumbnails").IsBusy));
            Select(project);
            FlowLayoutPanel thumbnails = lib.Get<FlowLayoutPanel>("flowLayoutPanel1");

            // button6 switches to thumbnails; tiles load asynchronously, so the test waits for the
            // link.
            Click("button6");
            Assert.True(WaitFor(() => thumbnails.Controls.OfType<LinkLabel>().Any()));
            Assert.Equal(30, thumbnails.Controls.OfType<ImageViewer>().Count());
            LinkLabel more = thumbnails.Controls.OfType<LinkLabel>().Single();
            // Only the link's own span of the label text is compared.
            Assert.Equal("Click to show more...", more.Text.Substring(more.Links[0].Start, more.Links[0].Length));
            // OnLinkClicked is protected; invoking it acts as a click on the first link and must
            // bring the tile count to 35.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(more, new object[] { new LinkLabelLinkClickedEventArgs(more.Links[0]) });
            Assert.True(WaitFor(() => thumbnails.Controls.OfType<ImageViewer>().Count() == 35));
            Assert.True(thumbnails.VerticalScroll.Visible);

            // button5 returns to the list view, which leaves the grid first among its parent's
            // controls.
            Click("button5");
            Assert.Equal(grid, grid.Parent.Controls[0]);
            Click("button8");
            // The news entry inserted through the service shows as a label in the dashboard's feed
            // panel.
            Assert.Contains(lib.Get<FlowLayoutPanel>("flowLayoutPanel3").Controls.OfType<Label>(), l => l.Text.Contains("Door Single was approved"));
            Assert.Equal(24, lib.Get<FlowLayoutPanel>("flowLayoutPanel2").Controls.OfType<dashBoardViewer>().Count());
        }

        [Fact]
        public void PreviewAndThumbnailCacheShowTheItemsPicture()
        {
            // The rejected item's file is placed under Local/From Rejected/3, and its listing's
            // relative location is rewritten to that absolute path, so its thumbnail is taken from
            // there.
            string rejected = lib.Root + "\\Local\\From Rejected\\3\\Door Old.rfa";
            Directory.CreateDirectory(lib.Root + "/Local/From Rejected/3");
            File.WriteAllText(rejected, "Door Old");
            // The replaced text must match exactly what WriteLibrary wrote for c_Id 3, or the
            // listing keeps its old location.
            File.WriteAllText(lib.CentralLib, File.ReadAllText(lib.CentralLib).Replace("...\\3-276-Doors-5\\Door Old.rfa", rejected));
            // An 8x8 red PNG saved under the family's name lets the preview be recognised by the
            // colour of its centre pixel.
            using (Bitmap red = new Bitmap(8, 8))
            {
                using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
                red.Save(lib.CentralData + "1-274-Doors-5/Door Single.rfa", System.Drawing.Imaging.ImageFormat.Png);
            }
            string cache = lib.Root + "/appdata/CS/Thumbnails/";
            Open();
            Assert.True(WaitFor(() => !lib.Get<BackgroundWorker>("bwRefreshThumbnails").IsBusy));
            // Cache folders are named by c_Id: 1 and 2 are the two approved central items.
            Assert.True(File.Exists(cache + "1/Thumbnail150.png") && File.Exists(cache + "2/Thumbnail150.png"));
            // Removing this cache here lets the download step at the end show that it writes the
            // thumbnail again.
            Directory.Delete(lib.Root + "/appdata/CS/From Rejected", true);

            PictureBox preview = lib.Get<PictureBox>("pictureBox1");
            int drawnOn = 0;
            // Records the thread that last invalidated the preview, to show the picture is set on
            // the UI thread.
            preview.Invalidated += (s, e) => drawnOn = Thread.CurrentThread.ManagedThreadId;
            lib.Get<ToolStripMenuItem>("clearThumbnailCacheToolStripMenuItem").PerformClick();
            Assert.False(Directory.Exists(cache));
            Assert.Contains(dialogs, d => d.StartsWith("Successfully removed thumbnails!"));
            // Setting CurrentCell moves the selection to that row, and DoEvents lets the preview
            // load; its Tag holds the shown file's path.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["tbName"].Value == "Door Single").Cells["tbName"];
            Application.DoEvents();
            Assert.Equal(lib.CentralData + "1-274-Doors-5/Door Single.rfa", ((string)preview.Tag).Replace('\\', '/'));
            // The centre pixel is compared because the shown image may be scaled from the 8x8
            // source.
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)preview.Image).GetPixel(preview.Image.Width / 2, preview.Image.Height / 2).ToArgb());
            Assert.Equal(Thread.CurrentThread.ManagedThreadId, drawnOn);

            Select("rejectedL");
            lib.Get<ToolStripMenuItem>("downloadThumbnailInfoToolStripMenuItem").PerformClick();
            Assert.True(File.Exists(lib.Root + "/appdata/CS/From Rejected/3/Thumbnail150.png"));
            Assert.Contains(dialogs, d => d.StartsWith("Thumbnail downloaded!"));
        }

        [Fact]
        public void ThumbnailRefreshGoesOnPastALockedOrDamagedLibrary()
        {
            lib.AddSharedLibrary("Project A", "Open", false, new[] { Row(1, "Gate", "Revit 2013", "Approved") });
            Open();
            BackgroundWorker refresh = lib.Get<BackgroundWorker>("bwRefreshThumbnails");
            // A shared library's thumbnails are cached under TS, then the library name, then the
            // c_Id.
            string cached = lib.Root + "/appdata/CS/TS/Project A/1/Thumbnail150.png";
            Assert.True(File.Exists(cached));

            File.Delete(cached);
            // FileShare.None keeps the central list locked for the whole run; the shared library's
            // thumbnail must still be written.
            using (new FileStream(lib.CentralLib, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                refresh.RunWorkerAsync();
                Assert.True(WaitFor(() => !refresh.IsBusy));
            }
            Assert.True(File.Exists(cached));

            File.Delete(cached);
            // Both the central list and a restore copy are truncated, so neither parses, yet the
            // refresh must still reach the shared library.
            File.WriteAllText(lib.CentralLib, "<NewDataSet><families>");
            File.WriteAllText(lib.Root + "/share/CS/20130102-restorerevitCLib.xml", "<NewDataSet><families>");
            refresh.RunWorkerAsync();
            Assert.True(WaitFor(() => !refresh.IsBusy));
            Assert.True(File.Exists(cached));
        }

        [Fact]
        public void ColumnChooserHidesAColumnAndTheChoiceIsReadBack()
        {
            Open();
            // Row index -1 gives the header cell's rectangle; the click lands five pixels inside
            // it.
            Rectangle header = grid.GetCellDisplayRectangle(grid.Columns["tbName"].Index, -1, false);
            Point at = new Point(header.X + 5, header.Y + 5);
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Right, 1, at.X, at.Y, 0) });
            ContextMenuStrip columns = lib.Get<ContextMenuStrip>("contextMenuStrip2");
            Assert.True(columns.Visible);
            // The menu must open at the click point converted to screen coordinates.
            Assert.Equal(grid.PointToScreen(at), columns.Bounds.Location);
            lib.Get<ToolStripMenuItem>("toolStripMenuItemCategory").PerformClick();
            columns.Close();
            Assert.False(grid.Columns["tbCat"].Visible);
            // The choice is saved to revitColumns.xml under the category element.
            Assert.Equal("False", XElement.Load(lib.CsFolder + "revitColumns.xml").Element("category").Value);

            // A second window that reads the same folder must also hide the column, so the choice
            // is read back from disk rather than kept in memory.
            using (Form1 again = new Form1(lib.CsFolder))
            {
                again.ReadSettings();
                again.LoadLibrary();
                // dataGridView2 is a private field of Form1, reached by reflection.
                Assert.False(((DataGridView)typeof(Form1).GetField("dataGridView2", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(again)).Columns["tbCat"].Visible);
            }
        }

        [Fact]
        public void SearchBoxAndAdvancedSearchFilterTheGrid()
        {
            string catalogue = lib.CentralData + "1-274-Doors-5/Door Single.txt";
            // A type catalogue: a header row of parameter names with units after ##, then one type
            // row. The window's catalogue is left empty.
            File.WriteAllLines(catalogue, new[] { ",Width##LENGTH##MILLIMETERS,Depth##LENGTH##MILLIMETERS", "0915 x 2134mm,915,40" });
            File.WriteAllText(lib.CentralData + "2-275-Windows-5/Window Fixed.txt", "");
            Open();
            TextBox box = lib.Get<TextBox>("textBox1");
            // Setting Text filters at once; "door" matches only Door Single among the three
            // main-library rows.
            box.Text = "door";
            Assert.Equal(new[] { "Door Single" }, Shown());
            // The placeholder text clears the filter, so all three rows come back.
            box.Text = "Search...";
            Assert.Equal(3, grid.Rows.Count);

            // Each entry sets fields of the AdvancedSearch dialog through the field accessor and
            // names the grid rows expected afterwards.
            var searches = new (Action<Func<string, object>> set, string[] shown)[]
            {
                (field => ((TextBox)field("txtBParameterName")).Text = "Width", new[] { "Door Single" }),
                // An unreadable catalogue is reported, not shown as a complete search: the grid keeps what it showed.
                (field => { ((ComboBox)field("comboBox1")).SelectedValue = "Windows"; ((TextBox)field("txtBParameterName")).Text = "Width"; }, new[] { "Door Single" }),
                (field => ((TextBox)field("txtBParameterName")).Text = "Height", new string[0]),
                (field => { ((TextBox)field("txtBFileName")).Text = "Door"; ((CheckBox)field("chk2013")).Checked = false; }, new string[0]),
                (field => { ((TextBox)field("txtBParameterName")).Text = "Depth"; ((TextBox)field("txtBParameterValue")).Text = "915"; }, new string[0]),
                // A second click while the first search runs is refused; the first search's result stands.
                (field =>
                {
                    ((TextBox)field("txtBParameterName")).Text = "Height";
                    ((Button)field("button1")).PerformClick();
                    // Waits up to about 2000 one-millisecond sleeps for the progress bar to move,
                    // so the second click lands while the first search runs.
                    for (int i = 0; i < 2000 && ((ProgressBar)field("progressBar1")).Value == 0; i++) { Application.DoEvents(); Thread.Sleep(1); }
                    // The refusal may surface as an InvalidOperationException; its message is
                    // recorded like a dialog's text so the count below includes it.
                    try { ((Button)field("button1")).PerformClick(); }
                    catch (InvalidOperationException e) { dialogs.Add(e.Message); }
                    // button4 is enabled again once the running search ends.
                    WaitFor(() => ((Button)field("button4")).Enabled);
                }, new string[0]),
            };
            foreach (var search in searches)
            {
                // The reply is replaced for each search; any dialog other than AdvancedSearch,
                // such as a message box, is just closed.
                answer = f =>
                {
                    if (!(f is AdvancedSearch)) { f.Close(); return; }
                    // Private fields are read by name; a wrong name makes GetField return null and
                    // GetValue throw.
                    Func<string, object> field = n => f.GetType().GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                    ((ComboBox)field("comboBox1")).SelectedValue = "Doors";
                    search.set(field);
                    ((Button)field("button1")).PerformClick();
                    // The dialog is closed only after its search has finished.
                    WaitFor(() => ((Button)field("button4")).Enabled);
                    f.Close();
                };
                // button3 opens the dialog modally; the timer's reply runs the search inside it,
                // and Click returns after the dialog closes.
                Click("button3");
                Assert.Equal(search.shown, Shown());
            }
            // The last search leaves no rows, so the count label reads zero.
            Assert.Equal("0 Library items", lib.Get<Label>("numRowsLbl").Text);
            Assert.Single(dialogs, d => d.StartsWith("The search has failed: "));
            Assert.Single(dialogs, "A search is already in progress!");
            // Closed dialogs stay undisposed; a message box's finalizer would lay out its owner after the fonts are gone.
            foreach (Form f in seen) f.Dispose();
            // The searches have let go of the catalogue: it can be rewritten.
            File.WriteAllText(catalogue, "");
        }

        [Fact]
        public void VersionCategoryRejectedAndHiddenRowFilters()
        {
            Open();
            // Each pass ticks one version box only: Unknown matches none of the three rows, and
            // every other box matches one row.
            CheckBox[] boxes = { lib.Get<CheckBox>("chkUnknown"), lib.Get<CheckBox>("year2012CheckBox"), lib.Get<CheckBox>("year2013CheckBox"), lib.Get<CheckBox>("year2014CheckBox") };
            string[][] expected = { new string[0], new[] { "Window Fixed" }, new[] { "Door Single" }, new[] { "Desk" } };
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = 0; j < boxes.Length; j++) boxes[j].Checked = i == j;
                Assert.Equal(expected[i], Shown());
            }
            // Unknown together with the latest version shows the same as the latest version alone.
            boxes[0].Checked = boxes[3].Checked = true;
            Assert.Equal(new[] { "Desk" }, Shown());

            // button4 clears the filters, and all three rows show again.
            Click("button4");
            Assert.Equal(new[] { "Desk", "Door Single", "Window Fixed" }, Shown());
            // The category choice holds across nodes: under Doors the rejected node shows Door
            // Old, under Windows it shows nothing.
            lib.Get<ComboBox>("comboBox1").SelectedItem = "Doors";
            Assert.Equal(new[] { "Door Single" }, Shown());
            Assert.Equal(new[] { "Door Old" }, Select("rejectedL"));
            lib.Get<ComboBox>("comboBox1").SelectedItem = "Windows";
            Assert.Empty(Shown());
        }

        [Fact]
        public void ASharedLibraryEmptiedAndFilledAgainShowsItsNewRows()
        {
            string project = lib.AddSharedLibrary("Project A", "Open", false, new[] { Row(1, "Gate", "Revit 2013", "Approved") });
            // The refill text is taken before the delete empties the library file.
            string refilled = File.ReadAllText(project).Replace("Gate", "Gate New");
            Open();
            Assert.Equal(new[] { "Gate" }, Select(project));
            // The delete confirmation is answered through its Yes button; the ampersand mnemonic
            // is stripped before comparing.
            answer = f => f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick();
            grid.Rows[0].Selected = true;
            // The delete handler is private, so it is invoked directly and works on the selected
            // row.
            typeof(Form1).GetMethod("deleteToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lib.Window, new object[] { null, EventArgs.Empty });
            Assert.Empty(Shown());

            // After the file is refilled, selecting another node and then the library again must
            // reread it and show the new row.
            File.WriteAllText(project, refilled);
            Select("mainL");
            Assert.Equal(new[] { "Gate New" }, Select(project));
        }
    }
}
