/*
 * Static fields shared by the add-in's commands and windows; the commands shown raise
 * firstTimeAskingUserToOverwrite at start and lower it on failure.
 */
using System.Collections;

namespace GaldeLio.FamilyExporter
{
    /// <summary>
    /// State shared by the add-in's commands and windows for one Revit session.
    /// </summary>
    public static class Variables
    {
        public static bool firstTimeAskingUserToOverwrite;
        public static int overwriteExistingParameters;
        public static string centralFilePath;
        public static string centralFileStorePath;
        public static string currentLibName = "Main Library";
        public static bool isSecondaryLib;
        /// <summary>
        /// A non-generic Hashtable, so keys and values come back as object and need casts.
        /// </summary>
        public static Hashtable downloadsHash = new Hashtable();
        public static string errorLog = "";
        public static string familyFilePath;
        public static string hostType = "Any";
        public static int typeParamCount;
    }
}
