/*
 * Lists the file formats available as import sources, including images and gbXML.
 */
namespace GaldeLio
{
    public enum ImportFormat
    {
        DWG,
        IMAGE,
        GBXML,
        Inventor
    }
}
