/*
 * Drives the desktop library window by calling its event handlers through reflection, then checks
 * the central and shared XML lists, the service's data file and outbox, the tree and the grid. The
 * constructor starts a UI timer that polls every 50 ms for new modal forms, records their text in
 * shown, and answers them, so a handler that opens a dialog returns inside the test. Each test
 * first calls Library or Open, which clears the static secondary-library tables and builds the
 * DesktopLibrary that every helper reads through lib. A test sets answer before the handler that
 * opens its dialog, and Dispose stops the timer before disposing the recorded forms and the
 * library.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using CalroNor.Ltd;
using CalroNor.Ltd.net.melnoto.www1;
using CalroNor.Platform;
using OpenMcdf;
using Xunit;

namespace CalroNor.Tests
{
    /// <summary>
    /// Moderation, force check-in, groups, shared libraries, account and version jobs, behind the licence step.
    /// A timer answers modal windows: message boxes get Yes or OK, other forms go to <see cref="answer"/> (false closes them).
    /// </summary>
    [Collection("Desktop")]
    public class LibraryAdminTests : IDisposable
    {
        /// <summary>
        /// Message-box text, or the caption of any other modal form, in the order the forms
        /// appeared; tests compare whole sequences against it, so a test clears it before starting
        /// a new phase.
        /// </summary>
        private readonly List<string> shown = new List<string>();
        /// <summary>
        /// HashSet.Add returns false for a form already present, so a dialog that stays open across
        /// several ticks is recorded and answered only once; Dispose also disposes every form kept
        /// here.
        /// </summary>
        private readonly HashSet<Form> seen = new HashSet<Form>();
        /// <summary>
        /// This is the Windows Forms timer, so Tick runs on the UI thread and keeps firing while a
        /// modal dialog pumps its own message loop inside ShowDialog.
        /// </summary>
        private readonly Timer watch = new Timer { Interval = 50 };
        /// <summary>
        /// The default returns false, which makes the tick close the form with no input, so any
        /// dialog a test does not expect is cancelled.
        /// </summary>
        private Func<Form, bool> answer = f => false;
        private DesktopLibrary lib;

        public LibraryAdminTests()
        {
            watch.Tick += (s, e) =>
            {
                // ToList runs the Where, and so every seen.Add, before the loop body; answering a
                // form can close it and change Application.OpenForms while it is being enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && seen.Add(f)).ToList())
                {
                    // Only message-box forms carry the private msgbox_text field; for every other
                    // form the lookup yields null and the caption is recorded instead.
                    string text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as string;
                    shown.Add(text ?? f.Text);
                    // BeginInvoke runs the answer after this tick returns, inside the dialog's own
                    // loop. A message box gets Yes, then OK if there is no Yes, and is closed if
                    // it has neither; any other form is closed only when answer returns false.
                    f.BeginInvoke(new Action(() => { if (text != null ? !Click(f, "Yes") && !Click(f, "OK") : !answer(f)) f.Close(); }));
                }
            };
            // Started here so that it is already polling before any test calls a handler.
            watch.Start();
        }

        public void Dispose()
        {
            // The timer is disposed first so that no later tick touches a form that is being
            // disposed.
            watch.Dispose();
            foreach (Form f in seen)
                f.Dispose();
            lib?.Dispose();
        }

        private DesktopLibrary Library(string role = "Administrator", string view = "mainL", bool service = false)
        {
            // These Hashtables are static and outlive a test; without clearing them, libraries
            // loaded by an earlier test would still count as loaded in the next one.
            foreach (Hashtable table in new[] { Variables.secondaryLibLocation, Variables.secondaryLibReadOnly, Variables.secondaryLibType, Variables.secondaryLibIsLoaded, Variables.secondaryLibIsAvailable })
                table.Clear();
            lib = new DesktopLibrary(role, view);
            // Only tests that read the outbox or the service's data file pass service: true.
            if (service) lib.StartService();
            return lib;
        }

        private Form1 Open(string role = "Administrator", string view = "mainL", bool service = false)
        {
            return Library(role, view, service).Open();
        }

        private void Do(string handler, object sender = null)
        {
            // The sender matters: updateStatus_Click receives the approve, reject or reSubmit menu
            // item and acts on it. If a handler name does not match, GetMethod returns null and
            // the Invoke call throws NullReferenceException.
            typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(lib.Window, new[] { sender, EventArgs.Empty });
        }

        private void Select(params string[] names)
        {
            DataGridView grid = lib.Get<DataGridView>("dataGridView2");
            grid.ClearSelection();
            // Every row is set, so rows whose name is not listed end up deselected; a name with no
            // matching row is ignored.
            foreach (DataGridViewRow r in grid.Rows)
                r.Selected = names.Contains(r.Cells["tbName"].Value as string);
        }

        private string[] Names()
        {
            // Sorted, so assertions do not depend on the order in which the grid fills its rows.
            return lib.Get<DataGridView>("dataGridView2").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["tbName"].Value as string).OrderBy(n => n).ToArray();
        }

        private XElement Listing(string cId)
        {
            // Single throws if no families entry, or more than one, has this c_Id, so a duplicated
            // id fails the test here.
            return XElement.Load(lib.CentralLib).Elements("families").Single(f => f.Element("c_Id").Value == cId);
        }

        private string[] Mails()
        {
            string outbox = lib.Root + "/service/outbox";
            // The outbox folder may not exist when no mail has been sent, so an empty array is
            // returned instead of letting GetFiles throw.
            return Directory.Exists(outbox) ? Directory.GetFiles(outbox).Select(File.ReadAllText).ToArray() : new string[0];
        }

        private TreeNode Node(params string[] path)
        {
            TreeNodeCollection nodes = lib.Get<TreeView>("treeView1").Nodes;
            TreeNode node = null;
            foreach (string key in path)
                nodes = (node = nodes.Cast<TreeNode>().Single(n => n.Name == key || n.Text == key)).Nodes;
            return node;
        }

        private static void Invite(string first, string last, string email, string role)
        {
            // Registers the address with the service under the given role, so mail assertions can
            // find it; each call uses a new Guid.
            new SecureWebService().InviteUserV2("u", "p", first, last, email, "Acme", Guid.NewGuid(), "lib", "store", role, "ann@acme.test");
        }

        private static IEnumerable<Control> All(Control parent)
        {
            // Depth first, each control before its children, so Find and Click see every nested
            // control.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return All(parent).OfType<T>().Single(c => c.Name == name);
        }

        private static bool Type(Form f, string box, string text)
        {
            Find<TextBox>(f, box).Text = text;
            // Always true, so it can be chained with && inside an answer.
            return true;
        }

        private static bool Click(Control parent, string text)
        {
            // Ampersands are stripped because they mark mnemonics, so a button captioned "&Yes"
            // still matches "Yes".
            Button button = All(parent).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == text);
            button?.PerformClick();
            // Returning whether a button was found lets the tick try OK after Yes and lets answers
            // chain with &&.
            return button != null;
        }

        // The drop-down a handler showed at the cursor (Mono keeps every tool strip in ToolStripManager.toolstrips).
        private static ToolStripItem Popup(string item)
        {
            var strips = (List<WeakReference>)typeof(ToolStripManager).GetField("toolstrips", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Dead WeakReference targets are null and are dropped by OfType. Only visible strips
            // count, so a menu must be hidden after use or a later lookup of the same text finds
            // two items and Single throws.
            return strips.Select(w => w.Target).OfType<ContextMenuStrip>().Where(s => s.Visible).SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Text == item);
        }

        private static string Libraries(DesktopLibrary lib)
        {
            // Each entry is rendered as name:type:readonly in file order, so a single string
            // comparison checks both the set of libraries and their order.
            return string.Join(",", XElement.Load(lib.CsFolder + "revitSLib.xml").Elements("libraries").Select(l => l.Element("l_Name").Value + ":" + l.Element("l_Type").Value + ":" + l.Element("l_ReadOnly").Value));
        }

        private static string[] ServiceLibraries(DesktopLibrary lib)
        {
            DataSet data = new DataSet();
            data.ReadXml(lib.Root + "/service/SecureWebService.xml");
            // The readOnly column is read as the service stored it, so the assertions expect 0 or
            // 1 here, not True or False.
            return data.Tables["Libraries"].Rows.Cast<DataRow>().Select(r => r["libName"] + ":" + r["libType"] + ":" + r["readOnly"]).ToArray();
        }

        private void SharedLibrary(string name, string type)
        {
            string cs = lib.Root + "/libs/" + name + "/CS/";
            // The template list is copied in only on first use, so several libraries can be added
            // in one test.
            if (!File.Exists(lib.CsFolder + "revitSLib.xml"))
                File.Copy(Path.Combine(Path.GetDirectoryName(typeof(LibraryAdminTests).Assembly.Location), "revitSLib.xml"), lib.CsFolder + "revitSLib.xml");
            Directory.CreateDirectory(cs + "Data");
            // File.Copy does not overwrite, so adding the same name twice in one test throws.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(LibraryAdminTests).Assembly.Location), "revitCLib.xml"), cs + "revitCLib.xml");
            XElement list = XElement.Load(lib.CsFolder + "revitSLib.xml");
            // l_Id is the count of existing children, so ids run 1, 2 and so on after the first
            // entry. "ReadOnly" gives ReadOnly True with type Approved, "Open" gives Open and
            // False, and anything else gives Approved and False; for example ("Doors", "Approved")
            // writes Approved and False.
            list.Add(new XElement("libraries", new XElement("l_Id", list.Elements().Count()), new XElement("l_Name", name), new XElement("l_Location", cs + "revitCLib.xml"),
                new XElement("l_ReadOnly", type == "ReadOnly" ? "True" : "False"), new XElement("l_Type", type == "Open" ? "Open" : "Approved")));
            list.Save(lib.CsFolder + "revitSLib.xml");
        }

        [Fact]
        public void SubmitCopiesLocalListingsIntoTheMainStoreAwaitingApproval()
        {
            // A User in the localL view submits a local listing to the main store.
            Open("User", "localL");
            Select("Chair");
            Do("submitForApprovalMenuItem1_Click");

            XElement row = Listing("274");
            // The stored location is relative, under a folder named from the listing's ids and
            // category, and begins with "...\\".
            Assert.Equal(new[] { "Chair", "Awaiting Approval", "...\\274-274-Furniture-5\\Chair.rfa" }, new[] { "f_Name", "f_status", "f_Location" }.Select(n => row.Element(n).Value));
            // The copied file holds its own name as text, so its content proves the right file
            // arrived.
            Assert.Equal("Chair", File.ReadAllText(lib.CentralData + "274-274-Furniture-5/Chair.rfa"));
            // Selecting the moderated main-library node reloads the grid from the central list.
            lib.Get<TreeView>("treeView1").SelectedNode = Node("SHARED LIBRARIES", "MODERATED", "mainL");
            Assert.Contains("Chair", Names());
        }

        [Fact]
        public void ApprovalMailsTheAuthorAndPostsANewsItem()
        {
            Form1 window = Open(service: true);
            // The author must be registered with the service, or there would be no address for the
            // approval mail.
            Invite("Bob", "Roe", "bob@acme.test", "User");
            Select("Desk");
            Do("updateStatus_Click", lib.Get<ToolStripMenuItem>("approve"));

            Assert.Equal(new[] { "Approved", "Ann Lee" }, new[] { "f_status", "f_lastUpdatedBy" }.Select(n => Listing("4").Element(n).Value));
            Assert.Contains(Mails(), m => m.Contains("To: bob@acme.test") && m.Contains("Your listing Desk was approved by Ann Lee"));
            // Called directly, so the panel is rebuilt from the news just posted.
            window.displayNewsFeed();
            Assert.Contains(lib.Get<FlowLayoutPanel>("flowLayoutPanel3").Controls.Cast<Control>(), c => c.Text.Contains("1 listings approved for use in the library (Central) by Ann Lee"));
        }

        [Fact]
        public void RejectionKeepsTheReasonAndMailsTheAssignedAuthor()
        {
            Open(service: true);
            Invite("Bob", "Roe", "bob@acme.test", "User");
            // Fills in the reason and clicks Reject; the chain stops at the first false, which
            // then closes the form.
            answer = f => f is RejectForm && Type(f, "txtReason", "Wrong sizes") && Click(f, "Reject");
            Select("Window Fixed");
            Do("updateStatus_Click", lib.Get<ToolStripMenuItem>("reject"));

            // The reason is stored with a fixed "Rejected Reason: " prefix, and the author is the
            // registered user.
            Assert.Equal(new[] { "Rejected", "Bob Roe", "Rejected Reason: Wrong sizes" }, new[] { "f_status", "f_author", "f_comments" }.Select(n => Listing("2").Element(n).Value));
            Assert.Contains(Mails(), m => m.Contains("To: bob@acme.test") && m.Contains("Your listing Window Fixed was rejected by Ann Lee") && m.Contains("Comments: Wrong sizes"));
        }

        [Fact]
        public void ResubmittingARejectedListingPutsItBackAwaitingApproval()
        {
            Open("User", "rejectedL");
            // The rejectedL view is expected to show only the rejected listing.
            Assert.Equal(new[] { "Door Old" }, Names());
            Select("Door Old");
            Do("updateStatus_Click", lib.Get<ToolStripMenuItem>("reSubmit"));

            Assert.Equal("Awaiting Approval", Listing("3").Element("f_status").Value);
            Assert.Contains("Status successfully updated!", shown);
        }

        [Fact]
        public void ResubmittingInAHyphenatedLibraryReusesItsFolderAndAFailedSaveIsReported()
        {
            Library();
            // A library whose name contains a hyphen; the returned path is that library's own list
            // file.
            string site = lib.AddSharedLibrary("Site-A", "Approved", false, new[] { DesktopLibrary.CentralRows[2] });
            string edited = lib.Root + "\\Local\\From Rejected-Site-A-\\3\\Door Old.rfa";
            Directory.CreateDirectory(lib.Root + "/Local/From Rejected-Site-A-/3");
            File.WriteAllText(edited, "Door Old v2");
            // The edited copy lives under the local From Rejected folder, and the list is pointed
            // at it so that resubmit has to read that copy.
            File.WriteAllText(site, File.ReadAllText(site).Replace("...\\3-276-Doors-5\\Door Old.rfa", edited));
            lib.Open();
            lib.Get<TreeView>("treeView1").SelectedNode = Node("SHARED LIBRARIES", "MODERATED", "Site-A", "My Rejected");
            Select("Door Old");
            Do("updateStatus_Click", lib.Get<ToolStripMenuItem>("reSubmit"));

            XElement row = XElement.Load(site).Element("families");
            // After resubmit the location is relative again, and the file is written into the
            // existing data folder; the directory count shows no second folder was made for the
            // hyphenated name.
            Assert.Equal(new[] { "Awaiting Approval", "...\\3-276-Doors-5\\Door Old.rfa" }, new[] { "f_status", "f_Location" }.Select(n => row.Element(n).Value));
            Assert.Equal("Door Old v2", File.ReadAllText(lib.Root + "/Site-A/CS/Data/3-276-Doors-5/Door Old.rfa"));
            Assert.Equal(new[] { "3-276-Doors-5" }, Directory.GetDirectories(lib.Root + "/Site-A/CS/Data").Select(Path.GetFileName));

            shown.Clear();
            lib.Get<TreeView>("treeView1").SelectedNode = Node("SHARED LIBRARIES", "MODERATED", "mainL");
            // The share folder is moved away just before the reason is entered, so the status save
            // that follows the click cannot reach the library.
            answer = f =>
            {
                Directory.Move(lib.Root + "/share", lib.Root + "/away");
                return f is RejectForm && Type(f, "txtReason", "Wrong sizes") && Click(f, "Reject");
            };
            Select("Door Single");
            Do("updateStatus_Click", lib.Get<ToolStripMenuItem>("reject"));
            // The reject dialog's caption is recorded first, then the save error.
            Assert.Equal(new[] { "Reject Listing", "Could not save the new status to the shared library! Please try again later!" }, shown);
        }

        [Fact]
        public void ForcedCheckInClearsTheLockOfTheSelectedFiles()
        {
            Open();
            string file = lib.CentralData + "4-277-Furniture-5/Desk.rfa";
            // OpenMcdf creates an empty compound file so that DSOFile can write summary properties
            // into it; the test treats an Author value as the lock on the file.
            using (RootStorage.Create(file)) { }
            DSOFile.OleDocumentProperties props = new DSOFile.OleDocumentPropertiesClass();
            props.Open(file, false, DSOFile.dsoFileOpenOptions.dsoOptionUseMBCStringsForNewSets);
            props.SummaryProperties.Author = "Bob Roe";
            props.Close(true);

            Select("Desk");
            Do("forceCheckIn_Click");

            // Reopened read-only, and closed without saving, so that checking the result leaves
            // the file unchanged.
            props.Open(file, true, DSOFile.dsoFileOpenOptions.dsoOptionOpenReadOnlyIfNoWriteAccess);
            Assert.True(string.IsNullOrEmpty(props.SummaryProperties.Author));
            props.Close(false);
        }

        [Fact]
        public void NewGroupCollectsListingsAndItsNodeShowsThem()
        {
            Open();
            answer = f => f is NewGroup && Type(f, "txtGroupName", "Entrance") && Click(f, "Create");
            // This button opens the NewGroup dialog that the answer fills in.
            Do("button17_Click");
            Select("Desk", "Door Single");
            Do("addToGroupToolStripMenuItem_Click");
            ToolStripItem entrance = Popup("Entrance");
            // The handler shows a drop-down listing the groups at the cursor; clicking Entrance
            // adds the selected rows.
            entrance.PerformClick();
            // Hidden so that the menu no longer counts as visible for Popup.
            entrance.Owner.Hide();

            lib.Get<TreeView>("treeView1").SelectedNode = Node("GROUPS", "Entrance");
            Assert.Equal(new[] { "Desk", "Door Single" }, Names());
            Select("Desk");
            Do("deleteFromGroupToolStripMenuItem_Click");
            Assert.Equal(new[] { "Door Single" }, Names());
            // The group file keeps one c_id per member; after Desk is removed, only the remaining
            // listing's id is left.
            Assert.Equal(new[] { "1" }, XElement.Load(lib.Root + "/local/Entrance_group.xml").Elements("c_id").Select(c => c.Value));
            Assert.Contains("Added to group Entrance!", shown);
        }

        [Fact]
        public void ManageGroupsRenamesAndDeletesGroups()
        {
            Library();
            // Written before Open so that the tree loads the group at start-up.
            File.WriteAllText(lib.Root + "/local/Entrance_group.xml", "<group><c_id>1</c_id></group>");
            lib.Open();
            string renamed = null;
            answer = f =>
            {
                // The nested RenameGroup dialog opened by the manage form's Rename button is
                // answered by this branch.
                if (f is RenameGroup) return Type(f, "txtGroupName", "Doors") && Click(f, "Rename");
                ListBox groups = Find<ListBox>(f, "listBox1");
                groups.SelectedIndex = 0;
                // Click blocks while RenameGroup runs; the timer answers it inside that nested
                // loop, so the lines after it see the rename already done.
                Click(f, "Rename");
                // Captures the renamed file's content and the group node texts before Delete
                // changes them.
                renamed = File.ReadAllText(lib.Root + "/local/Doors_group.xml") + string.Join(",", Node("GROUPS").Nodes.Cast<TreeNode>().Select(n => n.Text));
                groups.SelectedIndex = 0;
                Click(f, "Delete");
                // False closes the manage form once both jobs are done.
                return false;
            };
            Do("manageGroupsToolStripMenuItem_Click");

            Assert.Equal("<group><c_id>1</c_id></group>Doors", renamed);
            Assert.Empty(Directory.GetFiles(lib.Root + "/local", "*_group.xml"));
            Assert.Empty(Node("GROUPS").Nodes);
        }

        [Fact]
        public void NewSharedLibrariesOfEachTypeAreMadeAndListed()
        {
            Open(service: true);
            Directory.CreateDirectory(lib.Root + "/libs/Ref/CS");
            // The reference library is an existing folder that already holds a list file.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(LibraryAdminTests).Assembly.Location), "revitCLib.xml"), lib.Root + "/libs/Ref/CS/revitCLib.xml");
            // A null name leaves the name box as it is. The final check is true only if Create
            // accepted the input; otherwise the answer returns false and the form is closed.
            Func<string, string, Func<Form, bool>> fill = (name, location) => f => (name == null || Type(f, "txtBLibName", name)) && Type(f, "txtbLocation", location) && Click(f, "Create") && f.DialogResult != DialogResult.None;
            answer = fill("Doors", lib.Root + "/libs");
            Do("createNewModeratedLibraryToolStripMenuItem_Click");
            answer = fill("Site", lib.Root + "/libs");
            Do("createNewProjectLibraryToolStripMenuItem_Click");
            answer = fill(null, lib.Root + "/libs/Ref");
            Do("addExistingReferenceLibraryToolStripMenuItem_Click");

            Assert.True(File.Exists(lib.Root + "/libs/Doors/CS/CentralRevitEnvSettings.xml") && Directory.Exists(lib.Root + "/libs/Site/CS/Data"));
            // The first entry comes from the template; the project library is Open, the reference
            // library is read-only, and the moderated one is not.
            Assert.Equal("schema:Open:False,Doors:Approved:False,Site:Open:False,Ref:Approved:True", Libraries(lib));
            // The project library is not sent to the service; only the moderated and reference
            // libraries are.
            Assert.Equal(new[] { "Doors:Approved:0", "Ref:Approved:1" }, ServiceLibraries(lib));
            Assert.Equal(new[] { "Main Library", "Doors" }, Node("SHARED LIBRARIES", "MODERATED").Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("Site", Node("SHARED LIBRARIES", "PROJECT").Nodes[0].Text);
            Assert.Equal("Ref", Node("SHARED LIBRARIES", "REFERENCE").Nodes[0].Text);
        }

        [Fact]
        public void RemovingLibrariesDropsProjectOnesFromTheListAndOthersFromTheService()
        {
            Library(service: true);
            SharedLibrary("Site", "Open");
            SharedLibrary("Doors", "Approved");
            // Only the moderated library is also registered with the service, matching what its
            // creation through the window produced in the test above.
            new SecureWebService().createNewLibrary("u", "p", "Acme", "Doors", lib.Root + "/libs/Doors/CS/revitCLib.xml", "0", "Approved");
            lib.Open();

            // This handler acts on the right-clicked node stored in m_ClickedNode, not on the
            // tree's selection, so the field is set directly.
            typeof(Form1).GetField("m_ClickedNode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(lib.Window, Node("SHARED LIBRARIES", "PROJECT", "Site"));
            Do("removeLibraryToolStripMenuItem3_Click");
            // Index 1 is used because the first combo entry is skipped, as the capture of offered
            // libraries further down also skips it; the assignment's value is compared so it can
            // sit in the && chain.
            answer = f => f is SelectLibrary && (Find<ComboBox>(f, "comboBox1").SelectedIndex = 1) == 1 && Click(f, "Select");
            Do("removeLibraryToolStripMenuItem2_Click");

            Assert.Equal("schema:Open:False", Libraries(lib));
            Assert.Empty(ServiceLibraries(lib));
            Assert.Empty(Node("SHARED LIBRARIES", "PROJECT").Nodes);
            Assert.Equal(new[] { "Main Library" }, Node("SHARED LIBRARIES", "MODERATED").Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(2, shown.Count(s => s == "Successfully deleted library!"));
            Assert.Empty(Variables.secondaryLibLocation);
            // A fresh window is opened to show the removal was persisted, not just taken out of
            // the tree.
            lib.Window.Dispose();
            lib.Open();
            Assert.Equal(new[] { "Main Library" }, Node("SHARED LIBRARIES", "MODERATED").Nodes.Cast<TreeNode>().Select(n => n.Text));
        }

        [Fact]
        public void MySharedLibrariesListsEachLibraryAndRenameIsExplained()
        {
            Library();
            SharedLibrary("Site", "Open");
            lib.Open();
            string[] labels = null;
            // The assignment yields a non-null array, so the comparison is false and the form is
            // closed after its labels are read.
            answer = f => (labels = All(f).OfType<Label>().Select(l => l.Text).ToArray()) == null;
            Do("mySharedLibrariesToolStripMenuItem_Click");
            Do("renameToolStripMenuItem_Click");

            Assert.Equal(new[] { "Site", lib.Root + "/libs/Site/CS/revitCLib.xml" }, labels);
            Assert.StartsWith("To rename a library you must remove it first.", shown.Last());
        }

        [Fact]
        public void InvitationIsMailedWithTheLibraryAndTheRegistrationKey()
        {
            Open(service: true);
            answer = f => f is InviteUser && Type(f, "txtFirstName", "Cy") && Type(f, "txtLastName", "Dee") && Type(f, "txtEmail", "cy@acme.test") && Type(f, "txtEmailR", "cy@acme.test") && Click(f, "Invite");
            Do("inviteUserToLibraryToolStripMenuItem_Click");

            string mail = Mails().Single();
            Assert.Contains("To: cy@acme.test", mail);
            // The path mixes separators as the window builds it, and the assertion matches that
            // text exactly.
            Assert.Contains("Library: " + lib.Root + "/share/CS\\revitCLib.xml", mail);
            // Thirty-six hex digits and hyphens, the length of a Guid in its default text form.
            Assert.Matches("Registration key: [0-9a-f-]{36}", mail);
            Assert.Contains("An invitation has been sent to cy@acme.test.", shown);
        }

        [Fact]
        public void AccountDialogsShowTheAdministratorsTheProfileAndTheProduct()
        {
            Open(service: true);
            Invite("Ann", "Lee", "ann@acme.test", "Administrator");
            List<string> texts = new List<string>();
            // Each dialog's labels are collected and the dialog is then closed, so all three
            // handlers run in turn.
            answer = f => { texts.AddRange(All(f).Where(c => c is Label).Select(c => c.Text)); return false; };
            Do("libraryAdministratorsToolStripMenuItem_Click");
            Do("button9_Click");
            Do("aboutUsToolStripMenuItem_Click");

            // Passes when every expected text appears somewhere among the collected labels; other
            // labels are allowed.
            Assert.Subset(new HashSet<string>(texts), new HashSet<string> { "Ann Lee ann@acme.test", "Ann Lee", "Administrator", "ann@acme.test", "Acme" });
            Assert.Contains(shown, s => s.StartsWith("About "));
        }

        [Fact]
        public void VersionChecksReadThisMachinesVersionFolder()
        {
            // A unique temporary folder, so the version files of this machine and of other tests
            // are not touched.
            string dir = Path.Combine(Path.GetTempPath(), "calronor-version-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir + "/version");
            File.WriteAllText(dir + "/version/CS_Desktop_Version.txt", "7");
            File.WriteAllText(dir + "/version/CS_UpdateCheckVersion_Desktop.isv", "");
            File.WriteAllText(dir + "/version/CS_UpdateCheckVersion_Pane.isv", "");
            File.WriteAllText(dir + "/version/CS_UpdateCheckVersion_Pane_Lite.isv", "update");
            Calronor_version version = new Calronor_version { folder = dir };
            try
            {
                // The same call is expected to return 7 and then 0, so reading the pane version
                // changes what the next read sees.
                Assert.Equal(new[] { 7, 0, 0 }, new[] { version.get_version_pane(""), version.get_version_pane(""), version.get_version_desktop("") });
                // CurrentApplication is static; the desktop check depends on it, so it is restored
                // to Desktop in finally for later tests.
                Data.CurrentApplication = Applications.PaneLite.Value;
                // Under PaneLite, whose flag file is the only non-empty one, the desktop check
                // returns 2; under Pane it returns 0.
                Assert.Equal(2, version.get_version_desktop(""));
                Data.CurrentApplication = Applications.Pane.Value;
                Assert.Equal(0, version.get_version_desktop(""));
            }
            finally
            {
                Data.CurrentApplication = Applications.Desktop.Value;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ThumbnailSizeIsAskedUntilStoredAndAttributesAreOffered()
        {
            string dir = Path.Combine(Path.GetTempPath(), "calronor-version-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir + "/version");
            Calronor_version version = new Calronor_version { folder = dir };
            // Nothing is stored yet, so get_thumbnail asks; choosing the smaller option yields 50.
            answer = f => f is frmThumbnailSize && (Find<RadioButton>(f, "rdoSmaller").Checked = true) && Click(f, "Ok");
            Assert.Equal(50, version.get_thumbnail());
            version.setthumbnailversion();
            // After setthumbnailversion the stored size of 185 is returned without asking, which
            // the single entry in shown confirms.
            Assert.Equal(185, version.get_thumbnail());
            Assert.Equal(1, shown.Count);
            Directory.Delete(dir, true);

            Control atNo = null;
            answer = f =>
            {
                Rectangle no = Find<Button>(f, "btnNo").Bounds;
                // GetChildAtPoint returns the control at the centre of btnNo, so the assertion
                // below shows that nothing covers that button.
                atNo = f.GetChildAtPoint(new Point(no.X + no.Width / 2, no.Y + no.Height / 2));
                return Click(f, "Yes");
            };
            frmDownloadAttributes attributes = new frmDownloadAttributes();
            // Clicking Yes is expected to close the dialog with OK and turn downloadAttributes on.
            Assert.Equal(DialogResult.OK, attributes.ShowDialog());
            Assert.True(attributes.downloadAttributes);
            Assert.Equal("btnNo", atNo.Name);
        }

        [Fact]
        public void HelpAndPluginInstallerSayWhatIsMissingOnThisMachine()
        {
            Open();
            Do("userGuideToolStripMenuItem_Click");
            Do("installAutodeskPluginToolStripMenuItem_Click");
            // Neither the user guide nor the installer exists on the test machine, so each handler
            // reports what is missing.
            Assert.Equal(new[] { "User guide not found!", @"C:\\CS Templates\CalroNorPluginInst2014.exe does not exist!" }, shown);
        }

        [Fact]
        public void NewLibraryStopsWhenItsFolderCannotBeMade()
        {
            Open();
            Directory.CreateDirectory(lib.Root + "/libs");
            // The templates folder passed here is never created, so building the library structure
            // fails even after the location is accepted.
            CreateNewLibrary form = new CreateNewLibrary("u", "p", "", "Acme", lib.Root + "/no-templates", lib.CsFolder + "revitSLib.xml", lib.Get<TreeView>("treeView1"), false, new DataSet(), "Administrator", "Open");
            string lengthError = null;
            answer = f =>
            {
                Type(f, "txtBLibName", "Site");
                // Two characters is below the three-character minimum, so Create only sets an
                // error on the location box.
                Type(f, "txtbLocation", "ab");
                Click(f, "Create");
                // The message is read from the form's private ErrorProvider because it is not
                // shown in any text box.
                lengthError = ((ErrorProvider)typeof(CreateNewLibrary).GetField("errorProvider1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).GetError(Find<TextBox>(f, "txtbLocation"));
                Type(f, "txtbLocation", lib.Root + "/libs");
                Click(f, "Create");
                return false;
            };
            form.ShowDialog();

            Assert.Equal("Library location must be between 3 and 150 characters long!", lengthError);
            Assert.StartsWith("Could not create new library structure", shown.Last());
            // The list and the tree are unchanged, so the failed create left no entry behind.
            Assert.Equal("schema:Open:False", Libraries(lib));
            Assert.Empty(Node("SHARED LIBRARIES", "PROJECT").Nodes);
        }

        [Fact]
        public void RegistrationGuidTextHasNoPlusOrSlash()
        {
            Form1 window = Open();
            // Every byte is the same, so the round trip can be checked against a known value.
            Guid guid = new Guid(Enumerable.Repeat((byte)0xFB, 16).ToArray());
            string text = window.GuidToBase64(guid);
            // Sixteen bytes encode to 24 base64 characters ending in two padding signs; 22 is that
            // length without the padding.
            Assert.Equal(22, text.Length);
            Assert.DoesNotContain('+', text);
            Assert.DoesNotContain('/', text);
            Assert.Equal(guid, window.Base64ToGuid(text));
        }

        [Fact]
        public void StandaloneAndNonAdministratorsStayOutOfTheNetworkedAndAdministratorJobs()
        {
            // A User with one project library and one moderated library; every job below is
            // expected to be refused with no file changed.
            Library("User");
            SharedLibrary("Site", "Open");
            SharedLibrary("Doors", "Approved");
            Form1 window = lib.Open();
            // Snapshot of the central list and the library list, compared again at the end.
            string before = File.ReadAllText(lib.CentralLib) + Libraries(lib);
            string[] offered = null;
            string choice = null;
            answer = f =>
            {
                // The library-type dialog is answered with whichever button choice names at the
                // time.
                if (f is NewLibTypeForm) return Click(f, choice);
                // The first combo entry is skipped, so only the libraries offered for removal are
                // captured.
                if (f is SelectLibrary) offered = Find<ComboBox>(f, "comboBox1").Items.Cast<object>().Skip(1).Select(i => i.ToString()).ToArray();
                if (f is CreateNewLibrary) offered = new[] { f.Text, Find<ComboBox>(f, "comboBox1").Text, Find<ComboBox>(f, "comboBox1").Enabled.ToString() };
                return false;
            };
            Select("Window Fixed");
            Do("forceCheckIn_Click");
            Do("updateStatus_Click", lib.Get<ToolStripMenuItem>("reject"));
            // Each handler adds exactly one refusal to shown, in the same order as this list.
            foreach (string handler in new[] { "createNewModeratedLibraryToolStripMenuItem_Click", "addExistingModeratedLibraryToolStripMenuItem_Click", "addExistingReferenceLibraryToolStripMenuItem_Click",
                "createNewProjectLibraryToolStripMenuItem_Click", "removeLibraryToolStripMenuItem2_Click", "removeLibraryToolStripMenuItem_Click", "mySharedLibrariesToolStripMenuItem_Click", "inviteUserToLibraryToolStripMenuItem_Click" })
                Do(handler);
            // deleteLibrary is called directly with a read-only type, and for a User it adds one
            // more refusal.
            window.deleteLibrary("Doors", "ReadOnly");
            Assert.Equal(new[] { "Only Administrators have permission to force a check-in!",
                "You cannot reject a listing where you are not the author or where the listing is already approved!",
                "You do not have sufficient priviledges to add moderated libraries!", "You do not have sufficient priviledges to add moderated libraries!",
                "You do not have sufficient priviledges to add reference libraries!", "You do not have sufficient priviledges to create project libraries!",
                "You do not have sufficient priviledges to remove libraries!", "You do not have sufficient priviledges to remove libraries!",
                "Only Administrators have permission to view shared libraries!", "You do not have sufficient priviledges to invite other users!",
                "You do not have sufficient priviledges to delete libraries!" }, shown);

            shown.Clear();
            choice = "Create New";
            Do("addNewLibraryToolStripMenuItem_Click");
            Assert.Equal("Only Administrators have permission to create new libraries!", shown.Last());
            // For a User, the empty call opens the selection dialog, which offers only the project
            // library.
            window.deleteLibrary("", "");
            Assert.Equal(new[] { "Site" }, offered);
            choice = "Add Existing";
            Do("addNewLibraryToolStripMenuItem_Click");
            // Add Existing is allowed but locked to a project library: the caption is set, and the
            // disabled combo shows Project.
            Assert.Equal(new[] { "Add existing project library", "Project", "False" }, offered);

            shown.Clear();
            // With isStandalone set, refusals come from the single-user version; userRole is then
            // set to Administrator so that role checks cannot be the cause.
            typeof(Form1).GetField("isStandalone", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window, true);
            window.deleteLibrary("", "");
            typeof(Form1).GetField("userRole", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window, "Administrator");
            foreach (string handler in new[] { "forceCheckIn_Click", "addNewLibraryToolStripMenuItem_Click", "inviteUserToLibraryToolStripMenuItem_Click", "libraryAdministratorsToolStripMenuItem_Click", "button10_Click" })
                Do(handler);
            Do("updateStatus_Click", lib.Get<ToolStripMenuItem>("approve"));
            window.deleteLibrary("", "");
            string upgrade = "Upgrade to the full Networked Version to use this feature", single = "You cannot cannot delete libraries in the single user version!";
            // The first single comes from the deleteLibrary call before the handlers, and the last
            // from the call after approve.
            Assert.Equal(new[] { single, upgrade, "You cannot create new libraries in the single user version!", upgrade, upgrade, upgrade, upgrade, single }, shown);
            // Nothing refused above may have written to the central list or the library list.
            Assert.Equal(before, File.ReadAllText(lib.CentralLib) + Libraries(lib));
        }
    }
}
