/*
 * Shows a modal registration dialog that collects a user's name, email (entered twice) and account
 * name, validates them, and then registers the user with a remote SecureWebService, either as a
 * new account or as an invited member of an existing library. The constructor decides which of the
 * two paths applies and locks that choice. Clicking Register runs validateForm and calls the
 * service only when it reports no errors. A new-account call returns a numeric user id. An
 * existing-user call returns a DataSet whose "User" table holds either a status message or the
 * account row handed to processRegistration. On success both paths rewrite fields of the settings
 * XML file at envSettingD, including an encrypted licence string bound to the MAC address and
 * registration GUID, and set DialogResult to OK.
 */
using CalroNor.Common;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Ionic.Zip;



namespace CalroNor.Ltd
{
    public class Register : System.Windows.Forms.Form
    {
        public const string MatchEmailPattern = @"\b[A-Z0-9._%-']+@[A-Z0-9.-]+\.[A-Z]{2,4}\b";



        /// <summary>
        /// Registration key, passed to the service as an opaque GUID on new-account calls.
        /// </summary>
        System.Guid rKey;
        /// <summary>
        /// Path of the settings XML file that a successful registration loads, edits and saves back
        /// in place.
        /// </summary>
        string envSettingD;
        /// <summary>
        /// True for a single-user install: the account name field is fixed to "Standalone", and the
        /// email address is sent and stored as the company.
        /// </summary>
        bool isStandA;
        /// <summary>
        /// Passed through unchanged to RegisterNewUserNewVersion3.
        /// </summary>
        string centrlConfigL;
        /// <summary>
        /// macAddress and thisRegGuid are sent on every service call and become the first two
        /// "++++"-joined parts of the encrypted licence string, tying the licence to this machine.
        /// </summary>
        string macAddress;
        string thisRegGuid;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.TextBox txtCompany;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.CheckBox chkExisting;
        private System.Windows.Forms.CheckBox chkNew;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtEmailR;
        /// <summary>
        /// Credential pair sent as the first two arguments of every service call. Both fields are
        /// public, so a caller can replace them after construction and before Register is clicked.
        /// </summary>
        public string csUser = "SERVICE_USER_PLACEHOLDER";
        public string csPassword = "SERVICE_PASSWORD_PLACEHOLDER";
        /// <summary>
        /// Service address. It is used to ask the system default proxy which proxy serves it, and
        /// it is forwarded to UpdateRegistration.
        /// </summary>
        private string webSUrl = "";
        private System.ComponentModel.IContainer components = null;
     
        /// <summary>
        /// The form is built first so the controls exist. existingLib then picks the registration
        /// path, and both checkboxes are disabled so the user cannot switch it.
        /// </summary>
        public Register(string centralLibPath, string centralFileStorePath, System.Guid regKey, string envSetttingsDir, bool isStandalone, string centralConfigLocation, string thismacAddress, string newRegGuid, bool existingLib, string webServiceUrl)
        {
            webSUrl = webServiceUrl;
            
            rKey = regKey;
            macAddress = thismacAddress;
            thisRegGuid = newRegGuid;


            // InitializeComponent must run before any control is touched below, because it creates
            // the controls.
            InitializeComponent();
            isStandA = isStandalone;

            // Standalone installs lock the account name to "Standalone" so that it passes
            // validation. The email is sent as the company instead when the service is called.
            if (isStandA)
            {
                this.txtCompany.Text = "Standalone";
                this.txtCompany.Enabled = false;
            }


            // Setting Checked raises the CheckedChanged handlers wired in InitializeComponent.
            // chkNew's handler clears chkExisting, so the two boxes do not end up both checked.
            if (existingLib)
            {
                this.chkExisting.Checked = true; 
                this.chkExisting.Enabled = false;
                this.chkNew.Enabled = false;
            }
            else
            {
                this.chkNew.Checked = true; 
                this.chkExisting.Enabled = false;
                this.chkNew.Enabled = false;
            }


              // Applies the same rule as chkNew_CheckedChanged, so exactly one box is checked
              // whatever the handlers did above.
              if (chkNew.Checked == true)
                {
                    this.chkExisting.Checked = false;
                }
                else
                {
                    this.chkExisting.Checked = true;
                }

            centrlConfigL = centralConfigLocation;
          
            envSettingD = envSetttingsDir;
        }

        /// <summary>
        /// Inverted convention: returns true and flags the control when the text fails
        /// MatchEmailPattern, and returns false when it matches. A null Text also gives false. A
        /// match does not clear an earlier error; validateEmail does that itself.
        /// </summary>
        public bool IsEmail(TextBox controlToValidate)
        {
            bool valresult = false;
            if (controlToValidate.Text != null)
            {
                valresult = Regex.IsMatch(controlToValidate.Text, MatchEmailPattern, RegexOptions.IgnoreCase);
                if (valresult == false)
                {
                    valresult = true;
                    errorProvider1.SetError(controlToValidate, "This is not a valid email address!");
                }
                else
                {
                    valresult = false;
                }
            }
            return valresult;
        }



        /// <summary>
        /// validateForm returns true when any field fails; in that case nothing happens and the
        /// error icons stay visible. Otherwise single quotes in the names and email are doubled
        /// (O'Neil becomes O''Neil). These doubled forms are what is sent to the service and
        /// written to the settings file.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
          

            if (validateForm())
            {
            }
            else
            {  
                string lastNameTidied = txtLastName.Text.Replace("'", "''");
                string emailTidied = txtEmail.Text.Replace("'", "''");
                string firstNameTidied = txtFirstName.Text.Replace("'", "''");
            
                try
                {    
                    // chkNew was fixed by the constructor, so this branch follows its existingLib
                    // argument.
                    if (chkNew.Checked == true)
                    {
                        string resultString = "";
                        // Trial licence end date, 30 days from now, formatted with the current
                        // culture's DateTime.ToString. The same string goes to the service and
                        // into the encrypted licence.
                        DateTime myDate = System.DateTime.Now;
                        myDate = myDate.AddDays(30);
                        string licenceValidTo = myDate.ToString();
                   

                        // Turns off the Expect: 100-continue handshake for HTTP requests made in
                        // this process.
                        System.Net.ServicePointManager.Expect100Continue = false;
                        try
                        { 
                            // The first attempt routes the call through whichever proxy the system
                            // default proxy picks for webSUrl, using the logged-on user's
                            // credentials.
                            IWebProxy existingProxy = System.Net.WebRequest.DefaultWebProxy;
                            Uri ServiceURL = existingProxy.GetProxy(new Uri(webSUrl));
                            WebProxy LocalProxy = new WebProxy(ServiceURL);
                            LocalProxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
                    
                            CalroNor.Ltd.net.melnoto.www1.SecureWebService vi = new CalroNor.Ltd.net.melnoto.www1.SecureWebService();
                            vi.Proxy = LocalProxy;
                       
                            string tempcompany = "";
                            string tempuserType = "";
                            // Standalone installs send the raw email as the company with user type
                            // "Single User". Network installs send the account name and
                            // "Multi-user".
                            if (isStandA)
                            {
                                tempcompany = txtEmail.Text;
                                tempuserType = "Single User";
                            }
                            else
                            {
                                tempcompany = txtCompany.Text;
                                tempuserType = "Multi-user";
                            }

                            resultString = vi.RegisterNewUserNewVersion3(csUser, csPassword, firstNameTidied, lastNameTidied, emailTidied, tempcompany, rKey, "", centrlConfigL, "Administrator", macAddress, thisRegGuid, licenceValidTo, tempuserType);

                        }
                        catch
                        {
                            // Fallback: the same call is repeated without setting a proxy on the
                            // service object. If this also throws, the error is shown and
                            // resultString stays empty.
                            try
                            {
                                CalroNor.Ltd.net.melnoto.www1.SecureWebService vi = new CalroNor.Ltd.net.melnoto.www1.SecureWebService();

                                string tempcompany = "";
                                string tempuserType = "";
                                if (isStandA)
                                {
                                    tempcompany = txtEmail.Text;
                                    tempuserType = "Single User";
                                }
                                else
                                {
                                    tempcompany = txtCompany.Text;
                                    tempuserType = "Multi-user";
                                }

                                resultString = vi.RegisterNewUserNewVersion3(csUser, csPassword, firstNameTidied, lastNameTidied, emailTidied, tempcompany, rKey, "", centrlConfigL, "Administrator", macAddress, thisRegGuid, licenceValidTo, tempuserType);
                            }

                            catch (Exception ex)
                            {
                                MessageBox.Show(new Form { TopMost = true }, "An error ocured: \nIt has not been possible to connect to the web service, please check your internet connection and try again." + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                button1.Focus();
                            }
                        }


                        // The service reports success as a positive user id and anything else as
                        // text. Non-numeric text makes Convert.ToInt32 throw, which is swallowed,
                        // leaving 0. So "email address already exists", or an empty string after a
                        // failed connection, both land in the else branch below.
                        int resultInt = 0;
                        try
                        {
                            resultInt = Convert.ToInt32(resultString);
                        }
                        catch
                        { 
                        }

                        if (resultInt > 0)
                        {
                            try
                            {
                                // The reader is closed before Save so the same path can be
                                // rewritten. Every node looked up below is expected to exist; a
                                // missing one throws and is reported by the catch.
                                XmlTextReader reader = new XmlTextReader(envSettingD);
                                XmlDocument doc = new XmlDocument();
                                doc.Load(reader);
                                reader.Close();

                                XmlElement root = doc.DocumentElement;

                                XmlNode licenceNode = root.SelectSingleNode("/Settings_Table/tvhvhcdcxgdxgxdx");

                                EncryptString esS = new EncryptString();
                                // The licence is the mac, the registration GUID, the end date and
                                // "0" joined by "++++" and then encrypted. For an end date string
                                // D, the plain text is "<mac>++++<guid>++++D++++0".
                                licenceNode.InnerText = esS.EncryptData(macAddress + "++++" + thisRegGuid + "++++" + licenceValidTo + "++++" + "0", true);

                                XmlNode username = root.SelectSingleNode("/Settings_Table/username");
                                XmlNode company = root.SelectSingleNode("/Settings_Table/company");
                                XmlNode userType = root.SelectSingleNode("/Settings_Table/dyehjhakllag");

                                XmlNode firstname = root.SelectSingleNode("/Settings_Table/firstname");
                                XmlNode lastname = root.SelectSingleNode("/Settings_Table/lastname");
                                XmlNode userid = root.SelectSingleNode("/Settings_Table/userid");

                                firstname.InnerText = firstNameTidied;
                                lastname.InnerText = lastNameTidied;
                                // The numeric id returned by the service is kept as the user id.
                                userid.InnerText = resultInt.ToString();

                                username.InnerText = emailTidied;

                                string tempcompany = "";

                                if (isStandA)
                                {
                                    tempcompany = emailTidied;
                                }
                                else
                                {
                                    tempcompany = txtCompany.Text;
                                }

                                company.InnerText = tempcompany;
                                // On this path the user-type node always receives the encrypted
                                // role "Administrator".
                                userType.InnerText = esS.EncryptData("Administrator", true);
                                doc.Save(envSettingD);

                            }
                            catch (Exception xx)
                            {
                                MessageBox.Show("An error occured: " + xx.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            
                            // These two statements sit after the catch, so the success message is
                            // shown and the dialog closes with OK even when the settings write
                            // above failed.
                            MessageBox.Show("Successfully registered!\n\nYour profile has been registered and licenced to use on this machine only.\nClick OK to get started with CalroNor!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.DialogResult = System.Windows.Forms.DialogResult.OK;
                        }
                        else
                        {
                            // Matching is by substring of the service's text, so these checks
                            // depend on its exact wording. Anything unrecognised, including an
                            // empty result, gets the generic connection message.
                            if (resultString.Contains("That company already exists"))
                            {
                                MessageBox.Show("This account name already exists if you have been invited to join please make sure you click the correct checkbox or if you wish to create a new company enter a different name.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                txtCompany.Focus();
                            }
                            else if (resultString.Contains("email address already exists"))
                            {
                                MessageBox.Show("A user with that email address already exists. You cannot register an existing email address!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                txtEmail.Focus();
                            }
                            else if (resultString.Contains("That user has already been registered to this machine"))
                            {

                                MessageBox.Show("A user has already been registered to this machine. You cannot licence another user to this machine without first deleting the previous user from the licence pool", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                txtEmail.Focus();
                            }
                            else
                            {
                                MessageBox.Show("Connection error please try again later.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                button1.Focus();
                            }
                        }
                    }
                    else
                    {
                        // Existing-member path. The service returns a DataSet, and cell [0][0] of
                        // its "User" table holds either one of the status messages compared below
                        // or, on success, the user name of a row that processRegistration reads.
                        DataSet result = new DataSet();
                        DateTime myDate = System.DateTime.Now;
                        myDate = myDate.AddDays(30);
                        string licenceValidTo = myDate.ToString();

                        string tempcompany = "";


                        System.Net.ServicePointManager.Expect100Continue = false;
                        // Same two-attempt pattern as the new-account path. If both attempts fail,
                        // result stays an empty DataSet and Tables["User"] is null, so the
                        // exception that follows is handled by the outer catch.
                        try
                        { 
                            IWebProxy existingProxy = System.Net.WebRequest.DefaultWebProxy;
                            Uri ServiceURL = existingProxy.GetProxy(new Uri(webSUrl));
                            WebProxy LocalProxy = new WebProxy(ServiceURL);
                            LocalProxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
                    
                            CalroNor.Ltd.net.melnoto.www1.SecureWebService vi = new CalroNor.Ltd.net.melnoto.www1.SecureWebService();
                            vi.Proxy = LocalProxy;
                       
                            if (isStandA)
                            {
                                tempcompany = txtEmail.Text;
                            }
                            else
                            {
                                tempcompany = txtCompany.Text;
                            }
                            result = vi.GetExistingUserNewVersion3(csUser, csPassword, firstNameTidied, lastNameTidied, emailTidied, tempcompany, macAddress, thisRegGuid, licenceValidTo);

                        }
                        catch
                        {
                            try
                            {
                                CalroNor.Ltd.net.melnoto.www1.SecureWebService vi = new CalroNor.Ltd.net.melnoto.www1.SecureWebService();

                                if (isStandA)
                                {
                                    tempcompany = txtEmail.Text;
                                }
                                else
                                {
                                    tempcompany = txtCompany.Text;
                                }
                                result = vi.GetExistingUserNewVersion3(csUser, csPassword, firstNameTidied, lastNameTidied, emailTidied, tempcompany, macAddress, thisRegGuid, licenceValidTo);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(new Form { TopMost = true }, "An error ocured: \nIt has not been possible to connect to the web service, please check your internet connection and try again." + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                button1.Focus();
                            }

                        }
                         



                        // When the licence is held by another machine, UpdateRegistration opens,
                        // and its OK closes this dialog with OK too. txtCompany.Text is passed
                        // here, not the email that standalone installs send as the company.
                        if (result.Tables["User"].Rows[0][0].ToString() == "Your licence is currently registered to another machine")
                        {

                            UpdateRegistration wnd = new UpdateRegistration(firstNameTidied, lastNameTidied, txtCompany.Text, emailTidied, webSUrl, isStandA, macAddress, thisRegGuid , envSettingD);
                            if (wnd.ShowDialog() == DialogResult.OK)
                            {
                                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                            }

                        }
                        else if (result.Tables["User"].Rows[0][0].ToString() == "Your company has no licence limit set invalid account, please contact your administrator")
                        {

                            // Each recognised refusal is shown verbatim and focus returns to
                            // Register so the user can retry. These comparisons use exact
                            // equality, unlike the substring checks on the new-account path.
                            MessageBox.Show(result.Tables["User"].Rows[0][0].ToString(), "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            button1.Focus();

                        }
                        else if (result.Tables["User"].Rows[0][0].ToString() == "User not updated, please contact your administrator or try again")
                        {

                            MessageBox.Show(result.Tables["User"].Rows[0][0].ToString(), "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            button1.Focus();

                        }
                        else if (result.Tables["User"].Rows[0][0].ToString() == "Your library's licence quota is full. Please contact your CalroNor library administrator.")
                        {

                            MessageBox.Show(result.Tables["User"].Rows[0][0].ToString(), "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            button1.Focus();

                        }
                        else if (result.Tables["User"].Rows[0][0].ToString() == "No invite has been sent for this user. Please request an invite from your CalroNor Library Administrator")
                        {

                            MessageBox.Show(result.Tables["User"].Rows[0][0].ToString(), "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            button1.Focus();

                        }
                        else if (result.Tables["User"].Rows[0][0].ToString() == "An error occured! Please contact your administrator")
                        {

                            MessageBox.Show(result.Tables["User"].Rows[0][0].ToString(), "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            button1.Focus();

                        }
                        else
                        {
                            // Any other first cell is treated as a successful account row.
                            processRegistration(result);
                        }


                    }

                }
                catch (Exception ex)
                {
                    // Dispatches on the exception text. An empty "User" table makes Rows[0] throw
                    // IndexOutOfRangeException ("There is no row at position 0."), which is taken
                    // to mean the user must re-register this machine through UpdateRegistration.
                    if (ex.Message.Contains("no row"))
                    {
                        UpdateRegistration wnd = new UpdateRegistration(firstNameTidied, lastNameTidied, txtCompany.Text, emailTidied, webSUrl, isStandA, macAddress, thisRegGuid, envSettingD );
                        if (wnd.ShowDialog() == DialogResult.OK)
                        {
                            this.DialogResult = System.Windows.Forms.DialogResult.OK;
                        }


                    }
                    else if (ex.Message.Contains("Cannot find table"))
                    {
                        MessageBox.Show(new Form { TopMost = true }, "This machine is already licenced to an existing user, or you have not been invited.\n", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (ex.Message.Contains("resolved"))
                    {
                        // Messages containing "resolved", such as a host-name lookup failure, are
                        // shown as a connection problem.
                        MessageBox.Show(new Form { TopMost = true }, "An error ocured: \nIt has not been possible to connect to the web service, please check your internet connection and try again." + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(new Form { TopMost = true }, "An error ocured: " + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // Focus returns to Register in every outer-error case.
                    button1.Focus();
                }
            }
        }

        /// <summary>
        /// Same inverted convention as IsEmail: returns true (invalid) when the text is empty or
        /// contains any character that is not a letter, a digit, an apostrophe or a hyphen.
        /// "O'Neil-Smith" gives false; "Mary Ann" gives true because of the space.
        /// </summary>
        bool txtAlphaNumericStringIsValid(TextBox controlToValidate)
        {
            if (controlToValidate.Text == string.Empty)
                return true;

            char[] charArr = controlToValidate.Text.ToCharArray();

            foreach (char chrCheck in charArr)
            {
                if (!char.IsLetter(chrCheck) && !char.IsNumber(chrCheck))
                {
                    string apN = chrCheck.ToString();
                    if (apN != "'" && apN != "-")
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Wraps the check above, setting the error icon on failure and clearing it on success.
        /// Returns true on failure.
        /// </summary>
        bool txtAlphaNumericString_Validated(TextBox controlToValidate)
        {
            bool valResult = txtAlphaNumericStringIsValid(controlToValidate);

            if (valResult == true)
            {
                this.errorProvider1.SetError(controlToValidate, "This field must contain only letters A-Z,- and '");
                return true;
            }
            else
            {
                this.errorProvider1.SetError(controlToValidate, "");
                return false;
            }
        }

        /// <summary>
        /// True when the text is empty; callers treat true as a failure.
        /// </summary>
        bool txtEmptyStringIsValid(TextBox controlToValidate)
        {
            if (controlToValidate.Text == string.Empty)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Runs three email checks in order, and each failing check overwrites the icon text, so
        /// the last failure wins. For example, an empty field with a non-empty repeat ends with
        /// "dont match". The icon is cleared only when all three pass. The comparison with
        /// txtEmailR is exact and case-sensitive on the trimmed values.
        /// </summary>
        private bool validateEmail()
        {
            bool retVal = false;

            if (IsEmail(txtEmail))
            {
                this.errorProvider1.SetError(txtEmail, "Not a valid email address!");
                retVal = true;
            }

            if (txtEmail.Text == string.Empty)
            {
                this.errorProvider1.SetError(txtEmail, "Email addresses is empty!");
                retVal = true;
            }

            if (this.txtEmail.Text != this.txtEmailR.Text)
            {
                this.errorProvider1.SetError(txtEmail, "Email addresses dont match!");
                retVal = true;

            }
            if (retVal == false)
                this.errorProvider1.SetError(txtEmail, "");


            return retVal;
        }

        /// <summary>
        /// Same true-means-failure convention as txtAlphaNumericString_Validated.
        /// </summary>
        bool txtEmptyString_Validated(TextBox controlToValidate)
        {
            bool valResult = txtEmptyStringIsValid(controlToValidate);

            if (valResult == true)
            {
                this.errorProvider1.SetError(controlToValidate, "This field must contain text");
                return true;
            }
            else
            {
                this.errorProvider1.SetError(controlToValidate, "");
                return false;
            }
        }

        /// <summary>
        /// Cancel ends the whole process with exit code 0 rather than just closing the dialog, so
        /// the caller does not get to act on the Cancel result.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Environment.Exit(0);
        }

        /// <summary>
        /// Unchecking chkExisting checks chkNew. Because the constructor disables both boxes, this
        /// handler mainly runs when the constructor sets them.
        /// </summary>
        private void chkExisting_CheckedChanged(object sender, EventArgs e)
        {
            if (chkExisting.Checked == true)
            {

            }
            else
            {
                chkNew.Checked = true;
            }
        }



        /// <summary>
        /// Applies an existing-account row. Expected columns of the "User" table: 0 user name
        /// (stored as userid), 1 company value (encrypted into the user-type node), 2 file store
        /// path, 3 fallback config path, 4 licence end date. A failure reading or parsing these
        /// lands in the outer catch, which reports the account as invalid.
        /// </summary>
        public void processRegistration(DataSet result)
        {
            EncryptString es = new EncryptString();

            try
            {
                string dateString = result.Tables["User"].Rows[0][4].ToString();
                // Convert.ToDateTime parses with the current culture; an unparseable date throws
                // to the outer catch.
                DateTime dt = Convert.ToDateTime(dateString);
                // The licence is applied only when its end date is after now; otherwise the
                // process exits below.
                if (dt > DateTime.Now)
                {
                    string username = result.Tables["User"].Rows[0][0].ToString();
                    string company = result.Tables["User"].Rows[0][1].ToString();
                    string fileStore = "";
                    fileStore = result.Tables["User"].Rows[0][2].ToString();
                    //if file store is empty now we search for the file config path
                    if (fileStore.Trim() == "")
                    {
                        // An empty or whitespace-only file store falls back to column 3. The
                        // chosen path is written to the f_c_ConfigLocation node.
                        fileStore = result.Tables["User"].Rows[0][3].ToString();
                    }

                    try
                    {
                        MessageBox.Show(new Form { TopMost = true }, "Updating central file path locations!\n\n###Note if you have access to this shared area the drive letters may need changing###\n\n" , "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Warning);


                        // Same load, close, edit and save sequence as the new-account path. A
                        // missing node throws and is reported by the inner catch, which leaves the
                        // dialog open.
                        XmlTextReader reader = new XmlTextReader(envSettingD);
                        XmlDocument doc = new XmlDocument();
                        doc.Load(reader);
                        reader.Close();

                        XmlElement root = doc.DocumentElement;
                        XmlNode myNode;

                        myNode = root.SelectSingleNode("/Settings_Table/f_c_ConfigLocation");

                        myNode.InnerText=fileStore;
                        


                        XmlNode licenceNode = root.SelectSingleNode("/Settings_Table/tvhvhcdcxgdxgxdx");

                        // Unlike the new-account path, the end date embedded here is the server's
                        // string from column 4, not a local 30-day date.
                        licenceNode.InnerText = es.EncryptData(macAddress + "++++" + thisRegGuid + "++++" + dateString + "++++" + "0", true);

                        XmlNode usern = root.SelectSingleNode("/Settings_Table/username");
                        XmlNode comp = root.SelectSingleNode("/Settings_Table/company");
                        XmlNode usrTp = root.SelectSingleNode("/Settings_Table/dyehjhakllag");

                        XmlNode firstname = root.SelectSingleNode("/Settings_Table/firstname");
                        XmlNode lastname = root.SelectSingleNode("/Settings_Table/lastname");
                        XmlNode userid = root.SelectSingleNode("/Settings_Table/userid");

                        // The name fields here take the trimmed text as typed, without the quote
                        // doubling applied before the service call.
                        firstname.InnerText = txtFirstName.Text;
                        lastname.InnerText = txtLastName.Text;
                        userid.InnerText = username;


                        usern.InnerText = txtEmail.Text;

                        string tempcompany = "";

                        if (isStandA)
                        {
                            tempcompany = txtEmail.Text;
                        }
                        else
                        {
                            tempcompany = txtCompany.Text;
                        }

                        comp.InnerText = tempcompany;

                        // The value from column 1 is encrypted into the same node that holds
                        // "Administrator" on the new-account path.
                        usrTp.InnerText = es.EncryptData(company, true);

                        doc.Save(envSettingD);

                        

                        
                        MessageBox.Show(new Form { TopMost = true }, "Successfully registered!\n\nYour profile has been registered and licenced to use on this machine only.\nClick OK to get started with CalroNor!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(new Form { TopMost = true }, "An error occured: " + ex.Message, "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
                else
                {
                    // For an expired licence the message depends on the install type, and then the
                    // process exits.
                    if (isStandA)
                    {
                        MessageBox.Show(new Form { TopMost = true }, "Your Trial Licence has expired! Visit http://www.licence-renewals.example/ to renew your subscription.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(new Form { TopMost = true }, "Your licence has expired! Calronor will now close!", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    Environment.Exit(0);
                }
            }
            catch
            {
                // Reached for any exception outside the inner XML try, such as a missing column or
                // a bad date.
                MessageBox.Show(new Form { TopMost = true }, "The account is invalid please contact calronor support at http://helpdesk.example. The account needs recreating.", "CalroNor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                button1.Focus();
            }
        }


        /// <summary>
        /// Keeps the two boxes mutually exclusive: checking one clears the other, and unchecking
        /// one checks the other.
        /// </summary>
        private void chkNew_CheckedChanged(object sender, EventArgs e)
        {
            if (chkNew.Checked == true)
            {
                this.chkExisting.Checked = false;
            }
            else
            {
                this.chkExisting.Checked = true;
            }
        }

        /// <summary>
        /// Returns true when any field fails. Fields are trimmed and written back first, so later
        /// code and the service see trimmed text. All checks run without stopping early, so every
        /// bad field gets its icon. For a name field, the empty check, the letters check and the
        /// InvalidChars check can each replace the icon text. An empty first name ends with the
        /// letters message, because the letters check also fails on empty text.
        /// </summary>
        private bool validateForm()
        {

            bool retVal = false;
            txtCompany.Text = txtCompany.Text.Trim();
            txtEmail.Text = this.txtEmail.Text.Trim();

            txtEmailR.Text = this.txtEmailR.Text.Trim();
            txtFirstName.Text = this.txtFirstName.Text.Trim();
            txtLastName.Text = this.txtLastName.Text.Trim();

            txtLastName.Text.Replace("'", "''");



            retVal = validateEmail();

            if (txtEmptyString_Validated(txtEmailR))
                retVal = true;

            if (txtEmptyString_Validated(txtFirstName))
                retVal = true;

            if (txtEmptyString_Validated(txtLastName))
                retVal = true;

            // In standalone mode the disabled company box holds "Standalone", which passes both
            // this check and the letters check.
            if (txtEmptyString_Validated(txtCompany))
                retVal = true;

            if (txtAlphaNumericString_Validated(txtFirstName))
                retVal = true;

            if (txtAlphaNumericString_Validated(txtLastName))
                retVal = true;

            if (txtAlphaNumericString_Validated(txtCompany))
                retVal = true;

            // InvalidChars only sets an error when it reports a problem, so it never clears a
            // message set above.
            InvalidChars inCh = new InvalidChars();


            if(inCh.isCharInvalid(txtFirstName))
            {
                errorProvider1.SetError(this.txtFirstName, "Invalid character");
                retVal=true;
            }


            if(inCh.isCharInvalid(txtLastName))
            {
                errorProvider1.SetError(this.txtLastName, "Invalid character");
                retVal=true;
            }


            if (inCh.isCharInvalid(txtEmail))
            {
                errorProvider1.SetError(this.txtEmail, "Invalid character");
                retVal = true;
            }

            if (inCh.isCharInvalid(txtCompany))
            {
                errorProvider1.SetError(this.txtCompany, "Invalid character");
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Releases the designer container, which also owns errorProvider1.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The CheckedChanged handlers are attached here, so the constructor's later Checked
        /// assignments trigger them. MaxLength caps the names at 25 characters, the emails at 50
        /// and the account name at 15. ControlBox is off, so there is no title-bar close button,
        /// and the form stays on top.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Register));
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.txtCompany = new System.Windows.Forms.TextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.chkExisting = new System.Windows.Forms.CheckBox();
            this.chkNew = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtEmailR = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(51, 288);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(388, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Please ensure you are connected to the internet before proceeding";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(138, 317);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Register";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(276, 317);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(48, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(106, 24);
            this.label2.TabIndex = 3;
            this.label2.Text = "First Name:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(50, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(104, 24);
            this.label3.TabIndex = 4;
            this.label3.Text = "Last Name:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(49, 99);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(137, 24);
            this.label4.TabIndex = 5;
            this.label4.Text = "Email Address:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(50, 166);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(141, 24);
            this.label5.TabIndex = 6;
            this.label5.Text = "Account Name:";
            // 
            // txtFirstName
            // 
            this.txtFirstName.Location = new System.Drawing.Point(266, 29);
            this.txtFirstName.MaxLength = 25;
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new System.Drawing.Size(172, 20);
            this.txtFirstName.TabIndex = 7;
            // 
            // txtLastName
            // 
            this.txtLastName.Location = new System.Drawing.Point(266, 64);
            this.txtLastName.MaxLength = 25;
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new System.Drawing.Size(172, 20);
            this.txtLastName.TabIndex = 8;
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(266, 99);
            this.txtEmail.MaxLength = 50;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(172, 20);
            this.txtEmail.TabIndex = 9;
            // 
            // txtCompany
            // 
            this.txtCompany.Location = new System.Drawing.Point(266, 166);
            this.txtCompany.MaxLength = 15;
            this.txtCompany.Name = "txtCompany";
            this.txtCompany.Size = new System.Drawing.Size(172, 20);
            this.txtCompany.TabIndex = 11;
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider1.ContainerControl = this;
            // 
            // chkExisting
            // 
            this.chkExisting.AutoSize = true;
            this.chkExisting.Location = new System.Drawing.Point(54, 213);
            this.chkExisting.Name = "chkExisting";
            this.chkExisting.Size = new System.Drawing.Size(398, 17);
            this.chkExisting.TabIndex = 12;
            this.chkExisting.Text = "Im joining an existing Library and have recieved an invite (network version only)";
            this.chkExisting.UseVisualStyleBackColor = true;
            this.chkExisting.CheckedChanged += new System.EventHandler(this.chkExisting_CheckedChanged);
            // 
            // chkNew
            // 
            this.chkNew.AutoSize = true;
            this.chkNew.Location = new System.Drawing.Point(54, 241);
            this.chkNew.Name = "chkNew";
            this.chkNew.Size = new System.Drawing.Size(246, 17);
            this.chkNew.TabIndex = 13;
            this.chkNew.Text = "I wish to create a new library and user account";
            this.chkNew.UseVisualStyleBackColor = true;
            this.chkNew.CheckedChanged += new System.EventHandler(this.chkNew_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(49, 133);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(127, 24);
            this.label6.TabIndex = 13;
            this.label6.Text = "Repeat Email:";
            // 
            // txtEmailR
            // 
            this.txtEmailR.Location = new System.Drawing.Point(266, 133);
            this.txtEmailR.MaxLength = 50;
            this.txtEmailR.Name = "txtEmailR";
            this.txtEmailR.Size = new System.Drawing.Size(172, 20);
            this.txtEmailR.TabIndex = 10;
            // 
            // Register
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(510, 345);
            this.ControlBox = false;
            this.Controls.Add(this.txtEmailR);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.chkNew);
            this.Controls.Add(this.chkExisting);
            this.Controls.Add(this.txtCompany);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.txtLastName);
            this.Controls.Add(this.txtFirstName);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Register";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Register/Create New Library";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
