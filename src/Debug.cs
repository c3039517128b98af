/*
 * Holds one process-wide debug-mode flag, which is off by default.
 */
using System;
namespace CatChecker.Library
{
    public class Debug
    {
        public static Boolean debugMode = false;
    }
}
