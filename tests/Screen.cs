/*
 * Shows a control on a real display, lets it paint, copies the screen area it covers, and looks
 * for an exact colour. show places the form at the screen origin and settles it. capture reads
 * pixels from the screen rather than from the control, so anything covering the form would be
 * captured too.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

// WinForms controls and the shared logger are used one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CatChecker.Library.Tests
{
    /// <summary>
    /// Reads back what a shown control put on the (Xvfb) screen.
    /// </summary>
    static class Screen
    {
        public static Form show(Control control)
        {
            Form form = new Form();
            // With Manual placement at (0,0), the form sits at a known spot on the visible screen
            // instead of wherever Windows would put it.
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(0, 0);
            form.Controls.Add(control);
            form.Show();
            // Pumping messages here lets the first paint finish before any capture.
            settle();
            return form;
        }

        public static void settle()
        {
            // Twenty rounds of 10 ms give the message queue about 200 ms to paint.
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        public static Bitmap capture(Control control, Rectangle area)
        {
            Bitmap bitmap = new Bitmap(area.Width, area.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // PointToScreen turns control-relative coordinates, such as GetTabRect results,
                // into screen coordinates.
                g.CopyFromScreen(control.PointToScreen(area.Location), Point.Empty, area.Size);
            }
            return bitmap;
        }

        public static bool contains(Bitmap bitmap, Color color)
        {
            // Only an exact ARGB match counts, so blended edge pixels do not; an empty bitmap
            // gives false.
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                        return true;
            return false;
        }
    }
}
