/*
 * Lists the file formats available as export targets, from CAD formats to images.
 */
namespace GaldeLio
{
    public enum ExportFormat
    {
        DWG,
        DXF,
        SAT,
        DWF,
        DWFx,
        GBXML,
        FBX,
        DGN,
        Civil3D,
        Image
    }
}
