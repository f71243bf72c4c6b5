/*
 * Runs the search palette, project reload, group load and advanced search against Office.xml and a
 * four-family central library, passing the licence check by doing what OnStartup does after its
 * icons. The constructor writes settings that point at the central config, an Entrance group of
 * ids 1–3 and a category list. It points AdvancedSearch's private xmlPath at the temporary folder,
 * then writes each family's rfa, optional part atom and library row, plus a type catalogue for
 * Bi-Fold. Tests set answer before the step that opens a modal form. Pump runs the message loop
 * until a condition holds, and the timer posts answer to each new modal form. Dispose undoes every
 * static and environment change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using CalroNor.Ltd;
using GaldeLio.FamilyExporter;
using RevitHost;
using Xunit;
using Form = System.Windows.Forms.Form;

namespace GaldeLio.Tests
{
    /// <summary>
    /// The palette, reload and group jobs behind the licence check, on Office.xml and a central library of four
    /// families in a temporary %LOCALAPPDATA%. OnStartup stops at the WPF icons, so the tests do what it does
    /// after them (App.thisApp, the DialogBoxShowing handler); modal windows are answered by a timer.
    /// </summary>
    public class LibraryJobsTests : IDisposable
    {
        private static readonly string bin = Path.GetDirectoryName(typeof(LibraryJobsTests).Assembly.Location);
        private readonly string dir = Path.Combine(Path.GetTempPath(), "galdelio-" + Guid.NewGuid().ToString("N"));
        private readonly string savedDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly Session session = new Session(new StringWriter());
        /// <summary>
        /// Text of each modal form answered, in the order the timer first saw them; tests compare
        /// or clear it.
        /// </summary>
        private readonly List<string> dialogs = new List<string>();
        /// <summary>
        /// Ensures each modal form gets exactly one answer, although the timer ticks every 100 ms
        /// while it stays open.
        /// </summary>
        private readonly HashSet<Form> seen = new HashSet<Form>();
        /// <summary>
        /// A WinForms timer ticks on the UI thread, so it only fires while Pump or a modal loop is
        /// processing messages.
        /// </summary>
        private readonly System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer { Interval = 100 };
        private readonly App app = new App();
        /// <summary>
        /// Private static field of AdvancedSearch, redirected to the temporary folder and restored
        /// in Dispose.
        /// </summary>
        private readonly FieldInfo templates = typeof(AdvancedSearch).GetField("xmlPath", BindingFlags.NonPublic | BindingFlags.Static);
        private readonly object savedTemplates;
        /// <summary>
        /// While null, the timer leaves modal forms alone and does not mark them as seen.
        /// </summary>
        private Func<Form, bool> answer;
        private Document doc;

        public LibraryJobsTests()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dir);
            string cs = Path.Combine(dir, "CS"), central = Path.Combine(dir, "Central", "CS");
            Directory.CreateDirectory(cs);
            // The f_c_ConfigLocation path places the central library folder under dir\Central\CS.
            File.WriteAllText(Path.Combine(cs, "revitEnvSettings.xml"), "<Settings_Table><f_c_ConfigLocation>" + central + "\\CentralRevitEnvSettings.xml</f_c_ConfigLocation><tvhvhcdcxgdxgxdx /></Settings_Table>");
            File.WriteAllText(Path.Combine(cs, "Entrance_group.xml"), "<NewDataSet><c_id>1</c_id><c_id>2</c_id><c_id>3</c_id></NewDataSet>");
            // Written at the root of dir, the folder xmlPath is pointed at next.
            File.WriteAllText(Path.Combine(dir, "revitCategories.xml"), "<NewDataSet><c><f_Category>Doors</f_Category></c><c><f_Category>Furniture</f_Category></c></NewDataSet>");
            // The current value is saved before the override so Dispose can put it back.
            savedTemplates = templates.GetValue(null);
            templates.SetValue(null, dir);
            doc = session.Open(Path.Combine(bin, "Office.xml"));
            session.LoadAddIn(Path.Combine(bin, "GaldeLio.dll"));
            // Each Row call runs before Library and creates central\Data\id, so the central folder
            // exists by the time revitCLib.xml is written.
            Library(central,
                Row(central, 1, "Single-Flush", "Doors", "Revit 2014", "door steel", "Wall", true, "0915 x 2134mm", "0864 x 2032mm"),
                Row(central, 2, "Desk", "Furniture", "Revit 2014", "desk timber", null, false, "1525 x 762mm", "1800 x 900mm"),
                Row(central, 3, "Bi-Fold", "Doors", "Revit 2013", "door steel timber", "Wall", true, "0915 x 2134mm", "1830 x 2134mm"),
                Row(central, 4, "Trapdoor", "Doors", "Revit 2014", "door steel hatch", "Floor", true, "0600 x 0600mm"));
            // Bi-Fold is the only family given a type catalogue; its header carries Width and
            // Height with length units, and each line holds a type name and two values.
            File.WriteAllLines(Path.Combine(central, "Data", "3", "Bi-Fold.txt"), new[] { ",Width##LENGTH##MILLIMETERS,Height##LENGTH##MILLIMETERS", "0915 x 2134mm,915,2134", "1830 x 2134mm,1830,2134" });
            watch.Tick += (s, e) =>
            {
                // Testing answer before seen.Add means a form that opens before an answer is set
                // stays unmarked, so a later tick can still answer it.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => answer != null && f.Modal && seen.Add(f)).ToList())
                {
                    // Uses the private msgbox_text of message forms when present, otherwise the
                    // window title.
                    dialogs.Add(f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as string ?? f.Text);
                    // Captured now, so changing answer before the posted call runs cannot alter
                    // this form's reply.
                    Func<Form, bool> reply = answer;
                    // Posted to the form so the reply runs inside its own modal loop rather than
                    // inside the tick.
                    f.BeginInvoke(new Action(() =>
                    {
                        // A false reply closes the form; a thrown exception is recorded in dialogs
                        // and also closes it, so the test does not hang on an open modal.
                        try { if (!reply(f)) f.Close(); }
                        catch (Exception ex) { dialogs.Add(ex.Message); f.Close(); }
                    }));
                }
            };
            watch.Start();
        }

        public void Dispose()
        {
            // Stopping the timer first keeps it from answering forms while they are being closed.
            watch.Dispose();
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
            // Lets the close messages be processed before the static field and folder are reset.
            Application.DoEvents();
            typeof(App).GetField("thisApp", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            templates.SetValue(null, savedTemplates);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", savedDataHome);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void PaletteShowsTheLibraryAndPostsEachRequestToTheActiveProject()
        {
            BehindTheRibbon();
            app.ShowForm(session.UIApplication);
            SearchPallete palette = Application.OpenForms.OfType<SearchPallete>().Single();
            Pump(() => Cards(palette).Count() == 4);
            Assert.Equal("4 Library items", palette.numRows.Text);
            // Cards appear in descending id order (4, 3, 2, 1), so index 0 is Trapdoor, 1 Bi-Fold,
            // 2 Desk and 3 Single-Flush.
            Assert.Equal(new[] { "Trapdoor", "Bi-Fold", "Desk", "Single-Flush" }, Cards(palette).Select(c => c.dv[c.index]["f_Name"]));

            // Loads Trapdoor and places a Desk instance; neither of these raises a modal form.
            Request(palette, 0, "Load Family");
            Request(palette, 2, "Place Instance");
            // The catalogue load on Bi-Fold opens a type picker, answered with 0915 x 2134mm, so
            // only that type is loaded.
            answer = f => Choose(f, "0915 x 2134mm");
            Request(palette, 1, "Load From Type Catalogue...");
            // Reloading Single-Flush asks whether to overwrite parameters too; Yes does.
            answer = f => Click(f, "Yes");
            Request(palette, 3, "Reload Into Project...");
            Assert.Equal(new[] { "0915 x 2134mm" }, Types("Bi-Fold"));
            Assert.Equal(new[] { "0600 x 0600mm" }, Types("Trapdoor"));
            Assert.Contains("0864 x 2032mm", Types("Single-Flush"));
            // The Place Instance request left exactly one family instance in the project, and it
            // is a Desk.
            Assert.Equal("Desk", new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().Single().Symbol.Family.Name);
            Request(palette, 0, "Extract DWF");
            // Extract DWF on Trapdoor writes its 3D view's DWF into Trapdoor's Data\4 folder.
            Assert.True(File.Exists(Path.Combine(dir, "Central", "CS", "Data", "4", "Trapdoor-ThreeD-{3D}.dwf")));
            Request(palette, 2, "Open Family");
            Assert.Equal("Desk", session.UIApplication.ActiveUIDocument.Document.Title);
            // Only the type picker and the overwrite prompt were modal; the other requests showed
            // nothing.
            Assert.Equal(new[] { "Select a Type - Bi-Fold", "Click Yes to overwrite existing families and parameters.\nClick No to overwrite existing familes only." }, dialogs);

            // Selecting the Entrance group (ids 1–3) narrows the palette to three cards.
            answer = f => Pick(f, "Entrance");
            Click(palette, "Group...");
            Pump(() => Cards(palette).Count() == 3);
            Assert.Equal("3 Library items", palette.numRows.Text);
            string second = Path.Combine(dir, "Second", "CS");
            Library(second, Row(second, 7, "Canopy", "Doors", "Revit 2014", "canopy", null, false, "1200 x 0600mm"));
            // Lists one other library, named Second, whose revitCLib.xml holds only Canopy;
            // picking it leaves one card and makes it the current library.
            File.WriteAllText(Path.Combine(dir, "CS", "revitSLib.xml"), "<NewDataSet><libraries><l_Id>1</l_Id><l_Name>Second</l_Name><l_Location>" + second + "\\revitCLib.xml</l_Location></libraries></NewDataSet>");
            answer = f => Pick(f, "Second");
            Click(palette, "Library...");
            Pump(() => Cards(palette).Count() == 1);
            Assert.Equal("Second", Variables.currentLibName);
        }

        [Fact]
        public void ReloadRefreshesEveryTickedProjectFamilyFromTheLibrary()
        {
            Assert.Equal(Result.Failed, session.Run("CmdRevit_LoadFamiliesIntoProject"));
            Assert.Equal(new[] { "CalroNor is not registered on this computer. Please open CalroNor and register." }, session.Dialogs);
            BehindTheRibbon();
            // Opens the form directly, past the refusal just checked.
            CmdRevit_LoadFamiliesIntoProject.LoadForm(session.UIApplication);
            Form form = Application.OpenForms.Cast<Form>().Single(f => f.Text == "CalroNor Refresh Project Families");
            TreeView tree = Controls(form).OfType<TreeView>().Single();
            // Lists only the project's own families, each under its category.
            Assert.Equal(new[] { "Doors: Single-Flush", "Furniture: Desk" }, tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>().Select(c => n.Text + ": " + c.Text)));
            foreach (TreeNode n in tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>())) n.Checked = true;
            string desk = Path.Combine(dir, "Central", "CS", "Data", "2", "Desk.rfa");
            XDocument library = XDocument.Load(desk);
            // The first Param of Desk's first type is the Width of 1525 x 762mm; it becomes 1500.
            library.Descendants("Param").First().SetAttributeValue("Value", "1500");
            library.Save(desk);
            // No reloads the families but keeps existing parameters, so Desk gains the library's
            // second type while its Width stays 1525.
            answer = f => Click(f, "No");
            Click(form, "Load Into Project");
            Pump(() => Types("Desk").Length == 2);
            Assert.Contains("0864 x 2032mm", Types("Single-Flush"));
            Assert.Equal(1525, DeskWidth());
            // Yes also overwrites parameters, so the edited Width of 1500 reaches the project.
            answer = f => Click(f, "Yes");
            Click(form, "Load Into Project");
            Pump(() => DeskWidth() == 1500);
            // After the overwrite question has been answered once, this flag is false.
            Assert.False(Variables.firstTimeAskingUserToOverwrite);
        }

        [Fact]
        public void GroupFamiliesLoadByCategoryWithTheTypePickedFromTheCatalogue()
        {
            Assert.Equal(Result.Failed, session.Run("CmdRevit_LoadGroupIntoProject"));
            Assert.Equal(new[] { "CalroNor is not registered on this computer. Please open CalroNor and register." }, session.Dialogs);
            BehindTheRibbon();
            // Trapdoor's file is no family: its load throws, and the families after it still load.
            File.WriteAllText(Path.Combine(dir, "CS", "Entrance_group.xml"), "<NewDataSet><c_id>1</c_id><c_id>2</c_id><c_id>3</c_id><c_id>4</c_id></NewDataSet>");
            File.WriteAllText(Path.Combine(dir, "Central", "CS", "Data", "4", "Trapdoor.rfa"), "not a family");
            string[] tree = null;
            string selected = null;
            answer = f =>
            {
                // Dispatches by form: the group picker chooses Entrance, the per-family type
                // picker chooses 1830 x 2134mm, the error window is closed by returning false,
                // Form3 is driven below, and any other form gets Yes.
                if (f is SelectGroup) return Pick(f, "Entrance");
                if (f is TypeParametersFormByGroup) return Choose(f, "1830 x 2134mm");
                if (f.Text == "Errors!") return false;
                if (!(f is Form3)) return Click(f, "Yes");
                TreeView view = Controls(f).OfType<TreeView>().Single();
                // Records each family as "category: name colour" before anything is clicked.
                tree = view.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>().Select(c => n.Text + ": " + c.Text + " " + c.ForeColor.Name)).ToArray();
                view.ExpandAll();
                // A click on each category's checkbox ticks all of its families.
                foreach (TreeNode n in view.Nodes) ClickNode(view, n, true);
                // A click on the text of the blue family picks its type and leaves the ticks and their count as they are.
                ClickNode(view, view.Nodes[0].Nodes[0], false);
                selected = Find(f, "lblSelectedFams").Text;
                Click(f, "Load Into Project");
                f.Close();
                return true;
            };
            Assert.Equal(Result.Succeeded, CmdRevit_LoadGroupIntoProject.LoadForm(session.UIApplication));
            // Bi-Fold, the only family with a catalogue, is shown blue and the others green.
            Assert.Equal(new[] { "Doors: Bi-Fold Blue", "Doors: Single-Flush Green", "Doors: Trapdoor Green", "Furniture: Desk Green" }, tree);
            // All four families are counted as selected.
            Assert.Equal("4", selected);
            // Bi-Fold arrives with only the type picked from its catalogue.
            Assert.Equal(new[] { "1830 x 2134mm" }, Types("Bi-Fold"));
            Assert.Contains("0864 x 2032mm", Types("Single-Flush"));
            Assert.Contains("1800 x 900mm", Types("Desk"));
            // Trapdoor never loads; its failure is reported naming its path, while the families
            // listed after it still load.
            Assert.Empty(Types("Trapdoor"));
            Assert.Contains(dialogs, d => d.StartsWith("This family cannot be refreshed") && d.Contains("Trapdoor.rfa"));
        }

        [Fact]
        public void AdvancedSearchFiltersByKeywordsVersionHostAndTypeParameter()
        {
            BehindTheRibbon();
            // The keywords "door steel" match the three Doors families, shown in descending id
            // order.
            Assert.Equal(new[] { "Trapdoor", "Bi-Fold", "Single-Flush" }, Search("Doors", "door steel"));
            // Leaving only the 2013 box ticked keeps Bi-Fold, the only 2013 family.
            Assert.Equal(new[] { "Bi-Fold" }, Search("Doors", "door steel", versions: "chk2013"));
            Assert.Equal(new[] { "Bi-Fold", "Single-Flush" }, Search("Doors", "", host: "Wall"));
            Assert.Equal(new[] { "Trapdoor" }, Search("Doors", "", host: "Floor"));
            // Width 915 matches the 0915 types of Bi-Fold and Single-Flush; no type has a Height
            // of 915.
            Assert.Equal(new[] { "Bi-Fold", "Single-Flush" }, Search("Doors", "", parameter: "Width", value: "915"));
            Assert.Empty(Search("Doors", "", parameter: "Height", value: "915"));
            dialogs.Clear();
            // Desk has neither a host nor a part-atom XML, so a host search reports it as one
            // unsearchable family, and it does so on every run.
            Search("Furniture", "", host: "Wall");
            Search("Furniture", "", host: "Wall");
            Assert.Equal(2, dialogs.Count(d => d.Contains("could not search 1 families")));

            // A second click while the first search runs is refused; the first search's result stands.
            dialogs.Clear();
            // The second click comes while the progress bar is at 2 or more; the first search's
            // result is still returned.
            Assert.Equal(new[] { "Bi-Fold", "Single-Flush" }, Search("Doors", "", parameter: "Width", value: "915", twice: true));
            // "Advanced Search" is the search window itself, recorded by the timer; the refusal is
            // the only other dialog.
            Assert.Equal(new[] { "Advanced Search", "A search is already in progress!" }, dialogs);
            // The search has let go of the catalogue: it can be rewritten. An unreadable one is reported, not shown as a complete search:
            // the palette keeps its cards and the view they index.
            string catalogue = Path.Combine(dir, "Central", "CS", "Data", "3", "Bi-Fold.txt");
            // An empty catalogue makes the search fail; all four cards stay on the palette.
            File.WriteAllText(catalogue, "");
            Assert.Equal(new[] { "Trapdoor", "Bi-Fold", "Desk", "Single-Flush" }, Search("Doors", "", parameter: "Width", value: "915"));
            Assert.Single(dialogs, d => d.StartsWith("The search has failed: "));
            // A family without its xml after one that matched the host is not kept on that match.
            File.Delete(catalogue);
            File.Delete(Path.Combine(dir, "Central", "CS", "Data", "1", "Single-Flush.xml"));
            // With its part-atom XML gone, Single-Flush no longer matches the Wall host, leaving
            // only Bi-Fold.
            Assert.Equal(new[] { "Bi-Fold" }, Search("Doors", "", host: "Wall"));
        }

        /// <summary>Runs one search from the palette's Advanced Search window and returns the names the palette then shows.</summary>
        private string[] Search(string category, string keywords, string versions = "chk2012 chk2013 chk2014 chkUnknown", string host = "Any", string parameter = "", string value = "", bool twice = false)
        {
            // Opens a fresh palette for each search so the result reflects only this search.
            Form palette = Palette();
            answer = f =>
            {
                // Any other form, such as a report, is recorded and then closed.
                if (!(f is AdvancedSearch)) return false;
                ((ComboBox)Find(f, "comboBox1")).SelectedValue = category;
                Find(f, "txtBkeywords").Text = keywords;
                // A version box is ticked when its name appears in the space-separated versions
                // string.
                foreach (CheckBox c in Controls(f).OfType<CheckBox>().Where(c => c.Name.StartsWith("chk2") || c.Name == "chkUnknown")) c.Checked = versions.Contains(c.Name);
                ((ComboBox)Find(f, "cbHost")).SelectedItem = host;
                Find(f, "txtBParameterName").Text = parameter;
                Find(f, "txtBParameterValue").Text = value;
                Click(f, "Search");
                if (twice)
                {
                    // Waits until the first search has visibly started, so the second click lands
                    // while it runs.
                    Pump(() => ((ProgressBar)Find(f, "progressBar1")).Value >= 2);
                    Click(f, "Search");
                }
                // Waits for button4 to be enabled again before closing the search window.
                Pump(() => Find(f, "button4").Enabled);
                f.Close();
                return true;
            };
            Click(palette, "Advanced Search");
            // A palette closed while its thread still adds cards leaves Mono's windows in disorder: wait for the last card.
            Pump(() => Cards((SearchPallete)palette).Count() == ((SearchPallete)palette).dv.Count);
            palette.Close();
            // The names are read from the palette's view after it is closed.
            return ((SearchPallete)palette).dv.Cast<DataRowView>().Select(r => (string)r["f_Name"]).ToArray();
        }

        private SearchPallete Palette()
        {
            RequestHandler handler = new RequestHandler();
            // Built directly with a fresh request handler and external event, without the ribbon.
            SearchPallete palette = new SearchPallete(ExternalEvent.Create(handler), handler, session.UIApplication);
            // Mono raises Load before the palette owns its handle, so the cards' thread would add them off the UI thread.
            _ = palette.Handle;
            palette.Show();
            // Returns only once all four library cards are shown.
            Pump(() => Cards(palette).Count() == 4);
            return palette;
        }

        private void BehindTheRibbon()
        {
            // Gives the UI thread a WinForms synchronization context, so awaited work resumes on
            // that thread.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            typeof(App).GetField("thisApp", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, app);
            // Binds the app's private a_DialogBoxShowing to this app instance, as startup would.
            session.UIApplication.DialogBoxShowing += (EventHandler<DialogBoxShowingEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<DialogBoxShowingEventArgs>), app, "a_DialogBoxShowing");
        }

        /// <summary>Right-clicks the card and runs the menu item; the palette is asleep until the handler has run.</summary>
        private void Request(SearchPallete palette, int card, string item)
        {
            ImageViewer viewer = Cards(palette).ElementAt(card);
            // Invokes the protected OnMouseClick with the right button, then clicks the named
            // context-menu item.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(viewer, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
            viewer.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();
            Pump(() => palette.panel2.Enabled);
        }

        /// <summary>Presses and releases the left button on the node's checkbox or on its text, as a user's click does.</summary>
        internal static void ClickNode(TreeView view, TreeNode node, bool checkbox)
        {
            // 8 px left of the node's bounds falls on its checkbox, and 3 px inside falls on its
            // text; the y coordinate is the row's middle.
            Point at = new Point(node.Bounds.X + (checkbox ? -8 : 3), node.Bounds.Y + node.Bounds.Height / 2);
            TreeViewHitTestInfo hit = view.HitTest(at);
            // Fails the test if the chosen point does not hit the intended node and part, rather
            // than clicking something else.
            Assert.Same(node, hit.Node);
            Assert.Equal(checkbox ? TreeViewHitTestLocations.StateImage : TreeViewHitTestLocations.Label, hit.Location);
            foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0) });
        }

        private string[] Types(string family)
        {
            // Names of every type of the named family in the project; empty when that family is
            // not loaded.
            return new FilteredElementCollector(doc).OfClass(typeof(Family)).Cast<Family>().Where(f => f.Name == family).SelectMany(f => f.Symbols.Cast<FamilySymbol>()).Select(s => s.Name).ToArray();
        }

        private double DeskWidth()
        {
            // Single throws unless Desk, its 1525 x 762mm type and its Width parameter each exist
            // exactly once.
            return new FilteredElementCollector(doc).OfClass(typeof(Family)).Cast<Family>().Single(f => f.Name == "Desk").Symbols.Cast<FamilySymbol>()
                .Single(s => s.Name == "1525 x 762mm").Parameters.Cast<Parameter>().Single(p => p.Definition.Name == "Width").AsDouble();
        }

        private string Row(string root, int id, string name, string category, string version, string keywords, string host, bool partAtom, params string[] types)
        {
            string folder = Path.Combine(root, "Data", id.ToString()), rfa = Path.Combine(folder, name + ".rfa");
            Directory.CreateDirectory(folder);
            // Width and Height are parsed from the type name: "0915 x 2134mm" loses "mm", splits
            // on 'x' into "0915 " and " 2134", and int.Parse accepts the spaces, giving 915 and
            // 2134. A null host adds no Host attribute.
            new XElement("Document", new XAttribute("Kind", "Family"), new XElement("Family", new XAttribute("Name", name), new XAttribute("Category", category), host == null ? null : new XAttribute("Host", host),
                types.Select(t => new XElement("Type", new XAttribute("Name", t), new[] { "Width", "Height" }.Select((p, i) => new XElement("Param", new XAttribute("Name", p), new XAttribute("Type", "Double"),
                    new XAttribute("Value", int.Parse(t.Replace("mm", "").Split('x')[i])))))))).Save(rfa);
            // A part-atom XML is extracted beside the rfa only when partAtom is true; here Desk
            // and Canopy get none.
            if (partAtom) session.UIApplication.Application.ExtractPartAtomFromFamilyFile(rfa, Path.ChangeExtension(rfa, ".xml"));
            // values[i] becomes the column named at position i in the list below, so both must
            // keep the same 24 entries; the location is relative, and c_Id repeats the id.
            string[] values = { id.ToString(), category, name, "", keywords, "", "1.00 MB", version, "", "Family", "", "", "...\\" + id + "\\" + name + ".rfa", id.ToString(), "", "1", "", "Approved", "", "0", "CalroNor.Ltd.Images.3stars.png", "", "", "" };
            return new XElement("families", "f_Id f_Category f_Name f_Description f_Keywords f_Sector f_FileSize f_Version f_DateModified f_DocType f_Product f_Build f_Location c_Id f_author f_fileVersion f_lastUpdatedBy f_status f_comments f_downloads f_rating f_custom1 f_custom2 f_custom3"
                .Split(' ').Select((c, i) => new XElement(c, values[i]))).ToString();
        }

        private static void Library(string root, params string[] rows)
        {
            // Overwrites the library file with exactly the given rows.
            File.WriteAllText(Path.Combine(root, "revitCLib.xml"), "<NewDataSet>" + string.Concat(rows) + "</NewDataSet>");
        }

        private static IEnumerable<ImageViewer> Cards(SearchPallete palette)
        {
            return palette.flowLayoutPanel1.Controls.OfType<ImageViewer>();
        }

        private static bool Pick(Form f, string item)
        {
            ComboBox box = Controls(f).OfType<ComboBox>().Single();
            // Selects the entry whose Name matches, then presses Select.
            box.SelectedItem = box.Items.OfType<Item>().Single(i => i.Name == item);
            return Click(f, "Select");
        }

        private static bool Choose(Form f, string type)
        {
            DataGridView grid = Controls(f).OfType<DataGridView>().Single();
            // Setting CurrentCell selects the row whose first cell is the type name, before OK is
            // pressed.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == type).Cells[0];
            return Click(f, "OK");
        }

        private static bool Click(Control parent, string text)
        {
            // Ampersands are stripped so mnemonic captions match, and the first matching button in
            // depth-first order is clicked.
            Controls(parent).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
            return true;
        }

        private static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true).Single();
        }

        private static void Pump(Func<bool> done)
        {
            // Up to 500 rounds of message pumping with 10 ms sleeps, about five seconds, then the
            // final assert fails the test if the condition never held.
            for (int i = 0; i < 500 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            // Depth-first, each control before its children.
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in Controls(c)) yield return d;
            }
        }
    }
}
