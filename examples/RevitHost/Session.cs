/*
 * Drives an add-in's life cycle against Revit API objects. Open activates a document, LoadAddIn
 * finds the assembly's IExternalApplication, StartUp and ShutDown call it, and Run or Call execute
 * add-in code. LoadAddIn must come before the other steps, because they use the AddIn and
 * AddInAssembly it sets. While add-in code runs, a WinForms timer lets Watch record each new modal
 * form in Dialogs and close it unless Answer returns true. All progress is written to the
 * TextWriter given at construction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ProductType = Autodesk.Revit.ApplicationServices.ProductType;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
    /// <summary>
    /// Does Revit's part for an add-in: opens a document, starts the add-in, runs its commands as a ribbon click does
    /// and shuts it down. There is no user: each modal window a command shows is written out and closed,
    /// unless Answer handles it.
    /// </summary>
    public class Session
    {
        private readonly TextWriter m_out;
        /// <summary>
        /// Forms already reported. HashSet.Add returns false for a form seen on an earlier tick, so
        /// no dialog is reported or closed twice.
        /// </summary>
        private readonly HashSet<Form> m_seen = new HashSet<Form>();

        public Session(TextWriter output)
        {
            m_out = output;
            UIApplication = new UIApplication(new Autodesk.Revit.ApplicationServices.Application("Autodesk Revit 2014", "20130308_1515(x64)", ProductType.Architecture));
            ControlledApplication = new UIControlledApplication(UIApplication);
        }

        public UIApplication UIApplication { get; }
        public UIControlledApplication ControlledApplication { get; }
        public IExternalApplication AddIn { get; private set; }
        public Assembly AddInAssembly { get; private set; }
        public List<string> Dialogs { get; } = new List<string>();
        /// <summary>
        /// Returning true leaves the dialog open for the caller to handle; a null Answer or a false
        /// result closes it.
        /// </summary>
        public Func<Form, bool> Answer { get; set; }

        public Document Open(string description)
        {
            // Activating the document makes it the one Run later reads through ActiveUIDocument.
            Document doc = UIApplication.OpenAndActivateDocument(description).Document;
            // A family document reports its owner family's category, and a project reports how
            // many Family elements it holds, e.g. "12 families".
            m_out.WriteLine("{0} document \"{1}\" ({2}): {3}", doc.IsFamilyDocument ? "Family" : "Project", doc.Title, doc.PathName,
                doc.IsFamilyDocument ? "family of " + doc.OwnerFamily.FamilyCategory.Name
                : new FilteredElementCollector(doc).OfClass(typeof(Family)).Count() + " families");
            return doc;
        }

        public void LoadAddIn(string assemblyPath)
        {
            AddInAssembly = Assembly.LoadFrom(assemblyPath);
            // First throws InvalidOperationException when no type implements IExternalApplication;
            // with several, the first that Types yields is used.
            Type type = Types().First(t => typeof(IExternalApplication).IsAssignableFrom(t));
            // Activator needs a public parameterless constructor here.
            AddIn = (IExternalApplication)Activator.CreateInstance(type);
            m_out.WriteLine("Add-in {0} from {1}", type.FullName, assemblyPath);
        }

        public bool StartUp()
        {
            // Report turns both a non-Succeeded result and an exception into false, so a failed
            // start-up still lists whatever ribbon items were created.
            bool ok = Report("OnStartup", () => AddIn.OnStartup(ControlledApplication));
            foreach (RibbonPanel panel in ControlledApplication.GetRibbonPanels())
                foreach (RibbonItem item in panel.GetItems())
                    m_out.WriteLine("Ribbon {0}: {1} -> {2}", panel.Name, item.ItemText, (item as PushButton)?.ClassName);
            return ok;
        }

        public bool ShutDown()
        {
            return Report("OnShutdown", () => AddIn.OnShutdown(ControlledApplication));
        }

        /// <summary>Runs the command class (full or short name); an Automatic transaction mode gets a transaction around it.</summary>
        public Result Run(string className)
        {
            // An exact full name is tried first, then any IExternalCommand whose short name
            // matches.
            Type type = AddInAssembly.GetType(className) ?? Types().FirstOrDefault(t => t.Name == className && typeof(IExternalCommand).IsAssignableFrom(t));
            if (type == null) throw new ArgumentException("The add-in has no command class " + className);
            var command = (IExternalCommand)Activator.CreateInstance(type);
            Document doc = UIApplication.ActiveUIDocument?.Document;
            TransactionAttribute mode = type.GetCustomAttribute<TransactionAttribute>();
            // Only an Automatic TransactionAttribute with an active document gets a transaction.
            // Manual, ReadOnly, no attribute or no open document all run without one.
            Transaction transaction = mode != null && mode.Mode == TransactionMode.Automatic && doc != null ? new Transaction(doc, type.Name) : null;
            transaction?.Start();
            string message = "";
            Result result;
            // A WinForms timer ticks on this thread only while a message loop runs, as inside a
            // command's ShowDialog, so Watch can reach the dialog the command is blocked on.
            var watch = new Timer { Interval = 200 };
            watch.Tick += Watch;
            watch.Start();
            try
            {
                // A message the command sets through ref is kept; an exception replaces it with
                // the exception's type name and text.
                result = command.Execute(new ExternalCommandData(UIApplication), ref message, new ElementSet());
            }
            catch (Exception ex)
            {
                result = Result.Failed;
                message = ex.GetType().Name + ": " + ex.Message;
            }
            finally
            {
                // Disposing stops the timer, so no tick fires after the command has returned.
                watch.Dispose();
            }
            if (transaction != null)
            {
                // Cancelled and Failed both roll back; only Succeeded commits.
                if (result == Result.Succeeded) transaction.Commit();
                else transaction.RollBack();
            }
            // Handles pending window messages before the open windows are listed.
            Application.DoEvents();
            // The message appears in parentheses only when it is not empty, e.g. "Cmd: Failed
            // (IOException: ...)".
            m_out.WriteLine("{0}: {1}{2}", type.Name, result, message == "" ? "" : " (" + message + ")");
            // Modal forms are left to Watch; modeless windows still open are only reported, not
            // closed.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !f.Modal))
                m_out.WriteLine("Window open: {0}", f.Text);
            return result;
        }

        /// <summary>Calls add-in code outside a command (what a command runs after its licence check), watching its dialogs as Run does.</summary>
        public void Call(Action call)
        {
            var watch = new Timer { Interval = 200 };
            watch.Tick += Watch;
            watch.Start();
            try
            {
                call();
            }
            finally
            {
                watch.Dispose();
            }
        }

        private void Watch(object sender, EventArgs e)
        {
            // ToList copies the matches first, because closing a form changes
            // Application.OpenForms during the loop. The m_seen.Add inside the filter counts each
            // form once.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && m_seen.Add(f)).ToList())
            {
                // Mono's message box keeps its text in this field.
                var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as string;
                // Records the message box text when it was found, otherwise the window title.
                Dialogs.Add(text ?? f.Text);
                m_out.WriteLine("Dialog \"{0}\"{1}", f.Text, text == null ? "" : ": " + text);
                // Closing a modal form ends its ShowDialog call, so the add-in code continues as
                // though the dialog had been dismissed.
                if (Answer == null || !Answer(f)) f.Close();
            }
        }

        private bool Report(string step, Func<Result> call)
        {
            try
            {
                Result result = call();
                m_out.WriteLine("{0}: {1}", step, result);
                return result == Result.Succeeded;
            }
            catch (Exception ex)
            {
                m_out.WriteLine("{0} failed: {1}: {2}", step, ex.GetType().Name, ex.Message);
                return false;
            }
        }

        private IEnumerable<Type> Types()
        {
            // GetTypes throws when some types cannot load, for example when a referenced assembly
            // is missing. The loadable types are then taken from the exception, whose array holds
            // null for each type that failed.
            try { return AddInAssembly.GetTypes(); }
            catch (ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null); }
        }
    }
}
