/*
 * Builds closed GDI+ outlines for a rectangle with rounded corners: all four, only the top two, or
 * only the bottom two. Each method walks the edges clockwise from the top-left, alternating
 * quarter-circle arcs with straight lines, and then closes the figure. Each corner arc is drawn in
 * a square box whose side is twice the radius. Every call returns a new GraphicsPath, which the
 * caller owns and disposes.
 */
namespace PrinoNia
{
   static class GraphicsTools
    {
        /// <summary>
        /// Example: for a rectangle at (0,0) that is 100 by 40 with radius 5, d is 10, so the first
        /// arc sits in the box (0,0,10,10) and ends at (5,0), where the top line runs to (95,0).
        /// </summary>
        public static System.Drawing.Drawing2D.GraphicsPath CreateRoundRectangle(
        System.Drawing.Rectangle rectangle, int radius)
        {
            System.Drawing.Drawing2D.GraphicsPath path =
             new System.Drawing.Drawing2D.GraphicsPath();
            int l = rectangle.Left;
            int t = rectangle.Top;
            int w = rectangle.Width;
            int h = rectangle.Height;
            // Doubling the radius gives the side of the square each arc is inscribed in.
            int d = radius << 1;
            // GDI+ measures angles clockwise from the positive x axis, with y pointing down, so
            // 180 to 270 is the top-left corner.
            path.AddArc(l, t, d, d, 180, 90);
            path.AddLine(l + radius, t, l + w - radius, t);
            path.AddArc(l + w - d, t, d, d, 270, 90);
            path.AddLine(l + w, t + radius, l + w, t + h - radius);
            path.AddArc(l + w - d, t + h - d, d, d, 0, 90);
            path.AddLine(l + w - radius, t + h, l + radius, t + h);
            path.AddArc(l, t + h - d, d, d, 90, 90);
            path.AddLine(l, t + h - radius, l, t + radius);
            path.CloseFigure();
            return path;
        }
        /// <summary>
        /// Only the top corners are arcs; the right side runs straight down to the bottom edge, and
        /// the bottom edge returns to the left side at square corners.
        /// </summary>
        public static System.Drawing.Drawing2D.GraphicsPath CreateTopRoundRectangle(
            System.Drawing.Rectangle rectangle, int radius)
        {
            System.Drawing.Drawing2D.GraphicsPath path =
                new System.Drawing.Drawing2D.GraphicsPath();
            int l = rectangle.Left;
            int t = rectangle.Top;
            int w = rectangle.Width;
            int h = rectangle.Height;
            int d = radius << 1;
            path.AddArc(l, t, d, d, 180, 90);
            path.AddLine(l + radius, t, l + w - radius, t);
            path.AddArc(l + w - d, t, d, d, 270, 90);
            path.AddLine(l + w, t + radius, l + w, t + h);
            path.AddLine(l + w, t + h, l , t + h );
            path.AddLine(l, t + h, l, t + radius );
            path.CloseFigure();
            return path;
        }
        public static System.Drawing.Drawing2D.GraphicsPath CreateBottomRoundRectangle(
            System.Drawing.Rectangle rectangle, int radius)
        {
            System.Drawing.Drawing2D.GraphicsPath path =
               new System.Drawing.Drawing2D.GraphicsPath();
            int l = rectangle.Left;
            int t = rectangle.Top;
            int w = rectangle.Width;
            int h = rectangle.Height;
            int d = radius << 1;
            // Only the bottom corners are arcs; the top edge meets the sides at square corners.
            path.AddLine(l, t, l + w, t);
            path.AddLine(l + w, t, l + w, t + h - radius);
            path.AddArc(l + w - d, t + h - d, d, d, 0, 90);
            path.AddLine(l + w - radius, t + h, l + radius, t + h);
            path.AddArc(l, t + h - d, d, d, 90, 90);
            path.AddLine(l, t + h - radius, l, t);
            path.CloseFigure();
            return path;
        }
    }
}
