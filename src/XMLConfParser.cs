/*
 * Loads an XML configuration file from a fixed relative folder into a DOM at construction and
 * answers lookups against it. The constructor builds the path, checks that the file exists, then
 * loads the document and, when asked to, collects plugin entries into availablePlugins. The
 * initialized flag is set only after a successful load and gates the property queries, which
 * return empty results, null or a neutral state when it is false. Errors while loading or parsing
 * plugin and execItem entries are logged and shown in a message box, while exceptions in the
 * property queries reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using System.Collections;
using System.IO;
using Microsoft.VisualBasic;
using CatChecker.conf;
using CatChecker.Library.Log;

namespace CatChecker.Library
{
    /// <summary>
    /// Konfigurationsdatei ui.xml parsen
    /// </summary>
    public class XMLConfParser
    {
        private const string DEFAULT_CONF_FILE = "ui.xml";
        /// <summary>
        /// A relative path, so FileInfo and XmlDocument resolve it against the process's current
        /// directory, not necessarily the executable's folder.
        /// </summary>
        private const string DEFAULT_CONF_PATH = @"..\CONF\";
        private const string CONF_TAG_PLUGIN = "plugin";
        private const string CONF_TAG_PLUGIN_ATTR_ID = "id";
        private const string CONF_TAG_PLUGINEXEC = "execItem";
        private const string CONF_TAG_PLUGINEXEC_ATTR_ID = "id";
        /// <summary>
        /// Null until parseConfigFile runs; getAvailableExecutes catches the resulting exception
        /// and returns an empty list in that case.
        /// </summary>
        private XmlDocument m_domDocument;
        private ILogger logger = LoggerFactory.getInstance(typeof(XMLConfParser));

        public string confFile { get; set; }
        /// <summary>
        /// Null unless parse_plugins finished; each key is a plugin id attribute and each value a
        /// Hashtable of child node name to inner text.
        /// </summary>
        public IList<DictionaryEntry> availablePlugins { get; set; }
        private bool _isInitialized { get; set; }

        /// <summary>
        /// True only after the document loaded, whether or not plugins were parsed; the property
        /// query methods check it before touching the DOM.
        /// </summary>
        public bool initialized
        {
            get
            {
                return (_isInitialized);
            }
        }

        /// <summary>
        /// Default-Konstruktor
        /// </summary>
        public XMLConfParser()
        {
            confFile = DEFAULT_CONF_PATH + DEFAULT_CONF_FILE;
            if (isConfFileAvailable())
            {
                parseConfigFile(true);
            }
        }

        public XMLConfParser(string cFile, bool initConf = true)
        {
            // For cFile "main" the path becomes "..\CONF\main.xml".
            confFile = DEFAULT_CONF_PATH + cFile + ".xml";
            if (isConfFileAvailable())
            {
                parseConfigFile(initConf);
            }
            else
            {
                // The object is still constructed, uninitialized, so callers must check
                // initialized.
                Interaction.MsgBox("Konfigurationsdatei \"" + confFile + "\" konnte nicht geladen werden. Stellen Sie sicher, dass die Datei im selben Verzeichnis der CAT_Checker.exe liegt.", MsgBoxStyle.Critical);
            }
        }

        // stellt die Verfügbarkeit der Configdatei fest
        private bool isConfFileAvailable()
        {
            // Exceptions from FileInfo, for example an invalid path, are logged and shown, and the
            // method then returns false.
            try
            {
                FileInfo f = new FileInfo(confFile);
                if (f.Exists)
                {
                    return (true);
                }
                else
                {
                    return (false);
                }
            }
            catch (Exception exc)
            {
                logger.error(exc.ToString());
                Interaction.MsgBox(exc.Message + Functions.getStackTraceString(new StackTrace(true)), MsgBoxStyle.OkOnly);
            }
            return (false);
        }

        // Konfigurationsdatei laden
        private void parseConfigFile(bool initConf)
        {
            try
            {
                // The field is replaced before Load, so a failed load leaves an empty document
                // rather than the old one or null.
                m_domDocument = new XmlDocument();
                m_domDocument.Load(confFile);
                if (initConf)
                {
                    // parse_plugins catches its own errors, so a broken plugin section still
                    // leaves the parser initialized.
                    parse_plugins();
                }
                _isInitialized = true;
            }
            catch (Exception exc)
            {
                logger.error(exc.ToString());
                // Shown for any load failure, including malformed XML, and the path text keeps the
                // ".." segments of confFile.
                MessageBox.Show("Datei '" + AppDomain.CurrentDomain.BaseDirectory + @"\" + confFile + "' existiert nicht!");
                _isInitialized = false;
            }
        }

        //Plugins aus der XML-Datei ermitteln
        private void parse_plugins()
        {
            List<DictionaryEntry> hPlugin = new List<DictionaryEntry>();
            try
            {
                XmlNodeList domNodeList = m_domDocument.GetElementsByTagName(CONF_TAG_PLUGIN);
                // Plugin elements are found at any depth in the document.
                foreach (XmlNode domPluginNode in domNodeList)
                {
                    Hashtable hPropEntry = new Hashtable();

                    //Child-Nodes des Konfigurationsknotens
                    XmlNodeList domPropList = domPluginNode.ChildNodes;
                    foreach (XmlNode domPropNode in domPropList)
                    {
                        // ChildNodes includes comments under the name "#comment"; Hashtable.Add
                        // throws on a repeated name, which ends the whole parse.
                        hPropEntry.Add(domPropNode.Name, domPropNode.InnerText);
                    }
                    //Eintrag in den Rückgabe-Hash
                    hPlugin.Add(new DictionaryEntry(domPluginNode.Attributes.GetNamedItem(CONF_TAG_PLUGIN_ATTR_ID).Value, hPropEntry));
                }
                // Assigned only after every plugin succeeded, so a failure leaves the property at
                // its previous value.
                availablePlugins = hPlugin;
            }
            catch (Exception exc)
            {
                logger.error(exc.ToString());
                MessageBox.Show("Fehler in Prozedur: XMLConfParser->parse_plugins - " + exc.Message);
            }
        }

        /// <summary>
        /// ermittelt alle execItem
        /// </summary>
        /// <returns></returns>
        public List<DictionaryEntry> getAvailableExecutes()
        {
            // Built on each call; on an error the entries added before it are still returned.
            List<DictionaryEntry> hPlugin = new List<DictionaryEntry>();
            try
            {
                XmlNodeList domNodeList = m_domDocument.GetElementsByTagName(CONF_TAG_PLUGINEXEC);
                foreach (XmlNode domPluginNode in domNodeList)
                {
                    Hashtable hPropEntry = new Hashtable();

                    //Child-Nodes des Konfigurationsknotens
                    XmlNodeList domPropList = domPluginNode.ChildNodes;
                    foreach (XmlNode domPropNode in domPropList)
                    {
                        hPropEntry.Add(domPropNode.Name, domPropNode.InnerText);
                    }
                    //Eintrag in den Rückgabe-Hash
                    hPlugin.Add(new DictionaryEntry(domPluginNode.Attributes.GetNamedItem(CONF_TAG_PLUGINEXEC_ATTR_ID).Value, hPropEntry));
                }
            }
            catch (Exception exc)
            {
                logger.error(exc.ToString());
                MessageBox.Show("Fehler in Prozedur: XMLConfParser->parse_pluginExec - " + exc.Message);
            }
            return (hPlugin);
        }

        /// <summary>
        /// Item aus der Konfiguration über ID ermitteln. kann nur von Items vom typ "value" verwendet werden
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string getItemById(string id)
        {
            // Returns "" both when the parser is uninitialized and when no property matches, so
            // callers cannot tell those apart from an empty value.
            if (_isInitialized)
            {
                string ret = "";
                // Property elements are collected from the whole document at any depth, whatever
                // their parent.
                XmlNodeList domAttributeList = m_domDocument.GetElementsByTagName("property");
                if (domAttributeList != null)
                {
                    foreach (XmlNode domAttributeNode in domAttributeList)
                    {
                        // Every property element needs a type attribute, and those of type "value"
                        // an id, or this throws. All matches are visited, so the last matching
                        // property wins.
                        if ((domAttributeNode.Attributes.GetNamedItem("type").Value.Equals("value")) && (domAttributeNode.Attributes.GetNamedItem("id").Value.Equals(id)))
                        {
                            ret = domAttributeNode.InnerText;
                        }
                    }
                    return (ret);
                }
                else
                {
                    return ("");
                }
            }
            else
            {
                return ("");
            }
        }

        /// <summary>
        /// liefert die Attribute aller Items vom typ "nonvalue"
        /// </summary>
        /// <returns></returns>
        public List<Hashtable> getNonvalueItemList()
        {
            // Each call builds a fresh list from the DOM; a property element without a type
            // attribute throws, and that exception is not caught here.
            if (_isInitialized)
            {
                List<Hashtable> ret = new List<Hashtable>();
                XmlNodeList domAttributeList = m_domDocument.GetElementsByTagName("property");
                if (domAttributeList != null)
                {
                    foreach (XmlNode domAttributeNode in domAttributeList)
                    {
                        if (domAttributeNode.Attributes.GetNamedItem("type").Value.Equals("nonvalue"))
                        {
                            Hashtable h = new Hashtable();
                            foreach (XmlAttribute item in domAttributeNode.Attributes)
                            {
                                // Every attribute is copied, including type="nonvalue" itself, so
                                // callers can match on any attribute name.
                                h.Add(item.Name, item.Value);
                            }
                            ret.Add(h);
                        }
                    }
                }
                return (ret);
            }
            else
            {
                return (new List<Hashtable>());
            }
        }

        /// <summary>
        /// liefert alle Attribute eines Properties
        /// </summary>
        /// <param name="searchAttributeName"></param>
        /// <param name="searchAttributeValue"></param>
        /// <returns></returns>
        public Hashtable getNonvalueItem(string searchAttributeName, string searchAttributeValue)
        {
            if (_isInitialized)
            {
                // Rebuilds the whole list per call; the first match in document order wins, unlike
                // getItemById where the last one does.
                List<Hashtable> temp = getNonvalueItemList();
                foreach (Hashtable hTemp in temp)
                {
                    if (hTemp.ContainsKey(searchAttributeName))
                    {
                        // Case-sensitive comparison against the attribute's string value; for
                        // example getNonvalueItem("id", "x") returns the first nonvalue property
                        // whose id is exactly "x".
                        if (hTemp[searchAttributeName].ToString().Equals(searchAttributeValue))
                        {
                            return (hTemp);
                        }
                    }
                }
                // Null means no match, so callers must check before indexing into the result.
                return (null);
            }
            else
            {
                return (null);
            }
        }

        /// <summary>
        /// liefert bearbeitete liste aller Criteria zu einer ID zurück
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<ConfCriteriaItem> getCriteriaList(string id)
        {
            if (_isInitialized)
            {
                List<ConfCriteriaItem> ret = new List<ConfCriteriaItem>();
                // The id is inserted into the XPath unescaped, so an id containing a quote breaks
                // the query.
                XmlElement domAttributeNode = (XmlElement)m_domDocument.DocumentElement.SelectSingleNode("//property[@id='" + id + "']");
                if (domAttributeNode != null)
                {
                    // Criteria are collected from all descendants of the first matching property,
                    // in document order, at any depth.
                    XmlNodeList criteriaNodeList = domAttributeNode.GetElementsByTagName("criteria");
                    if (criteriaNodeList != null)
                    {
                        foreach (XmlNode criteriaItem in criteriaNodeList)
                        {
                            // A criteria element without a state attribute keeps the neutral
                            // state.
                            StateViewer.state state = StateViewer.state.stateNeutral;
                            if (criteriaItem.Attributes.GetNamedItem("state") != null)
                            {
                                if (criteriaItem.Attributes.GetNamedItem("state").Value != null)
                                {
                                    // Enum.Parse is case-sensitive and also accepts numeric
                                    // strings; an unknown name throws ArgumentException to the
                                    // caller.
                                    state = (StateViewer.state)Enum.Parse(typeof(StateViewer.state), criteriaItem.Attributes.GetNamedItem("state").Value);
                                }
                            }

                            ret.Add(new ConfCriteriaItem(criteriaItem.InnerText, state));
                        }
                    }
                }
                return (ret);
            }
            else
            {
                return (new List<ConfCriteriaItem>());
            }
        }

        /// <summary>
        /// prüft Property, wenn Grenzwert zu erfüllen wird state zurückgegeben, wenn nicht wird stateNeutral zurückgegeben
        /// </summary>
        /// <param name="id"></param>
        /// <param name="referenceValue"></param>
        public StateViewer.state checkStateProperty(string id, double referenceValue)
        {
            // Criteria are read in document order and the first one that matches decides the
            // result. Example with lessThan 10 then moreThan 80: value 5 gives the first state, 90
            // gives the second, 50 matches neither and stays neutral, and 80 matches the second
            // because moreThan is inclusive.
            if (_isInitialized)
            {
                StateViewer.state retState = StateViewer.state.stateNeutral;
                bool found = false;
                // SelectSingleNode takes the first property with this id, whatever its type.
                XmlElement domAttributeNode = (XmlElement)m_domDocument.DocumentElement.SelectSingleNode("//property[@id='" + id + "']");
                if (domAttributeNode != null)
                {
                    XmlNodeList criteriaNodeList = domAttributeNode.GetElementsByTagName("criteria");
                    if (criteriaNodeList != null)
                    {
                        foreach (XmlNode item in criteriaNodeList)
                        {
                            // Every criteria element needs a log attribute or this throws; log
                            // values other than lessThan and moreThan are skipped.
                            if (item.Attributes.GetNamedItem("log").Value.Equals("lessThan"))
                            {
                                // The non-short-circuit & still runs Double.Parse for later
                                // criteria after a match, so a malformed number further down still
                                // throws. Parsing uses the current culture's decimal separator.
                                if ((referenceValue < Double.Parse(item.InnerText)) & (!found))
                                {
                                    retState = (StateViewer.state)Enum.Parse(typeof(StateViewer.state), item.Attributes.GetNamedItem("state").Value);
                                    found = true;
                                }
                            }
                            else if (item.Attributes.GetNamedItem("log").Value.Equals("moreThan"))
                            {
                                if ((referenceValue >= Double.Parse(item.InnerText)) & (!found))
                                {
                                    retState = (StateViewer.state)Enum.Parse(typeof(StateViewer.state), item.Attributes.GetNamedItem("state").Value);
                                    found = true;
                                }
                            }
                        }
                    }
                }
                return (retState);
            }
            else
            {
                return (StateViewer.state.stateNeutral);
            }
        }
    }
}
