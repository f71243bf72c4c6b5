namespace Autodesk.Revit.UI.Selection
{
	public enum ObjectType
	{
		/// <summary>
		/// Values are kept explicit, so code that stores or compares them numerically stays stable.
		/// </summary>
		Face = 4,
		Element = 1,
		Edge = 3,
		PointOnElement = 2,
		Nothing = 0
	}
}
