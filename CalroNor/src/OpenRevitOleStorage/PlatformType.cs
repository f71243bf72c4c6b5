/*
 * Lists the x86 and x64 processor platforms, with Unknown for any other value.
 */
namespace OpenRevitOleStorage
{
    public enum PlatformType
    {
        x86,
        x64,
        Unknown
    }
}
