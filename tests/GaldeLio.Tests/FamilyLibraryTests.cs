/*
 * Checks that saving a family adds a row to the local library XML, copies the file and its
 * part-atom XML under the folder named by the success form's link, and that extracting family info
 * fills in missing categories. Each test gets a fresh temporary folder, set as XDG_DATA_HOME,
 * holding a settings file, a one-row library and a two-type Desk family. The session has
 * Office.xml open and the add-in loaded. The ribbon commands stop at the registration refusal, so
 * the tests build the exporter and progress forms directly. Dispose closes every form, restores
 * the environment variable and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using GaldeLio.FamilyExporter;
using GaldeLio.Fetch_Revit_Categories;
using RevitHost;
using Xunit;
using RevitApp = Autodesk.Revit.ApplicationServices.Application;

namespace GaldeLio.Tests
{
    /// <summary>Saving families to the local library (revitLib.xml) and extracting their info, on the Revit stand-in.</summary>
    public class FamilyLibraryTests : IDisposable
    {
        /// <summary>
        /// Text of the single dialog the ribbon commands show before returning Cancelled or Failed;
        /// tests compare session.Dialogs against it.
        /// </summary>
        private const string Refused = "CalroNor is not registered on this computer. Please open CalroNor and register.";
        private static readonly string bin = Path.GetDirectoryName(typeof(FamilyLibraryTests).Assembly.Location);
        /// <summary>
        /// xUnit creates a new instance per test, so each test gets its own folder and library and
        /// none can see another's rows.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "galdelio-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so Dispose can restore it; if it was unset this is null, and setting null removes
        /// the variable again.
        /// </summary>
        private readonly string savedDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly string lib, desk;
        private readonly Session session = new Session(new StringWriter());

        public FamilyLibraryTests()
        {
            // The CS subfolder must exist before the settings and library files are written into
            // it.
            Directory.CreateDirectory(Path.Combine(dir, "CS"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dir); // Mono's LocalApplicationData
            // The author column of a saved row is built from firstname and lastname here, giving
            // the expected "Ann Lee".
            File.WriteAllText(Path.Combine(dir, "CS", "revitEnvSettings.xml"),
                "<Settings_Table><firstname>Ann</firstname><lastname>Lee</lastname><tvhvhcdcxgdxgxdx /></Settings_Table>");
            lib = Path.Combine(dir, "CS", "revitLib.xml");
            // Seeds one row with id 273, so the first family saved by a test is expected to get id
            // 274.
            Library(Row(273, "Furniture", "schema", "schema"));
            desk = Path.Combine(dir, "Desk.rfa");
            File.WriteAllText(desk, "<Document Kind='Family'><Family Name='Desk' Category='Furniture'><Type Name='1525 x 762mm'>" +
                "<Param Name='Width' Type='Double' Value='1525' /></Type><Type Name='1830 x 915mm'><Param Name='Width' Type='Double' Value='1830' /></Type></Family></Document>");
            // Office.xml becomes the active project and must be open before the add-in loads.
            session.Open(Path.Combine(bin, "Office.xml"));
            session.LoadAddIn(Path.Combine(bin, "GaldeLio.dll"));
        }

        public void Dispose()
        {
            // ToList takes a copy first, because closing a form removes it from OpenForms and
            // would break enumeration of the live collection.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", savedDataHome);
            // Recursive delete also removes the exported copies written under CS\FromProjects.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SaveFamilyAddsTheOpenFamilyToTheLibrary()
        {
            Document doc = session.Open(desk);
            // With Desk open as the active document, the command is refused and shows only the
            // registration message.
            Assert.Equal(Result.Cancelled, session.Run("CmdRevit_SaveFamily"));
            Assert.Equal(new[] { Refused }, session.Dialogs);

            // Building the exporter form on a single family document performs the whole save; no
            // button is pressed before the rows are read.
            session.Call(() => new FamilyExporter.Form1(doc.Application, doc, doc.PathName, lib, doc.Title));

            // The appended row is last; 274 is one past the seeded 273, and the version, product
            // and status come from the running application rather than the family file.
            XElement row = Rows().Last();
            Assert.Equal(new[] { "274", "Furniture", "Desk", "Revit 2014", "Family", "Architecture", "Ann Lee", "Missing Basic Info" },
                new[] { "f_Id", "f_Category", "f_Name", "f_Version", "f_DocType", "f_Product", "f_author", "f_status" }.Select(c => (string)row.Element(c)));
            // The export folder is read from the success form's link label, which Success requires
            // to be the only one open.
            string rfa = (string)row.Element("f_Location"), folder = Success();
            // Paths are compared with backslashes, because the add-in builds them that way even on
            // Mono.
            Assert.StartsWith(dir + @"\CS\FromProjects\", folder);
            Assert.Equal(folder + @"\Autodesk Revit 2014\Furniture\Desk.rfa", rfa);
            Assert.True(File.Exists(rfa));
            // The XML beside the copied rfa is the part atom; its category term must carry the
            // family's category.
            Assert.Equal("Furniture", XDocument.Load(Path.ChangeExtension(rfa, ".xml")).Descendants().First(e => e.Name.LocalName == "term" && e.Parent.Name.LocalName == "category").Value);
        }

        [Fact]
        public void ExportProjectFamiliesSavesTheTickedFamilies()
        {
            Assert.Equal(Result.Cancelled, session.Run("CmdRevit_Factory_Family_Exporter"));
            string[] tree = null;
            // For the exporter form, the answer records each category node as "category:children",
            // ticks Desk, clicks the Furniture label and posts Export; any other form is accepted
            // with OK.
            session.Answer = f =>
            {
                if (f is FamilyExporter.Form1)
                {
                    TreeView tv = f.Controls.OfType<TreeView>().Single();
                    tree = tv.Nodes.Cast<TreeNode>().Select(n => n.Text + ":" + string.Join(",", n.Nodes.Cast<TreeNode>().Select(c => c.Text))).ToArray();
                    tv.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Text == "Desk").Checked = true;
                    // A click on the text of Desk's category leaves Desk ticked.
                    LibraryJobsTests.ClickNode(tv, tv.Nodes.Cast<TreeNode>().Single(n => n.Text == "Furniture"), false);
                    // BeginInvoke defers the Export click until the form's own message loop runs,
                    // after this answer has returned.
                    f.BeginInvoke((Action)(() => f.Controls.OfType<Button>().Single(b => b.Text == "Export").PerformClick()));
                    return true;
                }
                f.DialogResult = DialogResult.OK; // "Ready to export selected families"
                return true;
            };

            session.Call(() => new CmdRevit_Factory_Family_Exporter().LoadForm(session.UIApplication, lib));

            // The tree shows only the families loaded in Office.xml, grouped by category.
            Assert.Equal(new[] { "Doors:Single-Flush", "Furniture:Desk" }, tree);
            XElement row = Rows().Last();
            Assert.Equal(new[] { "274", "Desk", "Furniture" }, new[] { "f_Id", "f_Name", "f_Category" }.Select(c => (string)row.Element(c)));
            Assert.Equal(Success() + @"\Autodesk Revit 2014\Furniture\Desk.rfa", (string)row.Element("f_Location"));
            Assert.True(File.Exists(Path.ChangeExtension((string)row.Element("f_Location"), ".xml")));
        }

        [Fact]
        public void ExtractFamilyInfoFillsMissingCategoriesAndWritesWhatTheSearchReads()
        {
            // This command reports Failed where the other two report Cancelled, with the same
            // refusal message.
            Assert.Equal(Result.Failed, session.Run("CmdRevit_FetchRevitCategories"));
            Assert.Equal(new[] { Refused }, session.Dialogs);
            // Row 1 has an empty category and points at the real Desk file; row 2 points at a file
            // that does not exist.
            Library(Row(1, "", "Desk", desk), Row(2, "Doors", "Gone", Path.Combine(dir, "Gone.rfa")));

            // Constructing Progress runs the extraction over every library row.
            session.Call(() => new Progress(session.UIApplication, lib));

            // The empty category is filled from the Desk file; the Doors row keeps its category
            // even though its file is missing.
            Assert.Equal(new[] { "Furniture", "Doors" }, Rows().Select(r => (string)r.Element("f_Category")));
            // The catalogue's header line starts with an empty name column, followed by each
            // parameter as name##unit; each later line is a type name followed by its values.
            Assert.Equal(new[] { ",Width##OTHER##", "1525 x 762mm,1525", "1830 x 915mm,1830" }, File.ReadAllLines(Path.Combine(dir, "Desk.txt")));
            Assert.Contains("1830 x 915mm", File.ReadAllText(Path.Combine(dir, "Desk.xml")));
            // Skip(1) passes over the refusal recorded by the earlier command run, so the
            // extraction itself shows no dialog, not even for Gone.rfa.
            Assert.Empty(session.Dialogs.Skip(1));
        }

        [Fact]
        public void AVersionNameTheCodeDoesNotKnowIsStoredAsUnknown()
        {
            // An application whose version name the code has no mapping for; the build string does
            // not change that.
            var app = new RevitApp("Revit Technology Preview", "20140320_1100(x64)", Autodesk.Revit.ApplicationServices.ProductType.Architecture);
            Document doc = app.OpenDocumentFile(desk);

            session.Call(() => new FamilyExporter.Form1(app, doc, doc.PathName, lib, doc.Title));

            Assert.Equal("<Unknown>", (string)Rows().Last().Element("f_Version"));
            // Two rows: the seeded 273 and the one just saved.
            Assert.Equal(2, Rows().Count());
        }

        [Fact]
        public void ANewIdFollowsTheHighestIdNotTheLastRow()
        {
            // The ids are 273, 900 and 12, so the new id is 900 + 1 = 901; counting from the last
            // row would give 13.
            Library(Row(273, "Doors", "a", "a"), Row(900, "Doors", "b", "b"), Row(12, "Doors", "c", "c"));
            Document doc = session.Open(desk);

            session.Call(() => new FamilyExporter.Form1(doc.Application, doc, doc.PathName, lib, doc.Title));

            Assert.Equal(new[] { "273", "900", "12", "901" }, Rows().Select(r => (string)r.Element("f_Id")));
        }

        [Fact]
        public void FamiliesThatCannotBeSavedAreReportedAndTheExportFails()
        {
            Document project = session.UIApplication.ActiveUIDocument.Document;
            Result result = Result.Succeeded;
            // Every modal form is accepted with OK; the answer returns true only for the "Export
            // All Families" form.
            session.Answer = f => { f.DialogResult = DialogResult.OK; return f.Text == "Export All Families"; };

            // An open transaction on the project prevents editing the families, so each ticked
            // family fails to save.
            using (var t = new Transaction(project, "Edit"))
            {
                t.Start();
                session.Call(() =>
                {
                    var exporter = new FamilyExporter.Form1(session.UIApplication, lib);
                    // Ticks the first family under each category: Single-Flush and Desk.
                    foreach (TreeNode n in exporter.Controls.OfType<TreeView>().Single().Nodes) n.Nodes[0].Checked = true;
                    result = exporter.ExecuteDump("unused", session.UIApplication, exporter.Controls.OfType<TreeView>().Single());
                });
            }

            Assert.Equal(Result.Failed, result);
            // Failures are gathered into one dialog with one newline-terminated line per family,
            // in tree order.
            Assert.Equal("This family cannot be edited using the Revit API Single-Flush\nThis family cannot be edited using the Revit API Desk\n", session.Dialogs.Last());
            // A single row means the failed export appended nothing to the library, and no success
            // form opened.
            Assert.Single(Rows());
            Assert.Empty(Application.OpenForms.OfType<SuccessForm>());
        }

        private string Success()
        {
            return Application.OpenForms.OfType<SuccessForm>().Single().Controls.OfType<LinkLabel>().Single().Text;
        }

        private XElement[] Rows()
        {
            // Reloads the file on every call, so each assertion sees what is on disk now.
            return XDocument.Load(lib).Root.Elements("families").ToArray();
        }

        private static XElement Row(int id, string category, string name, string location)
        {
            return new XElement("families", new XElement("f_Id", id), new XElement("f_Category", category), new XElement("f_Name", name), new XElement("f_Location", location));
        }

        private void Library(params XElement[] rows)
        {
            // Overwrites the whole library with exactly these rows.
            new XDocument(new XElement("NewDataSet", rows)).Save(lib);
        }
    }
}
