using System.Collections;

namespace CalroNor.Ltd
{
    /// <summary>
    /// Column positions of the library rows (revitLib.xml / revitCLib.xml), in the order the desktop program writes them.
    /// </summary>
    public class SetDataColumns
    {
        private static readonly string[] keys = { "f_Id", "Category", "Name", "Description", "Keywords", "Sector", "FileSize", "Version", "DateModified", "DocType", "Product", "Build", "Location", "c_Id", "Author", "FileVersion", "LastUpdatedBy", "Status", "Comments", "Downloads", "Rating", "custom1", "custom2", "custom3" };

        public Hashtable returnDataColumns()
        {
            Hashtable dataColumns = new Hashtable();
            for (int i = 0; i < keys.Length; i++)
                dataColumns.Add(keys[i], i);
            return dataColumns;
        }
    }
}
