/*
 * Displays a top-most notice that dismisses itself after a delay. The constructor sets the text
 * and timer interval. OnShown starts the timer, and the first tick stops it and sets DialogResult
 * to OK, which ends a ShowDialog call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalroNor.Ltd
{
    /// <summary>
    /// Wait notice: shows the message and closes itself with OK after the given milliseconds.
    /// </summary>
    public class Checkout : Form
    {
        private Label label1;
        private Timer timer1;
        private IContainer components = null;

        public Checkout(string message, int milliseconds)
        {
            InitializeComponent();
            label1.Text = message;
            // Timer intervals must be positive, so a zero or negative wait becomes 1 ms.
            timer1.Interval = Math.Max(1, milliseconds);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Starting here measures the delay from when the form becomes visible.
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Stop();
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.label1 = new Label();
            this.timer1 = new Timer(this.components);
            this.SuspendLayout();
            this.label1.Dock = DockStyle.Fill;
            this.label1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(260, 70);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "Checkout";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CalroNor";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
