namespace GaldeLio.Snoop.Data
{
    /// <summary>
    /// A row holding an object; drilling down shows the object's properties.
    /// </summary>
    public class Object : Data
    {
        protected object m_val;

        public Object(string label, object val)
            : base(label)
        {
            m_val = val;
        }

        public override string StrValue()
        {
            return Utils.ObjToLabelStr(m_val);
        }

        public override bool HasDrillDown
        {
            get { return m_val != null; }
        }

        public override void DrillDown()
        {
            if (m_val != null)
                Utils.BrowseReflection(m_val);
        }
    }
}
