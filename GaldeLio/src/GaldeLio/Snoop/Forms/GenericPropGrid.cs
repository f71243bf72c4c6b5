/*
 * A window filled by a property grid that shows, and lets the user edit, the public properties of
 * the object given to the constructor.
 */
using System.Windows.Forms;

namespace GaldeLio.Snoop.Forms
{
    /// <summary>
    /// Shows the public properties of any object in a property grid.
    /// </summary>
    public class GenericPropGrid : Form
    {
        private PropertyGrid m_pgProps;

        public GenericPropGrid(object obj)
        {
            InitializeComponent();
            m_pgProps.SelectedObject = obj;
        }

        private void InitializeComponent()
        {
            this.m_pgProps = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            this.m_pgProps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pgProps.Name = "m_pgProps";
            this.ClientSize = new System.Drawing.Size(500, 600);
            this.Controls.Add(this.m_pgProps);
            this.Name = "GenericPropGrid";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
