using System;
using System.Windows.Forms;

namespace GaldeLio.EventTrack.Forms
{
    /// <summary>
    /// Switches the tracking of document events (AppDocEvents reads m_docEvents) on or off.
    /// </summary>
    public class EventsForm : Form
    {
        public static DocEvents m_docEvents = new DocEvents();
        private CheckBox m_cbDocEvents;

        public EventsForm()
        {
            InitializeComponent();
            m_cbDocEvents.Checked = m_docEvents.AreEventsEnabled;
        }

        private void InitializeComponent()
        {
            this.m_cbDocEvents = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            this.m_cbDocEvents.AutoSize = true;
            this.m_cbDocEvents.Location = new System.Drawing.Point(12, 12);
            this.m_cbDocEvents.Name = "m_cbDocEvents";
            this.m_cbDocEvents.Text = "Document events";
            this.m_cbDocEvents.CheckedChanged += new System.EventHandler(this.m_cbDocEvents_CheckedChanged);
            this.ClientSize = new System.Drawing.Size(200, 45);
            this.Controls.Add(this.m_cbDocEvents);
            this.Name = "EventsForm";
            this.Text = "Event Tracking";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void m_cbDocEvents_CheckedChanged(object sender, EventArgs e)
        {
            m_docEvents.AreEventsEnabled = m_cbDocEvents.Checked;
        }
    }

    public class DocEvents
    {
        public bool AreEventsEnabled;
    }
}
