/*
 * Holds an ID, a parent ID, node text and location text for one entry, and shows the node text
 * when converted to a string.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace GaldeLio.FamilyExporter
{
    class TreeCategoryLoc
    {
        public int ID;
        public int ParentID;
        public string NodeText;
        public string locationText;
        public TreeCategoryLoc(int ID, int ParentID, string NodeText, string locationText)
        {
            this.ID = ID;
            this.ParentID = ParentID;
            this.NodeText = NodeText;
            this.locationText = locationText;
        }
        /// <summary>
        /// Controls that display items through ToString, such as a ListBox, show NodeText here
        /// instead of the type name.
        /// </summary>
        public override string ToString()
        {
            return NodeText;
        }
    }
}
