/*
 * Declares a logging contract: a generic log call taking a message type, four per-level shortcuts,
 * and switches for logging, debug output and console printing.
 */
using System;

namespace CatChecker.Library.Log
{
    public interface ILogger
    {
        void log(LoggerLogType.Type t, string msg);
        void debug(string msg);
        void error(string msg);
        void warning(string msg);
        void message(string msg);

        bool LoggingActive { get; set; }
        bool PrintDebugMessages { get; set; }
        bool PrintToConsole { get; set; }
    }
}
