/*
 * Revit external command that checks the licence and then opens the exporter for the active
 * document. In a family document it passes the family's file path and title to
 * FamilyExporter.Form1; in a project document it calls LoadForm on
 * CmdRevit_Factory_Family_Exporter with the local CS\revitLib.xml path. The shared flag
 * firstTimeAskingUserToOverwrite is set true at the start and reset to false before each return
 * statement.
 */
#region Namespaces
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Management;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using CalroNor.Ltd;

#endregion
namespace GaldeLio.FetchRevitCategories

{
    /// <summary>
    /// Manual transaction mode means Revit opens no transaction for this command, so any model
    /// change must start its own.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdRevit_SaveFamily : IExternalCommand
    {
        private UIApplication app;
        private Document doc;

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {

            //Validate the license
             try
            {
                
                FamilyExporter.Variables.firstTimeAskingUserToOverwrite = true;
                ValidateLicence.ValidateLicence vl = new ValidateLicence.ValidateLicence();
                string licence = vl.validate();
                // Only the exact text "Licence valid!" counts as success; any other text from
                // validate is shown to the user and the command is cancelled.
                if (licence != "Licence valid!")
                {
                    MessageBox.Show(licence, "CalroNor");
                    FamilyExporter.Variables.firstTimeAskingUserToOverwrite = false;
                    return Autodesk.Revit.UI.Result.Cancelled;
                }
            }
            catch
            {
                // A licence check that throws is treated as an invalid licence.
                MessageBox.Show("Invalid Licence!", "CalroNor"); 
                FamilyExporter.Variables.firstTimeAskingUserToOverwrite = false;
                return Autodesk.Revit.UI.Result.Cancelled;
            }

            //Continue add-in now that licence is validated.
            app = commandData.Application;
            doc = app.ActiveUIDocument.Document;
            try
            {
                //Check to see if we are running form a family document. 
                //If we are then we just need to fetch the end Family File location
                //Other wise we need to ask the user what they would like to save it to.
                if (doc.IsFamilyDocument == true)
                {
                    var assemblpath = AssemblyDirectory;
                    string endLocation = "";
                    string progDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\revitLib.xml";
                    string familyTitle = "";
                    Family family = doc.OwnerFamily;
                    Category f_cat = family.FamilyCategory;

                    // PathName is the family document's saved file path; Revit returns an empty
                    // string for a document that has never been saved.
                    endLocation = family.Document.PathName;
                    familyTitle = family.Document.Title;

                    // The family branch ends with this constructor call and then falls through to
                    // the shared Succeeded return.
                    FamilyExporter.Form1 frmExporter = new FamilyExporter.Form1(app.Application, doc, endLocation, progDataPath, familyTitle);

                }
                else
                {
                    //Load Factory Forms
                    FamilyExporter.CmdRevit_Factory_Family_Exporter exporterCommand = new FamilyExporter.CmdRevit_Factory_Family_Exporter();
                    try
                    {
                        string progDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\revitLib.xml";
                        exporterCommand.LoadForm(app, progDataPath);
                        FamilyExporter.Variables.firstTimeAskingUserToOverwrite = false;
                        return Autodesk.Revit.UI.Result.Succeeded;
                    }
                    catch (Exception ex)
                    {
                        // Errors from LoadForm go back to Revit through message with a Cancelled
                        // result, not through a message box.
                        message = ex.Message;
                        FamilyExporter.Variables.firstTimeAskingUserToOverwrite = false;
                        return Result.Cancelled;
                    }
                }


            }
            catch (Exception ex)
            {
                
                // Other errors are shown in a message box, and the command still reports
                // Succeeded.
                MessageBox.Show("An error occured! " + ex.Message + ex.Source + ex.StackTrace);

            }
            FamilyExporter.Variables.firstTimeAskingUserToOverwrite = false;
            return Autodesk.Revit.UI.Result.Succeeded;

        }

        public static string AssemblyDirectory
        {
            get
            {
                string codeBase = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                // CodeBase is a URI, so its path is unescaped, turning %20 back into a space,
                // before the file name is stripped.
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }
    }





}
