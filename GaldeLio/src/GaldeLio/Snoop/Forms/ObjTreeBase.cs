/*
 * Selecting a tree node passes that node's Tag to one shared Collector, whose registered
 * extensions fill its data, and Utils.Display then gets the list view and the collector.
 * Double-clicking a row hands the list view to Utils.DataItemSelected. Collect clears the previous
 * data first, so each selection starts from an empty set.
 */
using System;
using System.Windows.Forms;

namespace GaldeLio.Snoop.Forms
{
    /// <summary>
    /// A tree of objects (subclasses fill m_tvObjs, each node's Tag holds its object) and the data of the selected one.
    /// </summary>
    public class ObjTreeBase : Form
    {
        protected TreeView m_tvObjs;
        protected ListView m_lvData;
        private readonly Collectors.Collector m_snoopCollector = new Collectors.Collector();

        public ObjTreeBase()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.m_tvObjs = new System.Windows.Forms.TreeView();
            this.m_lvData = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            this.m_tvObjs.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_tvObjs.HideSelection = false;
            this.m_tvObjs.Name = "m_tvObjs";
            this.m_tvObjs.Size = new System.Drawing.Size(250, 500);
            this.m_tvObjs.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_tvObjs_AfterSelect);
            this.m_lvData.Columns.Add("Field", 200);
            this.m_lvData.Columns.Add("Value", 300);
            this.m_lvData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lvData.FullRowSelect = true;
            this.m_lvData.Name = "m_lvData";
            this.m_lvData.View = System.Windows.Forms.View.Details;
            this.m_lvData.DoubleClick += new System.EventHandler(this.m_lvData_DoubleClick);
            this.ClientSize = new System.Drawing.Size(760, 500);
            this.Controls.Add(this.m_lvData);
            this.Controls.Add(this.m_tvObjs);
            this.Name = "ObjTreeBase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        private void m_tvObjs_AfterSelect(object sender, TreeViewEventArgs e)
        {
            m_snoopCollector.Collect(e.Node.Tag);
            Utils.Display(m_lvData, m_snoopCollector);
        }

        private void m_lvData_DoubleClick(object sender, EventArgs e)
        {
            Utils.DataItemSelected(m_lvData);
        }
    }
}
