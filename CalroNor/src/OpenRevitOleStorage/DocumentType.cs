namespace OpenRevitOleStorage
{
    /// <summary>
    /// This indicates the type of document for which this object provides information.
    /// </summary>
    public enum DocumentType
    {
        /// <summary>
        /// A Revit Project
        /// </summary>
        Project,
        /// <summary>
        /// A Revit Family
        /// </summary>
        Family,
        /// <summary>
        /// A Revit Project Template
        /// </summary>
        ProjectTemplate,
        /// <summary>
        /// A Revit FamilyTemplate
        /// </summary>
        FamilyTemplate,
        /// <summary>
        /// If this library does not understand the information being provided in the OLE file, it will be unable to determine the type of the document.
        /// </summary>
        Unknown
    }
}
