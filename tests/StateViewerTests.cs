/*
 * Checks that setting StateViewer.status raises StateChanged with the old and the new state and
 * repaints the light. It also checks that the static name and colour lookups fall back to neutral
 * for an unknown value.
 */
using System.Drawing;
using Xunit;

namespace CatChecker.Library.Tests
{
    public class StateViewerTests
    {
        [Fact]
        public void statusPaintsTheStateColourAndRaisesStateChanged()
        {
            StateViewer viewer = new StateViewer();
            StateViewerEventArgs args = null;
            // The handler keeps the arguments of the latest event.
            viewer.StateChanged += (sender, e) => args = e;

            using (Screen.show(viewer))
            {
                viewer.status = StateViewer.state.stateNOK;
                Screen.settle();

                Assert.Equal(StateViewer.state.stateNeutral, args.stateBefore);
                Assert.Equal(StateViewer.state.stateNOK, args.newState);
                // The pixel at (7,7) lies inside the painted light, away from its outline.
                Color centre = Screen.capture(viewer, new Rectangle(7, 7, 1, 1)).GetPixel(0, 0);
                Assert.Equal(StateViewer.colorNOK.ToArgb(), centre.ToArgb());
            }
        }

        [Fact]
        public void stateNamesAndColours()
        {
            Assert.Equal("WORKING", StateViewer.getStateString(StateViewer.state.stateWORKING));
            // An undefined enum value falls back to "NEUTRAL" and to the neutral colour.
            Assert.Equal("NEUTRAL", StateViewer.getStateString((StateViewer.state)7));
            Assert.Equal(StateViewer.colorOK, StateViewer.getStateColor(StateViewer.state.stateOK));
            Assert.Equal(StateViewer.colorNeutral, StateViewer.getStateColor((StateViewer.state)7));
        }
    }
}
