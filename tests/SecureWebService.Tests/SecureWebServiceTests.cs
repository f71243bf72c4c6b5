/*
 * Starts a local SoapServer on a free loopback port with its own data folder, points the
 * SecureWebService client at it through settings, and checks news feed ordering, duplicate library
 * creation and licence validation. Dispose stops the server before deleting the folder it writes
 * to.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using CalroNor.Ltd.net.melnoto.www1;
using Xunit;

namespace SecureWebServiceStub.Tests
{
    public class SecureWebServiceTests : IDisposable
    {
        readonly string dataFolder = Path.Combine(Path.GetTempPath(), "sws-" + Guid.NewGuid().ToString("N"));
        readonly SoapServer server;
        readonly SecureWebService ws;

        public SecureWebServiceTests()
        {
            // Binding to port 0 lets the OS pick a free port; the listener is stopped at once so
            // the server can bind that number.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new SoapServer(port, dataFolder);
            server.Start();
            // This is set before the client is created so the client can take the local server's
            // URL from settings.
            CalroNor.Ltd.Properties.Settings.Default["CalroNor_Ltd_net_melnoto_www1_SecureWebService"] = server.Url;
            ws = new SecureWebService();
        }

        public void Dispose()
        {
            server.Stop();
            Directory.Delete(dataFolder, true);
        }

        [Fact]
        public void NewsItemsAreReadBackNewestFirst()
        {
            Assert.Equal("Succesfully inserted news feed item!", ws.insertNewsFeed(null, null, "1 listings approved for use in the library (Central) by Ann Lee", "Acme", "Ann Lee"));
            ws.insertNewsFeed(null, null, "2 listings approved for use in the library (Doors) by Ann Lee", "Acme", "Ann Lee");
            DataTable news = ws.GetNewsFeed(null, null, "Acme").Tables["User"];
            Assert.Equal(2, news.Rows.Count);
            // Row 0 holds the second insert, so the feed comes back newest first.
            Assert.Equal("2 listings approved for use in the library (Doors) by Ann Lee", news.Rows[0][0]);
        }

        [Fact]
        public void LibraryCreatedTwiceIsRefused()
        {
            Assert.Equal("Success!", ws.createNewLibrary(null, null, "Acme", "Doors", "/srv/libs/Doors/CS/revitCLib.xml", "False", "Approved"));
            // Calling again with identical arguments gives any result other than Success!.
            Assert.NotEqual("Success!", ws.createNewLibrary(null, null, "Acme", "Doors", "/srv/libs/Doors/CS/revitCLib.xml", "False", "Approved"));
        }

        [Fact]
        public void LicenceIsRefused()
        {
            Assert.False(ws.validateAgainstServer(null, null, "Ann", "Lee", "ann@acme.test", "Acme", "00155D000001ann", Guid.NewGuid().ToString()));
        }
    }
}
