namespace CalroNor.Ltd
{
    /// <summary>
    /// A combo box entry: shows Name, carries Value (a library or group file path).
    /// </summary>
    public class Item
    {
        public string Name;
        public string Value;

        public Item(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
