/*
 * Modal dialog with no click handlers: each button closes it with its own DialogResult, which the
 * caller reads from ShowDialog, and Escape maps to Cancel through CancelButton.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalroNor.Ltd
{
    /// <summary>
    /// First-run choice: Yes joins an existing library (invited user), No sets up a new central
    /// library on a network folder, Cancel quits the setup.
    /// </summary>
    public class InstallTypeForm : Form
    {
        private Label label1;
        private Button button1;
        private Button button2;
        private Button button3;
        private IContainer components = null;

        public InstallTypeForm(bool isStandalone)
        {
            InitializeComponent();
            // This runs after InitializeComponent because that is where the controls are created.
            // In standalone mode only No or Cancel can be chosen, and the note is appended below
            // the welcome text.
            if (isStandalone)
            {
                button1.Enabled = false;
                label1.Text += "\n\nJoining an existing library needs the networked version.";
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.button1 = new Button();
            this.button2 = new Button();
            this.button3 = new Button();
            this.SuspendLayout();
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(400, 80);
            this.label1.TabIndex = 0;
            this.label1.Text = "Welcome to CalroNor!\n\nAre you joining an existing library that you have been invited to, or are you setting up a new library for your company on a shared network folder?";
            this.button1.DialogResult = DialogResult.Yes;
            this.button1.Location = new Point(12, 100);
            this.button1.Name = "button1";
            this.button1.Size = new Size(150, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Join Existing Library";
            this.button1.UseVisualStyleBackColor = true;
            this.button2.DialogResult = DialogResult.No;
            this.button2.Location = new Point(168, 100);
            this.button2.Name = "button2";
            this.button2.Size = new Size(150, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "Set Up New Library";
            this.button2.UseVisualStyleBackColor = true;
            this.button3.DialogResult = DialogResult.Cancel;
            this.button3.Location = new Point(337, 100);
            this.button3.Name = "button3";
            this.button3.Size = new Size(75, 23);
            this.button3.TabIndex = 3;
            this.button3.Text = "Cancel";
            this.button3.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button3;
            this.ClientSize = new Size(424, 160);
            this.ControlBox = false;
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "InstallTypeForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CalroNor Setup";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
