// Stand-in for Microsoft.VisualBasic.PowerPacks (not to be had here): only the members that
// StateViewer.designer.cs calls. A ShapeContainer paints its shapes; an OvalShape paints an ellipse.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.PowerPacks
{
    public enum FillStyle
    {
        Transparent,
        Solid
    }

    public abstract class Shape
    {
        public string Name { get; set; }
        public AnchorStyles Anchor { get; set; }
        public Color SelectionColor { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }

        public abstract void Paint(Graphics g);
    }

    public class OvalShape : Shape
    {
        public Color FillColor { get; set; }
        public FillStyle FillStyle { get; set; }

        public override void Paint(Graphics g)
        {
            Rectangle bounds = new Rectangle(Location, Size);
            if (FillStyle == FillStyle.Solid)
            {
                using (SolidBrush brush = new SolidBrush(FillColor))
                {
                    g.FillEllipse(brush, bounds);
                }
            }
            g.DrawEllipse(SystemPens.WindowText, bounds);
        }
    }

    public class ShapeContainer : Control
    {
        private readonly List<Shape> _shapes = new List<Shape>();

        /// <summary>
        /// Shapes is a plain List&lt;Shape&gt; in this stub, unlike PowerPacks, where it is a
        /// ShapeCollection.
        /// </summary>
        public List<Shape> Shapes
        {
            get { return _shapes; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (Shape shape in _shapes)
            {
                shape.Paint(e.Graphics);
            }
        }
    }
}
