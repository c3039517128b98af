/*
 * Holds one log record and formats it as a single line. The time is taken from local time when the
 * entry is constructed, and ToString renders the type through LoggerLogType.
 */
using System;
namespace CatChecker.Library.Log
{
    
    [System.Diagnostics.DebuggerStepThrough]
    class LoggerLogEntry
    {
        /** type of log message */
        private LoggerLogType.Type _logType;

        /** log date and time */
        private DateTime _logDate;

        /** log message */
        private String _logMessage = null;

        /** log message prefix */
        private String _logMessagePrefix = null;

        public LoggerLogType.Type LogType
        {
            get { return (_logType); }
        }

        public DateTime LogDate
        {
            get { return (_logDate); }
        }

        public String LogMessage
        {
            get { return (_logMessage); }
        }

        public LoggerLogEntry(LoggerLogType.Type type, String message, String messagePrefix = "") 
        {
            _logType = type;
            _logMessage = message;
            _logDate = DateTime.Now;
            _logMessagePrefix = messagePrefix;
        }

        public override String ToString() 
        {
            String logType = "";
            String logMsg = "";

            if (!String.IsNullOrEmpty(_logMessagePrefix))
            {
                logType = "["+_logMessagePrefix+"]";
            }

            // For prefix "P" and a warning, the line looks like "[#yyyy-MM-dd
            // HH:mm:ss#][P]WARNING: text". A null or empty prefix drops the bracketed prefix part.
            logMsg = "[#"+LogDate.ToString("yyyy-MM-dd HH:mm:ss")+"#]" + logType + LoggerLogType.GetStringFromType(_logType) + ": " + _logMessage;

            return (logMsg);
        }

    }
}
