/*
 * Checks XMLConfParser on the shipped ui.xml, on a missing file, and on a copy without an XML
 * declaration. The parser reads ..\CONF\ relative to the current working folder. The constructor
 * therefore moves the process into the tests folder beside CONF, and Dispose moves it back. The
 * working folder is shared by the whole process, so this depends on tests not running in parallel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CatChecker.conf;
using Xunit;

namespace CatChecker.Library.Tests
{
    public class XMLConfParserTests : IDisposable
    {
        /// <summary>
        /// The folder is captured before the constructor changes it, so Dispose can restore it.
        /// </summary>
        private readonly string _workingFolder = Directory.GetCurrentDirectory();

        public XMLConfParserTests()
        {
            // The parser reads ..\CONF\ relative to the working folder: one level below the root.
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "CONF", "ui.xml")))
            {
                // The trailing separator is trimmed first; otherwise GetDirectoryName would return
                // the same folder.
                folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
            }
            Directory.SetCurrentDirectory(Path.Combine(folder, "tests"));
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(_workingFolder);
        }

        [Fact]
        public void readsPluginsExecutesAndPropertiesOfTheShippedFile()
        {
            XMLConfParser parser = new XMLConfParser();

            Assert.True(parser.initialized);
            // availablePlugins is indexed in document order, so "disk" comes before "cpu".
            Assert.Equal(new[] { "disk", "cpu" }, new[] { parser.availablePlugins[0].Key, parser.availablePlugins[1].Key });
            Assert.Equal("Festplatte", ((Hashtable)parser.availablePlugins[0].Value)["name"]);
            List<DictionaryEntry> executes = parser.getAvailableExecutes();
            // Assert.Single returns the one entry and fails if there are more or none.
            Assert.Equal("cleanup", Assert.Single(executes).Key);
            Assert.Equal("cleanup.cmd", ((Hashtable)executes[0].Value)["command"]);

            Assert.Equal("CatChecker", parser.getItemById("title"));
            // An id whose element carries no value gives an empty string, just as a missing file
            // does.
            Assert.Equal("", parser.getItemById("disk"));
            Assert.Equal(2, parser.getNonvalueItemList().Count);
            // getNonvalueItem matches an attribute name and value; an unmatched id gives null, not
            // an empty table.
            Assert.Equal("%", parser.getNonvalueItem("id", "cpu")["unit"]);
            Assert.Null(parser.getNonvalueItem("id", "net"));

            List<ConfCriteriaItem> criteria = parser.getCriteriaList("disk");
            // Criteria keep document order, and the two equal "25" entries are both kept.
            Assert.Equal(new[] { "10", "25", "25" }, criteria.ConvertAll(c => c.criteria));
            Assert.Equal(StateViewer.state.stateNOK, criteria[0].state);
            // An unknown property gives an empty list rather than null.
            Assert.Empty(parser.getCriteriaList("net"));
        }

        [Fact]
        public void namedFileWithoutInitLeavesThePluginsUnread()
        {
            // "ui" resolves to CONF/ui.xml; with init false, the file is read but the plugin list
            // is left null.
            XMLConfParser parser = new XMLConfParser("ui", false);

            Assert.True(parser.initialized);
            Assert.Null(parser.availablePlugins);
            Assert.Equal("CatChecker", parser.getItemById("title"));
        }

        [Fact]
        public void missingDefaultFileLeavesTheParserEmpty()
        {
            Directory.SetCurrentDirectory(Path.GetTempPath());
            XMLConfParser parser = new XMLConfParser();

            Assert.False(parser.initialized);
            Assert.Equal("", parser.getItemById("title"));
            Assert.Empty(parser.getNonvalueItemList());
            Assert.Null(parser.getNonvalueItem("id", "cpu"));
            Assert.Empty(parser.getCriteriaList("disk"));
            Assert.Equal(StateViewer.state.stateNeutral, parser.checkStateProperty("disk", 5));
        }

        [Fact]
        public void fileWithoutDeclarationAndPropertyWithoutIdIsRead()
        {
            // The shipped file without its XML declaration, plus a nonvalue property with no id.
            string text = File.ReadAllText(@"../CONF/ui.xml");
            // Cutting through "?>" drops the declaration, and the id-less nonvalue property goes
            // in just before the closing tag.
            text = text.Substring(text.IndexOf("?>") + 2).Replace("</config>", "<property type=\"nonvalue\" unit=\"s\" /></config>");
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(root, "CONF"));
            Directory.CreateDirectory(Path.Combine(root, "work"));
            File.WriteAllText(Path.Combine(root, "CONF", "plain.xml"), text);
            // Working from root/work lets ..\CONF\plain.xml resolve.
            Directory.SetCurrentDirectory(Path.Combine(root, "work"));

            XMLConfParser parser = new XMLConfParser("plain");

            Assert.Equal("CatChecker", parser.getItemById("title"));
            // The property without an id does not stop the others from being read.
            Assert.Equal(3, parser.getCriteriaList("disk").Count);
            Assert.Equal(StateViewer.state.stateNOK, parser.checkStateProperty("disk", 5));
            Directory.Delete(root, true);
        }

        [Fact]
        public void checkStatePropertyTakesTheFirstMatchingCriteria()
        {
            XMLConfParser parser = new XMLConfParser();

            // 5 is below 10 and below 25: the first in document order decides.
            Assert.Equal(StateViewer.state.stateNOK, parser.checkStateProperty("disk", 5));
            // lessThan is strict, moreThan takes the threshold itself.
            Assert.Equal(StateViewer.state.stateWORKING, parser.checkStateProperty("disk", 10));
            Assert.Equal(StateViewer.state.stateOK, parser.checkStateProperty("disk", 25));
            Assert.Equal(StateViewer.state.stateNOK, parser.checkStateProperty("cpu", 90));
            // A property without criteria gives stateNeutral, as a missing file does.
            Assert.Equal(StateViewer.state.stateNeutral, parser.checkStateProperty("net", 5));
        }
    }
}
