using System;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using System.IO;
using GaldeLio.EventTrack.Forms;

namespace GaldeLio
{
    public class AppDocEvents
    {
        private ControlledApplication m_app;

        public AppDocEvents(ControlledApplication app)
        {
            m_app = app;
        }

#if DEBUG
        public void EnableEvents()
        {
            m_app.DocumentClosed += new EventHandler<DocumentClosedEventArgs>(m_app_DocumentClosed);
            m_app.DocumentOpened += new EventHandler<DocumentOpenedEventArgs>(m_app_DocumentOpened);
            m_app.DocumentSaved += new EventHandler<DocumentSavedEventArgs>(m_app_DocumentSaved);
            m_app.DocumentSavedAs += new EventHandler<DocumentSavedAsEventArgs>(m_app_DocumentSavedAs);
        }

        public void DisableEvents()
        {
            m_app.DocumentClosed -= new EventHandler<DocumentClosedEventArgs>(m_app_DocumentClosed);
            m_app.DocumentOpened -= new EventHandler<DocumentOpenedEventArgs>(m_app_DocumentOpened);
            m_app.DocumentSaved -= new EventHandler<DocumentSavedEventArgs>(m_app_DocumentSaved);
            m_app.DocumentSavedAs -= new EventHandler<DocumentSavedAsEventArgs>(m_app_DocumentSavedAs);
        }

        void m_app_DocumentSavedAs(object sender, DocumentSavedAsEventArgs e)
        {
        }

        void m_app_DocumentSaved(object sender, DocumentSavedEventArgs e)
        {
        }

        void m_app_DocumentOpened(object sender, DocumentOpenedEventArgs e)
        {
            if (EventsForm.m_docEvents.AreEventsEnabled)
            {

            }
        }
        void m_app_DocumentClosed(object sender, DocumentClosedEventArgs e)
        {
        }

        private void exportFamilyOnSaveAs(object sender, DocumentSavedEventArgs e)
        {
        }

#endif

        // http://stackoverflow.com/questions/52797/how-do-i-get-the-path-of-the-assembly-the-code-is-running-in
        public static string AssemblyDirectory
        {
            get
            {
                string codeBase = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }
    }
}
