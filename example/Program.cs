/*
 * Builds one window from the settings file and colours it from the command line. XMLConfParser
 * supplies the title and the plugin list. Each plugin gets a tab that holds a StateViewer light
 * and a read-only box listing its settings. Each "id=value" argument is then turned into a state
 * by checkStateProperty and applied to both the tab title and the light. The logger is set up
 * first, so the start message is written before any parsing can fail.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using CatChecker.Library;
using CatChecker.Library.Log;

namespace CatChecker.Example
{
    /// <summary>
    /// Shows one tab with a traffic light per plugin of ..\CONF\ui.xml; each "id=value" argument
    /// sets that plugin's state by its criteria.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // InitializeLoggerInstance has to run before getInstance; with no arguments the logger
            // writes to the day's file under LoggerGlobals.LogPath, as LoggerTests shows.
            LoggerFactory.InitializeLoggerInstance();
            ILogger logger = LoggerFactory.getInstance(typeof(Program));
            // While LoggingActive is false nothing is written at all, and without
            // PrintDebugMessages only the debug lines are dropped.
            logger.LoggingActive = true;
            logger.PrintDebugMessages = true;
            logger.message("Beispiel gestartet: " + string.Join(" ", args));

            XMLConfParser conf = new XMLConfParser();
            Form form = new Form();
            form.Text = conf.getItemById("title");
            StateTabControl tabs = new StateTabControl();
            // ColorTabControl switches DrawMode to OwnerDrawFixed, which lets titles be painted in
            // their state colour.
            tabs.ColorTabControl();
            tabs.Dock = DockStyle.Fill;
            form.Controls.Add(tabs);

            Dictionary<string, StateViewer> lights = new Dictionary<string, StateViewer>();
            foreach (DictionaryEntry plugin in conf.availablePlugins)
            {
                string id = (string)plugin.Key;
                // The page Name gets the plugin id, the same key the arguments later pass to
                // setTabPageState.
                TabPage page = new TabPage(id) { Name = id };
                StateViewer light = new StateViewer() { Location = new Point(10, 10) };
                ReadOnlyTextBox settings = new ReadOnlyTextBox() { Multiline = true, Location = new Point(35, 10), Size = new Size(220, 60) };
                // The value is a Hashtable of the plugin's attributes, so its lines can appear in
                // any order.
                foreach (DictionaryEntry setting in (Hashtable)plugin.Value)
                {
                    settings.AppendText(setting.Key + " = " + setting.Value + Environment.NewLine);
                }
                page.Controls.Add(light);
                page.Controls.Add(settings);
                tabs.TabPages.Add(page);
                // Dictionary.Add throws on a second plugin with the same id.
                lights.Add(id, light);
            }

            foreach (string arg in args)
            {
                // An argument without '=' leaves pair[1] missing and throws
                // IndexOutOfRangeException; in "a=b=c" only "b" is read.
                string[] pair = arg.Split('=');
                // With the invariant culture, "disk=12.5" parses with a dot on any locale; with
                // the shipped file, "disk=5" yields stateNOK.
                StateViewer.state state = conf.checkStateProperty(pair[0], double.Parse(pair[1], CultureInfo.InvariantCulture));
                tabs.setTabPageState(pair[0], state);
                // setTabPageState accepts an id that has no page, but this lookup throws
                // KeyNotFoundException for it.
                lights[pair[0]].status = state;
            }

            Application.Run(form);
        }
    }
}
