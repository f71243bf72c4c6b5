using System;
using System.IO;
using System.Threading;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace GaldeLio.FamilyExporter
{
    /// <summary>
    /// Does the Revit work a modeless window asked for, when Revit runs the ExternalEvent.
    /// </summary>
    public class RequestHandler : IExternalEventHandler
    {
        private Request m_request = new Request();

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
                switch (Request.Take())
                {
                    case RequestId.familyExporter:
                        Document doc = uiapp.ActiveUIDocument.Document;
                        using (Transaction t = new Transaction(doc, "Reload " + Path.GetFileNameWithoutExtension(Variables.familyFilePath)))
                        {
                            t.Start();
                            try
                            {
                                doc.LoadFamily(Variables.familyFilePath);
                                t.Commit();
                            }
                            catch (Exception ex)
                            {
                                Variables.errorLog += "This family cannot be refreshed " + Variables.familyFilePath + "\n" + ex.Message + "\n";
                            }
                        }
                        break;
                }
            }
            finally
            {
                App.thisApp?.WakeFormUp();
            }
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
