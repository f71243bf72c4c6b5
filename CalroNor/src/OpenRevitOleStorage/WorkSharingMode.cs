namespace OpenRevitOleStorage
{
    /// <summary>
    /// For a Revit project file, this indicates the work sharing parameters.
    /// This may also be of use in indicating to product users whether a project file is open. If so, neither Central nor Local Mode will be available.
    /// </summary>
    public enum WorkSharingMode
    {
        /// <summary>
        /// A project for which collaboration is not enabled. 
        /// This mode may also be provided when the project is open and in this mode, perhaps as a result of opening a local file which cannot be found.
        /// </summary>
        NotEnabled,
        /// <summary>
        /// A project for which collaboration is enabled but this instance of the project is not using central model information.
        /// </summary>
        Local,
        /// <summary>
        /// A project for which collaboration is enabled and this instance of the project is using central model information.
        /// </summary>
        Central,
        /// <summary>
        /// If this library does not understand the information being provided in the OLE file, it will be unable to determine the work sharing.
        /// </summary>
        Unknown,
    }
}
