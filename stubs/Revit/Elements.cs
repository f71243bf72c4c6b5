// Stand-in of the Revit API (RevitAPI.dll): elements, families, categories, parameters and the small collections around them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementId
    {
        public ElementId(int id) { IntegerValue = id; }
        public int IntegerValue { get; }
        public override string ToString() { return IntegerValue.ToString(); }
    }

    public class Element
    {
        private string m_name = "";
        public ElementId Id { get; internal set; }
        public Document Document { get; internal set; }
        public ParameterSet Parameters { get; } = new ParameterSet();
        public virtual string Name { get { return m_name; } set { Document?.CheckModifiable(); m_name = value; } }
        internal void SetName(string name) { m_name = name; }
    }

    public class Reference
    {
        public Reference(Element element) { ElementId = element.Id; }
        public ElementId ElementId { get; }
    }

    public class XYZ
    {
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    public class Family : Element
    {
        public Category FamilyCategory { get; internal set; }
        public FamilySymbolSet Symbols { get; } = new FamilySymbolSet();
        public bool IsInPlace { get; internal set; }
        public bool IsEditable { get; internal set; } = true;
        internal string Host;
    }

    public class FamilySymbol : Element
    {
        public Family Family { get; internal set; }
    }

    public class FamilyInstance : Element
    {
        public FamilySymbol Symbol { get; internal set; }
    }

    public class DWFExportOptions { }

    public class FamilySymbolSet : IEnumerable
    {
        internal readonly List<FamilySymbol> Items = new List<FamilySymbol>();
        public int Size { get { return Items.Count; } }
        public bool IsEmpty { get { return Items.Count == 0; } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class Category
    {
        internal Category(string name) { Name = name; }
        public string Name { get; }
        public CategoryNameMap SubCategories { get; } = new CategoryNameMap();
    }

    public class CategoryNameMap : IEnumerable
    {
        internal readonly SortedDictionary<string, Category> Map = new SortedDictionary<string, Category>(StringComparer.Ordinal);
        public bool IsEmpty { get { return Map.Count == 0; } }
        public int Size { get { return Map.Count; } }
        public bool Contains(string key) { return Map.ContainsKey(key); }
        public bool Insert(string key, Category item)
        {
            if (Map.ContainsKey(key)) return false;
            Map.Add(key, item);
            return true;
        }
        public CategoryNameMapIterator ForwardIterator() { return new CategoryNameMapIterator(Map.ToList()); }
        public IEnumerator GetEnumerator() { return Map.Values.GetEnumerator(); }
    }

    public class Categories : CategoryNameMap
    {
        internal Category Get(string name)
        {
            Category c;
            if (!Map.TryGetValue(name, out c)) Map.Add(name, c = new Category(name));
            return c;
        }
    }

    public class CategoryNameMapIterator
    {
        private readonly List<KeyValuePair<string, Category>> m_items;
        private int m_pos = -1;
        internal CategoryNameMapIterator(List<KeyValuePair<string, Category>> items) { m_items = items; }
        public bool MoveNext() { return ++m_pos < m_items.Count; }
        public void Reset() { m_pos = -1; }
        public string Key { get { return m_items[m_pos].Key; } }
        public object Current { get { return m_items[m_pos].Value; } }
    }

    public class Settings
    {
        public Categories Categories { get; } = new Categories();
    }

    public enum StorageType { None, Integer, Double, String, ElementId }

    public class Definition
    {
        internal Definition(string name) { Name = name; }
        public string Name { get; }
    }

    public class Parameter
    {
        private object m_value;
        private readonly Element m_owner;

        internal Parameter(Element owner, string name, StorageType type, object value)
        {
            m_owner = owner;
            Definition = new Definition(name);
            StorageType = type;
            m_value = value;
        }

        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public double AsDouble() { return StorageType == StorageType.Double ? (double)m_value : 0; }
        public int AsInteger() { return StorageType == StorageType.Integer ? (int)m_value : 0; }
        public string AsString() { return StorageType == StorageType.String ? (string)m_value : null; }
        public ElementId AsElementId() { return StorageType == StorageType.ElementId ? (ElementId)m_value : new ElementId(-1); }
        internal Parameter Copy(Element owner) { return new Parameter(owner, Definition.Name, StorageType, m_value); }
        /// <summary>
        /// Gives the raw stored value as text in the invariant culture, with no unit formatting,
        /// whereas Revit formats the value for display using the document's units.
        /// </summary>
        public string AsValueString() { return Convert.ToString(m_value, CultureInfo.InvariantCulture); }
        public bool Set(double value) { return Store(StorageType.Double, value); }
        public bool Set(int value) { return Store(StorageType.Integer, value); }
        public bool Set(string value) { return Store(StorageType.String, value); }
        public bool Set(ElementId value) { return Store(StorageType.ElementId, value); }

        private bool Store(StorageType type, object value)
        {
            if (type != StorageType) return false;
            m_owner.Document?.CheckModifiable();
            m_value = value;
            return true;
        }
    }

    public class ParameterSet : IEnumerable
    {
        internal readonly List<Parameter> Items = new List<Parameter>();
        public int Size { get { return Items.Count; } }
        public bool IsEmpty { get { return Items.Count == 0; } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class FamilyManager
    {
        private readonly Family m_family;
        internal FamilyManager(Family family) { m_family = family; }

        public FamilyParameterSet Parameters
        {
            get
            {
                var set = new FamilyParameterSet();
                foreach (string n in m_family.Symbols.Items.SelectMany(s => s.Parameters.Items).Select(p => p.Definition.Name).Distinct())
                    set.Items.Add(new FamilyParameter(n));
                return set;
            }
        }
    }

    public class FamilyParameter
    {
        internal FamilyParameter(string name) { Definition = new Definition(name); }
        public Definition Definition { get; }
    }

    public class FamilyParameterSet : IEnumerable
    {
        internal readonly List<FamilyParameter> Items = new List<FamilyParameter>();
        public int Size { get { return Items.Count; } }
        public bool IsEmpty { get { return Items.Count == 0; } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public enum ViewType { Undefined = 0, FloorPlan = 1, CeilingPlan = 2, Elevation = 3, ThreeD = 4, Schedule = 5, DrawingSheet = 6, Section = 117 }

    public class View : Element
    {
        public ViewType ViewType { get; internal set; }
    }

    public class ViewSet : IEnumerable
    {
        private readonly List<View> m_items = new List<View>();
        public int Size { get { return m_items.Count; } }
        public bool IsEmpty { get { return m_items.Count == 0; } }
        public bool Insert(View view) { if (m_items.Contains(view)) return false; m_items.Add(view); return true; }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public class ElementSet : IEnumerable
    {
        private readonly List<Element> m_items = new List<Element>();
        public int Size { get { return m_items.Count; } }
        public bool IsEmpty { get { return m_items.Count == 0; } }
        public bool Insert(Element element) { if (m_items.Contains(element)) return false; m_items.Add(element); return true; }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private readonly Document m_doc;
        private Type m_class = typeof(Element);

        public FilteredElementCollector(Document document) { m_doc = document; }

        public FilteredElementCollector OfClass(Type type)
        {
            m_class = type;
            return this;
        }

        public IList<Element> ToElements() { return this.ToList(); }
        /// <summary>
        /// With no OfClass call this enumerates every element, whereas Revit throws when a
        /// collector with no filter applied is iterated.
        /// </summary>
        public IEnumerator<Element> GetEnumerator() { return m_doc.Elements.Where(e => m_class.IsInstanceOfType(e)).ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public abstract class Curve { }

    public class BoundarySegment
    {
        public Curve Curve { get; internal set; }
        public Document Document { get; internal set; }
        public Element Element { get; internal set; }
    }

    public class BoundarySegmentArray : IEnumerable
    {
        private readonly List<BoundarySegment> m_items = new List<BoundarySegment>();
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed, Pending, Error }

    public class SaveAsOptions
    {
        public bool OverwriteExistingFile { get; set; }
        public bool Rename { get; set; }
    }

    /// <summary>Changes to a document are allowed only between Start and Commit; RollBack (or Dispose before Commit) restores the document.</summary>
    public class Transaction : IDisposable
    {
        private readonly Document m_doc;
        private System.Xml.Linq.XElement m_before;

        public Transaction(Document document, string name) { m_doc = document; Name = name; }

        public string Name { get; }
        public TransactionStatus Status { get; private set; }
        public TransactionStatus GetStatus() { return Status; }

        public TransactionStatus Start()
        {
            if (m_doc.OpenTransaction != null) throw new InvalidOperationException("The document already has an open transaction.");
            m_before = m_doc.ToXml();
            m_doc.OpenTransaction = this;
            return Status = TransactionStatus.Started;
        }

        public TransactionStatus Commit()
        {
            End();
            return Status = TransactionStatus.Committed;
        }

        public TransactionStatus RollBack()
        {
            End();
            // Restores the document by rebuilding it from the XML snapshot, so every element,
            // including those that existed before Start, becomes a new object with a newly
            // numbered id. In Revit, a rollback keeps the existing elements and their ids.
            m_doc.FromXml(m_before);
            return Status = TransactionStatus.RolledBack;
        }

        public void Dispose() { if (Status == TransactionStatus.Started) RollBack(); }

        private void End()
        {
            if (Status != TransactionStatus.Started) throw new InvalidOperationException("The transaction has not been started.");
            m_doc.OpenTransaction = null;
        }
    }
}
