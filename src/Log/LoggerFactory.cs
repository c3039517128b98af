/*
 * Fixes the log file naming and location, and sets up the shared logger. One
 * InitializeLoggerInstance overload has to run before logging, since it sets the file the
 * singleton writes to. getInstance then gives each caller a proxy over that same singleton, tagged
 * with the caller's type name.
 */
using System;
namespace CatChecker.Library.Log
{
    public static class LoggerGlobals
    {
        public const String LogFilePrefix = "CatChecker_";
        public const String LogFileSuffix = ".log";
        public const String LogFileDateFormat = "yyyy_MM_dd";
        public const int LogFileKeepDayCount = 30;
        public static String LogPath 
        { 
            get
            {
                String temp = System.Environment.GetFolderPath(
                    System.Environment.SpecialFolder.CommonApplicationData)+"\\CAT-Checker-Logs\\";

                return temp;
            }
            // Assignments are ignored, and the getter rebuilds the path on each read.
            set
            { }
        }
    }

    public static class LoggerFactory
    {
        public static void InitializeLoggerInstance()
        {
            LoggerImpl loggerInstance = LoggerImpl.Instance;
            // The default writes to the day's file in LogPath, named as doLogRotation reads it back.
            System.IO.Directory.CreateDirectory(LoggerGlobals.LogPath);
            loggerInstance.Initialize(LoggerGlobals.LogPath + LoggerGlobals.LogFilePrefix +
                DateTime.Now.ToString(LoggerGlobals.LogFileDateFormat) + LoggerGlobals.LogFileSuffix, "CAT-Checker");
        }

        public static void InitializeLoggerInstance(string logPath, string appName, int logId = 0, string logMessagePrefix = "")
        {
            LoggerImpl loggerInstance = LoggerImpl.Instance;
            loggerInstance.Initialize(logPath, appName, logId, logMessagePrefix);
        }

        public static ILogger getInstance(System.Type clazz)
        {
            // Each call makes a new proxy, but all proxies share LoggerImpl.Instance and its
            // settings.
            ILogger loggerInstance = new LoggerProxy(LoggerImpl.Instance, clazz.FullName);
            return (loggerInstance);
        }
    }
}
