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
            LoggerFactory.InitializeLoggerInstance(file, "tests", 0, "pre");
            ILogger logger = LoggerFactory.getInstance(typeof(LoggerTests));

            logger.LoggingActive = false;
            logger.PrintDebugMessages = true;
            logger.error("hidden");
            logger.LoggingActive = true;
            logger.PrintDebugMessages = false;
            logger.error("hidden");
            Assert.False(File.Exists(file));

            logger.PrintDebugMessages = true;
            logger.warning("disk full");
            logger.LoggingActive = false;

            string line = File.ReadAllText(file);
            Assert.Matches(new Regex(@"^\[#\d{4}-\d\d-\d\d \d\d:\d\d:\d\d#\]\[pre\]WARNING: #CatChecker\.Library\.Tests\.LoggerTests# disk full\r?\n$"), line);
            File.Delete(file);
        }
    }
}
