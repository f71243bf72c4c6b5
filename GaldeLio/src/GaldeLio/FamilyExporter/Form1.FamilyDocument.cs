using System;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace GaldeLio.FamilyExporter
{
    public partial class Form1
    {
        /// <summary>
        /// Saves the open family document to the library as the export does for a project's families; the form is not shown.
        /// </summary>
        public Form1(Autodesk.Revit.ApplicationServices.Application app, Document doc, string familyPath, string revitLibXml, string title)
        {
            this.lp = revitLibXml;
            dtString = dt.Year + "" + dt.Month + "" + dt.Day + "" + dt.Hour + "" + dt.Minute + "" + dt.Second + @"\";
            _path += dtString;
            Family f = doc.OwnerFamily;
            string outputDir = _path + @"\" + app.VersionName + @"\" + f.FamilyCategory.Name + @"\";
            try
            {
                Directory.CreateDirectory(outputDir);
                SaveAsOptions op1 = new SaveAsOptions();
                op1.OverwriteExistingFile = true;
                op1.Rename = true;
                doc.SaveAs(outputDir + title + ".rfa", op1);
                SetDataContext(outputDir + title + ".rfa", f, lp);
                // SetDataContext closes the form when the family was not added to the library.
                if (!IsDisposed)
                {
                    new SuccessForm(_path).Show();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("This family cannot be saved " + title + "\n" + ex.Message, "Errors!");
            }
            Close();
        }
    }
}
