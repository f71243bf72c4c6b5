// Stand-in for the CalroNor web service's SOAP 1.1 endpoint (document/literal, wrapped), as the desktop's
// generated client CalroNor.Ltd.net.melnoto.www1.SecureWebService calls it; serves http://127.0.0.1:<port>/.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace SecureWebServiceStub
{
    public class SoapServer
    {
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        readonly HttpListener listener = new HttpListener();
        readonly ContentService service;

        public string Url { get; private set; }

        public SoapServer(int port, string dataFolder)
        {
            Url = "http://127.0.0.1:" + port + "/SecureWebService.asmx";
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            service = new ContentService(dataFolder);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Run) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void Run()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                Handle(context);
            }
        }

        void Handle(HttpListenerContext context)
        {
            string method = null;
            object result = null;
            string fault = null;
            try
            {
                XElement call = XDocument.Load(context.Request.InputStream).Root.Element(XName.Get("Body", SoapNs)).Elements().First();
                method = call.Name.LocalName;
                if (call.Name.NamespaceName != ContentService.Ns)
                    throw new InvalidOperationException("Unknown namespace " + call.Name.NamespaceName);
                result = service.Call(method, name => (string)call.Element(XName.Get(name, ContentService.Ns)));
            }
            catch (Exception ex)
            {
                fault = ex.Message;
            }
            MemoryStream body = new MemoryStream();
            using (XmlWriter w = XmlWriter.Create(body, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                w.WriteStartElement("soap", "Envelope", SoapNs);
                w.WriteStartElement("soap", "Body", SoapNs);
                if (fault != null)
                {
                    w.WriteStartElement("soap", "Fault", SoapNs);
                    w.WriteElementString("faultcode", "soap:Server");
                    w.WriteElementString("faultstring", fault);
                    w.WriteEndElement();
                }
                else
                {
                    w.WriteStartElement(method + "Response", ContentService.Ns);
                    w.WriteStartElement(method + "Result", ContentService.Ns);
                    if (result is DataSet)
                        ((IXmlSerializable)result).WriteXml(w);
                    else if (result is bool)
                        w.WriteString(XmlConvert.ToString((bool)result));
                    else
                        w.WriteString((string)result);
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndElement();
            }
            context.Response.StatusCode = fault == null ? 200 : 500;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            // Each call closes its connection, so no idle connection outlives the caller.
            context.Response.KeepAlive = false;
            context.Response.OutputStream.Write(body.ToArray(), 0, (int)body.Length);
            context.Response.Close();
        }
    }
}
