using System;

namespace Autodesk.Revit.UI.Selection
{
	/// <summary>
	/// Each member is a distinct bit, so snap types combine with bitwise OR; None clears all.
	/// </summary>
	[Flags]
	public enum ObjectSnapTypes
	{
		None = 0,
		Points = 0x200,
		Quadrants = 0x100,
		Tangents = 0x80,
		Perpendicular = 0x40,
		Centers = 0x20,
		Intersections = 0x10,
		WorkPlaneGrid = 8,
		Nearest = 4,
		Midpoints = 2,
		Endpoints = 1
	}
}
