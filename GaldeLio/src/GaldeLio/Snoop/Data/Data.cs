namespace GaldeLio.Snoop.Data
{
    /// <summary>
    /// One labelled row of the Snoop list.
    /// </summary>
    public abstract class Data
    {
        protected Data(string label)
        {
            Label = label;
        }

        public string Label { get; }

        public abstract string StrValue();

        public virtual bool IsSeparator { get { return false; } }
        public virtual bool HasDrillDown { get { return false; } }
        public virtual bool IsError { get { return false; } }

        /// <summary>Rows without HasDrillDown have nothing to open.</summary>
        public virtual void DrillDown()
        {
        }
    }
}
