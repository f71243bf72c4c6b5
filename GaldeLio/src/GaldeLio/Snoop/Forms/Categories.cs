/*
 * Fills the snoop tree from a category name map, adding one node per name tagged with its
 * Category, and recurses into each category's subcategories to build nested levels.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;

namespace GaldeLio.Snoop.Forms
{
   /// <summary>
   /// Tree view of categories and their subcategories.
   /// </summary>
   public class Categories : ObjTreeBase
   {
      public Categories(CategoryNameMap map)
      {
         this.Text = "Snoop Categories";

         // collect the system objects
         m_tvObjs.BeginUpdate();

         AddObjectsToTree( map, m_tvObjs.Nodes );

         m_tvObjs.EndUpdate();
        }

        protected void AddObjectsToTree( CategoryNameMap map, TreeNodeCollection curNodes )
        {
        
            // Sorting is enabled on the whole tree view, so nodes at every level appear
            // alphabetically.
            m_tvObjs.Sorted = true;
            
            // An empty subcategory map leaves the node as a leaf.
            if (map.IsEmpty)
                return;
            CategoryNameMapIterator it = map.ForwardIterator();
            while (it.MoveNext())
            {
                TreeNode item = new TreeNode(it.Key);
                item.Tag = it.Current;
                curNodes.Add(item);
                
                Category cat = (Category)it.Current;
                // The recursion ends when a category has no subcategories.
                AddObjectsToTree(cat.SubCategories, item.Nodes);
            }
        }
    }
}
