/*
 * A Revit external command that first checks the licence and then sends the active document to one
 * of two exporters. A family document goes to Form1 with the family's path and title. Any other
 * document goes to the factory exporter's LoadForm. Variables.firstTimeAskingUserToOverwrite is
 * set true at the start and reset to false on every exit path, so the overwrite prompt starts
 * fresh on each run.
 */
using System;
using System.Windows.Forms;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;

using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using GaldeLio.FamilyExporter;

namespace GaldeLio.FetchRevitCategories
{
    /// <summary>
    /// Automatic mode has Revit wrap Execute in its own transaction.
    /// </summary>
    [Transaction(TransactionMode.Automatic), Regeneration(RegenerationOption.Manual)]
    public class CmdRevit_SaveFamily : IExternalCommand
    {
        UIApplication app;
        Document doc;

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            
            try
            {
                Variables.firstTimeAskingUserToOverwrite = true;
                ValidateLicence.ValidateLicence vl1 = new ValidateLicence.ValidateLicence();
                string returnVal1 = vl1.validate();
                // Only the exact text "Licence valid!" passes; any other returned text is shown to
                // the user as the reason for failure.
                if (returnVal1 != "Licence valid!")
                {
                    MessageBox.Show(returnVal1, "CalroNor");
                    Variables.firstTimeAskingUserToOverwrite = false;
                    return Result.Failed;
                }
            }
            catch
            {
                MessageBox.Show("Invalid Licence!", "CalroNor");
                Variables.firstTimeAskingUserToOverwrite = false;
                return Result.Failed;
            }


            

            app = commandData.Application;

            doc = app.ActiveUIDocument.Document;

            try
            {
                if (doc.IsFamilyDocument)
                {
                    string AssemblyPath = AssemblyDirectory;
                    string familyPath = "";
                    string xmlPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\revitLib.xml";
                    string docTitle = "";
                    Family family = doc.OwnerFamily;
                    Category cat = family.FamilyCategory;
                    familyPath = family.Document.PathName;
                    docTitle = family.Document.Title;
                    // Form1 receives the Revit application, the family document, its saved path
                    // (empty if never saved), the library XML path and the title.
                    Form1 form = new Form1(app.Application, doc, familyPath, xmlPath, docTitle);
                }
                else
                {
                    FamilyExporter.CmdRevit_Factory_Family_Exporter factoryExporter = new FamilyExporter.CmdRevit_Factory_Family_Exporter();
                    try
                    {
                        string xmlPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\revitLib.xml";
                        factoryExporter.LoadForm(app, xmlPath);
                        Variables.firstTimeAskingUserToOverwrite = false;
                        return Result.Succeeded;
                    }
                    catch (Exception ex)
                    {
                        // Revit shows this message to the user when Failed is returned.
                        message = ex.Message;
                        Variables.firstTimeAskingUserToOverwrite = false;
                        return Result.Failed;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the family branch are only shown in a message box, and the command
                // still returns Succeeded.
                MessageBox.Show("An error occured! " + ex.Message + ex.Source + ex.StackTrace);
            }
            Variables.firstTimeAskingUserToOverwrite = false;
            return Result.Succeeded;

        }

        public static string AssemblyDirectory
        {
            get
            {
                string codeBase = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return System.IO.Path.GetDirectoryName(path);
            }
        }

    }
}
