/*
 * Hands out loggers that write one comma-separated line per message (timestamp, type name, status,
 * text) to the debug output.
 */
using System;
using System.Diagnostics;

namespace CalroNor.Common.Log.Factory
{
    internal class ConsoleLogFactory : ILogFactory
    {
        public virtual ILog Log(Type type)
        {
            return new ConsoleLogger(type);
        }

        /// <summary>
        /// The type name is captured once at construction and reused for every message.
        /// </summary>
        private class ConsoleLogger : ILog
        {
            private readonly string _objectType;

            public ConsoleLogger(Type type)
            {
                // A null type is recorded as "Null" instead of throwing.
                _objectType = type != null ? type.ToString() : "Null";
            }

            public virtual void Message(StatusType statusType, string message)
            {
                // Debug.Print is conditional on DEBUG, so release builds emit nothing.
                Debug.Print("{0},{1},{2},{3}", DateTime.Now.ToString("d/M/yyyy HH:mm:ss"), _objectType, statusType, message);
            }
        }
    }
}
