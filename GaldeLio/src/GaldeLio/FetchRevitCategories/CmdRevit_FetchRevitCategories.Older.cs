/*
 * Revit external command that validates the licence, then asks the user to confirm. On Yes it
 * constructs a Progress object with the Revit application and a path to revitLib.xml in the CS
 * folder under local application data, and does nothing further.
 * Variables.firstTimeAskingUserToOverwrite is set to true before the check and reset to false on
 * each failure path.
 */
#region Namespaces
using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Attributes;
using System.Net;
using GaldeLio.FamilyExporter;
using System.Windows.Forms;
using GaldeLio.Fetch_Revit_Categories;

using System.CodeDom.Compiler;
using Microsoft.CSharp;

#endregion
namespace GaldeLio.FetchRevitCategories
{
    [Regeneration(RegenerationOption.Manual)]

    [Transaction(TransactionMode.Manual)]

    public class CmdRevit_FetchRevitCategories : IExternalCommand
    {

        UIApplication app;
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                #region validate licence

                // This is set before validation so it is already true for the run; each early exit
                // below sets it back to false.
                Variables.firstTimeAskingUserToOverwrite = true;
                var license = new GaldeLio.ValidateLicence.ValidateLicence();
                var massage = license.validate();

                // The validation result is compared as exact text; any other message is shown to
                // the user and fails the command.
                if (massage != "Licence valid!")
                {
                    MessageBox.Show(massage, "CalroNor");

                    Variables.firstTimeAskingUserToOverwrite = false;
                    return Result.Failed;
                }

                #endregion
            }
            catch
            {
                // An exception thrown by the licence validator is treated the same as an invalid
                // licence.
                MessageBox.Show("Invalid Licence!", "CalroNor");
                Variables.firstTimeAskingUserToOverwrite = false;
                return Result.Failed;
            }

            var enc = new GaldeLio.Utils.EncryptString();
            var log = false;
            var pass = "<password>";
            var password = enc.Encrypt(pass);

            var pcName = Dns.GetHostName();

            app = commandData.Application;

            try
            {


                // ActiveUIDocument is null when no document is open, so this line then throws and
                // lands in the catch below.
                var doc = app.ActiveUIDocument.Document;


                var localAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                var revitLibPath = localAppDataPath + @"\CS\revitLib.xml";
                switch (MessageBox.Show("Are you sure you want to fetch the revit categories for you unassigned families?\n\n###IMPORTANT PLEASE CLOSE DOWN ANY OPEN CALRONOR SESSIONS FIRTS###\n\n", "Update local library categories For CalroNor Library", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    case DialogResult.Yes:

                        // Nothing is done with pr after construction, so whatever this branch does
                        // happens inside the Progress constructor.
                        var pr = new Progress(app, revitLibPath);
                        break;
                    case DialogResult.No:
                        break;
                }


                // Choosing No also returns Succeeded.
                return Result.Succeeded;
            }
            catch (Exception error)
            {
                // The stack trace is shown before the message.
                MessageBox.Show(error.StackTrace + error.Message);
                Variables.firstTimeAskingUserToOverwrite = false;
                return Result.Failed;
            }
        }

    }

}
