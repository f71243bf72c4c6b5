/*
 * Sets up a Revit external application that builds one ribbon panel of push buttons, hooks
 * application-level document events through AppDocEvents and answers one kind of task dialog
 * automatically. It keeps at most one instance each of two modeless forms, SearchPallete and
 * Form2. Each form is built with its own RequestHandler and ExternalEvent so it can post work back
 * into Revit's API context. OnStartup stores the instance in a static field so commands can reach
 * ShowForm, ShowForm2, WakeFormUp and HideSpForm. OnShutdown closes a visible search form and
 * removes the subscriptions made at startup.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.Attributes;
using GaldeLio.FamilyExporter;
using System.Reflection;
using System.IO;
using System.Windows.Media.Imaging;
using GaldeLio.FetchRevitCategories;



namespace GaldeLio
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class App : IExternalApplication
    {

        /// <summary>
        /// Created in AddAppDocEvents during startup; RemoveAppDocEvents calls into it directly, so
        /// it must have been set before shutdown runs.
        /// </summary>
        AppDocEvents m_appDocEvents = null;

        private static string ExecutingAssemblyPath = Assembly.GetExecutingAssembly().Location;
        /// <summary>
        /// Passed to every PushButtonData as the assembly path, so Revit loads each command class
        /// from this same DLL when its button is clicked.
        /// </summary>
        private static string AddInPath = Assembly.GetExecutingAssembly().Location;
        /// <summary>
        /// Because the verbatim string ends in a separator, GetDirectoryName returns the folder
        /// itself rather than its parent; each icon file name is combined onto this folder.
        /// </summary>
        private static string ButtonIconsFolder = Path.GetDirectoryName(@"C:\\CS Templates\");

        /// <summary>
        /// Null until ShowForm creates it; ShowForm also makes a new one once the old one is
        /// disposed.
        /// </summary>
        SearchPallete m_Sp = null;
        Form2 m_form2;

        /// <summary>
        /// Set in OnStartup so static command code can reach this running instance and its form
        /// methods.
        /// </summary>
        internal static App thisApp = null;

         /// <summary>
         /// Handles every dialog Revit is about to show; only task dialogs cast successfully, and
         /// any other kind gives null and is left alone.
         /// </summary>
         private void a_DialogBoxShowing(object sender,Autodesk.Revit.UI.Events.DialogBoxShowingEventArgs e)
        {
            String str = String.Empty;
            Autodesk.Revit.UI.Events.TaskDialogShowingEventArgs args = (e as Autodesk.Revit.UI.Events.TaskDialogShowingEventArgs);
            if (null != args)
            {
                str = String.Format(", dialog id {0}, message '{1}'",
                  args.DialogId, args.Message);

                // Alert! Overrides dialog box in Revit! Might have unwanted results!
                if (args.DialogId.Equals("TaskDialog_Family_Already_Exists"))
                {
                    // The family-exists dialog is answered automatically only while this flag is
                    // true; otherwise it shows normally and the user decides.
                    if(Variables.firstTimeAskingUserToOverwrite == true)
                    {
                        // Revit dismisses the dialog without showing it, as if the user had picked
                        // the result held in overwriteExistingParameters.
                        args.OverrideResult(Variables.overwriteExistingParameters);
                        str += ", auto-confirmed.";
                    }
                }
            }
        }

        public Result OnStartup(UIControlledApplication application)
        {
            // The ribbon is built first, then document events, then the dialog hook; any exception
            // here stops the add-in from starting.
            AddMenu(application);
            AddAppDocEvents(application.ControlledApplication);
            application.DialogBoxShowing += new EventHandler<Autodesk.Revit.UI.Events.DialogBoxShowingEventArgs>(a_DialogBoxShowing);
            m_Sp = null;
            thisApp = this; // static access to this application instance

            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            //Close any modeless windows, if still open
            if ((m_Sp != null) && (m_Sp.Visible == true))
            {
                m_Sp.Close();
            }
            // A new delegate for the same method and target compares equal to the one added in
            // OnStartup, so this removes that subscription.
            application.DialogBoxShowing -= new EventHandler<Autodesk.Revit.UI.Events.DialogBoxShowingEventArgs>(a_DialogBoxShowing);
            RemoveAppDocEvents();
            return Result.Succeeded;
        }

        private void AddMenu(UIControlledApplication app)
        {
            // With the string-only overload, CreateRibbonPanel places the panel on the Add-Ins tab
            // under this name.
            string tabName = "CalroNor";

            RibbonPanel ribbonPanelCalroNor = app.CreateRibbonPanel(tabName);

            // Arguments are the button's internal name, which must be unique within the panel,
            // then its caption, the assembly path and the command's full class name, which must
            // match that class exactly for the click to run it.
            PushButtonData buttonData = new PushButtonData("OpenCalroNor", "Content|Studio", AddInPath, "GaldeLio.FamilyExporter.CmdRevit_OpenCalroNor");

            buttonData.ToolTip = "Open the CalroNor Application.";
            // The URIs are absolute file paths, so the icon files must exist in ButtonIconsFolder
            // when Revit starts up.
            buttonData.LargeImage = new BitmapImage(new Uri(System.IO.Path.Combine(ButtonIconsFolder, "OpenCS-32x32.gif"), UriKind.Absolute));
            buttonData.Image = new BitmapImage(new Uri(System.IO.Path.Combine(ButtonIconsFolder, "OpenCS-16x16.gif"), UriKind.Absolute));

            PushButtonData LoadFamiliesPushButtonData = new PushButtonData("LoadFamiliesIntoProject", "Reload Families", AddInPath, "GaldeLio.FamilyExporter.CmdRevit_LoadFamiliesIntoProject");

            LoadFamiliesPushButtonData.ToolTip = "Reload Families.";
            LoadFamiliesPushButtonData.Image = new BitmapImage(new Uri(System.IO.Path.Combine(ButtonIconsFolder, "Reload-icon-16.gif"), UriKind.Absolute));

            PushButtonData LoadGroupPushButtonData = new PushButtonData("LoadGroupIntoProject", "Load Group Families", AddInPath, "GaldeLio.FamilyExporter.CmdRevit_LoadGroupIntoProject");

            LoadGroupPushButtonData.ToolTip = "Load By Group.";
            LoadGroupPushButtonData.Image = new BitmapImage(new Uri(System.IO.Path.Combine(ButtonIconsFolder, "Reload-icon-16.gif"), UriKind.Absolute));

            // Open Search pallate
            PushButtonData buttonData2 = new PushButtonData("SearchCSLibrary", "Search", AddInPath, "GaldeLio.FetchRevitCategories.CmdRevit_SearchCSLib");

            buttonData2.ToolTip = "Search CalroNor Library.";
            buttonData2.LargeImage = new BitmapImage(new Uri(System.IO.Path.Combine(ButtonIconsFolder, "Search-pallet32.gif"), UriKind.Absolute));
            buttonData2.Image = new BitmapImage(new Uri(System.IO.Path.Combine(ButtonIconsFolder, "search-16.gif"), UriKind.Absolute));

            // Save Family to Library
            PushButtonData buttonData3 = new PushButtonData("SaveFamilyToLibrary", "Save Families", AddInPath, "GaldeLio.FetchRevitCategories.CmdRevit_SaveFamily");

            buttonData3.ToolTip = "Save Families To Library.";
            buttonData3.LargeImage = new BitmapImage(new Uri(System.IO.Path.Combine(ButtonIconsFolder, "Save2Library-32x32.gif"), UriKind.Absolute));
            buttonData3.Image = new BitmapImage(new Uri(System.IO.Path.Combine(ButtonIconsFolder, "Save2Library-16x16.gif"), UriKind.Absolute));

            // Get local library categories and their parameters
            PushButtonData updateCSLibButton = new PushButtonData("UpdateLocalLibraryCategories", "Extract Family Info", AddInPath, "GaldeLio.FetchRevitCategories.CmdRevit_FetchRevitCategories");

            updateCSLibButton.ToolTip = "Extract Family Info.";
            updateCSLibButton.Image = new BitmapImage(new Uri(System.IO.Path.Combine(ButtonIconsFolder, "ExtractFamilyInfo-16x16.gif"), UriKind.Absolute));

            // Family Exporter
            PushButtonData familyExporterBtn = new PushButtonData("ExportProjectFamiliesTool", "Export Project Families Tool", AddInPath, "GaldeLio.FamilyExporter.CmdRevit_Factory_Family_Exporter");

            familyExporterBtn.ToolTip = "Export Project Families Tool.";
            familyExporterBtn.Image = new BitmapImage(new Uri(System.IO.Path.Combine(ButtonIconsFolder, "SaveProject2Lib-16x16.gif"), UriKind.Absolute));

            // Order on the panel: Open, Save Families and Search as single buttons with separators
            // between them, then two stacks of two smaller buttons.
            RibbonItem pushButton1 = ribbonPanelCalroNor.AddItem(buttonData);
            ribbonPanelCalroNor.AddSeparator();
            RibbonItem btnSaveFamilies = ribbonPanelCalroNor.AddItem(buttonData3);
            ribbonPanelCalroNor.AddSeparator();
            RibbonItem btnOpenSearchPanel = ribbonPanelCalroNor.AddItem(buttonData2);
            ribbonPanelCalroNor.AddSeparator();

            // A stack holds two or three items.
            IList<RibbonItem> tabStackedButtons = ribbonPanelCalroNor.AddStackedItems(LoadFamiliesPushButtonData, updateCSLibButton);
            ribbonPanelCalroNor.AddSeparator();
            // Reload Families and Extract Family Info form the first stack; Load Group Families
            // and the exporter form this second one.
            IList<RibbonItem> tabStackedButtons2 = ribbonPanelCalroNor.AddStackedItems(LoadGroupPushButtonData, familyExporterBtn);
        }

        //////////DO NOT DELETE/////////////////////////////////
        public void WakeFormUp()
        {
            // Does nothing if the palette was never created.
            if (m_Sp != null)
            {
                m_Sp.WakeUp();
            }
        }

        public void HideSpForm()
        {
            if (m_Sp != null)
            {
                m_Sp.DozeOff();
            }
        }
        //////////DO NOT DELETE/////////////////////////////////

        void AddAppDocEvents(ControlledApplication app)
        {
            // Subscription begins only when EnableEvents is called; constructing the object alone
            // is not enough.
            m_appDocEvents = new AppDocEvents(app);
            m_appDocEvents.EnableEvents();
        }

        void RemoveAppDocEvents()
        {
            // Assumes AddAppDocEvents ran during startup; m_appDocEvents is null otherwise.
            m_appDocEvents.DisableEvents();
        }

        public void ShowForm(UIApplication uiapp)
        {
            // Only one palette exists at a time: while it is open, another call does nothing and
            // the existing window is not brought to the front.
            if (m_Sp == null || m_Sp.IsDisposed)
            {
                // A new handler to handle request posting by the dialog
                RequestHandler handler = new RequestHandler();

                // External Event for the dialog to use (to post requests)
                ExternalEvent exEvent = ExternalEvent.Create(handler);
              
                // We give the objects to the new dialog;
                // The dialog becomes the owner responsible fot disposing them, eventually.
                m_Sp = new SearchPallete(exEvent, handler,uiapp);
                // Show opens the palette as a modeless window, so Revit stays usable and the form
                // must reach the model through the ExternalEvent.
                m_Sp.Show();
            }
        }

        public void ShowForm2(UIApplication uiapp, System.Data.DataView dv)
        {
            // If a Form2 is already open, the new DataView is ignored and the existing form keeps
            // its data.
            if (m_form2 == null || m_form2.IsDisposed)
            {
                // A new handler to handle request posting by the dialog
                RequestHandler handler = new RequestHandler();

                // External Event for the dialog to use (to post requests)
                ExternalEvent exEvent = ExternalEvent.Create(handler);

                // We give the objects to the new dialog;
                // The dialog becomes the owner responsible fot disposing them, eventually.
                m_form2 = new Form2(exEvent, handler, uiapp, dv);
                // Show is called only if the form was not disposed while it was being constructed.
                if (!m_form2.IsDisposed) m_form2.Show();
            }
        }
    }
}
