// Stand-in of the Revit API (RevitAPI.dll): Document, kept in memory and stored in a plain XML file (see README):
// <Document Kind="Project|Family" [Title] [Path]> <Category Name>..</Category> <View Name Type/>
//   <Family Name Category [Host] [InPlace] [Editable] [File]> <Type Name> <Param Name [Type] Value/> </Type> </Family> <Instance Family Type/> </Document>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;

namespace Autodesk.Revit.DB
{
    public class Document
    {
        internal readonly List<Element> Elements = new List<Element>();
        internal Transaction OpenTransaction;
        private int m_nextId = 1;

        internal Document(Application app, bool isFamily)
        {
            Application = app;
            IsFamilyDocument = isFamily;
        }

        public Application Application { get; }
        public string Title { get; internal set; } = "";
        public string PathName { get; internal set; } = "";
        public bool IsFamilyDocument { get; }
        public Family OwnerFamily { get; private set; }
        public FamilyManager FamilyManager { get { return IsFamilyDocument ? new FamilyManager(OwnerFamily) : null; } }
        public View ActiveView { get; private set; }
        public Settings Settings { get; private set; } = new Settings();
        public bool IsModifiable { get { return OpenTransaction != null; } }

        internal IEnumerable<Family> Families { get { return Elements.OfType<Family>(); } }

        internal void CheckModifiable() { if (!IsModifiable) throw new ModificationOutsideTransactionException(); }

        internal static Document Read(Application app, string fileName)
        {
            XElement root = XDocument.Load(fileName).Root;
            if (root.Name != "Document") throw new InvalidDataException("Not a Revit document: " + fileName);
            var doc = new Document(app, (string)root.Attribute("Kind") == "Family");
            doc.PathName = (string)root.Attribute("Path") ?? Path.GetFullPath(fileName);
            doc.Title = (string)root.Attribute("Title") ?? Path.GetFileNameWithoutExtension(fileName);
            doc.FromXml(root, Path.GetDirectoryName(Path.GetFullPath(fileName)));
            return doc;
        }

        internal XElement ToXml()
        {
            return new XElement("Document", new XAttribute("Kind", IsFamilyDocument ? "Family" : "Project"),
                Settings.Categories.Map.Values.Select(WriteCategory),
                Elements.OfType<View>().Select(v => new XElement("View", new XAttribute("Name", v.Name), new XAttribute("Type", v.ViewType))),
                IsFamilyDocument ? WriteFamily(OwnerFamily) : null,
                Families.Select(WriteFamily),
                Elements.OfType<FamilyInstance>().Select(i => new XElement("Instance", new XAttribute("Family", i.Symbol.Family.Name), new XAttribute("Type", i.Symbol.Name))));
        }

        internal void FromXml(XElement root, string baseDir = null)
        {
            Elements.Clear();
            OwnerFamily = null;
            Settings = new Settings();
            foreach (XElement c in root.Elements("Category"))
                ReadCategory(c, Settings.Categories.Get((string)c.Attribute("Name")));
            foreach (XElement v in root.Elements("View"))
                Add(new View { ViewType = (ViewType)Enum.Parse(typeof(ViewType), (string)v.Attribute("Type") ?? "FloorPlan") }, (string)v.Attribute("Name"));
            ActiveView = Elements.OfType<View>().FirstOrDefault() ?? Add(new View { ViewType = ViewType.ThreeD }, "{3D}");
            foreach (XElement fe in root.Elements("Family"))
            {
                Family f;
                string file = (string)fe.Attribute("File");
                if (file == null) f = ReadFamily(fe);
                else
                {
                    Document fd = Read(Application, Path.Combine(baseDir ?? "", file));
                    f = ReadFamily(WriteFamily(fd.OwnerFamily));
                }
                f.IsInPlace = (bool?)fe.Attribute("InPlace") ?? f.IsInPlace;
                f.IsEditable = (bool?)fe.Attribute("Editable") ?? f.IsEditable;
                if (IsFamilyDocument && OwnerFamily == null)
                {
                    f.SetName(Title);
                    OwnerFamily = f;
                }
                else Add(f, f.Name);
            }
            if (IsFamilyDocument && OwnerFamily == null) throw new InvalidDataException("A family document needs its family.");
            foreach (XElement ie in root.Elements("Instance"))
                Place(Families.First(f => f.Name == (string)ie.Attribute("Family")).Symbols.Items.First(s => s.Name == (string)ie.Attribute("Type")));
        }

        internal FamilyInstance Place(FamilySymbol symbol)
        {
            if (symbol == null || symbol.Document != this) throw new ArgumentException("The type is not loaded in this document.");
            return Add(new FamilyInstance { Symbol = symbol }, symbol.Name);
        }

        /// <summary>Writes a DWF stand-in (an XML list of the exported views) as folder\name.dwf.</summary>
        public bool Export(string folder, string name, ViewSet views, DWFExportOptions options)
        {
            if (views == null || views.IsEmpty || !Directory.Exists(folder)) return false;
            new XDocument(new XElement("DWF", new XAttribute("Document", Title), views.Cast<View>().Select(v =>
                new XElement("Sheet", new XAttribute("View", v.Name), new XAttribute("Type", v.ViewType))))).Save(Path.Combine(folder, name + ".dwf"));
            return true;
        }

        private T Add<T>(T e, string name) where T : Element
        {
            e.SetName(name);
            e.Id = new ElementId(m_nextId++);
            e.Document = this;
            Elements.Add(e);
            return e;
        }

        private static XElement WriteCategory(Category c)
        {
            return new XElement("Category", new XAttribute("Name", c.Name), c.SubCategories.Map.Values.Select(WriteCategory));
        }

        private static void ReadCategory(XElement e, Category c)
        {
            foreach (XElement s in e.Elements("Category"))
            {
                var sub = new Category((string)s.Attribute("Name"));
                c.SubCategories.Insert(sub.Name, sub);
                ReadCategory(s, sub);
            }
        }

        private static XElement WriteFamily(Family f)
        {
            return new XElement("Family", new XAttribute("Name", f.Name), new XAttribute("Category", f.FamilyCategory.Name),
                f.Host == null ? null : new XAttribute("Host", f.Host),
                new XAttribute("InPlace", f.IsInPlace), new XAttribute("Editable", f.IsEditable),
                f.Symbols.Items.Select(WriteSymbol));
        }

        private static XElement WriteSymbol(FamilySymbol s)
        {
            return new XElement("Type", new XAttribute("Name", s.Name), s.Parameters.Items.Select(p =>
                new XElement("Param", new XAttribute("Name", p.Definition.Name), new XAttribute("Type", p.StorageType), new XAttribute("Value", p.AsValueString()))));
        }

        private Family ReadFamily(XElement fe)
        {
            var f = new Family
            {
                FamilyCategory = Settings.Categories.Get((string)fe.Attribute("Category")),
                Host = (string)fe.Attribute("Host"),
                IsInPlace = (bool?)fe.Attribute("InPlace") ?? false,
                IsEditable = (bool?)fe.Attribute("Editable") ?? true
            };
            f.SetName((string)fe.Attribute("Name"));
            f.Document = this;
            foreach (XElement te in fe.Elements("Type")) AddSymbol(f, te);
            return f;
        }

        /// <summary>
        /// A family type gets an id but is never added to Elements, so FilteredElementCollector
        /// never returns it, whereas in Revit family types are elements of the document.
        /// </summary>
        private FamilySymbol AddSymbol(Family f, XElement te)
        {
            var s = new FamilySymbol { Family = f, Document = this, Id = new ElementId(m_nextId++) };
            s.SetName((string)te.Attribute("Name"));
            foreach (XElement pe in te.Elements("Param")) s.Parameters.Items.Add(ReadParameter(s, pe));
            f.Symbols.Items.Add(s);
            return s;
        }

        private static Parameter ReadParameter(Element owner, XElement pe)
        {
            var type = (StorageType)Enum.Parse(typeof(StorageType), (string)pe.Attribute("Type") ?? "String");
            string v = (string)pe.Attribute("Value");
            object value = type == StorageType.Double ? double.Parse(v, CultureInfo.InvariantCulture)
                : type == StorageType.Integer ? int.Parse(v, CultureInfo.InvariantCulture)
                : type == StorageType.ElementId ? new ElementId(int.Parse(v, CultureInfo.InvariantCulture)) : (object)v;
            return new Parameter(owner, (string)pe.Attribute("Name"), type, value);
        }

        /// <summary>Opens a family of this project as a family document (not saved yet: empty PathName).</summary>
        public Document EditFamily(Family loadedFamily)
        {
            if (IsModifiable) throw new InvalidOperationException("EditFamily cannot be called while the document is modifiable.");
            if (loadedFamily == null || loadedFamily.Document != this) throw new ArgumentException("The family is not in this document.");
            if (loadedFamily.IsInPlace || !loadedFamily.IsEditable) throw new ArgumentException("The family " + loadedFamily.Name + " is not editable.");
            var fd = new Document(Application, true) { Title = loadedFamily.Name };
            fd.FromXml(new XElement("Document", WriteFamily(loadedFamily)));
            return fd;
        }

        public void SaveAs(string filepath, SaveAsOptions options)
        {
            if (IsModifiable) throw new InvalidOperationException("The document cannot be saved while a transaction is open.");
            if (File.Exists(filepath) && (options == null || !options.OverwriteExistingFile))
                throw new ArgumentException("The file already exists: " + filepath);
            new XDocument(ToXml()).Save(filepath);
            PathName = Path.GetFullPath(filepath);
            Title = Path.GetFileNameWithoutExtension(filepath);
            if (IsFamilyDocument) OwnerFamily.SetName(Title);
            Application.SavedAs(this);
        }

        /// <summary>
        /// With saveModified true this stub always writes the file and raises DocumentSaved,
        /// whether or not anything changed, whereas Revit saves only a document that has been
        /// modified.
        /// </summary>
        public bool Close(bool saveModified)
        {
            if (saveModified)
            {
                if (PathName == "") throw new InvalidOperationException("The document has never been saved.");
                new XDocument(ToXml()).Save(PathName);
                Application.Saved(this);
            }
            Application.Closed(this);
            return true;
        }

        public bool LoadFamily(string filename)
        {
            Family family;
            return LoadFamily(filename, out family);
        }

        /// <summary>A family of the same name is overwritten only when the "family already exists" dialog is answered
        /// with CommandLink1 (overwrite the existing version and its parameter values) or CommandLink2 (the family only).</summary>
        public bool LoadFamily(string filename, out Family family)
        {
            family = null;
            CheckModifiable();
            if (!File.Exists(filename)) return false;
            Family incoming = ReadFamilyFile(filename);
            Family existing = Families.FirstOrDefault(f => f.Name == incoming.Name);
            if (existing == null)
            {
                family = Add(ReadFamily(WriteFamily(incoming)), incoming.Name);
                return true;
            }
            if (XNode.DeepEquals(WriteFamily(existing), WriteFamily(incoming))) return false;
            int answer = Application.UI == null ? 0 : Application.UI.ShowDialog("TaskDialog_Family_Already_Exists",
                "You are trying to load the family " + incoming.Name + ", which already exists in this project. What do you want to do?");
            bool values = answer == (int)TaskDialogResult.CommandLink1;
            if (answer != (int)TaskDialogResult.CommandLink2 && !values) return false;
            existing.FamilyCategory = Settings.Categories.Get(incoming.FamilyCategory.Name);
            existing.Host = incoming.Host;
            foreach (FamilySymbol s in incoming.Symbols.Items)
            {
                FamilySymbol mine = existing.Symbols.Items.FirstOrDefault(x => x.Name == s.Name);
                if (mine == null) { AddSymbol(existing, WriteSymbol(s)); continue; }
                foreach (Parameter p in s.Parameters.Items)
                {
                    Parameter old = mine.Parameters.Items.FirstOrDefault(x => x.Definition.Name == p.Definition.Name);
                    if (old != null && !values) continue;
                    mine.Parameters.Items.Remove(old);
                    mine.Parameters.Items.Add(p.Copy(mine));
                }
            }
            family = existing;
            return true;
        }

        public bool LoadFamilySymbol(string filename, string name)
        {
            FamilySymbol symbol;
            return LoadFamilySymbol(filename, name, out symbol);
        }

        public bool LoadFamilySymbol(string filename, string name, out FamilySymbol symbol)
        {
            symbol = null;
            CheckModifiable();
            if (!File.Exists(filename)) return false;
            Family incoming = ReadFamilyFile(filename);
            FamilySymbol source = incoming.Symbols.Items.FirstOrDefault(s => s.Name == name);
            if (source == null) return false;
            Family existing = Families.FirstOrDefault(f => f.Name == incoming.Name);
            if (existing == null)
            {
                XElement fe = WriteFamily(incoming);
                fe.Elements("Type").Where(t => (string)t.Attribute("Name") != name).Remove();
                existing = Add(ReadFamily(fe), incoming.Name);
                symbol = existing.Symbols.Items[0];
                return true;
            }
            if (existing.Symbols.Items.Any(s => s.Name == name)) return false;
            symbol = AddSymbol(existing, WriteSymbol(source));
            return true;
        }

        private Family ReadFamilyFile(string filename)
        {
            Document fd = Read(Application, filename);
            if (!fd.IsFamilyDocument) throw new ArgumentException("The file is not a family file: " + filename);
            return fd.OwnerFamily;
        }
    }
}
