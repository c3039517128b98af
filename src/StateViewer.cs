/*
 * Shows a small colored circle for one of four status values. Setting status saves the previous
 * value, repaints the circle and raises StateChanged with both values. The static helpers map a
 * state to a label and to a color, and StateTabControl uses the color helper for tab text.
 */
using Microsoft.VisualBasic.PowerPacks;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CatChecker.Library
{
    public partial class StateViewer : UserControl
    {
        public enum state : int
        {
            stateNeutral = 0,
            stateOK = 1,
            stateWORKING = 2,
            stateNOK = 3
        }

        public delegate void StateChangedEventHandler(object obj, StateViewerEventArgs e);

        /// <summary>
        /// These colors are public and static, so changing one affects every viewer and every tab,
        /// but only from their next repaint.
        /// </summary>
        public static Color colorNeutral = System.Drawing.Color.Gray;
        public static Color colorNOK = System.Drawing.Color.Red;
        public static Color colorWORKING = System.Drawing.Color.DarkOrange;
        public static Color colorOK = System.Drawing.Color.ForestGreen;


        private state currentState;
        private state lastState;

        public StateViewer()
        {
            InitializeComponent();
            currentState = StateViewer.state.stateNeutral;
            lastState = StateViewer.state.stateNeutral;
            draw();
        }

        public state status
        {
            get
            {
                return this.currentState;
            }
            // Each assignment fires the event, even when the value is unchanged; stateBefore then
            // equals newState.
            set
            {
                lastState = this.currentState;
                currentState = value;
                handleStateChange();
            }
        }
        /// <summary>
        /// Any other value, including an integer cast to state that is not defined, gives
        /// "NEUTRAL".
        /// </summary>
        public static string getStateString(state s)
        {
            if (s == state.stateOK)
                return "OK";
            else if (s == state.stateNOK)
                return "NOK";
            else if (s == state.stateWORKING)
                return "WORKING";
            else
                return "NEUTRAL";
        }

        public static Color getStateColor(state s)
        {

            if (s == state.stateOK)
                return colorOK;
            else if (s == state.stateNOK)
                return colorNOK;
            else if (s == state.stateWORKING)
                return colorWORKING;
            else
                return colorNeutral;
        }

        private void handleStateChange()
        {
            // The circle is repainted before the event, so handlers already see the new color.
            this.draw();
            StateViewerEventArgs eventArg = new StateViewerEventArgs();
            eventArg.stateBefore = this.lastState;
            eventArg.newState = this.currentState;
            if (null != StateChanged)
            {
                StateChanged(this, eventArg);
            }
        }
        /// <summary>
        /// A value outside the four defined states leaves the fill color as it was.
        /// </summary>
        private void draw()
        {
            if (currentState == state.stateNeutral)
                this.shapeAmpel.FillColor = colorNeutral;
            else
            {
                if (currentState == state.stateNOK)
                    this.shapeAmpel.FillColor = colorNOK;
                else
                {
                    if (currentState == state.stateOK)
                        this.shapeAmpel.FillColor = colorOK;
                    else
                    {
                        if (currentState == state.stateWORKING)
                            this.shapeAmpel.FillColor = colorWORKING;
                    }
                }

            }
            this.Refresh();
        }
    }
    public class StateViewerEventArgs : EventArgs
    {
        
        public StateViewer.state stateBefore;
        public StateViewer.state newState;
    }
}
