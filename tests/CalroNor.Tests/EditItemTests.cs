/*
 * Opens the item dialog from the main window on chosen grid rows. It checks what the dialog shows
 * and how check-out and check-in move the family files' Author lock. It also checks what saving,
 * status changes, downloads, attachments and ratings write to the central library, the downloads
 * file and the service's outbox. Edit selects the rows and calls the window's edit handler, which
 * shows the dialog modally. A 50 ms timer finds the visible EditItem, runs the test's steps inside
 * its loop, closes it, and any failure is rethrown after the handler returns. A second timer
 * records every other modal form's text into messages and lets answer reply, falling back to
 * closing the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using CalroNor.Ltd;
using OpenMcdf;
using Xunit;

namespace CalroNor.Tests
{
    /// <summary>
    /// The item dialog as the main window opens it, on the central library; each family file is a compound file whose
    /// summary Author is the check-out lock. Dialogs it raises are answered by <see cref="answer"/> or closed.
    /// </summary>
    [Collection("Desktop")]
    public class EditItemTests : IDisposable
    {
        /// <summary>
        /// A part-atom sidecar naming two types with Width and Height; the dialog lists the part
        /// titles as types and fills the parameters from the first type.
        /// </summary>
        private const string Atom = "<entry xmlns=\"http://www.w3.org/2005/Atom\" xmlns:A=\"urn:schemas-autodesk-com:partatom\"><title>Door Single</title><A:family type=\"user\">"
            + "<A:part type=\"user\"><title>0915 x 2134mm</title><Width type=\"custom\">915</Width><Height type=\"custom\">2134</Height></A:part>"
            + "<A:part type=\"user\"><title>1830 x 2134mm</title><Width type=\"custom\">1830</Width><Height type=\"custom\">2134</Height></A:part></A:family></entry>";
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Set by Open, which every test calls first; Dispose uses it.
        /// </summary>
        private DesktopLibrary lib;
        private readonly List<string> messages = new List<string>();
        private readonly HashSet<Form> seen = new HashSet<Form>();
        /// <summary>
        /// A Windows Forms timer, ticking on the UI thread whenever a message loop runs.
        /// </summary>
        private readonly Timer watch = new Timer { Interval = 100 };
        /// <summary>
        /// Returns true when it has answered the dialog itself; false makes the watcher close the
        /// dialog.
        /// </summary>
        private Func<Form, bool> answer = f => false;

        public EditItemTests()
        {
            watch.Tick += (s, e) =>
            {
                // The item dialog and the check-out form are left to the test's steps; every other
                // modal form is recorded once.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is EditItem) && !(f is Checkout) && seen.Add(f)).ToList())
                {
                    messages.Add(F<string>(f, "msgbox_text") ?? f.Text);
                    // Queued with BeginInvoke, so the reply runs in the dialog's own loop after
                    // the tick returns.
                    f.BeginInvoke(new Action(() => { if (!answer(f)) f.Close(); }));
                }
            };
            watch.Start();
        }

        public void Dispose()
        {
            watch.Dispose();
            // Every form except the main window is closed before the library disposes the window.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !(f is Form1)).ToList()) f.Close();
            lib.Dispose();
        }

        [Fact]
        public void ShowsOneListingWithTypesAttachmentsRatingAndPreviewAndWhatSeveralShare()
        {
            Open();
            string rfa = Rfa("Door Single");
            // The sidecar .xml next to the family gives the types, and front.png in the A folder
            // becomes the one attachment.
            File.WriteAllText(Path.ChangeExtension(rfa, ".xml"), Atom);
            Picture(Path.GetDirectoryName(rfa) + "/A/front.png");
            Edit(item =>
            {
                // Attachment tiles load asynchronously, so the steps wait for the single tile
                // first.
                Wait(() => F<FlowLayoutPanel>(item, "flowLayoutPanel1").Controls.OfType<ImageViewer>().Count() == 1);
                Assert.Equal("Door Single", F<TextBox>(item, "txtBName").Text);
                Assert.Equal(new[] { "0915 x 2134mm", "1830 x 2134mm" }, F<ComboBox>(item, "cbType").Items.Cast<string>());
                Assert.Equal("915", Parameter(item, "Width"));
                Assert.NotNull(F<PictureBox>(item, "pbRating").Image);
                Assert.NotNull(F<PictureBox>(item, "pictureBox1").Image);
                // The preview's worker leaves the shown picture to the UI thread.
                var threads = new List<int>();
                F<PictureBox>(item, "pictureBox1").Invalidated += (s, e) => threads.Add(System.Threading.Thread.CurrentThread.ManagedThreadId);
                // showPreview is private; calling it with the family path reloads the preview, and
                // every invalidation it causes must arrive on the test's UI thread.
                item.GetType().GetMethod("showPreview", Any).Invoke(item, new object[] { null, null, rfa });
                Assert.NotEmpty(threads);
                Assert.All(threads, t => Assert.Equal(System.Threading.Thread.CurrentThread.ManagedThreadId, t));
            }, "Door Single");
            Edit(item =>
            {
                // With two rows selected, fields whose values differ are blank, and the shared
                // sector value is shown.
                Assert.Equal(new[] { "", "", "Office" }, new[] { "txtBName", "txtBVersion", "txtBSector" }.Select(t => F<TextBox>(item, t).Text));
            }, "Door Single", "Window Fixed");
        }

        [Fact]
        public void ChecksOutUnderTheUsersNameAndChecksInAgain()
        {
            Open();
            Edit(item =>
            {
                // button12_Click checks out: the family's Author becomes the user's full name and
                // the fields become editable. button3_Click_1 checks in and clears Author to
                // empty.
                Click(item, "button12_Click");
                Assert.Equal("Ann Lee", Author("Door Single"));
                Assert.True(F<TextBox>(item, "txtBName").Enabled);
                Click(item, "button3_Click_1");
                Assert.Equal("", Author("Door Single"));
            }, "Door Single");
        }

        [Fact]
        public void OnlyAFreeOrOwnLockLetsTheUserEditAndCheckInLeavesOthersLocks()
        {
            Open("User");
            // Window Fixed is locked by another author, and Desk by the user.
            Family(Rfa("Window Fixed"), "Bob Roe");
            Family(Rfa("Desk"), "Ann Lee");
            Edit(item =>
            {
                Click(item, "button12_Click");
                // A lock held by someone else keeps the save button disabled, raises exactly one
                // message, and survives the check-in.
                Assert.False(F<Button>(item, "button2").Enabled);
                Click(item, "button3_Click_1");
            }, "Window Fixed");
            Assert.Equal("Library item cannot be updated! Currently checked out to user Bob Roe please try again later!", messages.Single());
            Assert.Equal("Bob Roe", Author("Window Fixed"));
            // The user's own lock counts as free: save is enabled and Author stays the user's
            // name.
            Edit(item =>
            {
                Click(item, "button12_Click");
                Assert.True(F<Button>(item, "button2").Enabled);
            }, "Desk");
            Assert.Equal("Ann Lee", Author("Desk"));
            Assert.Single(messages);

            // With two rows where one is locked by another author, the multiple-item message
            // appears and the free item is not locked either.
            Edit(item => Click(item, "button12_Click"), "Door Single", "Window Fixed");
            Assert.StartsWith("Multiple library item cannot be updated", messages.Last());
            Assert.Equal("", Author("Door Single"));

            // Unlocking Window Fixed leaves all three items free.
            Family(Rfa("Window Fixed"), "");
            Edit(item =>
            {
                // The order of SelectedRows decides which listing gets the differing comment.
                // Comments written to the central file after the dialog opened are read at
                // check-out, and because they differ the box stays blank.
                string[] order = lib.Get<DataGridView>("dataGridView2").SelectedRows.Cast<DataGridViewRow>().Select(r => r.Cells["tbName"].Value as string).ToArray();
                XElement doc = XElement.Load(lib.CentralLib);
                for (int i = 0; i < 3; i++)
                    doc.Elements("families").Single(f => (string)f.Element("f_Name") == order[i]).SetElementValue("f_comments", i == 1 ? "sill" : "frame");
                doc.Save(lib.CentralLib);
                Click(item, "button12_Click");
                Assert.Equal("", F<TextBox>(item, "txtComments").Text);
            }, "Door Single", "Window Fixed", "Desk");
            // All three items are then locked to the user.
            Assert.All(new[] { "Door Single", "Window Fixed", "Desk" }, n => Assert.Equal("Ann Lee", Author(n)));

            string[] two = null;
            Edit(item =>
            {
                // Another author takes the first selected item after the dialog has opened, and
                // the check-out must then refuse.
                two = lib.Get<DataGridView>("dataGridView2").SelectedRows.Cast<DataGridViewRow>().Select(r => r.Cells["tbName"].Value as string).ToArray();
                Family(Rfa(two[0]), "Bob Roe");
                Click(item, "button12_Click");
                Assert.False(F<Button>(item, "button2").Enabled);
            }, "Door Single", "Window Fixed");
            Assert.StartsWith("Multiple library item cannot be updated", messages.Last());
            // The other author's lock stays on the first item, and the second still shows the
            // user's lock.
            Assert.Equal(new[] { "Bob Roe", "Ann Lee" }, two.Select(Author));
        }

        [Fact]
        public void SavesTheTickedFieldsRenamesTheFilesAndChecksIn()
        {
            Open();
            string rfa = Rfa("Door Single"), dir = Path.GetDirectoryName(rfa) + "/";
            File.WriteAllText(Path.ChangeExtension(rfa, ".xml"), Atom);
            // An empty catalogue and the sidecar give the rename three files to move.
            File.WriteAllText(Path.ChangeExtension(rfa, ".txt"), "");
            Edit(item =>
            {
                Click(item, "button12_Click");
                F<TextBox>(item, "txtBDescription").Text = "Steel door";
                F<TextBox>(item, "txtBName").Text = "Door Steel";
                // button2_Click saves the ticked fields, renames every file that shares the
                // family's base name, and checks in.
                Click(item, "button2_Click");
            }, "Door Single");
            XElement row = Listing("1");
            // The relative location keeps its folder and takes the new file name; lastUpdatedBy is
            // the user.
            Assert.Equal(new[] { "Door Steel", "Steel door", "...\\1-274-Doors-5\\Door Steel.rfa", "Ann Lee" },
                new[] { "f_Name", "f_Description", "f_Location", "f_lastUpdatedBy" }.Select(n => (string)row.Element(n)));
            Assert.Equal(new[] { "Door Steel.rfa", "Door Steel.txt", "Door Steel.xml" }, Directory.GetFiles(dir, "Door*").Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("", Author(dir + "Door Steel.rfa"));
            // The downloads file still holds an entry for c_Id 1 after the save.
            Assert.Contains(XElement.Load(lib.Root + "/share/CS/revitDownloads.xml").Elements("families"), f => (string)f.Element("c_Id") == "1");
        }

        [Fact]
        public void ARenameMayNotClashAndAStatusChangeMailsTheAuthorOfOneListing()
        {
            Open();
            XElement doc = XElement.Load(lib.CentralLib);
            // Giving Door Old the same version as Door Single makes the rename clash: same name,
            // version and category.
            doc.Elements("families").Single(f => (string)f.Element("f_Name") == "Door Old").SetElementValue("f_Version", "Revit 2013");
            doc.Save(lib.CentralLib);
            Edit(item =>
            {
                Click(item, "button12_Click");
                F<TextBox>(item, "txtBName").Text = "Door Old";
                Click(item, "button2_Click");
            }, "Door Single");
            Assert.StartsWith("The file name is already in use in the main library for a 'Revit 2013' file with a category of 'Doors'.", messages.Single());
            // The refused rename leaves the family under its old name.
            Assert.True(File.Exists(Rfa("Door Single")));

            Edit(item =>
            {
                Click(item, "button12_Click");
                F<ComboBox>(item, "cbStatus").SelectedItem = "Rejected";
                F<TextBox>(item, "txtComments").Text = "Sill missing";
                // For a single listing, button5_Click changes the status and writes a mail to the
                // author into the service's outbox folder; the author's address comes from the
                // service's user list.
                Click(item, "button5_Click");
            }, "Window Fixed");
            // Single requires that exactly one mail was written.
            string mail = File.ReadAllText(Directory.GetFiles(lib.Root + "/service/outbox").Single());
            Assert.Contains("To: bob@acme.test", mail);
            Assert.Contains("Subject: Your listing Window Fixed was rejected", mail);
            Assert.Contains("Comments: Sill missing", mail);
            Assert.Equal("Rejected", (string)Listing("2").Element("f_status"));

            // With two rows the status change is refused, and both the central file and the grid
            // keep the old statuses.
            Edit(item =>
            {
                Click(item, "button12_Click");
                F<ComboBox>(item, "cbStatus").SelectedItem = "Rejected";
                Click(item, "button5_Click");
            }, "Door Single", "Desk");
            Assert.Equal("Select a single listing to update the status", messages.Last());
            Assert.Equal(new[] { "Approved", "Awaiting Approval" }, new[] { "1", "4" }.Select(id => (string)Listing(id).Element("f_status")));
            Assert.Equal(new[] { "Approved", "Awaiting Approval" }, new[] { "Door Single", "Desk" }.Select(n => lib.Get<DataGridView>("dataGridView2").Rows
                .Cast<DataGridViewRow>().Single(r => (string)r.Cells["tbName"].Value == n).Cells["tbstatus"].Value));
        }

        [Fact]
        public void DownloadsOneListingOrSeveralIntoVersionAndCategoryFolders()
        {
            Open();
            string to = lib.Root + "/downloads";
            Directory.CreateDirectory(to);
            File.WriteAllText(Path.ChangeExtension(Rfa("Door Single"), ".txt"), "");
            // The folder dialog is answered through its private owner field; Choose returns false
            // for any other form, which the watcher then closes.
            answer = f => Choose(f, to);
            Edit(item =>
            {
                Click(item, "button12_Click");
                Click(item, "button7_Click");
                // button7_Click downloads, raising the count for c_Id 1 from 5 to 6.
                Assert.Equal("6", F<TextBox>(item, "txtBDownloads").Text);
                Click(item, "button2_Click");
            }, "Door Single");
            Assert.Equal("6", (string)XElement.Load(lib.Root + "/share/CS/revitDownloads.xml").Elements("families").Single(f => (string)f.Element("c_Id") == "1").Element("f_downloads"));
            // A single download copies the family and its catalogue straight into the chosen
            // folder.
            Assert.Equal(new[] { "Door Single.rfa", "Door Single.txt" }, Directory.GetFiles(to).Select(Path.GetFileName).OrderBy(n => n));

            // Several items go into CS Downloads, then version, then category, and a ShowFilesForm
            // lists the version folders.
            Edit(item => { Click(item, "button12_Click"); Click(item, "button7_Click"); }, "Door Single", "Window Fixed");
            Assert.True(File.Exists(to + "/CS Downloads/Revit 2013/Doors/Door Single.rfa"));
            Assert.True(File.Exists(to + "/CS Downloads/Revit 2012/Windows/Window Fixed.rfa"));
            TreeView shown = F<TreeView>(Application.OpenForms.OfType<ShowFilesForm>().Single(), "treeView1");
            Assert.Equal(new[] { "Revit 2012", "Revit 2013" }, shown.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n));
        }

        [Fact]
        public void ShowsTheTypeCatalogueAndFillsTheParametersOfTheChosenType()
        {
            Open();
            string rfa = Rfa("Door Single");
            // Height loses its type attribute yet must still show its value; the catalogue holds a
            // header row and two types.
            File.WriteAllText(Path.ChangeExtension(rfa, ".xml"), Atom.Replace("<Height type=\"custom\">", "<Height>"));
            File.WriteAllLines(Path.ChangeExtension(rfa, ".txt"), new[] { ",Width##LENGTH##MILLIMETERS,Height##LENGTH##MILLIMETERS", "0915 x 2134mm,915,2134", "1830 x 2134mm,1830,2134" });
            Edit(item =>
            {
                Assert.Equal("2134", Parameter(item, "Height"));
                // button12_Click_1 is a different handler from check-out: it opens the type table.
                Click(item, "button12_Click_1");
                DataGridView types = F<DataGridView>(Application.OpenForms.OfType<TypeParametersForm>().Single(), "dataGridView1");
                Assert.Equal(new[] { "Type", "Width", "Height" }, types.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                Assert.Equal("1830 x 2134mm", types.Rows[1].Cells[0].Value);
                // Choosing the second type refills the parameters from its catalogue row.
                F<ComboBox>(item, "cbType").SelectedItem = "1830 x 2134mm";
                Assert.Equal("1830", Parameter(item, "Width"));
            }, "Door Single");
        }

        [Fact]
        public void DownloadsAndDeletesTheChosenAttachment()
        {
            Open();
            string a = Path.GetDirectoryName(Rfa("Door Single")) + "/A/", to = lib.Root + "/downloads";
            Picture(a + "front.png");
            Picture(a + "side.png");
            Directory.CreateDirectory(to);
            // The folder dialog gets the folder; any other dialog, such as the delete
            // confirmation, gets Yes.
            answer = f => Choose(f, to) || Reply(f, DialogResult.Yes);
            Edit(item =>
            {
                FlowLayoutPanel tiles = F<FlowLayoutPanel>(item, "flowLayoutPanel1");
                Wait(() => tiles.Controls.OfType<ImageViewer>().Count() == 2);
                Click(item, "button12_Click");
                Click(item, "btnDownloadAttachment_Click");
                // The download raises exactly one message.
                Assert.Single(messages);
                // front.png, the attachment that was downloaded, is also the one deleted, leaving
                // side.png.
                Click(item, "btnDeleteAttachment_Click");
                Wait(() => tiles.Controls.OfType<ImageViewer>().Count() == 1);
            }, "Door Single");
            Assert.True(File.Exists(to + "/front.png"));
            Assert.Equal(new[] { "side.png" }, Directory.GetFiles(a).Select(Path.GetFileName));
        }

        [Fact]
        public void RatesAnotherAuthorsListingButNotOnesOwnNorInStandaloneMode()
        {
            Open("User");
            // Only the rating dialog is answered: Rate ticks five stars and submits.
            answer = f => f is ChangeRating && Rate(f);
            Edit(item =>
            {
                Click(item, "button12_Click");
                Click(item, "pbRating_Click");
                Click(item, "button2_Click");
            }, "Window Fixed");
            // The listing's rating image name becomes the five-star one.
            Assert.Equal("CalroNor.Ltd.Images.5stars.png", (string)Listing("2").Element("f_rating"));

            // Rating one's own listing, and rating with the private isStandalone field set, each
            // raise a message instead of the rating dialog.
            Edit(item => Click(item, "pbRating_Click"), "Door Single");
            typeof(Form1).GetField("isStandalone", Any).SetValue(lib.Window, true);
            Edit(item => Click(item, "pbRating_Click"), "Window Fixed");
            // The first recorded message is skipped; the next two are the refusals.
            Assert.Equal(new[] { "You are the author. You cannot rate your own listing!", "Upgrade to the full Networked Version to use this feature" }, messages.Skip(1));
        }

        private void Open(string role = "Administrator")
        {
            // The role defaults to Administrator; the lock and rating tests pass User.
            lib = new DesktopLibrary(role);
            // Every central family becomes a compound file with an empty Author, that is,
            // unlocked.
            foreach (string[] r in DesktopLibrary.CentralRows) Family(Rfa(r[2]), "");
            Directory.CreateDirectory(lib.Root + "/service");
            // The service's user list holds the other author, so a status change on that author's
            // listing has an address to mail.
            File.WriteAllText(lib.Root + "/service/SecureWebService.xml",
                "<SecureWebService><Users><email>bob@acme.test</email><firstName>Bob</firstName><lastName>Roe</lastName><company>Acme</company><role>User</role></Users></SecureWebService>");
            lib.StartService();
            // downloadsHash is static; clearing it keeps an earlier test's counts out of this one.
            Variables.downloadsHash.Clear();
            lib.Open();
        }

        // The main window's "edit selected" on the named rows; the steps run once the dialog shows, then it is closed.
        private void Edit(Action<EditItem> steps, params string[] names)
        {
            DataGridView grid = lib.Get<DataGridView>("dataGridView2");
            // Rows are found by name; the first one found becomes current, and the selection is
            // then reset to exactly these rows.
            List<DataGridViewRow> rows = grid.Rows.Cast<DataGridViewRow>().Where(r => names.Contains(r.Cells["tbName"].Value as string)).ToList();
            grid.CurrentCell = rows[0].Cells["tbName"];
            grid.ClearSelection();
            rows.ForEach(r => r.Selected = true);
            // A failure in the steps is captured rather than thrown inside the tick, where it
            // would escape into the dialog's loop.
            ExceptionDispatchInfo failure = null;
            Timer start = new Timer { Interval = 50 };
            start.Tick += (s, e) =>
            {
                EditItem item = Application.OpenForms.OfType<EditItem>().FirstOrDefault(f => f.Visible);
                if (item == null) return;
                start.Stop();
                // Reflection wraps handler exceptions in TargetInvocationException; the inner
                // exception is kept, with its stack, so the test reports the real failure.
                try { steps(item); } catch (Exception ex) { failure = ExceptionDispatchInfo.Capture(ex is TargetInvocationException ? ex.InnerException : ex); }
                // The dialog is closed here if the steps left it open, which ends the modal call
                // below.
                if (item.Visible) item.Close();
            };
            start.Start();
            // Returns only after the dialog has closed.
            typeof(Form1).GetMethod("editSelectedInfoToolStripMenuItem_Click", Any).Invoke(lib.Window, new object[] { null, EventArgs.Empty });
            start.Dispose();
            // Rethrown on the test thread once the dialog is gone.
            failure?.Throw();
        }

        private string Rfa(string name)
        {
            string[] r = DesktopLibrary.CentralRows.Single(x => x[2] == name);
            // The same folder rule as DesktopLibrary: c_Id-f_Id-category-5.
            return lib.CentralData + r[6] + "-" + r[0] + "-" + r[1] + "-5/" + name + ".rfa";
        }

        private XElement Listing(string cId) => XElement.Load(lib.CentralLib).Elements("families").Single(f => (string)f.Element("c_Id") == cId);

        // A compound file whose SummaryInformation property set (code page 1252) holds the Author.
        private static void Family(string path, string author)
        {
            byte[] text = Encoding.GetEncoding(1252).GetBytes(author + "\0");
            // The text is padded up to a multiple of four. A seven-character name plus its
            // terminator is 8 bytes and stays 8; an empty author is 1 byte and becomes 4.
            int padded = (text.Length + 3) / 4 * 4;
            var set = new MemoryStream();
            var w = new BinaryWriter(set);
            w.Write((ushort)0xFFFE); w.Write((ushort)0); w.Write(0x00020006); w.Write(new byte[16]); w.Write(1);
            w.Write(new Guid("F29F85E0-4FF9-1068-AB91-08002B27B3D9").ToByteArray()); w.Write(48);
            w.Write(40 + padded); w.Write(2); w.Write(1); w.Write(24); w.Write(4); w.Write(32);
            w.Write(2); w.Write((short)1252); w.Write((short)0);
            w.Write(30); w.Write(text.Length); w.Write(text); w.Write(new byte[padded - text.Length]);
            // Deleted first so that Create starts a new compound file in place of the plain-text
            // family.
            File.Delete(path);
            using (RootStorage root = RootStorage.Create(path))
            using (CfbStream stream = root.CreateStream("\u0005SummaryInformation"))
                stream.Write(set.ToArray(), 0, (int)set.Length);
        }

        private string Author(string nameOrPath)
        {
            var doc = new DSOFile.OleDocumentPropertiesClass();
            // A value containing a slash is taken as a path, and any other value as a name mapped
            // through Rfa; the file opens read-only where write access is missing.
            doc.Open(nameOrPath.Contains("/") ? nameOrPath : Rfa(nameOrPath), true, DSOFile.dsoFileOpenOptions.dsoOptionOpenReadOnlyIfNoWriteAccess);
            // Close(false) closes without saving, so reading the Author never changes the file.
            try { return doc.SummaryProperties.Author; } finally { doc.Close(false); }
        }

        private static void Picture(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var bmp = new Bitmap(16, 16)) bmp.Save(path, System.Drawing.Imaging.ImageFormat.Png);
        }

        private static string Parameter(EditItem item, string name) =>
            F<DataGridView>(item, "dataGridView1").Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == name).Cells[1].Value as string;

        private static bool Choose(Form dialog, string folder)
        {
            // The folder dialog shows through a form whose private owner field holds it; for any
            // other form this is null.
            FolderBrowserDialog browser = F<object>(dialog, "owner") as FolderBrowserDialog;
            if (browser == null) return false;
            browser.SelectedPath = folder;
            return Reply(dialog, DialogResult.OK);
        }

        private static bool Rate(Form rating)
        {
            F<CheckBox>(rating, "ck5").Checked = true;
            Click(rating, "button1_Click");
            return true;
        }

        /// <summary>
        /// Setting DialogResult closes a modal dialog; the comparison always gives true.
        /// </summary>
        private static bool Reply(Form dialog, DialogResult result) => (dialog.DialogResult = result) == result;

        /// <summary>
        /// Handlers get the form as sender; Any includes NonPublic, so private handlers are
        /// reached.
        /// </summary>
        private static void Click(object form, string handler) => form.GetType().GetMethod(handler, Any).Invoke(form, new object[] { form, EventArgs.Empty });

        /// <summary>
        /// A missing field gives null rather than throwing, so msgbox_text reads as null on forms
        /// without it.
        /// </summary>
        private static T F<T>(object o, string field) => (T)o.GetType().GetField(field, Any)?.GetValue(o);

        private static void Wait(Func<bool> done)
        {
            // At most 100 polls of 50 ms, about five seconds; a timeout passes silently, and later
            // assertions report the failure.
            for (int i = 0; i < 100 && !done(); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
        }
    }
}
