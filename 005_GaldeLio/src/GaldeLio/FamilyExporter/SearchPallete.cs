using System.Windows.Forms;
using Autodesk.Revit.UI;

namespace GaldeLio.FamilyExporter
{
    /// <summary>
    /// The modeless library palette. It owns its ExternalEvent and handler: Revit work is posted through them,
    /// the palette dozes off meanwhile and the handler wakes it up (App.WakeFormUp).
    /// </summary>
    public partial class SearchPallete : Form
    {
        private ExternalEvent m_ExEvent;
        private RequestHandler m_Handler;
        private UIApplication m_uiapp;

        public SearchPallete(ExternalEvent exEvent, RequestHandler handler, UIApplication uiapp)
        {
            m_ExEvent = exEvent;
            m_Handler = handler;
            m_uiapp = uiapp;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_ExEvent.Dispose();
            m_ExEvent = null;
            m_Handler = null;
            base.OnFormClosed(e);
        }

        public void DozeOff()
        {
            EnableCommands(false);
        }

        public void WakeUp()
        {
            EnableCommands(true);
        }

        private void EnableCommands(bool status)
        {
            foreach (Control ctrl in this.Controls)
            {
                ctrl.Enabled = status;
            }
        }
    }
}
