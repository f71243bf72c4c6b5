using System;
using System.IO;
using CalroNor.Common.Log;
using CalroNor.Common.Log.Factory;

namespace CalroNor.Platform
{
    public static class Logger
    {
        static Logger()
        {
            CalroNor.Common.Log.Log.BindFactory(new FileTextLogFactory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CS", "CalroNor.log")));
        }

        public static void Log(string message)
        {
            CalroNor.Common.Log.Log.Entry(typeof(Logger)).Message(StatusType.Error, message);
        }
    }
}
