/*
 * Forwards logging calls to one shared LoggerImpl, tagging each message with a class name. With
 * class name "A.B" and message "x", the text passed on is "#A.B# x", which the entry then prefixes
 * with time and level.
 */
using System;
namespace CatChecker.Library.Log
{
    public class LoggerProxy : ILogger
    {

        private readonly LoggerImpl _loggerInstance = null;
        private readonly String _className = null;
        public LoggerProxy(LoggerImpl logger, String className)
        {
            _loggerInstance = logger;
            _className = className;
        }

        public void log(LoggerLogType.Type t, String msg)
        {
            _loggerInstance.log(t, "#" + _className + "# " + msg);
        }

        public void debug(String msg)
        {
            _loggerInstance.debug("#" + _className + "# " + msg);
        }

        public void error(String msg)
        {
            _loggerInstance.error("#" + _className + "# " + msg);
        }

        public void warning(String msg)
        {
            _loggerInstance.warning("#" + _className + "# " + msg);
        }

        public void message(String msg)
        {
            _loggerInstance.message("#" + _className + "# " + msg);
        }


        /// <summary>
        /// These three flags live on the shared instance, so setting one through any proxy changes
        /// logging for every proxy.
        /// </summary>
        public bool LoggingActive
        {
            get { return (_loggerInstance.LoggingActive); }
            set { _loggerInstance.LoggingActive = value; }
        }

        public bool PrintDebugMessages
        {
            get { return (_loggerInstance.PrintDebugMessages); }
            set { _loggerInstance.PrintDebugMessages = value; }
        }

        public bool PrintToConsole
        {
            get { return (_loggerInstance.PrintToConsole); }
            set { _loggerInstance.PrintToConsole = value; }
        }
    }
}
