/*
 * Modal dialog with no event handlers: each button closes it with its own DialogResult, which the
 * caller reads from ShowDialog. Cancel is also the form's CancelButton, so Escape returns Cancel,
 * and with the control box hidden there is no other way to close it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalroNor.Ltd
{
    /// <summary>
    /// Yes adds an existing shared library, No creates a new one, Cancel does neither.
    /// </summary>
    public class NewLibTypeForm : Form
    {
        private Label label1;
        private Button button1;
        private Button button2;
        private Button button3;
        private IContainer components = null;

        public NewLibTypeForm()
        {
            InitializeComponent();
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
            this.label1.Size = new Size(330, 40);
            this.label1.TabIndex = 0;
            this.label1.Text = "Do you want to add an existing shared library, or create a new shared library?";
            this.button1.DialogResult = DialogResult.Yes;
            this.button1.Location = new Point(12, 60);
            this.button1.Name = "button1";
            this.button1.Size = new Size(120, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Add Existing";
            this.button1.UseVisualStyleBackColor = true;
            this.button2.DialogResult = DialogResult.No;
            this.button2.Location = new Point(138, 60);
            this.button2.Name = "button2";
            this.button2.Size = new Size(120, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "Create New";
            this.button2.UseVisualStyleBackColor = true;
            this.button3.DialogResult = DialogResult.Cancel;
            this.button3.Location = new Point(267, 60);
            this.button3.Name = "button3";
            this.button3.Size = new Size(75, 23);
            this.button3.TabIndex = 3;
            this.button3.Text = "Cancel";
            this.button3.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button3;
            this.ClientSize = new Size(354, 120);
            this.ControlBox = false;
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "NewLibTypeForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Shared Library";
            this.ResumeLayout(false);
        }
    }
}
