/*
 * Defines the logging contract: a factory hands out per-type loggers that write messages tagged
 * with one of five severities.
 */
namespace CalroNor.Common.Log
{
    public interface ILog
    {
        void Message(StatusType statusType, string message);
    }

    public interface ILogFactory
    {
        ILog Log(System.Type type);
    }

    public enum StatusType
    {
        Debug = 0,
        Config = 1,
        Info = 2,
        Warning = 3,
        Error = 4
    }
}
