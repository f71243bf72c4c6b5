namespace CalroNor.Ltd.net.melnoto.www1 {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using System.Data;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SecureWebServiceSoap", Namespace="https://contentservice.example/SecureWebService")]
    public class SecureWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback sendTriggerEmailOperationCompleted;
        
        private System.Threading.SendOrPostCallback changeSuperUserPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback changeCentralPathOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteCompanyUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteCompanyLibOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateCompanyUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSecondaryLibrariesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCompanyUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendUsersEmailOperationCompleted;
        
        private System.Threading.SendOrPostCallback logSuperUserInOperationCompleted;
        
        private System.Threading.SendOrPostCallback createNewLibraryOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendSummaryEmailFromAppOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendEmailFromAppOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetNewsFeedOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAdminsOperationCompleted;
        
        private System.Threading.SendOrPostCallback validateAgainstServerOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetExistingUserTokenOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetExistingUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSwitchedUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetExistingUserNewVersion3OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetExistingUserNewOperationCompleted;
        
        private System.Threading.SendOrPostCallback insertNewLibraryOperationCompleted;
        
        private System.Threading.SendOrPostCallback insertNewsFeedOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterNewUserNewOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterNewUserNewVersion3OperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterNewUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback InviteUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback InviteUserV2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTempLicenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTempLicenceDataOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public SecureWebService() {
            this.Url = global::CalroNor.Ltd.Properties.Settings.Default.CalroNor_Ltd_net_melnoto_www1_SecureWebService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event sendTriggerEmailCompletedEventHandler sendTriggerEmailCompleted;
        
        public event changeSuperUserPasswordCompletedEventHandler changeSuperUserPasswordCompleted;
        
        public event changeCentralPathCompletedEventHandler changeCentralPathCompleted;
        
        public event deleteCompanyUsersCompletedEventHandler deleteCompanyUsersCompleted;
        
        public event deleteCompanyLibCompletedEventHandler deleteCompanyLibCompleted;
        
        public event updateCompanyUsersCompletedEventHandler updateCompanyUsersCompleted;
        
        public event getSecondaryLibrariesCompletedEventHandler getSecondaryLibrariesCompleted;
        
        public event getCompanyUsersCompletedEventHandler getCompanyUsersCompleted;
        
        public event sendUsersEmailCompletedEventHandler sendUsersEmailCompleted;
        
        public event logSuperUserInCompletedEventHandler logSuperUserInCompleted;
        
        public event createNewLibraryCompletedEventHandler createNewLibraryCompleted;
        
        public event sendSummaryEmailFromAppCompletedEventHandler sendSummaryEmailFromAppCompleted;
        
        public event sendEmailFromAppCompletedEventHandler sendEmailFromAppCompleted;
        
        public event GetNewsFeedCompletedEventHandler GetNewsFeedCompleted;
        
        public event GetAdminsCompletedEventHandler GetAdminsCompleted;
        
        public event validateAgainstServerCompletedEventHandler validateAgainstServerCompleted;
        
        public event GetExistingUserTokenCompletedEventHandler GetExistingUserTokenCompleted;
        
        public event GetExistingUserCompletedEventHandler GetExistingUserCompleted;
        
        public event GetSwitchedUserCompletedEventHandler GetSwitchedUserCompleted;
        
        public event GetExistingUserNewVersion3CompletedEventHandler GetExistingUserNewVersion3Completed;
        
        public event GetExistingUserNewCompletedEventHandler GetExistingUserNewCompleted;
        
        public event insertNewLibraryCompletedEventHandler insertNewLibraryCompleted;
        
        public event insertNewsFeedCompletedEventHandler insertNewsFeedCompleted;
        
        public event RegisterNewUserNewCompletedEventHandler RegisterNewUserNewCompleted;
        
        public event RegisterNewUserNewVersion3CompletedEventHandler RegisterNewUserNewVersion3Completed;
        
        public event RegisterNewUserCompletedEventHandler RegisterNewUserCompleted;
        
        public event InviteUserCompletedEventHandler InviteUserCompleted;
        
        public event InviteUserV2CompletedEventHandler InviteUserV2Completed;
        
        public event GetTempLicenceCompletedEventHandler GetTempLicenceCompleted;
        
        public event GetTempLicenceDataCompletedEventHandler GetTempLicenceDataCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/sendTriggerEmail", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string sendTriggerEmail(string csUser, string csPassword, string email) {
            object[] results = this.Invoke("sendTriggerEmail", new object[] {
                        csUser,
                        csPassword,
                        email});
            return ((string)(results[0]));
        }
        
        public void sendTriggerEmailAsync(string csUser, string csPassword, string email) {
            this.sendTriggerEmailAsync(csUser, csPassword, email, null);
        }
        
        public void sendTriggerEmailAsync(string csUser, string csPassword, string email, object userState) {
            if ((this.sendTriggerEmailOperationCompleted == null)) {
                this.sendTriggerEmailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendTriggerEmailOperationCompleted);
            }
            this.InvokeAsync("sendTriggerEmail", new object[] {
                        csUser,
                        csPassword,
                        email}, this.sendTriggerEmailOperationCompleted, userState);
        }
        
        private void OnsendTriggerEmailOperationCompleted(object arg) {
            if ((this.sendTriggerEmailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendTriggerEmailCompleted(this, new sendTriggerEmailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/changeSuperUserPassword", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool changeSuperUserPassword(string csUser, string csPassword, string oldpass, string newpassword, string companyName, string emailAddress) {
            object[] results = this.Invoke("changeSuperUserPassword", new object[] {
                        csUser,
                        csPassword,
                        oldpass,
                        newpassword,
                        companyName,
                        emailAddress});
            return ((bool)(results[0]));
        }
        
        public void changeSuperUserPasswordAsync(string csUser, string csPassword, string oldpass, string newpassword, string companyName, string emailAddress) {
            this.changeSuperUserPasswordAsync(csUser, csPassword, oldpass, newpassword, companyName, emailAddress, null);
        }
        
        public void changeSuperUserPasswordAsync(string csUser, string csPassword, string oldpass, string newpassword, string companyName, string emailAddress, object userState) {
            if ((this.changeSuperUserPasswordOperationCompleted == null)) {
                this.changeSuperUserPasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnchangeSuperUserPasswordOperationCompleted);
            }
            this.InvokeAsync("changeSuperUserPassword", new object[] {
                        csUser,
                        csPassword,
                        oldpass,
                        newpassword,
                        companyName,
                        emailAddress}, this.changeSuperUserPasswordOperationCompleted, userState);
        }
        
        private void OnchangeSuperUserPasswordOperationCompleted(object arg) {
            if ((this.changeSuperUserPasswordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.changeSuperUserPasswordCompleted(this, new changeSuperUserPasswordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/changeCentralPath", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool changeCentralPath(string csUser, string csPassword, string companyName, string centralLibPath) {
            object[] results = this.Invoke("changeCentralPath", new object[] {
                        csUser,
                        csPassword,
                        companyName,
                        centralLibPath});
            return ((bool)(results[0]));
        }
        
        public void changeCentralPathAsync(string csUser, string csPassword, string companyName, string centralLibPath) {
            this.changeCentralPathAsync(csUser, csPassword, companyName, centralLibPath, null);
        }
        
        public void changeCentralPathAsync(string csUser, string csPassword, string companyName, string centralLibPath, object userState) {
            if ((this.changeCentralPathOperationCompleted == null)) {
                this.changeCentralPathOperationCompleted = new System.Threading.SendOrPostCallback(this.OnchangeCentralPathOperationCompleted);
            }
            this.InvokeAsync("changeCentralPath", new object[] {
                        csUser,
                        csPassword,
                        companyName,
                        centralLibPath}, this.changeCentralPathOperationCompleted, userState);
        }
        
        private void OnchangeCentralPathOperationCompleted(object arg) {
            if ((this.changeCentralPathCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.changeCentralPathCompleted(this, new changeCentralPathCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/deleteCompanyUsers", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteCompanyUsers(string csUser, string csPassword, string userId, string regkey, string companyName) {
            object[] results = this.Invoke("deleteCompanyUsers", new object[] {
                        csUser,
                        csPassword,
                        userId,
                        regkey,
                        companyName});
            return ((bool)(results[0]));
        }
        
        public void deleteCompanyUsersAsync(string csUser, string csPassword, string userId, string regkey, string companyName) {
            this.deleteCompanyUsersAsync(csUser, csPassword, userId, regkey, companyName, null);
        }
        
        public void deleteCompanyUsersAsync(string csUser, string csPassword, string userId, string regkey, string companyName, object userState) {
            if ((this.deleteCompanyUsersOperationCompleted == null)) {
                this.deleteCompanyUsersOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteCompanyUsersOperationCompleted);
            }
            this.InvokeAsync("deleteCompanyUsers", new object[] {
                        csUser,
                        csPassword,
                        userId,
                        regkey,
                        companyName}, this.deleteCompanyUsersOperationCompleted, userState);
        }
        
        private void OndeleteCompanyUsersOperationCompleted(object arg) {
            if ((this.deleteCompanyUsersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteCompanyUsersCompleted(this, new deleteCompanyUsersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/deleteCompanyLib", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool deleteCompanyLib(string csUser, string csPassword, string companyName, string libName) {
            object[] results = this.Invoke("deleteCompanyLib", new object[] {
                        csUser,
                        csPassword,
                        companyName,
                        libName});
            return ((bool)(results[0]));
        }
        
        public void deleteCompanyLibAsync(string csUser, string csPassword, string companyName, string libName) {
            this.deleteCompanyLibAsync(csUser, csPassword, companyName, libName, null);
        }
        
        public void deleteCompanyLibAsync(string csUser, string csPassword, string companyName, string libName, object userState) {
            if ((this.deleteCompanyLibOperationCompleted == null)) {
                this.deleteCompanyLibOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteCompanyLibOperationCompleted);
            }
            this.InvokeAsync("deleteCompanyLib", new object[] {
                        csUser,
                        csPassword,
                        companyName,
                        libName}, this.deleteCompanyLibOperationCompleted, userState);
        }
        
        private void OndeleteCompanyLibOperationCompleted(object arg) {
            if ((this.deleteCompanyLibCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteCompanyLibCompleted(this, new deleteCompanyLibCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/updateCompanyUsers", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool updateCompanyUsers(string csUser, string csPassword, string userId, string firstname, string lastName, string role, string email, string companyName, string regkey) {
            object[] results = this.Invoke("updateCompanyUsers", new object[] {
                        csUser,
                        csPassword,
                        userId,
                        firstname,
                        lastName,
                        role,
                        email,
                        companyName,
                        regkey});
            return ((bool)(results[0]));
        }
        
        public void updateCompanyUsersAsync(string csUser, string csPassword, string userId, string firstname, string lastName, string role, string email, string companyName, string regkey) {
            this.updateCompanyUsersAsync(csUser, csPassword, userId, firstname, lastName, role, email, companyName, regkey, null);
        }
        
        public void updateCompanyUsersAsync(string csUser, string csPassword, string userId, string firstname, string lastName, string role, string email, string companyName, string regkey, object userState) {
            if ((this.updateCompanyUsersOperationCompleted == null)) {
                this.updateCompanyUsersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateCompanyUsersOperationCompleted);
            }
            this.InvokeAsync("updateCompanyUsers", new object[] {
                        csUser,
                        csPassword,
                        userId,
                        firstname,
                        lastName,
                        role,
                        email,
                        companyName,
                        regkey}, this.updateCompanyUsersOperationCompleted, userState);
        }
        
        private void OnupdateCompanyUsersOperationCompleted(object arg) {
            if ((this.updateCompanyUsersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateCompanyUsersCompleted(this, new updateCompanyUsersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/getSecondaryLibraries", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet getSecondaryLibraries(string csUser, string csPassword, string companyName) {
            object[] results = this.Invoke("getSecondaryLibraries", new object[] {
                        csUser,
                        csPassword,
                        companyName});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void getSecondaryLibrariesAsync(string csUser, string csPassword, string companyName) {
            this.getSecondaryLibrariesAsync(csUser, csPassword, companyName, null);
        }
        
        public void getSecondaryLibrariesAsync(string csUser, string csPassword, string companyName, object userState) {
            if ((this.getSecondaryLibrariesOperationCompleted == null)) {
                this.getSecondaryLibrariesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSecondaryLibrariesOperationCompleted);
            }
            this.InvokeAsync("getSecondaryLibraries", new object[] {
                        csUser,
                        csPassword,
                        companyName}, this.getSecondaryLibrariesOperationCompleted, userState);
        }
        
        private void OngetSecondaryLibrariesOperationCompleted(object arg) {
            if ((this.getSecondaryLibrariesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSecondaryLibrariesCompleted(this, new getSecondaryLibrariesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/getCompanyUsers", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet getCompanyUsers(string csUser, string csPassword, string companyName) {
            object[] results = this.Invoke("getCompanyUsers", new object[] {
                        csUser,
                        csPassword,
                        companyName});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void getCompanyUsersAsync(string csUser, string csPassword, string companyName) {
            this.getCompanyUsersAsync(csUser, csPassword, companyName, null);
        }
        
        public void getCompanyUsersAsync(string csUser, string csPassword, string companyName, object userState) {
            if ((this.getCompanyUsersOperationCompleted == null)) {
                this.getCompanyUsersOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCompanyUsersOperationCompleted);
            }
            this.InvokeAsync("getCompanyUsers", new object[] {
                        csUser,
                        csPassword,
                        companyName}, this.getCompanyUsersOperationCompleted, userState);
        }
        
        private void OngetCompanyUsersOperationCompleted(object arg) {
            if ((this.getCompanyUsersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCompanyUsersCompleted(this, new getCompanyUsersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/sendUsersEmail", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string sendUsersEmail(string csUser, string csPassword, string subject, string htmlBody) {
            object[] results = this.Invoke("sendUsersEmail", new object[] {
                        csUser,
                        csPassword,
                        subject,
                        htmlBody});
            return ((string)(results[0]));
        }
        
        public void sendUsersEmailAsync(string csUser, string csPassword, string subject, string htmlBody) {
            this.sendUsersEmailAsync(csUser, csPassword, subject, htmlBody, null);
        }
        
        public void sendUsersEmailAsync(string csUser, string csPassword, string subject, string htmlBody, object userState) {
            if ((this.sendUsersEmailOperationCompleted == null)) {
                this.sendUsersEmailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendUsersEmailOperationCompleted);
            }
            this.InvokeAsync("sendUsersEmail", new object[] {
                        csUser,
                        csPassword,
                        subject,
                        htmlBody}, this.sendUsersEmailOperationCompleted, userState);
        }
        
        private void OnsendUsersEmailOperationCompleted(object arg) {
            if ((this.sendUsersEmailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendUsersEmailCompleted(this, new sendUsersEmailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/logSuperUserIn", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet logSuperUserIn(string csUser, string csPassword, string email, string password, string companyName) {
            object[] results = this.Invoke("logSuperUserIn", new object[] {
                        csUser,
                        csPassword,
                        email,
                        password,
                        companyName});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void logSuperUserInAsync(string csUser, string csPassword, string email, string password, string companyName) {
            this.logSuperUserInAsync(csUser, csPassword, email, password, companyName, null);
        }
        
        public void logSuperUserInAsync(string csUser, string csPassword, string email, string password, string companyName, object userState) {
            if ((this.logSuperUserInOperationCompleted == null)) {
                this.logSuperUserInOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlogSuperUserInOperationCompleted);
            }
            this.InvokeAsync("logSuperUserIn", new object[] {
                        csUser,
                        csPassword,
                        email,
                        password,
                        companyName}, this.logSuperUserInOperationCompleted, userState);
        }
        
        private void OnlogSuperUserInOperationCompleted(object arg) {
            if ((this.logSuperUserInCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.logSuperUserInCompleted(this, new logSuperUserInCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/createNewLibrary", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string createNewLibrary(string csUser, string csPassword, string company, string libName, string libLocation, string readOnly, string libType) {
            object[] results = this.Invoke("createNewLibrary", new object[] {
                        csUser,
                        csPassword,
                        company,
                        libName,
                        libLocation,
                        readOnly,
                        libType});
            return ((string)(results[0]));
        }
        
        public void createNewLibraryAsync(string csUser, string csPassword, string company, string libName, string libLocation, string readOnly, string libType) {
            this.createNewLibraryAsync(csUser, csPassword, company, libName, libLocation, readOnly, libType, null);
        }
        
        public void createNewLibraryAsync(string csUser, string csPassword, string company, string libName, string libLocation, string readOnly, string libType, object userState) {
            if ((this.createNewLibraryOperationCompleted == null)) {
                this.createNewLibraryOperationCompleted = new System.Threading.SendOrPostCallback(this.OncreateNewLibraryOperationCompleted);
            }
            this.InvokeAsync("createNewLibrary", new object[] {
                        csUser,
                        csPassword,
                        company,
                        libName,
                        libLocation,
                        readOnly,
                        libType}, this.createNewLibraryOperationCompleted, userState);
        }
        
        private void OncreateNewLibraryOperationCompleted(object arg) {
            if ((this.createNewLibraryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.createNewLibraryCompleted(this, new createNewLibraryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/sendSummaryEmailFromApp", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string sendSummaryEmailFromApp(string csUser, string csPassword, string emailType, string authorFirstName, string authorLastName, string moderatorFirstName, string moderatorLastName, string fileName, string usersEmail, string comments, string role, string libName) {
            object[] results = this.Invoke("sendSummaryEmailFromApp", new object[] {
                        csUser,
                        csPassword,
                        emailType,
                        authorFirstName,
                        authorLastName,
                        moderatorFirstName,
                        moderatorLastName,
                        fileName,
                        usersEmail,
                        comments,
                        role,
                        libName});
            return ((string)(results[0]));
        }
        
        public void sendSummaryEmailFromAppAsync(string csUser, string csPassword, string emailType, string authorFirstName, string authorLastName, string moderatorFirstName, string moderatorLastName, string fileName, string usersEmail, string comments, string role, string libName) {
            this.sendSummaryEmailFromAppAsync(csUser, csPassword, emailType, authorFirstName, authorLastName, moderatorFirstName, moderatorLastName, fileName, usersEmail, comments, role, libName, null);
        }
        
        public void sendSummaryEmailFromAppAsync(string csUser, string csPassword, string emailType, string authorFirstName, string authorLastName, string moderatorFirstName, string moderatorLastName, string fileName, string usersEmail, string comments, string role, string libName, object userState) {
            if ((this.sendSummaryEmailFromAppOperationCompleted == null)) {
                this.sendSummaryEmailFromAppOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendSummaryEmailFromAppOperationCompleted);
            }
            this.InvokeAsync("sendSummaryEmailFromApp", new object[] {
                        csUser,
                        csPassword,
                        emailType,
                        authorFirstName,
                        authorLastName,
                        moderatorFirstName,
                        moderatorLastName,
                        fileName,
                        usersEmail,
                        comments,
                        role,
                        libName}, this.sendSummaryEmailFromAppOperationCompleted, userState);
        }
        
        private void OnsendSummaryEmailFromAppOperationCompleted(object arg) {
            if ((this.sendSummaryEmailFromAppCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendSummaryEmailFromAppCompleted(this, new sendSummaryEmailFromAppCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/sendEmailFromApp", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string sendEmailFromApp(string csUser, string csPassword, string emailType, string authorFirstName, string authorLastName, string moderatorFirstName, string moderatorLastName, string fileName, string usersEmail, string comments, string role, string libName) {
            object[] results = this.Invoke("sendEmailFromApp", new object[] {
                        csUser,
                        csPassword,
                        emailType,
                        authorFirstName,
                        authorLastName,
                        moderatorFirstName,
                        moderatorLastName,
                        fileName,
                        usersEmail,
                        comments,
                        role,
                        libName});
            return ((string)(results[0]));
        }
        
        public void sendEmailFromAppAsync(string csUser, string csPassword, string emailType, string authorFirstName, string authorLastName, string moderatorFirstName, string moderatorLastName, string fileName, string usersEmail, string comments, string role, string libName) {
            this.sendEmailFromAppAsync(csUser, csPassword, emailType, authorFirstName, authorLastName, moderatorFirstName, moderatorLastName, fileName, usersEmail, comments, role, libName, null);
        }
        
        public void sendEmailFromAppAsync(string csUser, string csPassword, string emailType, string authorFirstName, string authorLastName, string moderatorFirstName, string moderatorLastName, string fileName, string usersEmail, string comments, string role, string libName, object userState) {
            if ((this.sendEmailFromAppOperationCompleted == null)) {
                this.sendEmailFromAppOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendEmailFromAppOperationCompleted);
            }
            this.InvokeAsync("sendEmailFromApp", new object[] {
                        csUser,
                        csPassword,
                        emailType,
                        authorFirstName,
                        authorLastName,
                        moderatorFirstName,
                        moderatorLastName,
                        fileName,
                        usersEmail,
                        comments,
                        role,
                        libName}, this.sendEmailFromAppOperationCompleted, userState);
        }
        
        private void OnsendEmailFromAppOperationCompleted(object arg) {
            if ((this.sendEmailFromAppCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendEmailFromAppCompleted(this, new sendEmailFromAppCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/GetNewsFeed", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetNewsFeed(string csUser, string csPassword, string libName) {
            object[] results = this.Invoke("GetNewsFeed", new object[] {
                        csUser,
                        csPassword,
                        libName});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetNewsFeedAsync(string csUser, string csPassword, string libName) {
            this.GetNewsFeedAsync(csUser, csPassword, libName, null);
        }
        
        public void GetNewsFeedAsync(string csUser, string csPassword, string libName, object userState) {
            if ((this.GetNewsFeedOperationCompleted == null)) {
                this.GetNewsFeedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetNewsFeedOperationCompleted);
            }
            this.InvokeAsync("GetNewsFeed", new object[] {
                        csUser,
                        csPassword,
                        libName}, this.GetNewsFeedOperationCompleted, userState);
        }
        
        private void OnGetNewsFeedOperationCompleted(object arg) {
            if ((this.GetNewsFeedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetNewsFeedCompleted(this, new GetNewsFeedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/GetAdmins", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetAdmins(string csUser, string csPassword, string libName) {
            object[] results = this.Invoke("GetAdmins", new object[] {
                        csUser,
                        csPassword,
                        libName});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetAdminsAsync(string csUser, string csPassword, string libName) {
            this.GetAdminsAsync(csUser, csPassword, libName, null);
        }
        
        public void GetAdminsAsync(string csUser, string csPassword, string libName, object userState) {
            if ((this.GetAdminsOperationCompleted == null)) {
                this.GetAdminsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAdminsOperationCompleted);
            }
            this.InvokeAsync("GetAdmins", new object[] {
                        csUser,
                        csPassword,
                        libName}, this.GetAdminsOperationCompleted, userState);
        }
        
        private void OnGetAdminsOperationCompleted(object arg) {
            if ((this.GetAdminsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAdminsCompleted(this, new GetAdminsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/validateAgainstServer", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool validateAgainstServer(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, string macAddress, string regGuid) {
            object[] results = this.Invoke("validateAgainstServer", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName,
                        macAddress,
                        regGuid});
            return ((bool)(results[0]));
        }
        
        public void validateAgainstServerAsync(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, string macAddress, string regGuid) {
            this.validateAgainstServerAsync(csUser, csPassword, firstName, lastName, email, companyName, macAddress, regGuid, null);
        }
        
        public void validateAgainstServerAsync(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, string macAddress, string regGuid, object userState) {
            if ((this.validateAgainstServerOperationCompleted == null)) {
                this.validateAgainstServerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnvalidateAgainstServerOperationCompleted);
            }
            this.InvokeAsync("validateAgainstServer", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName,
                        macAddress,
                        regGuid}, this.validateAgainstServerOperationCompleted, userState);
        }
        
        private void OnvalidateAgainstServerOperationCompleted(object arg) {
            if ((this.validateAgainstServerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.validateAgainstServerCompleted(this, new validateAgainstServerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/GetExistingUserToken", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetExistingUserToken(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, string macAddress, string regGuid) {
            object[] results = this.Invoke("GetExistingUserToken", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName,
                        macAddress,
                        regGuid});
            return ((string)(results[0]));
        }
        
        public void GetExistingUserTokenAsync(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, string macAddress, string regGuid) {
            this.GetExistingUserTokenAsync(csUser, csPassword, firstName, lastName, email, companyName, macAddress, regGuid, null);
        }
        
        public void GetExistingUserTokenAsync(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, string macAddress, string regGuid, object userState) {
            if ((this.GetExistingUserTokenOperationCompleted == null)) {
                this.GetExistingUserTokenOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetExistingUserTokenOperationCompleted);
            }
            this.InvokeAsync("GetExistingUserToken", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName,
                        macAddress,
                        regGuid}, this.GetExistingUserTokenOperationCompleted, userState);
        }
        
        private void OnGetExistingUserTokenOperationCompleted(object arg) {
            if ((this.GetExistingUserTokenCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetExistingUserTokenCompleted(this, new GetExistingUserTokenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/GetExistingUser", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetExistingUser(string csUser, string csPassword, string firstName, string lastName, string email, string companyName) {
            object[] results = this.Invoke("GetExistingUser", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetExistingUserAsync(string csUser, string csPassword, string firstName, string lastName, string email, string companyName) {
            this.GetExistingUserAsync(csUser, csPassword, firstName, lastName, email, companyName, null);
        }
        
        public void GetExistingUserAsync(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, object userState) {
            if ((this.GetExistingUserOperationCompleted == null)) {
                this.GetExistingUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetExistingUserOperationCompleted);
            }
            this.InvokeAsync("GetExistingUser", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName}, this.GetExistingUserOperationCompleted, userState);
        }
        
        private void OnGetExistingUserOperationCompleted(object arg) {
            if ((this.GetExistingUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetExistingUserCompleted(this, new GetExistingUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/GetSwitchedUser", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetSwitchedUser(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, string macAddress, string newGuid, string licenceKey) {
            object[] results = this.Invoke("GetSwitchedUser", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName,
                        macAddress,
                        newGuid,
                        licenceKey});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetSwitchedUserAsync(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, string macAddress, string newGuid, string licenceKey) {
            this.GetSwitchedUserAsync(csUser, csPassword, firstName, lastName, email, companyName, macAddress, newGuid, licenceKey, null);
        }
        
        public void GetSwitchedUserAsync(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, string macAddress, string newGuid, string licenceKey, object userState) {
            if ((this.GetSwitchedUserOperationCompleted == null)) {
                this.GetSwitchedUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSwitchedUserOperationCompleted);
            }
            this.InvokeAsync("GetSwitchedUser", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName,
                        macAddress,
                        newGuid,
                        licenceKey}, this.GetSwitchedUserOperationCompleted, userState);
        }
        
        private void OnGetSwitchedUserOperationCompleted(object arg) {
            if ((this.GetSwitchedUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSwitchedUserCompleted(this, new GetSwitchedUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/GetExistingUserNewVersion3", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetExistingUserNewVersion3(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, string macAddress, string newGuid, string expireDate) {
            object[] results = this.Invoke("GetExistingUserNewVersion3", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName,
                        macAddress,
                        newGuid,
                        expireDate});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetExistingUserNewVersion3Async(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, string macAddress, string newGuid, string expireDate) {
            this.GetExistingUserNewVersion3Async(csUser, csPassword, firstName, lastName, email, companyName, macAddress, newGuid, expireDate, null);
        }
        
        public void GetExistingUserNewVersion3Async(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, string macAddress, string newGuid, string expireDate, object userState) {
            if ((this.GetExistingUserNewVersion3OperationCompleted == null)) {
                this.GetExistingUserNewVersion3OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetExistingUserNewVersion3OperationCompleted);
            }
            this.InvokeAsync("GetExistingUserNewVersion3", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName,
                        macAddress,
                        newGuid,
                        expireDate}, this.GetExistingUserNewVersion3OperationCompleted, userState);
        }
        
        private void OnGetExistingUserNewVersion3OperationCompleted(object arg) {
            if ((this.GetExistingUserNewVersion3Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetExistingUserNewVersion3Completed(this, new GetExistingUserNewVersion3CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/GetExistingUserNew", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetExistingUserNew(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, string macAddress, string newGuid, string expireDate) {
            object[] results = this.Invoke("GetExistingUserNew", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName,
                        macAddress,
                        newGuid,
                        expireDate});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetExistingUserNewAsync(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, string macAddress, string newGuid, string expireDate) {
            this.GetExistingUserNewAsync(csUser, csPassword, firstName, lastName, email, companyName, macAddress, newGuid, expireDate, null);
        }
        
        public void GetExistingUserNewAsync(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, string macAddress, string newGuid, string expireDate, object userState) {
            if ((this.GetExistingUserNewOperationCompleted == null)) {
                this.GetExistingUserNewOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetExistingUserNewOperationCompleted);
            }
            this.InvokeAsync("GetExistingUserNew", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName,
                        macAddress,
                        newGuid,
                        expireDate}, this.GetExistingUserNewOperationCompleted, userState);
        }
        
        private void OnGetExistingUserNewOperationCompleted(object arg) {
            if ((this.GetExistingUserNewCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetExistingUserNewCompleted(this, new GetExistingUserNewCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/insertNewLibrary", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string insertNewLibrary(string company, string libName, string libLocation, string readOnly, string libType) {
            object[] results = this.Invoke("insertNewLibrary", new object[] {
                        company,
                        libName,
                        libLocation,
                        readOnly,
                        libType});
            return ((string)(results[0]));
        }
        
        public void insertNewLibraryAsync(string company, string libName, string libLocation, string readOnly, string libType) {
            this.insertNewLibraryAsync(company, libName, libLocation, readOnly, libType, null);
        }
        
        public void insertNewLibraryAsync(string company, string libName, string libLocation, string readOnly, string libType, object userState) {
            if ((this.insertNewLibraryOperationCompleted == null)) {
                this.insertNewLibraryOperationCompleted = new System.Threading.SendOrPostCallback(this.OninsertNewLibraryOperationCompleted);
            }
            this.InvokeAsync("insertNewLibrary", new object[] {
                        company,
                        libName,
                        libLocation,
                        readOnly,
                        libType}, this.insertNewLibraryOperationCompleted, userState);
        }
        
        private void OninsertNewLibraryOperationCompleted(object arg) {
            if ((this.insertNewLibraryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.insertNewLibraryCompleted(this, new insertNewLibraryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/insertNewsFeed", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string insertNewsFeed(string csUser, string csPassword, string message, string libname, string author) {
            object[] results = this.Invoke("insertNewsFeed", new object[] {
                        csUser,
                        csPassword,
                        message,
                        libname,
                        author});
            return ((string)(results[0]));
        }
        
        public void insertNewsFeedAsync(string csUser, string csPassword, string message, string libname, string author) {
            this.insertNewsFeedAsync(csUser, csPassword, message, libname, author, null);
        }
        
        public void insertNewsFeedAsync(string csUser, string csPassword, string message, string libname, string author, object userState) {
            if ((this.insertNewsFeedOperationCompleted == null)) {
                this.insertNewsFeedOperationCompleted = new System.Threading.SendOrPostCallback(this.OninsertNewsFeedOperationCompleted);
            }
            this.InvokeAsync("insertNewsFeed", new object[] {
                        csUser,
                        csPassword,
                        message,
                        libname,
                        author}, this.insertNewsFeedOperationCompleted, userState);
        }
        
        private void OninsertNewsFeedOperationCompleted(object arg) {
            if ((this.insertNewsFeedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.insertNewsFeedCompleted(this, new insertNewsFeedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/RegisterNewUserNew", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RegisterNewUserNew(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, System.Guid regKey, string centralLibPath, string centralFileStorePath, string role, string macAddress, string newGuid, string expireDate) {
            object[] results = this.Invoke("RegisterNewUserNew", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName,
                        regKey,
                        centralLibPath,
                        centralFileStorePath,
                        role,
                        macAddress,
                        newGuid,
                        expireDate});
            return ((string)(results[0]));
        }
        
        public void RegisterNewUserNewAsync(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, System.Guid regKey, string centralLibPath, string centralFileStorePath, string role, string macAddress, string newGuid, string expireDate) {
            this.RegisterNewUserNewAsync(csUser, csPassword, firstName, lastName, email, companyName, regKey, centralLibPath, centralFileStorePath, role, macAddress, newGuid, expireDate, null);
        }
        
        public void RegisterNewUserNewAsync(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, System.Guid regKey, string centralLibPath, string centralFileStorePath, string role, string macAddress, string newGuid, string expireDate, object userState) {
            if ((this.RegisterNewUserNewOperationCompleted == null)) {
                this.RegisterNewUserNewOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegisterNewUserNewOperationCompleted);
            }
            this.InvokeAsync("RegisterNewUserNew", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName,
                        regKey,
                        centralLibPath,
                        centralFileStorePath,
                        role,
                        macAddress,
                        newGuid,
                        expireDate}, this.RegisterNewUserNewOperationCompleted, userState);
        }
        
        private void OnRegisterNewUserNewOperationCompleted(object arg) {
            if ((this.RegisterNewUserNewCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RegisterNewUserNewCompleted(this, new RegisterNewUserNewCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/RegisterNewUserNewVersion3", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RegisterNewUserNewVersion3(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, System.Guid regKey, string centralLibPath, string centralFileStorePath, string role, string macAddress, string newGuid, string expireDate, string softwareVersion) {
            object[] results = this.Invoke("RegisterNewUserNewVersion3", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName,
                        regKey,
                        centralLibPath,
                        centralFileStorePath,
                        role,
                        macAddress,
                        newGuid,
                        expireDate,
                        softwareVersion});
            return ((string)(results[0]));
        }
        
        public void RegisterNewUserNewVersion3Async(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, System.Guid regKey, string centralLibPath, string centralFileStorePath, string role, string macAddress, string newGuid, string expireDate, string softwareVersion) {
            this.RegisterNewUserNewVersion3Async(csUser, csPassword, firstName, lastName, email, companyName, regKey, centralLibPath, centralFileStorePath, role, macAddress, newGuid, expireDate, softwareVersion, null);
        }
        
        public void RegisterNewUserNewVersion3Async(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, System.Guid regKey, string centralLibPath, string centralFileStorePath, string role, string macAddress, string newGuid, string expireDate, string softwareVersion, object userState) {
            if ((this.RegisterNewUserNewVersion3OperationCompleted == null)) {
                this.RegisterNewUserNewVersion3OperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegisterNewUserNewVersion3OperationCompleted);
            }
            this.InvokeAsync("RegisterNewUserNewVersion3", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName,
                        regKey,
                        centralLibPath,
                        centralFileStorePath,
                        role,
                        macAddress,
                        newGuid,
                        expireDate,
                        softwareVersion}, this.RegisterNewUserNewVersion3OperationCompleted, userState);
        }
        
        private void OnRegisterNewUserNewVersion3OperationCompleted(object arg) {
            if ((this.RegisterNewUserNewVersion3Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RegisterNewUserNewVersion3Completed(this, new RegisterNewUserNewVersion3CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/RegisterNewUser", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RegisterNewUser(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, System.Guid regKey, string centralLibPath, string centralFileStorePath, string role) {
            object[] results = this.Invoke("RegisterNewUser", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName,
                        regKey,
                        centralLibPath,
                        centralFileStorePath,
                        role});
            return ((string)(results[0]));
        }
        
        public void RegisterNewUserAsync(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, System.Guid regKey, string centralLibPath, string centralFileStorePath, string role) {
            this.RegisterNewUserAsync(csUser, csPassword, firstName, lastName, email, companyName, regKey, centralLibPath, centralFileStorePath, role, null);
        }
        
        public void RegisterNewUserAsync(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, System.Guid regKey, string centralLibPath, string centralFileStorePath, string role, object userState) {
            if ((this.RegisterNewUserOperationCompleted == null)) {
                this.RegisterNewUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegisterNewUserOperationCompleted);
            }
            this.InvokeAsync("RegisterNewUser", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName,
                        regKey,
                        centralLibPath,
                        centralFileStorePath,
                        role}, this.RegisterNewUserOperationCompleted, userState);
        }
        
        private void OnRegisterNewUserOperationCompleted(object arg) {
            if ((this.RegisterNewUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RegisterNewUserCompleted(this, new RegisterNewUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/InviteUser", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InviteUser(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, System.Guid regKey, string centralLibPath, string centralFileStorePath, string role) {
            object[] results = this.Invoke("InviteUser", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName,
                        regKey,
                        centralLibPath,
                        centralFileStorePath,
                        role});
            return ((string)(results[0]));
        }
        
        public void InviteUserAsync(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, System.Guid regKey, string centralLibPath, string centralFileStorePath, string role) {
            this.InviteUserAsync(csUser, csPassword, firstName, lastName, email, companyName, regKey, centralLibPath, centralFileStorePath, role, null);
        }
        
        public void InviteUserAsync(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, System.Guid regKey, string centralLibPath, string centralFileStorePath, string role, object userState) {
            if ((this.InviteUserOperationCompleted == null)) {
                this.InviteUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInviteUserOperationCompleted);
            }
            this.InvokeAsync("InviteUser", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName,
                        regKey,
                        centralLibPath,
                        centralFileStorePath,
                        role}, this.InviteUserOperationCompleted, userState);
        }
        
        private void OnInviteUserOperationCompleted(object arg) {
            if ((this.InviteUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InviteUserCompleted(this, new InviteUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/InviteUserV2", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InviteUserV2(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, System.Guid regKey, string centralLibPath, string centralFileStorePath, string role, string emailAddress) {
            object[] results = this.Invoke("InviteUserV2", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName,
                        regKey,
                        centralLibPath,
                        centralFileStorePath,
                        role,
                        emailAddress});
            return ((string)(results[0]));
        }
        
        public void InviteUserV2Async(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, System.Guid regKey, string centralLibPath, string centralFileStorePath, string role, string emailAddress) {
            this.InviteUserV2Async(csUser, csPassword, firstName, lastName, email, companyName, regKey, centralLibPath, centralFileStorePath, role, emailAddress, null);
        }
        
        public void InviteUserV2Async(string csUser, string csPassword, string firstName, string lastName, string email, string companyName, System.Guid regKey, string centralLibPath, string centralFileStorePath, string role, string emailAddress, object userState) {
            if ((this.InviteUserV2OperationCompleted == null)) {
                this.InviteUserV2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnInviteUserV2OperationCompleted);
            }
            this.InvokeAsync("InviteUserV2", new object[] {
                        csUser,
                        csPassword,
                        firstName,
                        lastName,
                        email,
                        companyName,
                        regKey,
                        centralLibPath,
                        centralFileStorePath,
                        role,
                        emailAddress}, this.InviteUserV2OperationCompleted, userState);
        }
        
        private void OnInviteUserV2OperationCompleted(object arg) {
            if ((this.InviteUserV2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InviteUserV2Completed(this, new InviteUserV2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/GetTempLicence", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetTempLicence(string csUser, string csPassword) {
            object[] results = this.Invoke("GetTempLicence", new object[] {
                        csUser,
                        csPassword});
            return ((bool)(results[0]));
        }
        
        public void GetTempLicenceAsync(string csUser, string csPassword) {
            this.GetTempLicenceAsync(csUser, csPassword, null);
        }
        
        public void GetTempLicenceAsync(string csUser, string csPassword, object userState) {
            if ((this.GetTempLicenceOperationCompleted == null)) {
                this.GetTempLicenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTempLicenceOperationCompleted);
            }
            this.InvokeAsync("GetTempLicence", new object[] {
                        csUser,
                        csPassword}, this.GetTempLicenceOperationCompleted, userState);
        }
        
        private void OnGetTempLicenceOperationCompleted(object arg) {
            if ((this.GetTempLicenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTempLicenceCompleted(this, new GetTempLicenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://contentservice.example/SecureWebService/GetTempLicenceData", RequestNamespace="https://contentservice.example/SecureWebService", ResponseNamespace="https://contentservice.example/SecureWebService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetTempLicenceData(string csUser, string csPassword) {
            object[] results = this.Invoke("GetTempLicenceData", new object[] {
                        csUser,
                        csPassword});
            return ((bool)(results[0]));
        }
        
        public void GetTempLicenceDataAsync(string csUser, string csPassword) {
            this.GetTempLicenceDataAsync(csUser, csPassword, null);
        }
        
        public void GetTempLicenceDataAsync(string csUser, string csPassword, object userState) {
            if ((this.GetTempLicenceDataOperationCompleted == null)) {
                this.GetTempLicenceDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTempLicenceDataOperationCompleted);
            }
            this.InvokeAsync("GetTempLicenceData", new object[] {
                        csUser,
                        csPassword}, this.GetTempLicenceDataOperationCompleted, userState);
        }
        
        private void OnGetTempLicenceDataOperationCompleted(object arg) {
            if ((this.GetTempLicenceDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTempLicenceDataCompleted(this, new GetTempLicenceDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
