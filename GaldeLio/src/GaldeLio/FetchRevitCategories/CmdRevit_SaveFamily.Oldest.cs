/*
 * Runs a Revit external command that checks the licence and then, in the Family Editor only,
 * builds the family export form from the active family document. The shared
 * Variables.firstTimeAskingUserToOverwrite flag is set true for the run and cleared on every
 * return path. AssemblyDirectory resolves the folder of the running assembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Form = System.Windows.Forms.Form;
using GaldeLio.FamilyExporter;
namespace GaldeLio.FetchRevitCategories
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Automatic)]
    public class CmdRevit_SaveFamily : IExternalCommand
    {
        UIApplication app;
        Document doc;
        //External Command
        public Result Execute
        (
            ExternalCommandData commandData,
            ref String message,
            ElementSet elements
            )
        {
            try
            {
                // Set before the licence check so the flag is true for the whole run; every exit
                // below sets it back to false.
                Variables.firstTimeAskingUserToOverwrite = true;
                ValidateLicence.ValidateLicence vL = new ValidateLicence.ValidateLicence();
                string response = vL.validate();
                // Only this exact text counts as a valid licence; any other response is shown to
                // the user and the command fails.
                if (response != "Licence valid!")
                {
                    System.Windows.Forms.MessageBox.Show(response, "CalroNor");
                    Variables.firstTimeAskingUserToOverwrite = false;
                    return Result.Failed;
                }

            }
            catch
            {
                // Any exception thrown while validating is treated the same as an invalid licence.
                System.Windows.Forms.MessageBox.Show("Invalid Licence!", "CalroNor");
                Variables.firstTimeAskingUserToOverwrite = false;
                return Result.Failed;
}
            app = commandData.Application;
            doc = app.ActiveUIDocument.Document;
            try { 
                // Project documents are refused with a warning, but the command still returns
                // Succeeded.
                if (doc.IsFamilyDocument)
                {
                    //get assembly Directory
                    String assemblyPath = AssemblyDirectory;
                    FamilyExporter.Form1 form;
                    //get document path
                    String docPath = "";
                    // The library file sits under the user's local application data folder, in a
                    // CS subfolder.
                    String revitLibPath = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\CS\\revitLib.xml"; 
                    String docName = "";

                    Family family = doc.OwnerFamily;
                    Category category = family.FamilyCategory;

                    docPath = family.Document.PathName;
                    docName = family.Document.Title;
                    //construct the Form
                    form = new FamilyExporter.Form1(app.Application,doc,docPath, revitLibPath, docName);
                }
                else { 
                    //Show a warning dialog
                    System.Windows.Forms.MessageBox.Show("You must save families from the Family Editor!");
                }
            }
            catch (Exception e) {
                // Errors are only reported in a message box; the command still returns Succeeded.
                System.Windows.Forms.MessageBox.Show("An error occured! " + e.Message);
            }
            Variables.firstTimeAskingUserToOverwrite = false;
            return Result.Succeeded;

        }
        //get this dll directory
        public static string AssemblyDirectory
        {
            get
            {
                string codeBase = Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                // Unescaping turns "%20" into spaces, giving "C:/Add Ins/GaldeLio.dll".
                // GetDirectoryName then drops the file name, leaving "C:\Add Ins".
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }
    }
}
