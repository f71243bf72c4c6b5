using Autodesk.Revit;
using Autodesk.Revit.DB;
using System.Runtime.InteropServices;

namespace Autodesk.Revit.UI.Selection
{
	public interface ISelectionFilter
	{
		/// <summary>
		/// Marshalled as one byte so native callers read a single-byte bool, not four bytes.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool AllowElement(Element elem);

		[return: MarshalAs(UnmanagedType.U1)]
		bool AllowReference(Reference reference, XYZ position);
	}
}
