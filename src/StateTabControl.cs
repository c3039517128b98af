/*
 * Provides a TabControl that keeps a status per tab page and colors each tab's header text by that
 * status. The table maps a page's Name to a StateViewer.state and is guarded by a public Mutex.
 * OnControlAdded seeds each named page with stateNeutral, and the public methods read or change
 * entries under the lock. Painting only goes through OnDrawItem once ColorTabControl has switched
 * DrawMode to OwnerDrawFixed. OnDrawItem picks the image and the text color, then DrawTabItem
 * paints the tab with one shared VisualStyleRenderer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace CatChecker.Library
{
    public class StateTabControl : TabControl
    {

        /// <summary>
        /// Keys are tab page Name strings and values are boxed StateViewer.state values, so readers
        /// must cast them back.
        /// </summary>
        Hashtable _tabPageStates = new Hashtable();
		/// <summary>
		/// A Mutex is owned by the thread that acquired it, so each WaitOne here is paired with a
		/// ReleaseMutex on the same thread.
		/// </summary>
		public System.Threading.Mutex tabPageStatesMutex = new System.Threading.Mutex();
        /// <summary>
        /// Value of TabPage.ImageIndex meaning no image is set.
        /// </summary>
        private const int KeinImageIndex = -1;
		private const string keinImageKey = "";
		/// <summary>
		/// Pixel offset of the image from the tab's left edge; DrawTabItem also uses it as the gap
		/// in front of the text.
		/// </summary>
		private const int verschiebungImageX = 4;
        private const int verschiebungImageY = 2;
        /// <summary>
        /// Created only by the SelTabBackColor setter and used to fill the selected tab's
        /// background.
        /// </summary>
        private Brush backBrush;

        Color _SelTabBackColor = System.Drawing.Color.Empty;
		private VisualStyleRenderer visualStyleRenderer;
		/// <summary>
		/// Returns the live table, not a copy, so callers that change it should hold
		/// tabPageStatesMutex.
		/// </summary>
		public Hashtable tabPageStates //Property (public read-only)
        {
            get { return _tabPageStates; }
        }

        Color _SelTabForeColor;
        public System.Drawing.Color SelTabForeColor
        {
            get { return _SelTabForeColor; }
            set { _SelTabForeColor = value; }
        }

        public System.Drawing.Color SelTabBackColor
        {
            get { return _SelTabBackColor; }
            set
            {
                // The old brush is disposed before the new one replaces it, so its GDI handle is
                // released.
                _SelTabBackColor = value;
                if (backBrush != null)
                    backBrush.Dispose();
                backBrush = new SolidBrush(_SelTabBackColor);
            }
        }

        /// <summary>
        /// Without OwnerDrawFixed, TabControl never raises OnDrawItem and the status colors are not
        /// shown.
        /// </summary>
        public void ColorTabControl()
        {
            this.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.SelTabForeColor = System.Drawing.Color.Black;
            this.SelTabBackColor = System.Drawing.Color.Empty;
        }

        /// <summary>
        /// Only changes a page that is already tracked; an unknown name throws, while
        /// setTabPageState would add it.
        /// </summary>
        public void changeTabState(string tabName,StateViewer.state state)
        {
            if (_tabPageStates.ContainsKey(tabName))
            {
                tabPageStatesMutex.WaitOne();
                _tabPageStates[tabName] = state;
                tabPageStatesMutex.ReleaseMutex();
            }
            else
            {
                throw new KeyNotFoundException("Tabpage " + tabName + " existiert nicht!");
            }
        }

        public void setAllTabStates(StateViewer.state state)
        {
            tabPageStatesMutex.WaitOne();
            // The loop iterates over a copy because assigning a value in a Hashtable during
            // enumeration invalidates its enumerator.
            Hashtable temp = new Hashtable(this._tabPageStates);
            foreach (DictionaryEntry tabPageState in temp)
            {
                _tabPageStates[tabPageState.Key] = state;
            }
            tabPageStatesMutex.ReleaseMutex();
        }

        protected override void OnControlAdded(System.Windows.Forms.ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is TabPage)
            {
                tabPageStatesMutex.WaitOne();
                TabPage page = (TabPage)e.Control;
                // A page without a Name is not tracked, so it is drawn with the theme text color;
                // adding a page again resets its status to neutral.
                if (!string.IsNullOrEmpty(page.Name))
                {
                    //state-hashtable update
                    if (_tabPageStates.ContainsKey(page.Name))
                        _tabPageStates.Remove(page.Name);
                    _tabPageStates.Add(page.Name, StateViewer.state.stateNeutral);
                }
                tabPageStatesMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Runs once per tab header; for example, a tab with state stateNOK gets red text from
        /// StateViewer.getStateColor, and a neutral or untracked tab gets the theme color.
        /// </summary>
        protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            TabPage current = this.TabPages[e.Index];
            Rectangle bounds = this.GetTabRect(e.Index);
            TextFormatFlags tff = TextFormatFlags.Default;
            Image image = null;
            if (current.ImageIndex != KeinImageIndex)
            {
                image = this.ImageList.Images[current.ImageIndex];   //Prüfy ob tab image definiert ist
            }
            // ImageKey is checked after ImageIndex, so when both are set the image named by the
            // key wins.
            if ((current.ImageKey ?? keinImageKey) != keinImageKey)
            {
                image = this.ImageList.Images[current.ImageKey];    //Prüfen ob image auf Tab definiert ist
            }
            // Selected may come combined with other flags such as Focus.
            var selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            Rectangle imgRect = Rectangle.Empty;
            if (image != null)
            {
                imgRect = new Rectangle(bounds.X + verschiebungImageX, bounds.Y + verschiebungImageY, this.ImageList.ImageSize.Width, this.ImageList.ImageSize.Height);
            }
            Color forecolor = Color.Empty;
            // Neutral and untracked tabs both leave forecolor as Color.Empty, which DrawTabItem
            // replaces with the theme text color.
            if (tabPageStates.ContainsKey(current.Name))
            {
                StateViewer.state s = (StateViewer.state)tabPageStates[current.Name];
                if (s == StateViewer.state.stateNeutral)
                {
                    forecolor = Color.Empty;
                }
                else
                {
                    forecolor = StateViewer.getStateColor(s);
                }
            }
            else
            {
                forecolor = Color.Empty;
            }
            // The selected flag is also passed as focused, so only the selected tab gets a focus
            // rectangle.
            if (selected)   // zeichne Item selected
            {
                this.DrawTabItem(g, bounds, current.Text, this.Font, tff, forecolor, image, imgRect, true, TabItemState.Selected);
            }
            else // draw item not selected
            {
                this.DrawTabItem(g, bounds, current.Text, this.Font, tff, forecolor, image, imgRect, false, TabItemState.Normal);
            }
        }

        /// <summary>
        /// Draws in this order: background, text, image, then the optional focus rectangle, so the
        /// image and the focus frame sit on top of the background.
        /// </summary>
        private void DrawTabItem(Graphics g, Rectangle bounds, string tabItemText, Font font, TextFormatFlags tff, Color foreColor, Image image, Rectangle imgRect, bool focused, TabItemState state)
        {
            // The element is always TabItem.Normal; the integer state picks the normal or selected
            // look within it.
            InitializeRenderer(VisualStyleElement.Tab.TabItem.Normal, (int)state);
            // The selected tab is filled with the SelTabBackColor brush instead of the theme
            // background.
            if (state == TabItemState.Selected)
                g.FillRectangle(backBrush, bounds);
            else
                visualStyleRenderer.DrawBackground(g, bounds);
            Rectangle textBounds = bounds;

            int imageOffset = 0;
            if (image == null)
            {
                imageOffset = 0;
            }
            else
            {
                imageOffset = image.Width;
            }

            if (foreColor == Color.Empty)
                foreColor = visualStyleRenderer.GetColor(ColorProperty.TextColor);
            // Example: bounds X=10 and Width=100 with a 16-pixel image give text bounds X=30 and
            // Width=80, while the image is drawn at X=14.
            textBounds = new Rectangle(textBounds.X + imageOffset + verschiebungImageX, textBounds.Y, textBounds.Width - imageOffset - verschiebungImageX, textBounds.Height);
            TextRenderer.DrawText(g, tabItemText, font, textBounds, foreColor, tff);
            if (image != null)
            {
                visualStyleRenderer.DrawImage(g, imgRect, image);
            }
            if (focused)
            {
                ControlPaint.DrawFocusRectangle(g, bounds);
            }
        }

		/// <summary>
		/// Reuses a single renderer and only changes its parameters after the first call.
		/// </summary>
		private void InitializeRenderer(VisualStyleElement element, int state)
        {
            if (visualStyleRenderer == null)
                visualStyleRenderer = new VisualStyleRenderer(element.ClassName, element.Part, state);
            else
                visualStyleRenderer.SetParameters(element.ClassName, element.Part, state);
        }
        /// <summary>
        /// Gibt den Ampelstatus eines Tabpages zurück
        /// </summary>
        /// <param name="name">Name des Tabpages</param>
        /// <returns></returns>
        public StateViewer.state getTabPageState(string name)
        {
            // A name that is not tracked yields stateNeutral instead of throwing.
            var retVal = StateViewer.state.stateNeutral;
            tabPageStatesMutex.WaitOne();
            if (tabPageStates.ContainsKey(name))
            {
                retVal = (StateViewer.state)tabPageStates[name];
            }
            tabPageStatesMutex.ReleaseMutex();

            return retVal;
        }
        /// <summary>
        /// Aktualisiert den Tabstatus eines Tabpages
        /// </summary>
        /// <param name="name">Tabpagename der geändert werden soll</param>
        /// <param name="state">Wert</param>
        public void setTabPageState(string name,StateViewer.state state)
        {
            // Adds the name if it is missing, so this can track names that match no page.
            tabPageStatesMutex.WaitOne(); 
            if (tabPageStates.ContainsKey(name))
            {
                tabPageStates[name] = state;
            }
            else
            {
                tabPageStates.Add(name, state);
            }
            tabPageStatesMutex.ReleaseMutex();
            
        }

    }
}
