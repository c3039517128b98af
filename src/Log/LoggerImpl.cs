/*
 * Writes log lines to one file through a single shared instance, with an optional console echo and
 * an event-log writer. Initialize sets the file path, application name, event id and message
 * prefix. LoggingActive must then be set true, because log drops every entry while it is false.
 * Each accepted call builds a LoggerLogEntry, prints it when PrintToConsole is on, and appends it
 * to the file. doLogRotation is static and separate from the instance: it deletes dated log files
 * past a day limit.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace CatChecker.Library.Log
{
    /// <summary>
    /// Debuggers step over this class's members instead of into them.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public class LoggerImpl : ILogger
    {

        #region fields

        /// <summary>
        /// Created on first access to Instance and reused from then on.
        /// </summary>
        private static LoggerImpl _instance = null;

        private List<LoggerLogEntry> _debugLogList = null;

        private bool _loggerActive = false;

        private String _logPath = null;

        private String _appName = null;

        private System.Diagnostics.EventLog _ntEventLogger = null;

        private int _ntEventLogId = 0;

        private bool _printToConsole = false;

        private bool _printDebugMessages = false;
        #endregion fields

        #region private_constructors
        private LoggerImpl()
        { }
        #endregion private_constructors

        #region public_methods

        public bool LoggingActive
        {
            get { return (_loggerActive); }
            set { _loggerActive = value; }
        }

        public bool PrintToConsole
        {
            get { return (_printToConsole); }
            set { _printToConsole = value; }
        }

        public bool PrintDebugMessages
        {
            get { return (_printDebugMessages); }
            set { _printDebugMessages = value; }
        }

        /// <summary>
        /// Creates the instance lazily on first read; since the constructor is private, this
        /// property is the only way to get one.
        /// </summary>
        public static LoggerImpl Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LoggerImpl();
                }

                return (_instance);
            }
        }

        private String _logMessagePrefix = null;

        public void Initialize(String logPath, String appName, int logId = 0, String logMessagePrefix = "")
        {
            // Calling this again discards earlier settings.
            _debugLogList = new List<LoggerLogEntry>();

            _logPath = logPath;
            _appName = appName;
            _ntEventLogId = logId;
            _logMessagePrefix = logMessagePrefix;
        }

        /// <summary>
        /// Deletes files in logPath whose name embeds a date older than fileKeepDayCount days. With
        /// prefix "CatChecker_" (11 characters) and format "yyyy_MM_dd" (10 characters), the date
        /// is read from characters 11 to 20 of the name, and underscores become hyphens before
        /// parsing. Age is truncated to whole days before the comparison, so with a limit of 30 a
        /// file 30.9 days old is kept and one 31 days old is deleted.
        /// </summary>
        public static void doLogRotation(DirectoryInfo logPath, String logfilePrefix, String logfileSuffix,
                String logfileDateFormat, int fileKeepDayCount)
        {
            // alle vorhandenen logfiles

            foreach (FileInfo fileItem in logPath.GetFiles())
            {

                // nur wenn es wirklich ein CAT-Checler-log ist
                if (fileItem.Name.Contains(logfilePrefix))
                {
                    // datum des logfiles herausfinden
                    String logfileDateString = fileItem.Name.Substring(logfilePrefix.Length, logfileDateFormat.Length);
                    System.Console.WriteLine(logfileDateString);
                    // A name too short for the Substring above throws, as does a date part that
                    // DateTime.Parse cannot read; either one ends the whole rotation with the
                    // exception.
                    DateTime logfileDate = DateTime.Parse(logfileDateString.Replace('_', '-'));

                    // tage seit erstelldatum des logfiles errechnen
                    TimeSpan daysCounter = DateTime.Now.Subtract(logfileDate);

                    // wenn aelter als akzeptable zeit
                    if ((int)daysCounter.TotalDays > fileKeepDayCount)
                    {
                        // loeschen
                        fileItem.Delete();
                    }
                }
            }
        }

        public void log(LoggerLogType.Type type, String msg)
        {
            // Nothing is written unless the active flag is set; debug entries also need the
            // debug-message flag.
            if((!_printDebugMessages && type == LoggerLogType.Type.Debug) || !_loggerActive)
            { // nothing to do here
                return;
            }

            /* build log entry */
            LoggerLogEntry entry = new LoggerLogEntry(type, msg, _logMessagePrefix);

            /* write to console (optional) and to file */
            if (_printToConsole)
            {
                printOnConsole(entry);
            }
            // The file write happens whether or not the console copy was made, and appendToFile
            // handles write failures itself.
            appendToFile(entry);
        }

        public void message(String msg)
        {
            //* log message msg           */
            log(LoggerLogType.Type.Message, msg);
        }

        public void warning(String msg)
        {
            //* log message warning msg   */
            log(LoggerLogType.Type.Warning, msg);
        }

        public void error(String msg)
        {
            //* log message error msg     */
            log(LoggerLogType.Type.Err, msg);
        }

        public void debug(String msg)
        {
            //* log message debug         */
            log(LoggerLogType.Type.Debug, msg);
        }
        #endregion public_methods

        #region private_methods

        #region loggers

        private void printOnConsole(LoggerLogEntry entry)
        {
            //* print to console        */
            System.Console.WriteLine(entry.ToString());
        }

        /// <summary>
        /// Opens the file once per entry in Append mode, which creates a missing file but not its
        /// directory, and writes the line with a trailing newline. Any failure, including a null
        /// path before Initialize, is only printed to the console, and the entry is lost.
        /// </summary>
        private void appendToFile(LoggerLogEntry entry)
        {
            try
            {
                //* append log entry to LOG_PATH_AND_FILE */
                using (FileStream logFS = new FileStream(_logPath, FileMode.Append))
                {
                    if (logFS.CanWrite)
                    {
                        // GetBytes adds no byte-order mark, so appended lines stay plain UTF-8
                        // with no marker between them.
                        Encoding Enc = new UTF8Encoding();
                        byte[] buffer = Enc.GetBytes(entry.ToString() + System.Environment.NewLine);
                        logFS.Write(buffer, 0, buffer.Length);
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("#Logger.appendToFile# " + e.ToString());
            }
        }

        /// <summary>
        /// Maps Debug and Message to Information, Warning to Warning and Err to Error, then writes
        /// the entry to the event log. Without an event log object it throws internally, and the
        /// message only reaches the console.
        /// </summary>
        private void appendToWinNTLog(LoggerLogEntry entry)
        {
            try
            {
                if (_ntEventLogger == null)
                {
                    throw (new Exception("No NT-Event-Logger initialized!"));
                }

                System.Diagnostics.EventLogEntryType eventType = 0;

                if (entry.LogType == LoggerLogType.Type.Debug)
                {
                    eventType = System.Diagnostics.EventLogEntryType.Information;
                }
                else if (entry.LogType == LoggerLogType.Type.Message)
                {
                    eventType = System.Diagnostics.EventLogEntryType.Information;
                }
                else if (entry.LogType == LoggerLogType.Type.Warning)
                {
                    eventType = System.Diagnostics.EventLogEntryType.Warning;
                }
                else if (entry.LogType == LoggerLogType.Type.Err)
                {
                    eventType = System.Diagnostics.EventLogEntryType.Error;
                }

                // An id of 0 means no id, so the entry is written with the overload that takes
                // none.
                if (_ntEventLogId == 0)
                {
                    _ntEventLogger.WriteEntry(entry.ToString(), eventType);
                }
                else
                {
                    _ntEventLogger.WriteEntry(entry.ToString(), eventType, _ntEventLogId);
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("#Logger.appendToFile# " + e.ToString());
            }

        }

        #endregion loggers

        #endregion private_methods
    }
}
