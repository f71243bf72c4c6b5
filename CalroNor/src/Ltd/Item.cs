/*
 * Pairs a display name with a value; ToString returns Name, so lists and combo boxes show the
 * name.
 */
namespace CalroNor.Ltd
{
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
