// Stand-in for the CalroNor web service's methods the desktop calls. Licence and registration calls always refuse;
// libraries, news feed and users live in <dataFolder>/SecureWebService.xml, e-mails go to <dataFolder>/outbox/*.eml.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace SecureWebServiceStub
{
    public class ContentService
    {
        public const string Ns = "https://contentservice.example/SecureWebService";
        readonly DataSet data = new DataSet("SecureWebService");
        readonly string file, outbox;

        public ContentService(string dataFolder)
        {
            Directory.CreateDirectory(dataFolder);
            file = Path.Combine(dataFolder, "SecureWebService.xml");
            outbox = Path.Combine(dataFolder, "outbox");
            Table("Users", "email", "firstName", "lastName", "company", "role", "regKey", "invitedBy");
            Table("Libraries", "company", "libName", "libLocation", "readOnly", "libType");
            Table("NewsFeed", "company", "message", "author").Columns.Add("dateAdded", typeof(DateTime));
            if (File.Exists(file))
                data.ReadXml(file);
        }

        public object Call(string method, Func<string, string> p)
        {
            switch (method)
            {
                case "validateAgainstServer":
                    return false;
                case "RegisterNewUserNewVersion3":
                    if (Find("Users", "company", p("companyName")).Any())
                        return "That company already exists";
                    if (Find("Users", "email", p("email")).Any())
                        return "That email address already exists";
                    return "Registration refused: this server issues no licences";
                case "GetExistingUserNewVersion3":
                    return Answer(Find("Users", "company", p("companyName"), "email", p("email")).Any()
                        ? "Your library's licence quota is full. Please contact your CalroNor library administrator."
                        : "No invite has been sent for this user. Please request an invite from your CalroNor Library Administrator");
                case "GetSwitchedUser":
                    return Answer("User not updated, please contact your administrator or try again");
                case "createNewLibrary":
                    if (Find("Libraries", "company", p("company"), "libName", p("libName")).Any())
                        return "A library named " + p("libName") + " already exists for " + p("company") + "!";
                    data.Tables["Libraries"].Rows.Add(p("company"), p("libName"), p("libLocation"), p("readOnly"), p("libType"));
                    Save();
                    return "Success!";
                case "deleteCompanyLib":
                    List<DataRow> libs = Find("Libraries", "company", p("companyName"), "libName", p("libName")).ToList();
                    libs.ForEach(r => r.Delete());
                    Save();
                    return libs.Count > 0;
                case "insertNewsFeed":
                    data.Tables["NewsFeed"].Rows.Add(p("libname"), p("message"), p("author"), DateTime.Now);
                    Save();
                    return "Succesfully inserted news feed item!";
                case "GetNewsFeed":
                    DataTable news = Result("message", "dateAdded", "author");
                    news.Columns["dateAdded"].DataType = typeof(DateTime);
                    foreach (DataRow r in Find("NewsFeed", "company", p("libName")).OrderByDescending(r => (DateTime)r["dateAdded"]))
                        news.Rows.Add(r["message"], r["dateAdded"], r["author"]);
                    return news.DataSet;
                case "GetAdmins":
                    DataTable admins = Result("email", "firstName", "lastName");
                    foreach (DataRow r in Find("Users", "company", p("libName"), "role", "Administrator"))
                        admins.Rows.Add(r["email"], r["firstName"], r["lastName"]);
                    return admins.DataSet;
                case "InviteUser":
                case "InviteUserV2":
                    if (Find("Users", "email", p("email")).Any())
                        return "That email address already exists";
                    string from = p("emailAddress") ?? Find("Users", "company", p("companyName"), "role", "Administrator").Select(r => (string)r["email"]).FirstOrDefault();
                    data.Tables["Users"].Rows.Add(p("email"), p("firstName"), p("lastName"), p("companyName"), p("role"), p("regKey"), from);
                    Save();
                    return Mail(p("email"), from, "Invitation to the CalroNor library of " + p("companyName"),
                        p("firstName") + " " + p("lastName") + ", you are invited to the CalroNor library of " + p("companyName") + " as " + p("role")
                        + ".\r\nLibrary: " + p("centralLibPath") + "\r\nFile store: " + p("centralFileStorePath") + "\r\nRegistration key: " + p("regKey"));
                case "sendEmailFromApp":
                case "sendSummaryEmailFromApp":
                    DataRow author = Find("Users", "company", p("libName"), "firstName", p("authorFirstName"), "lastName", p("authorLastName")).FirstOrDefault();
                    if (author == null)
                        return "No e-mail address is known for " + p("authorFirstName") + " " + p("authorLastName") + "!";
                    string what = (method == "sendEmailFromApp" ? "Your listing " + p("fileName") + " was " : "Your listings were ") + p("emailType").Replace("listing", "").ToLower();
                    return Mail((string)author["email"], p("usersEmail"), what, what + " by " + p("moderatorFirstName") + " " + p("moderatorLastName")
                        + " (" + p("role") + ")." + (string.IsNullOrEmpty(p("comments")) ? "" : "\r\nComments: " + p("comments")));
                default:
                    throw new InvalidOperationException("Server did not recognize the value of HTTP Header SOAPAction: " + Ns + "/" + method + ".");
            }
        }

        DataTable Table(string name, params string[] columns)
        {
            DataTable t = data.Tables.Add(name);
            foreach (string c in columns)
                t.Columns.Add(c);
            return t;
        }

        static DataTable Result(params string[] columns)
        {
            DataTable t = new DataSet().Tables.Add("User");
            foreach (string c in columns)
                t.Columns.Add(c);
            return t;
        }

        static DataSet Answer(string text)
        {
            DataTable t = Result("message");
            t.Rows.Add(text);
            return t.DataSet;
        }

        IEnumerable<DataRow> Find(string table, params string[] pairs)
        {
            return data.Tables[table].Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted
                && Enumerable.Range(0, pairs.Length / 2).All(i => string.Equals(r[pairs[2 * i]] as string, pairs[2 * i + 1], StringComparison.OrdinalIgnoreCase)));
        }

        string Mail(string to, string from, string subject, string body)
        {
            Directory.CreateDirectory(outbox);
            File.WriteAllText(Path.Combine(outbox, DateTime.Now.ToString("yyyyMMdd-HHmmss-") + Guid.NewGuid().ToString("N") + ".eml"),
                "From: " + from + "\r\nTo: " + to + "\r\nDate: " + DateTime.UtcNow.ToString("r") + "\r\nSubject: " + subject + "\r\n\r\n" + body + "\r\n");
            return "Success!";
        }

        void Save()
        {
            data.AcceptChanges();
            data.WriteXml(file, XmlWriteMode.WriteSchema);
        }
    }
}
