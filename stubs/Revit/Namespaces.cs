// Stand-in of the Revit API (RevitAPI.dll): one type of each namespace the add-in only imports.
using System;

namespace Autodesk.Revit.Exceptions
{
    public class ModificationOutsideTransactionException : InvalidOperationException
    {
        public ModificationOutsideTransactionException()
            : base("Modification of the document is forbidden. Typically, this is because there is no open transaction.") { }
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural, Beam, Brace, Column, Footing, UnknownFraming }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class Room : Element { }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public class Duct : Element { }
}

namespace Autodesk.Revit.DB.Analysis
{
    public class AnalysisDisplayStyle : Element { }
}
