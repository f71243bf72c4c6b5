/*
 * Runs the add-in inside the test host. Each test gets a unique temporary folder with a CS
 * subfolder, points XDG_DATA_HOME at it so the add-in's local data lands there, opens the
 * Office.xml model and loads the add-in assembly from the test output folder. The session writes
 * the add-in's messages to a StringWriter and exposes the dialog texts and an Answer callback.
 * Dispose writes back LibraryLocations.xml, which opening the program rewrites, restores the
 * environment variable and deletes the temporary folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitHost;
using Xunit;

namespace GaldeLio.Tests
{
    /// <summary>Loads the add-in as examples/RevitHost does, on its Office.xml, with %LOCALAPPDATA% in a temporary folder.</summary>
    public class AddInTests : IDisposable
    {
        private static readonly string bin = Path.GetDirectoryName(typeof(AddInTests).Assembly.Location);
        private readonly string dir = Path.Combine(Path.GetTempPath(), "galdelio-" + Guid.NewGuid().ToString("N"));
        private readonly string libraryLocations = Path.Combine(bin, "LibraryLocations.xml");
        /// <summary>
        /// Read when the test object is built, before the add-in can change it, so Dispose can
        /// restore it.
        /// </summary>
        private readonly string savedLocations = File.ReadAllText(Path.Combine(bin, "LibraryLocations.xml"));
        private readonly string savedDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly StringWriter output = new StringWriter();
        private readonly Session session;

        public AddInTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "CS"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dir); // Mono's LocalApplicationData
            session = new Session(output);
            session.Open(Path.Combine(bin, "Office.xml"));
            session.LoadAddIn(Path.Combine(bin, "GaldeLio.dll"));
        }

        public void Dispose()
        {
            File.WriteAllText(libraryLocations, savedLocations);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", savedDataHome);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void StartupStopsAtTheWpfRibbonIconsAndShutdownIsReported()
        {
            // Start-up fails while building the ribbon because PresentationCore cannot be loaded;
            // the failure goes to output, and shutdown is still reported.
            Assert.False(session.StartUp());
            Assert.Contains("OnStartup failed: FileNotFoundException: Could not load file or assembly 'PresentationCore", output.ToString());
            session.ShutDown();
            Assert.Contains("OnShutdown", output.ToString());
        }

        [Fact]
        public void SearchIsRefusedWithoutARegisteredLicence()
        {
            // A settings file whose fields are all empty, so no licence is registered.
            File.WriteAllText(Path.Combine(dir, "CS", "revitEnvSettings.xml"), "<Settings_Table><firstname /><lastname /><tvhvhcdcxgdxgxdx /></Settings_Table>");

            Assert.Equal(Result.Failed, session.Run("CmdRevit_SearchCSLib"));
            Assert.Equal(new[] { "CalroNor is not registered on this computer. Please open CalroNor and register." }, session.Dialogs);
        }

        [Fact]
        public void OpensTheDesktopProgramTheUserPicksAndThenFromTheSavedLocation()
        {
            string program = Path.Combine(dir, "CalroNor.exe"), marker = Path.Combine(dir, "started");
            // The script adds one line to the marker file each time it runs; chmod makes it
            // executable so it can be started as a program.
            File.WriteAllText(program, "#!/bin/sh\necho started >> '" + marker + "'\n");
            Process.Start("chmod", "+x '" + program + "'").WaitForExit();
            // Mono's file dialog opens in the folder it last showed (~/.mono/mwf_config); one deleted since stops it with a message box.
            typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue").Invoke(null, new object[] { "FileDialog", "LastFolder", bin });
            // The first run shows a file dialog: the answer types the path into the plain,
            // editable ComboBox, the exact type so subclasses are skipped, and presses the
            // dialog's accept button.
            session.Answer = f =>
            {
                Controls(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = program;
                ((Button)f.AcceptButton).PerformClick();
                return true;
            };

            Assert.Equal(Result.Succeeded, session.Run("CmdRevit_OpenCalroNor"));
            // The chosen path is saved, so the second run starts the program without asking and
            // only one dialog is recorded.
            Assert.Equal(program, XDocument.Load(libraryLocations).Root.Element("f_l_AppLocation").Value);
            Assert.Equal(Result.Succeeded, session.Run("CmdRevit_OpenCalroNor"));
            Assert.Equal(new[] { "Please select the CalroNor executable" }, session.Dialogs);
            // The script runs in separate processes, so this waits up to about ten seconds, 100
            // checks of 100 ms, for both lines.
            for (int i = 0; i < 100 && (!File.Exists(marker) || File.ReadAllLines(marker).Length < 2); i++) Thread.Sleep(100);
            Assert.Equal(2, File.ReadAllLines(marker).Length);
        }

        [Fact]
        public void SnoopCategoriesShowsTheDocumentsCategoryTree()
        {
            Document doc = session.UIApplication.ActiveUIDocument.Document;
            // Built from the categories of the model opened from Office.xml: top-level categories
            // are root nodes, subcategories their children, and each node's Tag holds its
            // Category.
            using (var form = new GaldeLio.Snoop.Forms.Categories(doc.Settings.Categories))
            {
                TreeView tree = form.Controls.OfType<TreeView>().Single();
                Assert.Equal(new[] { "Doors", "Furniture" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Frame/Mullion", "Panel" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("Doors", ((Category)tree.Nodes[0].Tag).Name);
            }
        }

        /// <summary>
        /// Yields every control below parent depth-first, each parent before its children, so
        /// controls nested inside a dialog's panels are found.
        /// </summary>
        private static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in Controls(c)) yield return d;
            }
        }
    }
}
