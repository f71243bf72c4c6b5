using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace GaldeLio.FamilyExporter
{
    /// <summary>
    /// Does the Revit work a modeless window asked for, when Revit runs the ExternalEvent, on the family
    /// file in Variables.familyFilePath (Form2: several, one a line); failures are shown together at the end.
    /// </summary>
    public class RequestHandler : IExternalEventHandler
    {
        private Request m_request = new Request();

        /// <summary>Family file path to type name, for loadFromTypeCat.</summary>
        public Hashtable familySymbolsToLoadHsh = new Hashtable();

        public Request Request
        {
            get { return m_request; }
        }

        public string GetName()
        {
            return "CalroNor request handler";
        }

        public void Execute(UIApplication uiapp)
        {
            try
            {
                Document doc = uiapp.ActiveUIDocument.Document;
                switch (Request.Take())
                {
                    case RequestId.LoadFamily:
                        Load(doc, Variables.familyFilePath, null);
                        break;
                    case RequestId.loadFromTypeCat:
                        foreach (DictionaryEntry entry in familySymbolsToLoadHsh)
                            Load(doc, (string)entry.Key, (string)entry.Value);
                        break;
                    case RequestId.familyExporter:
                        // The overwrite question was asked before the request: a_DialogBoxShowing answers with it now.
                        bool asked = Variables.firstTimeAskingUserToOverwrite;
                        Variables.firstTimeAskingUserToOverwrite = true;
                        foreach (string path in Variables.familyFilePath.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                            Load(doc, path, null);
                        Variables.firstTimeAskingUserToOverwrite = asked;
                        break;
                    case RequestId.PlaceInstance:
                        string name = Path.GetFileNameWithoutExtension(Variables.familyFilePath);
                        Family family = new FilteredElementCollector(doc).OfClass(typeof(Family)).Cast<Family>().FirstOrDefault(f => f.Name == name)
                            ?? Load(doc, Variables.familyFilePath, null);
                        if (family != null)
                            uiapp.ActiveUIDocument.PromptForFamilyInstancePlacement(family.Symbols.Cast<FamilySymbol>().First());
                        break;
                    case RequestId.OpenFamilyFile:
                        uiapp.OpenAndActivateDocument(Variables.familyFilePath);
                        break;
                    case RequestId.ExtractDwf:
                        // Exported from the family's own view, beside the family file.
                        uiapp.OpenAndActivateDocument(Variables.familyFilePath);
                        ExportDataWithViews data = new ExportDataWithViews(uiapp, ExportFormat.DWF);
                        data.ExportFolder = Path.GetDirectoryName(Variables.familyFilePath);
                        if (!data.ActiveDocument.Export(data.ExportFolder, Path.GetFileNameWithoutExtension(data.ExportFileName), data.SelectViewsData.SelectedViews, new DWFExportOptions()))
                            Variables.errorLog += "The DWF cannot be extracted from " + Variables.familyFilePath + "\n";
                        break;
                }
            }
            catch (Exception ex)
            {
                Variables.errorLog += ex.Message + "\n";
            }
            finally
            {
                if (Variables.errorLog.Length > 0)
                    MessageBox.Show(Variables.errorLog, "Errors!");
                Variables.errorLog = "";
                App.thisApp?.WakeFormUp();
            }
        }

        /// <summary>Loads the family, or only the named type, in its own transaction; returns the loaded family.</summary>
        private static Family Load(Document doc, string path, string typeName)
        {
            Family family = null;
            FamilySymbol symbol = null;
            try
            {
                using (Transaction t = new Transaction(doc, "Load " + Path.GetFileNameWithoutExtension(path)))
                {
                    t.Start();
                    bool loaded = typeName == null ? doc.LoadFamily(path, out family) : doc.LoadFamilySymbol(path, typeName, out symbol);
                    t.Commit();
                    if (!loaded)
                        Variables.errorLog += "This family cannot be loaded " + path + (typeName == null ? "" : " " + typeName) + "\n";
                }
            }
            catch (Exception ex)
            {
                Variables.errorLog += "This family cannot be loaded " + path + "\n" + ex.Message + "\n";
            }
            return family ?? symbol?.Family;
        }
    }

    /// <summary>
    /// The one pending request of a window; Take reads and clears it.
    /// </summary>
    public class Request
    {
        private int m_request = (int)RequestId.None;

        public RequestId Take()
        {
            return (RequestId)Interlocked.Exchange(ref m_request, (int)RequestId.None);
        }

        public void Make(RequestId request)
        {
            Interlocked.Exchange(ref m_request, (int)request);
        }
    }
}
