/*
 * Checks the logger set up through LoggerFactory. The first fact covers writing to a named file:
 * nothing is written while inactive, debug lines are filtered, and each line follows a fixed
 * format. The second covers the default day's file under LoggerGlobals.LogPath. The third covers
 * the deletion of old day files by doLogRotation. Each fact reinitialises the shared logger
 * instance, which is why tests run one at a time (see Screen.cs).
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using CatChecker.Library.Log;
using Xunit;

namespace CatChecker.Library.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void writesFormattedLinesOnlyWhileActive()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
            // The fourth argument shows up as "[pre]" in every line.
            LoggerFactory.InitializeLoggerInstance(file, "tests", 0, "pre");
            ILogger logger = LoggerFactory.getInstance(typeof(LoggerTests));

            // While inactive, even an error line writes nothing, and the file is not created.
            logger.LoggingActive = false;
            logger.PrintDebugMessages = true;
            logger.error("hidden");
            Assert.False(File.Exists(file));

            // Without PrintDebugMessages only the debug lines are left out.
            logger.LoggingActive = true;
            logger.PrintDebugMessages = false;
            logger.debug("hidden");
            logger.warning("disk full");
            logger.PrintDebugMessages = true;
            logger.debug("trace");
            logger.LoggingActive = false;

            string[] lines = File.ReadAllLines(file);
            Assert.Equal(2, lines.Length);
            // Line layout: [#yyyy-MM-dd HH:mm:ss#], then [prefix], then the level, a colon, the
            // full type name between '#' signs, and the text.
            Assert.Matches(new Regex(@"^\[#\d{4}-\d\d-\d\d \d\d:\d\d:\d\d#\]\[pre\]WARNING: #CatChecker\.Library\.Tests\.LoggerTests# disk full$"), lines[0]);
            Assert.EndsWith("[pre]DEBUG: #CatChecker.Library.Tests.LoggerTests# trace", lines[1]);
            File.Delete(file);
        }

        [Fact]
        public void defaultLoggerWritesTheDaysFileInLogPath()
        {
            LoggerFactory.InitializeLoggerInstance();
            ILogger logger = LoggerFactory.getInstance(typeof(LoggerTests));
            logger.LoggingActive = true;
            logger.PrintDebugMessages = true;
            string text = Guid.NewGuid().ToString();
            logger.message(text);
            logger.LoggingActive = false;

            // The file name is rebuilt from DateTime.Now, so a run across midnight looks in the
            // next day's file.
            string file = LoggerGlobals.LogPath + LoggerGlobals.LogFilePrefix +
                DateTime.Now.ToString(LoggerGlobals.LogFileDateFormat) + LoggerGlobals.LogFileSuffix;
            Assert.Contains("]MSG: #CatChecker.Library.Tests.LoggerTests# " + text, File.ReadAllText(file));
        }

        [Fact]
        public void rotationDeletesPrefixedLogsOlderThanTheKeepCount()
        {
            DirectoryInfo folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            // Names follow the prefix + yyyy_MM_dd + suffix pattern that doLogRotation is given
            // below.
            string old = Path.Combine(folder.FullName, "CatChecker_" + DateTime.Now.AddDays(-10).ToString("yyyy_MM_dd") + ".log");
            string today = Path.Combine(folder.FullName, "CatChecker_" + DateTime.Now.ToString("yyyy_MM_dd") + ".log");
            string other = Path.Combine(folder.FullName, "other_" + DateTime.Now.AddDays(-10).ToString("yyyy_MM_dd") + ".log");
            foreach (string file in new[] { old, today, other })
            {
                File.WriteAllText(file, "");
            }

            // With a keep count of 5, the ten-day-old file goes while today's stays. All three
            // files were just written, so the age comes from the date in the name. A file with
            // another prefix is left alone, whatever its date.
            LoggerImpl.doLogRotation(folder, "CatChecker_", ".log", "yyyy_MM_dd", 5);

            Assert.False(File.Exists(old));
            Assert.True(File.Exists(today));
            Assert.True(File.Exists(other));
            // Delete(true) also removes any files still inside.
            folder.Delete(true);
        }
    }
}
