/*
 * Writes log lines to a single text file. The constructor settles the path: a null or empty path
 * becomes a fixed file under local application data. It creates the file and its directory if
 * missing, and falls back to that same default path when creation fails with an access or argument
 * error. Every logger returned by Log(type) shares the settled path, and for each message it opens
 * the file, appends one comma-separated line and closes it.
 */
using System;
using System.IO;

namespace CalroNor.Common.Log.Factory
{
    public class FileTextLogFactory : ILogFactory
    {
        private readonly string _logFilePath;

        public FileTextLogFactory(string logFilePath)
        {
            _logFilePath = logFilePath;

            // The fallback happens before the existence check, so the default file is also created
            // when missing.
            if (string.IsNullOrEmpty(_logFilePath))
                _logFilePath = GetTempPath();
            if (!File.Exists(_logFilePath))
            {
                try
                {
                    string directory = Path.GetDirectoryName(_logFilePath);
                    if (!Directory.Exists(directory))
                        Directory.CreateDirectory(directory);
                    // File.Create returns an open stream; closing it at once leaves an empty file
                    // without holding it open.
                    File.Create(_logFilePath).Close();
                }
                catch (UnauthorizedAccessException e)
                {
                    // The failure is reported through whatever factory Log currently has bound,
                    // then creation is retried at the default path, outside any try.
                    CalroNor.Common.Log.Log.Entry(this ).Message(StatusType.Error, string.Format("FIleTextLogFactory , {0}{1}", e.Message, e.StackTrace));
                    _logFilePath = GetTempPath();
                    Directory.CreateDirectory(Path.GetDirectoryName(_logFilePath));
                    File.Create(_logFilePath).Close();
                }
                catch (ArgumentException e)
                {
                    CalroNor.Common.Log.Log.Entry(this).Message(StatusType.Error, string.Format("FileTextLogFactory , {0}{1}", e.Message, e.StackTrace));
                    _logFilePath = GetTempPath();
                    Directory.CreateDirectory(Path.GetDirectoryName(_logFilePath));
                    File.Create(_logFilePath).Close();
                }
            }
        }

        public ILog Log(Type type)
        {
            return new FileTextLogger(_logFilePath, type);
        }

        private static string GetTempPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Cylato\logs\Cylato.Common.Domain.log");
        }

        private class FileTextLogger : ILog
        {
            private readonly string _logFilePath;
            private readonly string _objectType;

            public FileTextLogger(string logFilePath, Type type)
            {
                _logFilePath = logFilePath;
                // A null type is recorded as the text Null.
                _objectType = type != null ? type.ToString() : "Null";
            }

            public void Message(StatusType statusType, string message)
            {
                StreamWriter w = File.AppendText(_logFilePath);
                try
                {
                    // The timestamp is local day/month/year with no leading zeros on day or month,
                    // followed by a 24-hour time.
                    w.WriteLine("{0},{1},{2},{3}", DateTime.Now.ToString("d/M/yyyy HH:mm:ss"), _objectType, statusType, message);
                }
                finally
                {
                    // Closing in finally releases the file even when WriteLine throws.
                    w.Close();
                }
            }
        }
    }
}
