namespace GaldeLio.FamilyExporter
{
    /// <summary>
    /// One node of the family exporter's tree: a category (ParentID 0) or a family under the category whose ID it holds.
    /// </summary>
    class TreeCategory
    {
        public int ID;
        public int ParentID;
        public string NodeText;
        public TreeCategory(int ID, int ParentID, string NodeText)
        {
            this.ID = ID;
            this.ParentID = ParentID;
            this.NodeText = NodeText;
        }

        public override string ToString()
        {
            return NodeText;
        }
    }
}
