/*
 * Marks where one class's members begin in a Snoop data list. The label is fixed, the value shows
 * the type's short name, and drilling down opens a modal property grid on the Type object itself.
 */
using System;
using GaldeLio.Snoop.Forms;

namespace GaldeLio.Snoop.Data
{
    public class ClassSeparator : Data
    {
        protected Type m_val;

        public ClassSeparator( Type val )
            : base("------- CLASS -------")
        {
            m_val = val;
        }

        public override string StrValue( )
        {
            return string.Format("--- {0} ---", m_val.Name);
        }

        public override bool IsSeparator
        {
            get { return true; }
        }

        public override bool HasDrillDown
        {
            get { return true; }
        }

        public override void DrillDown( )
        {
            GenericPropGrid form = new GenericPropGrid(m_val);
            // The dialog title uses FullName, with namespace, while the row value uses only Name.
            form.Text = string.Format("System.Type = {0}", m_val.FullName);
            form.ShowDialog();
        }
    }
}
