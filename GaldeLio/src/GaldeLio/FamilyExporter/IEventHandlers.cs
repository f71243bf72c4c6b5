/*
 * Declares the RequestId values that name actions a form can request, plus delegate types for
 * thumbnail controller and thumbnail image events.
 */
using Autodesk.Revit.UI.Events;
namespace GaldeLio.FamilyExporter
{
    public enum RequestId
    {
        None,
        LoadFamily,
        PlaceInstance,
        OpenFamilyFile,
        loadFromTypeCat,
        familyExporter,
        ExtractDwf
    }
    public delegate void ThumbnailControllerEventHandler(object sender, ThumbnailControllerEventArgs e);

    public delegate void ThumbnailImageEventHandler(object sender, ThumbnailImageEventArgs e);
}
