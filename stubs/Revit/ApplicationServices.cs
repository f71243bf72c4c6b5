// Stand-in of the Revit API (RevitAPI.dll): the Revit session (Application, ControlledApplication) and its document events.
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;

namespace Autodesk.Revit.ApplicationServices
{
    public enum ProductType { Unknown, Revit, MEP, Architecture, Structure, LT }

    public class Application
    {
        internal UIApplication UI;

        /// <summary>
        /// The constructor is public here, but in Revit, Application has no public constructor and
        /// add-ins get the running session from Revit.
        /// </summary>
        public Application(string versionName, string versionBuild, ProductType product)
        {
            VersionName = versionName;
            VersionBuild = versionBuild;
            Product = product;
        }

        public string VersionName { get; }
        public string VersionBuild { get; }
        public ProductType Product { get; }

        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened;
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed;
        public event EventHandler<DocumentSavedEventArgs> DocumentSaved;
        public event EventHandler<DocumentSavedAsEventArgs> DocumentSavedAs;

        /// <summary>
        /// Only DocumentOpened is raised, after the file has been read, whereas Revit also raises
        /// DocumentOpening before it opens a file.
        /// </summary>
        public Document OpenDocumentFile(string fileName)
        {
            Document doc = Document.Read(this, fileName);
            DocumentOpened?.Invoke(this, new DocumentOpenedEventArgs(doc));
            return doc;
        }

        internal void Closed(Document doc) { DocumentClosed?.Invoke(this, new DocumentClosedEventArgs(doc)); }
        internal void Saved(Document doc) { DocumentSaved?.Invoke(this, new DocumentSavedEventArgs(doc)); }
        internal void SavedAs(Document doc) { DocumentSavedAs?.Invoke(this, new DocumentSavedAsEventArgs(doc)); }

        /// <summary>Writes the family's part atom (Atom entry with category, host and one A:part per type).</summary>
        public void ExtractPartAtomFromFamilyFile(string familyFilePath, string xmlFilePath)
        {
            Document fd = Document.Read(this, familyFilePath);
            if (!fd.IsFamilyDocument)
                throw new ArgumentException("The file is not a family file.", nameof(familyFilePath));
            Family f = fd.OwnerFamily;
            XNamespace atom = "http://www.w3.org/2005/Atom", a = "urn:schemas-autodesk-com:partatom";
            var entry = new XElement(atom + "entry", new XAttribute(XNamespace.Xmlns + "A", a),
                new XElement(atom + "title", f.Name),
                new XElement(atom + "updated", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ")),
                new XElement(a + "taxonomy", new XElement(atom + "term", "adsk:revit"), new XElement(atom + "label", "Autodesk Revit")),
                new XElement(a + "taxonomy", new XElement(atom + "term", "adsk:revit:grouping"), new XElement(atom + "label", "Autodesk Revit Grouping")),
                new XElement(atom + "category", new XElement(atom + "term", f.FamilyCategory.Name), new XElement(atom + "scheme", "adsk:revit:grouping")),
                string.IsNullOrEmpty(f.Host) ? null : new XElement(a + "features", new XElement(a + "feature",
                    new XElement(a + "title", "Constraints"), new XElement(a + "group", new XElement(a + "title", "Host"), new XElement(atom + "Host", f.Host)))),
                new XElement(a + "family", new XAttribute("type", "user"),
                    new XElement(a + "variationCount", f.Symbols.Size),
                    f.Symbols.Cast<FamilySymbol>().Select(s => new XElement(a + "part", new XAttribute("type", "user"),
                        new XElement(atom + "title", s.Name),
                        s.Parameters.Cast<Parameter>().Select(p => new XElement(atom + XmlConvert.EncodeLocalName(p.Definition.Name),
                            new XAttribute("type", "custom"), p.AsValueString()))))),
                new XElement(atom + "link", new XAttribute("rel", "design-2d"), new XAttribute("type", "application/rfa"), new XAttribute("href", ".")));
            entry.Save(xmlFilePath);
        }
    }

    public class ControlledApplication
    {
        private readonly Application m_app;

        internal ControlledApplication(Application app) { m_app = app; }

        public string VersionName { get { return m_app.VersionName; } }

        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened { add { m_app.DocumentOpened += value; } remove { m_app.DocumentOpened -= value; } }
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed { add { m_app.DocumentClosed += value; } remove { m_app.DocumentClosed -= value; } }
        public event EventHandler<DocumentSavedEventArgs> DocumentSaved { add { m_app.DocumentSaved += value; } remove { m_app.DocumentSaved -= value; } }
        public event EventHandler<DocumentSavedAsEventArgs> DocumentSavedAs { add { m_app.DocumentSavedAs += value; } remove { m_app.DocumentSavedAs -= value; } }
    }
}

namespace Autodesk.Revit.DB.Events
{
    public abstract class RevitAPIEventArgs : EventArgs
    {
        protected RevitAPIEventArgs(Document doc) { Document = doc; }
        public Document Document { get; }
    }

    public class DocumentOpenedEventArgs : RevitAPIEventArgs { internal DocumentOpenedEventArgs(Document d) : base(d) { } }
    public class DocumentClosedEventArgs : RevitAPIEventArgs { internal DocumentClosedEventArgs(Document d) : base(d) { } }
    public class DocumentSavedEventArgs : RevitAPIEventArgs { internal DocumentSavedEventArgs(Document d) : base(d) { } }
    public class DocumentSavedAsEventArgs : RevitAPIEventArgs { internal DocumentSavedAsEventArgs(Document d) : base(d) { } }
}
