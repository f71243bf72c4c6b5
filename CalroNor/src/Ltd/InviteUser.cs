/*
 * Checks the invitee's names, email and repeated email, then sends the invitation through
 * SecureWebService.InviteUserV2. The first try uses a proxy taken from the system default for the
 * web service URL; if that throws, one more try uses a default service instance. The constructor
 * stores the inviter's licence key, company, central settings path and email, which go out with
 * the form fields. The form stays open on a validation failure, a connection failure or any reply
 * other than the success string.
 */
using CalroNor.Ltd.net.melnoto.www1;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CalroNor.Ltd
{
    /// <summary>
    /// An Administrator invites a colleague to the company's libraries through InviteUserV2. The
    /// invitation carries the new user's licence key, the central library and its settings file
    /// (the path a joining user's registration stores as f_c_ConfigLocation) and the role.
    /// Only the reply "Success!" closes the form with OK; any other reply is shown.
    /// </summary>
    public class InviteUser : Form
    {
        public string csUser = "SERVICE_USER_PLACEHOLDER";
        public string csPassword = "SERVICE_PASSWORD_PLACEHOLDER";
        private Guid regKey;
        private string comp, centrlConfigL, webSUrl, inviterEmail;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBox txtFirstName;
        private TextBox txtLastName;
        private TextBox txtEmail;
        private TextBox txtEmailR;
        private ComboBox cbRole;
        private Button button1;
        private Button button2;
        private ErrorProvider errorProvider1;
        private IContainer components = null;

        /// <summary>
        /// centralEnvSetttingsDir is a settings file path, because the click handler takes its
        /// directory to find the central library. SelectedIndex 0 makes User the default role.
        /// </summary>
        public InviteUser(Guid key, string envSetttingsDir, string company, string centralEnvSetttingsDir, string webServiceUrl, string emailAddress)
        {
            InitializeComponent();
            regKey = key;
            comp = company;
            centrlConfigL = centralEnvSetttingsDir;
            webSUrl = webServiceUrl;
            inviterEmail = emailAddress;
            cbRole.SelectedIndex = 0;
            this.Text = "Invite a user to " + company;
        }

        /// <summary>
        /// Sets or clears the field's error icon and returns failed, so the click handler can OR
        /// the results and still mark every bad field at once.
        /// </summary>
        private bool invalid(TextBox t, bool failed, string message)
        {
            errorProvider1.SetError(t, failed ? message : "");
            return failed;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            foreach (TextBox t in new TextBox[] { txtFirstName, txtLastName, txtEmail, txtEmailR })
                t.Text = t.Text.Trim();
            InvalidChars inCh = new InvalidChars();
            bool failed = invalid(txtFirstName, txtFirstName.Text.Length == 0 || inCh.isCharInvalid(txtFirstName), "This field must contain valid text");
            // For bools, |= does not short-circuit, so every field is checked and all icons update
            // together even after an earlier failure.
            failed |= invalid(txtLastName, txtLastName.Text.Length == 0 || inCh.isCharInvalid(txtLastName), "This field must contain valid text");
            failed |= invalid(txtEmail, !Regex.IsMatch(txtEmail.Text, Register.MatchEmailPattern, RegexOptions.IgnoreCase) || inCh.isCharInvalid(txtEmail), "This is not a valid email address!");
            failed |= invalid(txtEmailR, txtEmail.Text != txtEmailR.Text, "Email addresses dont match!");
            if (failed)
                return;

            // Single quotes are doubled before sending, so O'Neil becomes O''Neil. The success
            // message uses the undoubled txtEmail.Text.
            string first = txtFirstName.Text.Replace("'", "''");
            string last = txtLastName.Text.Replace("'", "''");
            string email = txtEmail.Text.Replace("'", "''");
            // The central library file sits beside the central settings file: X:\Lib\env.xml gives
            // X:\Lib\revitCLib.xml.
            string centralLib = Path.GetDirectoryName(centrlConfigL) + "\\revitCLib.xml";
            string role = cbRole.SelectedItem.ToString();
            string result = "";
            // This turns off the Expect: 100-continue handshake for every later HTTP request in
            // the process, not just this one.
            ServicePointManager.Expect100Continue = false;
            try
            {
                // GetProxy returns the URL itself when no proxy applies; the default credentials
                // let a proxy that needs authentication accept the request.
                WebProxy proxy = new WebProxy(WebRequest.DefaultWebProxy.GetProxy(new Uri(webSUrl)));
                proxy.Credentials = CredentialCache.DefaultCredentials;
                SecureWebService ws = new SecureWebService();
                ws.Proxy = proxy;
                result = ws.InviteUserV2(csUser, csPassword, first, last, email, comp, regKey, centralLib, centrlConfigL, role, inviterEmail);
            }
            catch
            {
                // Any failure of the proxied call, a service fault included, leads to one retry
                // without the explicit proxy. Only the retry's failure is reported, and the form
                // stays open.
                try
                {
                    result = new SecureWebService().InviteUserV2(csUser, csPassword, first, last, email, comp, regKey, centralLib, centrlConfigL, role, inviterEmail);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error ocured: \nIt has not been possible to connect to the web service, please check your internet connection and try again." + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // This is an exact, case-sensitive match: any other string, empty included, is shown
            // as an error. Setting DialogResult closes the modal form.
            if (result == "Success!")
            {
                MessageBox.Show("An invitation has been sent to " + txtEmail.Text + ".", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(result, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
            this.components = new Container();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.txtFirstName = new TextBox();
            this.txtLastName = new TextBox();
            this.txtEmail = new TextBox();
            this.txtEmailR = new TextBox();
            this.cbRole = new ComboBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.errorProvider1 = new ErrorProvider(this.components);
            ((ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "First Name:";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 45);
            this.label2.Name = "label2";
            this.label2.TabIndex = 1;
            this.label2.Text = "Last Name:";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 75);
            this.label3.Name = "label3";
            this.label3.TabIndex = 2;
            this.label3.Text = "Email Address:";
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 105);
            this.label4.Name = "label4";
            this.label4.TabIndex = 3;
            this.label4.Text = "Repeat Email:";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 135);
            this.label5.Name = "label5";
            this.label5.TabIndex = 4;
            this.label5.Text = "Role:";
            this.txtFirstName.Location = new Point(110, 12);
            this.txtFirstName.MaxLength = 25;
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new Size(200, 20);
            this.txtFirstName.TabIndex = 5;
            this.txtLastName.Location = new Point(110, 42);
            this.txtLastName.MaxLength = 25;
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new Size(200, 20);
            this.txtLastName.TabIndex = 6;
            this.txtEmail.Location = new Point(110, 72);
            this.txtEmail.MaxLength = 50;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new Size(200, 20);
            this.txtEmail.TabIndex = 7;
            this.txtEmailR.Location = new Point(110, 102);
            this.txtEmailR.MaxLength = 50;
            this.txtEmailR.Name = "txtEmailR";
            this.txtEmailR.Size = new Size(200, 20);
            this.txtEmailR.TabIndex = 8;
            this.cbRole.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbRole.Items.AddRange(new object[] { "User", "Administrator" });
            this.cbRole.Location = new Point(110, 132);
            this.cbRole.Name = "cbRole";
            this.cbRole.Size = new Size(200, 21);
            this.cbRole.TabIndex = 9;
            this.button1.Location = new Point(12, 170);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 10;
            this.button1.Text = "Invite";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(235, 170);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 11;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this.errorProvider1.ContainerControl = this;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new Size(340, 230);
            this.ControlBox = false;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.cbRole);
            this.Controls.Add(this.txtEmailR);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.txtLastName);
            this.Controls.Add(this.txtFirstName);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "InviteUser";
            this.StartPosition = FormStartPosition.CenterParent;
            ((ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
