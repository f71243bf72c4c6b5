/*
 * Checks the licence and then opens a search palette form, but only if no palette of that type is
 * already open. The static flag Variables.firstTimeAskingUserToOverwrite is reset to true on each
 * run. It is set back to false when the licence check fails or when the palette is already
 * showing. IsFormAlreadyOpen looks through the WinForms open-forms list to decide which case
 * applies.
 */
#region Namespaces
using System;
using System.Windows.Forms;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using GaldeLio.FamilyExporter;
#endregion

namespace GaldeLio.FetchRevitCategories
{
    /// <summary>
    /// Automatic mode leaves transaction handling for this command to Revit.
    /// </summary>
    [TransactionAttribute(TransactionMode.Automatic)]
    public class CmdRevit_SearchCSLib : IExternalCommand
    {
        UIApplication app;
        Autodesk.Revit.DB.Document doc;
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {

            //--- license validation code---START
            try
            {
                Variables.firstTimeAskingUserToOverwrite = true; //ensure that user is asked again to overwrite an existing 3D view in Revit 
                ValidateLicence.ValidateLicence validate = new ValidateLicence.ValidateLicence();
                String ret = validate.validate();

                // Any returned text other than this exact success string is shown to the user and
                // ends the command as failed.
                if (ret != "Licence valid!")
                {
                    MessageBox.Show(ret, "CalroNor");
                    Variables.firstTimeAskingUserToOverwrite = false; //user won't be prompted if settings are not met
                    return Result.Failed;
                }
            }
            catch (System.Exception ex)
            {
                // An exception during validation is treated the same as an invalid licence.
                MessageBox.Show("Invalid Licence!", "CalroNor");
                Variables.firstTimeAskingUserToOverwrite = false; //user won't be prompted if settings are not met
                return Result.Failed;
            }
            //--- license validation code--- END

            app = commandData.Application;
            doc = app.ActiveUIDocument.Document;

            SearchPallete palette = null;
            Form frm = IsFormAlreadyOpen(typeof(GaldeLio.FamilyExporter.SearchPallete));
            // The cast gives null when no matching form exists; otherwise the open palette is left
            // as it is and no second copy is created.
            if ((palette = (SearchPallete)frm) == null)   //if form is not already open, open it
            {
                try
                {
                    App.thisApp.ShowForm(commandData.Application);
                    return Autodesk.Revit.UI.Result.Succeeded;
                }

                catch (System.Exception ex)
                {
                    // On failure Revit shows this text to the user.
                    message = ex.Message;
                    return Result.Failed;
                }
            }
            else
            {
                Variables.firstTimeAskingUserToOverwrite = false;
                return Autodesk.Revit.UI.Result.Succeeded;
            }
        }
        /// <summary>
        /// Compares exact runtime types, so forms derived from FormType do not match; returns the
        /// first match or null.
        /// </summary>
        public static System.Windows.Forms.Form IsFormAlreadyOpen(Type FormType)
        {
            foreach (Form OpenForm in Application.OpenForms)
            {
                if (OpenForm.GetType() == FormType)
                    return OpenForm;
            }
            return null;
        }
    }
}
