/*
 * Revit external command that checks the licence, asks the user to confirm, and on Yes passes the
 * Revit application and the local library XML path to a new Progress object. The licence check
 * must return exactly "Licence valid!". Any other text, or an exception from the check, shows a
 * message box and returns Failed. The shared Variables.firstTimeAskingUserToOverwrite flag is set
 * true before the check and reset to false before each return inside the try and catch blocks.
 * Exceptions raised after the dialog appear as a message box showing the stack trace and message,
 * and the command returns Failed.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using System.Diagnostics;
using System.Management;
using GaldeLio.FamilyExporter;
using GaldeLio.Fetch_Revit_Categories;
using Document = Autodesk.Revit.DB.Document;

namespace GaldeLio.FetchRevitCategories
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdRevit_FetchRevitCategories : IExternalCommand
    {
        /// <summary>
        /// Reassigned from commandData on each Execute call.
        /// </summary>
        UIApplication app;

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                // Raised before anything else so code run during this command sees the flag as
                // true.
                Variables.firstTimeAskingUserToOverwrite = true;

                //ValidateLicence
                var vvalidate = new ValidateLicence.ValidateLicence();
                var vresult = vvalidate.validate();

                // This is an exact, case-sensitive string comparison, and any other validator text
                // is shown to the user as is.
                if (vresult != "Licence valid!")
                {
                    string vstrMessage = vresult;
                    MessageBox.Show(vstrMessage, "CalroNor");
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

            //fetch categories plugin

            //For Encryption
            var vEncryption = new Utils.EncryptString();

            string word = "PRA111";
            string encryptedWord = vEncryption.Encrypt(word);
            string sHostname = System.Net.Dns.GetHostName();           

            app = commandData.Application;

            try
            {
                Document doc = app.ActiveUIDocument.Document;

                // This resolves to the CS\revitLib.xml file under the user's local application
                // data folder, and the folder is not created here.
                string revitLibXml = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\CS\\revitLib.xml";

                DialogResult answer = System.Windows.Forms.MessageBox.Show("Are you sure you want to fetch the revit categories for you unassigned families?\n\n###IMPORTANT PLEASE CLOSE DOWN ANY OPEN CALRONOR SESSIONS FIRTS###\n\n", "Update local library categories For CalroNor Library", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                switch (answer)
                {
                    case DialogResult.Yes:
                        Progress                    cat_Progress = new Progress                 (app, revitLibXml);
                        break;

                    case DialogResult.No:
                        break;
                }

                Variables.firstTimeAskingUserToOverwrite = false;

                // Reached after both Yes and No, so declining is not reported to Revit as a
                // failure.
                return Result.Succeeded;


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace + ex.Message);
                Variables.firstTimeAskingUserToOverwrite = false;
                return Result.Failed;
            }


        }
        
    }
}
