/*
 * Routes every Entry call to one process-wide factory, which is a console factory until
 * BindFactory replaces it.
 */
using CalroNor.Common.Log.Factory;

namespace CalroNor.Common.Log
{
    public class Log
    {
        private static ILogFactory _activeFactory;

        static Log()
        {
            if (_activeFactory == null) _activeFactory = new ConsoleLogFactory();
        }

        public static void BindFactory(ILogFactory factory)
        {
            // Later Entry calls use the new factory; loggers already returned keep the factory
            // that made them.
            _activeFactory = factory;
        }

        public static ILog Entry(System.Type type)
        {
            return _activeFactory.Log(type);
        }

        public static ILog Entry(object objectType)
        {
            // A null object is passed on as a null type.
            return objectType != null ? Entry(objectType.GetType()) : Entry((System.Type)null);
        }
    }
}
