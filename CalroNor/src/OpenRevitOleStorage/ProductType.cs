namespace OpenRevitOleStorage
{
    /// <summary>
    /// Architecture, Structure or MEP
    /// </summary>
    public enum ProductType
    {
        /// <summary>
        /// Architecture
        /// </summary>
        Architecture,
        /// <summary>
        /// Structure
        /// </summary>
        Structure,
        /// <summary>
        /// MEP
        /// </summary>
        MEP,
        /// <summary>
        /// If this library does not understand the information being provided in the OLE file, it will be unable to determine the platform.
        /// </summary>
        Unknown
    }
}
