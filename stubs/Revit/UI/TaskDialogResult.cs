namespace Autodesk.Revit.UI
{
	public enum TaskDialogResult
	{
		Close = 8,
		/// <summary>
		/// Command link results are consecutive from 0x3E9 upward, so link N maps to 0x3E8 plus N.
		/// </summary>
		CommandLink4 = 0x3EC,
		CommandLink3 = 0x3EB,
		CommandLink2 = 0x3EA,
		CommandLink1 = 0x3E9,
		Retry = 4,
		Ok = 1,
		None = 0,
		No = 7,
		Yes = 6,
		Cancel = 2
	}
}
