using System;

namespace GaldeLio.Snoop.Collectors
{
    /// <summary>
    /// Carries the object that the Snoop form should inspect. The object is set once in the
    /// constructor and can only be read afterwards.
    /// </summary>
    public class CollectorEventArgs : EventArgs
    {
        private object m_objToSnoop;

        /// <summary>
        /// Applicable constructor for the event argument for when the Snoop
        /// form is directed to snoop a specific object to inspect its member variables
        /// </summary>
        /// <param name="objToSnoop">The object being passed to Snoop</param>
        public CollectorEventArgs(object objToSnoop)
        {
            m_objToSnoop = objToSnoop;
        }

        public object ObjToSnoop
        {
            get { return m_objToSnoop; }
        }
    }
}
