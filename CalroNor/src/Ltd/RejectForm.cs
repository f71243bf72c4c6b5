/*
 * Collects a rejection reason and an assignee. Reject with a non-empty reason fills the public
 * fields and closes with OK, while Cancel closes and leaves both fields empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalroNor.Ltd
{
    /// <summary>
    /// Asks for the rejection reason (returnVal) and who the rejected listing is assigned to for
    /// editing (assignedAuthor, "First Last"). Only an Administrator may assign it to himself.
    /// </summary>
    public class RejectForm : Form
    {
        public string returnVal = "";
        public string assignedAuthor = "";
        private Label label1;
        private Label label2;
        private TextBox txtReason;
        private ComboBox cbAuthor;
        private Button button1;
        private Button button2;
        private ErrorProvider errorProvider1;
        private IContainer components = null;

        public RejectForm(string author, string currentUser, string role)
        {
            InitializeComponent();
            // The listing's author is always the first entry and the default choice.
            cbAuthor.Items.Add(author);
            // currentUser is added only when it differs from the author, which prevents a
            // duplicate entry.
            if (role == "Administrator" && currentUser != author)
                cbAuthor.Items.Add(currentUser);
            cbAuthor.SelectedIndex = 0;
            // With a single entry the box is disabled, so only an administrator rejecting someone
            // else's listing can pick an assignee.
            cbAuthor.Enabled = cbAuthor.Items.Count > 1;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // A reason made only of whitespace counts as empty.
            if (txtReason.Text.Trim().Length == 0)
            {
                errorProvider1.SetError(txtReason, "Please give a reason for the rejection");
                return;
            }
            returnVal = txtReason.Text.Trim();
            // The list is drop-down only and index 0 is selected in the constructor, so a
            // selection always exists here.
            assignedAuthor = cbAuthor.SelectedItem.ToString();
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
            this.label2 = new Label();
            this.txtReason = new TextBox();
            this.cbAuthor = new ComboBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.errorProvider1 = new ErrorProvider(this.components);
            ((ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(98, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Reason for rejection:";
            this.txtReason.Location = new Point(15, 30);
            this.txtReason.MaxLength = 500;
            this.txtReason.Multiline = true;
            this.txtReason.Name = "txtReason";
            this.txtReason.ScrollBars = ScrollBars.Vertical;
            this.txtReason.Size = new Size(330, 90);
            this.txtReason.TabIndex = 1;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 132);
            this.label2.Name = "label2";
            this.label2.Size = new Size(110, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Assign for editing to:";
            this.cbAuthor.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbAuthor.FormattingEnabled = true;
            this.cbAuthor.Location = new Point(128, 129);
            this.cbAuthor.Name = "cbAuthor";
            this.cbAuthor.Size = new Size(217, 21);
            this.cbAuthor.TabIndex = 3;
            this.button1.Location = new Point(15, 165);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "Reject";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(270, 165);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 5;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.errorProvider1.ContainerControl = this;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new Size(362, 225);
            this.ControlBox = false;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.cbAuthor);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtReason);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "RejectForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Reject Listing";
            ((ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
