/*
 * Shows a fixed dialog with no control box whose only exit is OK; closing it records whether the
 * tips should be shown again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalroNor.Ltd
{
    /// <summary>
    /// Tips shown after new families were dropped into the local library. Ticking the box stops
    /// it showing again in this session (Variables.showWhatsNext).
    /// </summary>
    public class WhatNext : Form
    {
        private Label label1;
        private CheckBox chkDontShow;
        private Button button1;
        private IContainer components = null;

        public WhatNext()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The flag is stored inverted, so an unticked box keeps showWhatsNext true. Setting
            // DialogResult closes the modal dialog and returns OK.
            Variables.showWhatsNext = !chkDontShow.Checked;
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
            this.label1 = new Label();
            this.chkDontShow = new CheckBox();
            this.button1 = new Button();
            this.SuspendLayout();
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(380, 120);
            this.label1.TabIndex = 0;
            this.label1.Text = "Your files have been added to your LOCAL PC library.\n\nWhat next?\n\n1. Select a listing and edit its information: description, keywords, category.\n2. Add listings to a group to find them quickly.\n3. Submit listings for approval to share them in a moderated library.";
            this.chkDontShow.AutoSize = true;
            this.chkDontShow.Location = new Point(15, 140);
            this.chkDontShow.Name = "chkDontShow";
            this.chkDontShow.TabIndex = 1;
            this.chkDontShow.Text = "Don't show this again";
            this.chkDontShow.UseVisualStyleBackColor = true;
            this.button1.Location = new Point(317, 136);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(404, 195);
            this.ControlBox = false;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.chkDontShow);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "WhatNext";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "What next?";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
