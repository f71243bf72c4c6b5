namespace Autodesk.Revit.UI.Selection
{
	public enum PickBoxStyle
	{
		/// <summary>
		/// Crossing is zero, so an unset PickBoxStyle field defaults to crossing.
		/// </summary>
		Directional = 2,
		Enclosing = 1,
		Crossing = 0
	}
}
