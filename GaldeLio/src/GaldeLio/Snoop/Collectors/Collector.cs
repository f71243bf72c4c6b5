using System;
using System.Collections;

namespace GaldeLio.Snoop.Collectors
{
    /// <summary>
    /// Gathers the Data items shown for an object: every CollectorExt adds what it knows about the object's type.
    /// </summary>
    public class Collector
    {
        private readonly ArrayList m_dataObjs = new ArrayList();

        public static event EventHandler<CollectorEventArgs> OnCollectorExt;

        public ArrayList Data()
        {
            return m_dataObjs;
        }

        public void Collect(object objToSnoop)
        {
            m_dataObjs.Clear();
            OnCollectorExt?.Invoke(this, new CollectorEventArgs(objToSnoop));
        }
    }
}
