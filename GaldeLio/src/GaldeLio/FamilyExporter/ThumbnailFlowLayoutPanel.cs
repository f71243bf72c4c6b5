/*
 * Flow layout panel that keeps its current scroll position when a child control gains focus.
 */
using System.Windows.Forms;
using System.Drawing;

namespace GaldeLio.FamilyExporter
{
    public class ThumbnailFlowLayoutPanel: FlowLayoutPanel
    {

        protected override Point ScrollToControl(Control activeControl)
        {
            return this.AutoScrollPosition;

        }


    }

}
