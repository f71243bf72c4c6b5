using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace GaldeLio
{
    /// <summary>
    /// The views an export covers; starts with the active view of the active document.
    /// </summary>
    public class SelectViewsData
    {
        private ViewSet m_selectedViews = new ViewSet();

        public SelectViewsData(UIApplication uiapp)
        {
            m_selectedViews.Insert(uiapp.ActiveUIDocument.Document.ActiveView);
        }

        public ViewSet SelectedViews
        {
            get { return m_selectedViews; }
        }
    }
}
