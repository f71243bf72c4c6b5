using System;
using System.Collections;
using System.Windows.Forms;

namespace GaldeLio.Test.Forms
{
    /// <summary>
    /// This class is an implementation of the 'IComparer' interface.
    /// </summary>
    public class TreeSorter : IComparer
    {
        /// <summary>
        /// This type inherits from IComparer.
        /// Compare the iems in the Tree.
        /// </summary>
        public int Compare(
            Object x,
            Object y)
        {
            // Both arguments must be TreeNodes. Otherwise the cast gives null and reading Text
            // throws. Text is compared culture-sensitively.
            var tx = x as TreeNode;
            var ty = y as TreeNode;
            return tx.Text.CompareTo(ty.Text);
        }
    }
}
