/*
 * A fixed-size modal dialog whose text is set once in the constructor. Its single Close button is
 * both AcceptButton and CancelButton and returns DialogResult.OK, so Enter and Esc also close it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalroNor.Ltd
{
    /// <summary>
    /// Shows the registered user's name, role, e-mail and account (company).
    /// </summary>
    public class Profile : Form
    {
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label lblName;
        private Label lblRole;
        private Label lblEmail;
        private Label lblCompany;
        private Button button1;
        private IContainer components = null;

        public Profile(string firstName, string lastName, string userRole, string emailAddress, string company)
        {
            InitializeComponent();
            // The name is shown as first and last name joined by a single space.
            lblName.Text = firstName + " " + lastName;
            lblRole.Text = userRole;
            lblEmail.Text = emailAddress;
            lblCompany.Text = company;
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
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.lblName = new Label();
            this.lblRole = new Label();
            this.lblEmail = new Label();
            this.lblCompany = new Label();
            this.button1 = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Name:";
            this.label2.AutoSize = true;
            this.label2.Font = this.label1.Font;
            this.label2.Location = new Point(12, 40);
            this.label2.Name = "label2";
            this.label2.TabIndex = 1;
            this.label2.Text = "Role:";
            this.label3.AutoSize = true;
            this.label3.Font = this.label1.Font;
            this.label3.Location = new Point(12, 65);
            this.label3.Name = "label3";
            this.label3.TabIndex = 2;
            this.label3.Text = "Email Address:";
            this.label4.AutoSize = true;
            this.label4.Font = this.label1.Font;
            this.label4.Location = new Point(12, 90);
            this.label4.Name = "label4";
            this.label4.TabIndex = 3;
            this.label4.Text = "Account Name:";
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(120, 15);
            this.lblName.Name = "lblName";
            this.lblName.TabIndex = 4;
            this.lblRole.AutoSize = true;
            this.lblRole.Location = new Point(120, 40);
            this.lblRole.Name = "lblRole";
            this.lblRole.TabIndex = 5;
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new Point(120, 65);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.TabIndex = 6;
            this.lblCompany.AutoSize = true;
            this.lblCompany.Location = new Point(120, 90);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.TabIndex = 7;
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new Point(12, 120);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 8;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button1;
            this.ClientSize = new Size(340, 180);
            this.ControlBox = false;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.lblCompany);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.lblRole);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "Profile";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Profile Information";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
