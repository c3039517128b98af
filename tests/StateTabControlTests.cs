/*
 * Checks StateTabControl state keeping per page name and the colour its owner-drawn titles get on
 * screen. withPages builds a coloured control whose pages are found by Name. The on-screen fact
 * then reads back the title pixels of each tab through Screen.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace CatChecker.Library.Tests
{
    public class StateTabControlTests
    {
        private static StateTabControl withPages(params string[] names)
        {
            StateTabControl tabs = new StateTabControl();
            tabs.ColorTabControl();
            foreach (string name in names)
            {
                // Every page has the same wide title, so both tabs are equally large; states are
                // keyed by Name, not by this text.
                tabs.TabPages.Add(new TabPage("MMMMMM") { Name = name });
            }
            return tabs;
        }

        [Fact]
        public void pagesStartNeutralAndTakeStates()
        {
            StateTabControl tabs = withPages("disk", "cpu");
            Assert.Equal(TabDrawMode.OwnerDrawFixed, tabs.DrawMode);
            // A page that was never set reads as stateNeutral.
            Assert.Equal(StateViewer.state.stateNeutral, tabs.getTabPageState("disk"));

            tabs.setTabPageState("disk", StateViewer.state.stateOK);
            tabs.changeTabState("cpu", StateViewer.state.stateWORKING);
            Assert.Equal(StateViewer.state.stateOK, tabs.getTabPageState("disk"));
            Assert.Equal(StateViewer.state.stateWORKING, tabs.getTabPageState("cpu"));

            // changeTabState needs a known name and throws KeyNotFoundException otherwise, while
            // setTabPageState also stores a name that has no page.
            Assert.Throws<KeyNotFoundException>(() => tabs.changeTabState("net", StateViewer.state.stateNOK));
            tabs.setTabPageState("net", StateViewer.state.stateNOK);
            Assert.Equal(StateViewer.state.stateNOK, tabs.getTabPageState("net"));

            // setAllTabStates overrides every earlier state, including the WORKING one.
            tabs.setAllTabStates(StateViewer.state.stateNOK);
            Assert.Equal(StateViewer.state.stateNOK, tabs.getTabPageState("disk"));
            Assert.Equal(StateViewer.state.stateNOK, tabs.getTabPageState("cpu"));
        }

        [Fact]
        public void shownTabTitleIsDrawnInItsStateColour()
        {
            StateTabControl tabs = withPages("disk", "cpu");
            // A large bold font gives the title enough pixels in solid colour to be found.
            tabs.Font = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold);
            tabs.Size = new Size(400, 200);
            tabs.setTabPageState("cpu", StateViewer.state.stateNOK);

            using (Screen.show(tabs))
            {
                // GetTabRect(1) is the "cpu" tab, which alone was set to NOK; the neutral "disk"
                // tab must not contain that colour.
                Assert.True(Screen.contains(Screen.capture(tabs, tabs.GetTabRect(1)), StateViewer.colorNOK));
                Assert.False(Screen.contains(Screen.capture(tabs, tabs.GetTabRect(0)), StateViewer.colorNOK));
            }
        }
    }
}
