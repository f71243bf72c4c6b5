/*
 * Snoop window that shows a CategoryNameMap as a sorted tree: one node per category, labelled with
 * its map key and tagged with the Category, with each category's subcategories nested beneath it
 * recursively.
 */
#region Namespaces

using System.Windows.Forms;

using Autodesk.Revit.DB;

#endregion // Namespaces

namespace GaldeLio.Snoop.Forms
{
    public class Categories : ObjTreeBase
    {
        public Categories(CategoryNameMap map)
        {
            this.Text = "Snoop Categories";

            // Repainting is suspended for the whole recursive fill, and the tree redraws once at
            // EndUpdate.
            m_tvObjs.BeginUpdate();
            AddObjectsToTree(map, m_tvObjs.Nodes);
            m_tvObjs.EndUpdate();
        }

        protected void AddObjectsToTree(
            CategoryNameMap map,
            TreeNodeCollection curNodes)
        {
            // Sorting makes nodes appear alphabetically whatever the map order; the recursive
            // calls just set it again.
            m_tvObjs.Sorted = true;

            // An empty map, such as that of a category with no subcategories, ends the recursion.
            if(map.IsEmpty)
                return;

            CategoryNameMapIterator it = map.ForwardIterator();

            while (it.MoveNext())
            {
                TreeNode cur = new TreeNode(it.Key);
                cur.Tag = it.Current;
                curNodes.Add(cur);
                // Map values are cast to Category to reach SubCategories, which is itself a
                // CategoryNameMap.
                var curCat = (Category)it.Current;
                AddObjectsToTree(curCat.SubCategories, cur.Nodes);
            }
        }
    }
}
