/*
 * Defines the four log levels and the labels they get in log lines.
 */
using System;
namespace CatChecker.Library.Log
{
    [System.Diagnostics.DebuggerStepThrough]
    public class LoggerLogType
    {
        /** log type */
        public enum Type { Debug, Message, Warning, Err }

        public static String GetStringFromType(LoggerLogType.Type type)
        {
            switch (type)
            {
                case LoggerLogType.Type.Warning:
                    return ("WARNING");
                case LoggerLogType.Type.Err:
                    return ("ERROR");
                case LoggerLogType.Type.Debug:
                    return ("DEBUG");
            }

            // Message, and any value outside the switch, falls through to "MSG".
            return ("MSG");
        }
    }
}
