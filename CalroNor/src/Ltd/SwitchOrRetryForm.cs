/*
 * A licence dialog with two server calls that share one pattern: try SecureWebService through the
 * system proxy with default credentials, retry once without a proxy if that throws, and report a
 * connection error only when both attempts fail. The constructor only stores the user and token
 * details that both calls send. Switch needs a licence key and asks GetSwitchedUser for a User
 * table. Only when that table carries a future expiry in its fifth column does it rewrite the
 * token entry in the settings XML. Retry only reports what validateAgainstServer answers. Both
 * close with OK on success and leave the form open on failure.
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
    /// Shown when the server did not validate the licence; the caller closes CalroNor afterwards.
    /// Switch asks the server (GetSwitchedUser) to move the user's licence to this machine's token,
    /// and on success stores the server's expiry in the token; Retry asks validateAgainstServer
    /// again. Either way the licence is checked again at the next start.
    /// </summary>
    public class SwitchOrRetryForm : Form
    {
        /// <summary>
        /// Sent as the first two arguments of every web-service call below.
        /// </summary>
        public string csUser = "SERVICE_USER_PLACEHOLDER";
        public string csPassword = "SERVICE_PASSWORD_PLACEHOLDER";
        /// <summary>
        /// Copied from the constructor. envSettingD is the path of the settings XML file that
        /// Switch loads and saves.
        /// </summary>
        private string envSettingD, fName, lName, comp, webSUrl, macAddress, regGuid, eAddress;
        private Label label1;
        private Label label2;
        private TextBox txtLicenceKey;
        private Button btnSwitch;
        private Button btnRetry;
        private Button btnClose;
        private IContainer components = null;

        public SwitchOrRetryForm(string envSetttingsDir, string firstName, string lastName, string company, string webServiceUrl, bool isStandalone, string tokenMacAddress, string tokenGuid, string emailAddress)
        {
            InitializeComponent();
            envSettingD = envSetttingsDir;
            fName = firstName;
            lName = lastName;
            comp = company;
            webSUrl = webServiceUrl;
            macAddress = tokenMacAddress;
            regGuid = tokenGuid;
            eAddress = emailAddress;
            // Standalone installs get an extra renewal paragraph placed before the default text.
            if (isStandalone)
                label1.Text = "Your licence could not be validated. If your Trial Licence has expired, visit http://www.licence-renewals.example/ to renew your subscription.\n\n" + label1.Text;
        }

        private SecureWebService service(bool useProxy)
        {
            // This is a process-wide setting, turned off so requests are sent without waiting for
            // a 100-Continue reply.
            ServicePointManager.Expect100Continue = false;
            SecureWebService ws = new SecureWebService();
            if (useProxy)
            {
                // Uses the proxy the system chooses for the service address, together with the
                // signed-in user's default credentials.
                WebProxy proxy = new WebProxy(WebRequest.DefaultWebProxy.GetProxy(new Uri(webSUrl)));
                proxy.Credentials = CredentialCache.DefaultCredentials;
                ws.Proxy = proxy;
            }
            return ws;
        }

        private void btnSwitch_Click(object sender, EventArgs e)
        {
            string key = txtLicenceKey.Text.Trim();
            // An empty key stops here, before any network call.
            if (key.Length == 0)
            {
                MessageBox.Show("Please enter your licence key.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            DataSet result;
            try
            {
                // The bare catch means any failure of the proxied call, not just a proxy error,
                // triggers one direct retry. An exception from the retry reaches the outer
                // handler.
                try { result = service(true).GetSwitchedUser(csUser, csPassword, fName, lName, eAddress, comp, macAddress, regGuid, key); }
                catch { result = service(false).GetSwitchedUser(csUser, csPassword, fName, lName, eAddress, comp, macAddress, regGuid, key); }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error ocured: \nIt has not been possible to connect to the web service, please check your internet connection and try again." + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DataTable user = result.Tables["User"];
            DateTime expiry;
            // Success needs a User row, at least five columns, and a fifth-column value that
            // parses as a date later than now. For example, an expiry of yesterday counts as a
            // refusal.
            if (user == null || user.Rows.Count == 0 || user.Columns.Count < 5 || !DateTime.TryParse(user.Rows[0][4].ToString(), out expiry) || expiry <= DateTime.Now)
            {
                // A table with fewer than five columns is treated as a server message and shown
                // from its first cell; every other failure gets the generic text.
                string reply = user != null && user.Rows.Count > 0 && user.Columns.Count < 5 ? user.Rows[0][0].ToString() : "Your licence could not be switched to this machine. Please contact your CalroNor library administrator.";
                MessageBox.Show(reply, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                // The token node is replaced with macAddress, regGuid, the server's unparsed
                // expiry text and "0", joined by "++++" and passed through
                // EncryptString.EncryptData. A load error, a missing node or a save error aborts
                // without setting OK.
                XmlDocument doc = new XmlDocument();
                doc.Load(envSettingD);
                doc.DocumentElement.SelectSingleNode("/Settings_Table/tvhvhcdcxgdxgxdx").InnerText = new EncryptString().EncryptData(macAddress + "++++" + regGuid + "++++" + user.Rows[0][4].ToString() + "++++" + "0", true);
                doc.Save(envSettingD);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occured: " + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show("Your licence has been switched to this machine. Please restart CalroNor.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.DialogResult = DialogResult.OK;
        }

        private void btnRetry_Click(object sender, EventArgs e)
        {
            bool valid;
            try
            {
                // Same proxy-then-direct fallback as Switch.
                try { valid = service(true).validateAgainstServer(csUser, csPassword, fName, lName, eAddress, comp, macAddress, regGuid); }
                catch { valid = service(false).validateAgainstServer(csUser, csPassword, fName, lName, eAddress, comp, macAddress, regGuid); }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error ocured: \nIt has not been possible to connect to the web service, please check your internet connection and try again." + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // A false answer keeps the dialog open so the user can still try Switch.
            if (valid)
            {
                MessageBox.Show("Your licence has been validated. Please restart CalroNor.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("Your licence is still not valid on this machine. Switch your licence to this machine or contact your CalroNor library administrator.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
            this.label2 = new Label();
            this.txtLicenceKey = new TextBox();
            this.btnSwitch = new Button();
            this.btnRetry = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(400, 100);
            this.label1.TabIndex = 0;
            this.label1.Text = "Your licence could not be validated on this machine. It may be registered to another machine.\n\nSwitch moves your licence to this machine (enter the licence key from your invitation).\nRetry validates your licence again.";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 123);
            this.label2.Name = "label2";
            this.label2.TabIndex = 1;
            this.label2.Text = "Licence Key:";
            this.txtLicenceKey.Location = new Point(100, 120);
            this.txtLicenceKey.MaxLength = 50;
            this.txtLicenceKey.Name = "txtLicenceKey";
            this.txtLicenceKey.Size = new Size(312, 20);
            this.txtLicenceKey.TabIndex = 2;
            this.btnSwitch.Location = new Point(12, 155);
            this.btnSwitch.Name = "btnSwitch";
            this.btnSwitch.Size = new Size(75, 23);
            this.btnSwitch.TabIndex = 3;
            this.btnSwitch.Text = "Switch";
            this.btnSwitch.UseVisualStyleBackColor = true;
            this.btnSwitch.Click += new EventHandler(this.btnSwitch_Click);
            this.btnRetry.Location = new Point(93, 155);
            this.btnRetry.Name = "btnRetry";
            this.btnRetry.Size = new Size(75, 23);
            this.btnRetry.TabIndex = 4;
            this.btnRetry.Text = "Retry";
            this.btnRetry.UseVisualStyleBackColor = true;
            this.btnRetry.Click += new EventHandler(this.btnRetry_Click);
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(337, 155);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(424, 215);
            this.ControlBox = false;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRetry);
            this.Controls.Add(this.btnSwitch);
            this.Controls.Add(this.txtLicenceKey);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "SwitchOrRetryForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CalroNor Licence";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
