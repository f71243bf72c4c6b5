/*
 * Builds the on-disk setup the window tests run against under a fresh Root: a settings file in CS,
 * a local library, a central library with one file per row under Data, a downloads count file, and
 * shared libraries when added. Rows are string arrays in CentralRows order. Row turns one into a
 * families element whose f_Location is relative for central and shared rows and absolute for local
 * ones. Open reads the settings and loads the library as the window does, then waits for its start
 * workers. Get reads Form1 fields by name, and Dispose closes the window, stops the service and
 * deletes Root.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using CalroNor.Ltd;
using SecureWebServiceStub;

namespace CalroNor.Tests
{
    /// <summary>
    /// Writes a user's settings, a local library and a central library under a new temporary folder, and
    /// opens the main window on them behind the licence step: the window's own loading, as after validateLicence.
    /// </summary>
    public class DesktopLibrary : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps every test's files apart.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "calronor-" + Guid.NewGuid().ToString("N"));
        public string CsFolder { get { return Root + "/CS/"; } }
        public string LocalLib { get { return Root + "/local/revitLib.xml"; } }
        public string CentralLib { get { return Root + "/share/CS/revitCLib.xml"; } }
        public string CentralData { get { return Root + "/share/CS/Data/"; } }
        public SoapServer Service;
        public Form1 Window;

        // Rows: f_Id, category, name, version, status, author, c_Id (central) .
        public static readonly string[][] CentralRows =
        {
            new[] { "274", "Doors", "Door Single", "Revit 2013", "Approved", "Ann Lee", "1" },
            new[] { "275", "Windows", "Window Fixed", "Revit 2012", "Approved", "Bob Roe", "2" },
            new[] { "276", "Doors", "Door Old", "Revit 2012", "Rejected", "Ann Lee", "3" },
            new[] { "277", "Furniture", "Desk", "Revit 2014", "Awaiting Approval", "Bob Roe", "4" },
        };
        /// <summary>
        /// The local row has status empty and c_Id 0, and shares its f_Id with the first central
        /// row.
        /// </summary>
        public static readonly string[][] LocalRows =
        {
            new[] { "274", "Furniture", "Chair", "Revit 2013", "", "Ann Lee", "0" },
        };

        public DesktopLibrary(string role = "User", string view = "mainL")
        {
            // Points XDG_DATA_HOME at Root/appdata for the whole process, so application data such
            // as the thumbnail cache the tests check stays inside Root.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Root + "/appdata");
            Directory.CreateDirectory(CsFolder);
            Directory.CreateDirectory(Root + "/local");
            Directory.CreateDirectory(CentralData);
            File.WriteAllText(Root + "/share/CS/CentralRevitEnvSettings.xml", "<Settings_Table />");
            // Download counts keyed by c_Id: the schema row with 0, and central item 1 with 5,
            // which a download raises to 6.
            File.WriteAllText(Root + "/share/CS/revitDownloads.xml", "<NewDataSet><families><c_Id>273</c_Id><f_downloads>0</f_downloads></families><families><c_Id>1</c_Id><f_downloads>5</f_downloads></families></NewDataSet>");
            WriteLibrary(LocalLib, LocalRows, false);
            WriteLibrary(CentralLib, CentralRows, true);
            // The settings point at the libraries and the central config written above; the role
            // is stored encrypted in dyehjhakllag, and view is the starting tree node.
            File.WriteAllText(CsFolder + "revitEnvSettings.xml",
                "<Settings_Table><f_LibLocation>" + CentralLib + "</f_LibLocation><f_l_LibLocation>" + LocalLib + "</f_l_LibLocation>" +
                "<f_c_ConfigLocation>" + Root + "/share/CS/CentralRevitEnvSettings.xml</f_c_ConfigLocation><f_l_AppLocation /><f_CurrentView>" + view + "</f_CurrentView>" +
                "<firstRun>0</firstRun><username>ann@acme.test</username><company>Acme</company><firstname>Ann</firstname><lastname>Lee</lastname><userid>5</userid>" +
                "<dyehjhakllag>" + new EncryptString().EncryptData(role, true) + "</dyehjhakllag><tvhvhcdcxgdxgxdx /></Settings_Table>");
        }

        private void WriteLibrary(string path, string[][] rows, bool central)
        {
            // Every library starts with a schema row, c_Id 273, whose location is relative in the
            // central list and bare in the local one.
            string xml = "<NewDataSet>" + Row(new[] { "273", "Generic Models", "schema", "<Unknown>", "Approved", "schema", "273" }, central ? "...\\schema" : "schema");
            foreach (string[] r in rows)
            {
                // A central file sits in a folder named c_Id-f_Id-category-5. For Door Single that
                // is 1-274-Doors-5, and its listing holds ...\1-274-Doors-5\Door Single.rfa.
                string folder = central ? r[6] + "-" + r[0] + "-" + r[1] + "-5" : "";
                string file = central ? CentralData + folder + "/" + r[2] + ".rfa" : Root + "/local/" + r[2] + ".rfa";
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                // A family file's content is just its name.
                File.WriteAllText(file, r[2]);
                xml += Row(r, central ? "...\\" + folder + "\\" + r[2] + ".rfa" : file);
            }
            File.WriteAllText(path, xml + "</NewDataSet>");
        }

        private static string Row(string[] r, string location)
        {
            // Only the version is escaped, because it can hold angle brackets, as the schema row's
            // <Unknown> does; the other fields go in as given.
            return "<families><f_Id>" + r[0] + "</f_Id><f_Category>" + r[1] + "</f_Category><f_Name>" + r[2] + "</f_Name><f_Description>" + r[2] + " description</f_Description>" +
                "<f_Keywords>" + r[1].ToLower() + "</f_Keywords><f_Sector>Office</f_Sector><f_FileSize>0.01 MB</f_FileSize><f_Version>" + System.Security.SecurityElement.Escape(r[3]) + "</f_Version>" +
                "<f_DateModified>01/02/2013</f_DateModified><f_DocType>Family</f_DocType><f_Product>Architecture</f_Product><f_Build>20120221_2030(x64)</f_Build>" +
                "<f_Location>" + location + "</f_Location><c_Id>" + r[6] + "</c_Id><f_author>" + r[5] + "</f_author><f_fileVersion>273</f_fileVersion>" +
                "<f_lastUpdatedBy>" + r[5] + "</f_lastUpdatedBy><f_status>" + r[4] + "</f_status><f_comments /><f_downloads>273</f_downloads>" +
                "<f_rating>CalroNor.Ltd.Images.3stars.png</f_rating><f_custom1 /><f_custom2 /><f_custom3 /></families>";
        }

        /// <summary>Starts the web-service stand-in on a free loopback port and points the program's setting at it.</summary>
        public SoapServer StartService()
        {
            // Port 0 lets the system pick a free port; the listener is stopped so that the server
            // can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Service = new SoapServer(port, Root + "/service");
            Service.Start();
            // Overwrites the program's service URL setting in memory, so its web-service calls
            // reach the local server.
            CalroNor.Ltd.Properties.Settings.Default["CalroNor_Ltd_net_melnoto_www1_SecureWebService"] = Service.Url;
            return Service;
        }

        /// <summary>The main window after its licence step: settings read, then the program's loading.</summary>
        public Form1 Open()
        {
            // The window reads the settings written into the CS folder.
            Window = new Form1(CsFolder);
            Window.ReadSettings();
            Window.LoadLibrary();
            Window.Show();
            // The start's background workers write the thumbnail cache: let them finish before a test looks.
            for (int i = 0; i < 400 && (Get<System.ComponentModel.BackgroundWorker>("bwRefreshThumbnails").IsBusy || Get<System.ComponentModel.BackgroundWorker>("bwCleanUpFolders").IsBusy); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            // One more pump after the loop delivers completion events the workers have posted.
            Application.DoEvents();
            return Window;
        }

        public T Get<T>(string field)
        {
            // A wrong field name makes GetField return null, and the call then throws.
            return (T)typeof(Form1).GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(Window);
        }

        public void Dispose()
        {
            if (Window != null) Window.Dispose();
            if (Service != null) Service.Stop();
            // An IOException, for example from a file still held open, is swallowed and the folder
            // is left behind.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }

        /// <summary>Writes a shared library (rows as CentralRows) in its own folder and lists it in revitSLib.xml; call before Open.</summary>
        public string AddSharedLibrary(string name, string type, bool readOnly, string[][] rows)
        {
            // Each shared library gets its own folder, Root/name/CS, with Data laid out like the
            // central library.
            string dir = Root + "/" + name + "/CS/", xml = "<NewDataSet>";
            foreach (string[] r in rows)
            {
                string folder = r[6] + "-" + r[0] + "-" + r[1] + "-5";
                Directory.CreateDirectory(dir + "Data/" + folder);
                File.WriteAllText(dir + "Data/" + folder + "/" + r[2] + ".rfa", r[2]);
                xml += Row(r, "...\\" + folder + "\\" + r[2] + ".rfa");
            }
            File.WriteAllText(dir + "revitCLib.xml", xml + "</NewDataSet>");
            // When no revitSLib.xml exists yet, the list starts with a schema entry, l_Id 0.
            string libs = File.Exists(CsFolder + "revitSLib.xml") ? File.ReadAllText(CsFolder + "revitSLib.xml")
                : "<NewDataSet><libraries><l_Id>0</l_Id><l_Name>schema</l_Name><l_Location>schema</l_Location><l_ReadOnly>False</l_ReadOnly><l_Type>Open</l_Type></libraries></NewDataSet>";
            // The new l_Id is the number of pieces Split gives on <libraries>. With only the
            // schema entry that is two pieces, so the first library added gets l_Id 2 and the next
            // one 3.
            File.WriteAllText(CsFolder + "revitSLib.xml", libs.Replace("</NewDataSet>", "<libraries><l_Id>" + (libs.Split(new[] { "<libraries>" }, StringSplitOptions.None).Length) + "</l_Id><l_Name>" + name
                + "</l_Name><l_Location>" + dir + "revitCLib.xml</l_Location><l_ReadOnly>" + readOnly + "</l_ReadOnly><l_Type>" + type + "</l_Type></libraries></NewDataSet>"));
            // The returned path is also the library's node key in the tree.
            return dir + "revitCLib.xml";
        }
    }
}
