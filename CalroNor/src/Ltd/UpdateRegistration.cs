/*
 * Asks the licence web service to move a registration to this machine and, when the reply is
 * accepted, rewrites the local settings XML. The constructor only captures the caller's details,
 * and all the work happens in button1_Click. That handler checks the key, calls the service,
 * checks the reply table, then writes the settings and sets DialogResult. Every failure shows a
 * message and returns without setting DialogResult, so the dialog stays open for another try.
 */
using CalroNor.Ltd.net.melnoto.www1;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using System.Xml;

namespace CalroNor.Ltd
{
    /// <summary>
    /// Opened by Register when the user's licence is registered to another machine. With the
    /// licence key it asks the server (GetSwitchedUser) to move the registration to this machine.
    /// Only a reply carrying the user's details and an expiry after now is stored, the same way
    /// Register.processRegistration does; then the form closes with OK.
    /// </summary>
    public class UpdateRegistration : Form
    {
        public string csUser = "SERVICE_USER_PLACEHOLDER";
        public string csPassword = "SERVICE_PASSWORD_PLACEHOLDER";
        private string fName, lName, comp, eAddress, webSUrl, macAddress, regGuid, envSettingD;
        private Label label1;
        private Label label2;
        private TextBox txtLicenceKey;
        private Button button1;
        private Button button2;
        private IContainer components = null;

        public UpdateRegistration(string firstName, string lastName, string company, string email, string webServiceUrl, bool isStandalone, string thismacAddress, string thisRegGuid, string envSetttingsDir)
        {
            InitializeComponent();
            fName = firstName;
            lName = lastName;
            // For standalone installs the email address is sent and stored in place of the company
            // name.
            comp = isStandalone ? email : company;
            eAddress = email;
            webSUrl = webServiceUrl;
            macAddress = thismacAddress;
            regGuid = thisRegGuid;
            envSettingD = envSetttingsDir;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string key = txtLicenceKey.Text.Trim();
            if (key.Length == 0)
            {
                MessageBox.Show(new Form { TopMost = true }, "Please enter your licence key.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            DataSet result;
            // This is a process-wide ServicePointManager setting, so it also affects later web
            // requests made by the application.
            ServicePointManager.Expect100Continue = false;
            try
            {
                try
                {
                    // The first attempt goes through the system proxy for the service URL with the
                    // user's Windows credentials. Any failure falls back to a direct call without
                    // a proxy, and only an error from that second call reaches the outer catch.
                    WebProxy proxy = new WebProxy(WebRequest.DefaultWebProxy.GetProxy(new Uri(webSUrl)));
                    proxy.Credentials = CredentialCache.DefaultCredentials;
                    SecureWebService ws = new SecureWebService();
                    ws.Proxy = proxy;
                    result = ws.GetSwitchedUser(csUser, csPassword, fName, lName, eAddress, comp, macAddress, regGuid, key);
                }
                catch { result = new SecureWebService().GetSwitchedUser(csUser, csPassword, fName, lName, eAddress, comp, macAddress, regGuid, key); }
            }
            catch (Exception ex)
            {
                MessageBox.Show(new Form { TopMost = true }, "An error ocured: \nIt has not been possible to connect to the web service, please check your internet connection and try again." + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DataTable user = result.Tables["User"];
            DateTime expiry;
            // Column 4 holds the expiry, and a row whose column 4 does not parse as a date is
            // refused like an empty reply.
            if (user == null || user.Rows.Count == 0 || user.Columns.Count < 5 || !DateTime.TryParse(user.Rows[0][4].ToString(), out expiry) || expiry <= DateTime.Now)
            {
                // A User row with fewer than five columns is treated as a server message, and its
                // first cell is shown as it stands; a null table, no rows, or a bad or past expiry
                // gets the generic text.
                string reply = user != null && user.Rows.Count > 0 && user.Columns.Count < 5 ? user.Rows[0][0].ToString() : "Your registration could not be moved to this machine. Please contact your CalroNor library administrator.";
                MessageBox.Show(new Form { TopMost = true }, reply, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DataRow row = user.Rows[0];
            try
            {
                EncryptString es = new EncryptString();
                XmlDocument doc = new XmlDocument();
                doc.Load(envSettingD);
                XmlElement root = doc.DocumentElement;
                // Column 2 gives the file store location, falling back to column 3 when column 2
                // is blank or whitespace.
                string fileStore = row[2].ToString().Trim() == "" ? row[3].ToString() : row[2].ToString();
                root.SelectSingleNode("/Settings_Table/f_c_ConfigLocation").InnerText = fileStore;
                // Joins the MAC address, registration GUID, expiry text and a literal 0 with ++++
                // in that order, then encrypts the result.
                root.SelectSingleNode("/Settings_Table/tvhvhcdcxgdxgxdx").InnerText = es.EncryptData(macAddress + "++++" + regGuid + "++++" + row[4].ToString() + "++++" + "0", true);
                root.SelectSingleNode("/Settings_Table/username").InnerText = eAddress;
                root.SelectSingleNode("/Settings_Table/company").InnerText = comp;
                root.SelectSingleNode("/Settings_Table/firstname").InnerText = fName;
                root.SelectSingleNode("/Settings_Table/lastname").InnerText = lName;
                root.SelectSingleNode("/Settings_Table/userid").InnerText = row[0].ToString();
                root.SelectSingleNode("/Settings_Table/dyehjhakllag").InnerText = es.EncryptData(row[1].ToString(), true);
                // A missing node makes its InnerText assignment throw before Save is reached, so
                // the file is only written once every node has been set.
                doc.Save(envSettingD);
            }
            catch (Exception ex)
            {
                MessageBox.Show(new Form { TopMost = true }, "An error occured: " + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show(new Form { TopMost = true }, "Successfully registered!\n\nYour profile has been registered and licenced to use on this machine only.\nClick OK to get started with CalroNor!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Setting DialogResult on a modal form closes it and returns OK to the caller.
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
            this.label2 = new Label();
            this.txtLicenceKey = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.SuspendLayout();
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(400, 60);
            this.label1.TabIndex = 0;
            this.label1.Text = "Your licence is currently registered to another machine.\n\nEnter your licence key to move your registration to this machine.";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 83);
            this.label2.Name = "label2";
            this.label2.TabIndex = 1;
            this.label2.Text = "Licence Key:";
            this.txtLicenceKey.Location = new Point(100, 80);
            this.txtLicenceKey.MaxLength = 50;
            this.txtLicenceKey.Name = "txtLicenceKey";
            this.txtLicenceKey.Size = new Size(312, 20);
            this.txtLicenceKey.TabIndex = 2;
            this.button1.Location = new Point(12, 115);
            this.button1.Name = "button1";
            this.button1.Size = new Size(120, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "Update Registration";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(337, 115);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 4;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new Size(424, 175);
            this.ControlBox = false;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txtLicenceKey);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "UpdateRegistration";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Update Registration";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
