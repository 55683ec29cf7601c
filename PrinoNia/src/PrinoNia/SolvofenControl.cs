/*
 * Builds GraphicsPath outlines for custom-drawn controls and holds shared default colours.
 * RoundRect traces a rectangle with a separately sized curve at each corner, and its one-size
 * overload forwards to it. RoundRectCarve traces an outer rounded outline and then an inset one in
 * the same path, and HalfRoundRect curves only the two left corners. Each corner is a cubic Bézier
 * with its middle control points on the rectangle's corner, so it only approximates a circular
 * arc.
 */
using System.Drawing.Text;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PrinoNia
{
    public class SolvofenControl
    {
        #region 控件默认颜色
        /// <summary>
        /// These are public, static and writable, so an assignment here changes the value for every
        /// later reader across the program.
        /// </summary>
        public static Color BackColor = Color.FromArgb(239, 239, 239);
        public static Color InBackColor = Color.FromArgb(242, 243, 250);
        public static Color BackDarkColor = Color.FromArgb(194, 202, 225);
        public static Color DarkBorderColor = Color.FromArgb(180, 187, 204);
        #endregion

        /// <summary>
        /// 画全圆角函数
        /// </summary>
        /// <param name="r">Rectangle</param>
        /// <param name="r1">左上圆角弧度</param>
        /// <param name="r2">右上圆角弧度</param>
        /// <param name="r3">右下圆角弧度</param>
        /// <param name="r4">左下圆角弧度</param>
        public static GraphicsPath RoundRect(RectangleF r, float r1, float r2, float r3, float r4)
        {
            // A corner size is how far the curve reaches along both edges. For example,
            // r=(0,0,100,40) with r1=10 gives a top-left curve from (0,10) to (10,0) and a top
            // line from (10,0) to (100-r2,0).
            float x = r.X;
            float y = r.Y;
            float w = r.Width;
            float h = r.Height;
            GraphicsPath getpath = new GraphicsPath();
            getpath.AddBezier(x, y + r1, x, y, x + r1, y, x + r1, y);
            getpath.AddLine(x + r1, y, x + w - r2, y);
            getpath.AddBezier(x + w - r2, y, x + w, y, x + w, y + r2, x + w, y + r2);
            getpath.AddLine(x + w, y + r2, x + w, y + h - r3);
            getpath.AddBezier(x + w, y + h - r3, x + w, y + h, x + w - r3, y + h, x + w - r3, y + h);
            getpath.AddLine(x + w - r3, y + h, x + r4, y + h);
            getpath.AddBezier(x + r4, y + h, x, y + h, x, y + h - r4, x, y + h - r4);
            // This line ends at (x, y + r1), where the first curve began, so the figure returns to
            // its start without a CloseFigure call.
            getpath.AddLine(x, y + h - r4, x, y + r1);
            return getpath;
        }

        /// <summary>
        /// 画全圆角函数
        /// </summary>
        /// <param name="r1">统一圆角大小</param>
        public static GraphicsPath RoundRect(RectangleF r, float r1)
        {
            return RoundRect(r, r1, r1, r1, r1);
        }

        /// <summary>
        /// 多缺口全圆角
        /// </summary>
        public static GraphicsPath RoundRectCarve(RectangleF r, float r1, float r2, float r3)
        {
            float x = r.X;
            float y = r.Y;
            float w = r.Width;
            float h = r.Height;
            GraphicsPath getpath = new GraphicsPath();

            getpath.AddBezier(x, y + r1, x, y, x + r1, y, x + r1, y);
            getpath.AddLine(x + r1, y, x + w - r1, y);
            getpath.AddBezier(x + w - r1, y, x + w, y, x + w, y + r1, x + w, y + r1);
            getpath.AddLine(x + w, y + r1, x + w, y + h - r1);
            getpath.AddBezier(x + w, y + h - r1, x + w, y + h, x + w - r1, y + h, x + w - r1, y + h);
            getpath.AddLine(x + w - r1, y + h, x + r1, y + h);
            getpath.AddBezier(x + r1, y + h, x, y + h, x, y + h - r1, x, y + h - r1);
            getpath.AddLine(x, y + h - r1, x, y + r1);

            // The second outline is inset by r3 on every side, and its corners use r2. For
            // example, 100x40 with r3=5 becomes 90x30 starting at (x+5, y+5).
            x = r.X + r3;
            y = r.Y + r3;
            w = r.Width - r3 * 2;
            h = r.Height - r3 * 2;
            // No StartFigure comes first, so this contour joins the outer one in a single figure.
            // Under the default alternate fill mode, the area inside it is filled twice and stays
            // empty, leaving a rim.
            getpath.AddBezier(x, y + r2, x, y, x + r2, y, x + r2, y);
            getpath.AddLine(x + r2, y, x + w - r2, y);
            getpath.AddBezier(x + w - r2, y, x + w, y, x + w, y + r2, x + w, y + r2);
            getpath.AddLine(x + w, y + r2, x + w, y + h - r2);
            getpath.AddBezier(x + w, y + h - r2, x + w, y + h, x + w - r2, y + h, x + w - r2, y + h);
            getpath.AddLine(x + w - r2, y + h, x + r2, y + h);
            getpath.AddBezier(x + r2, y + h, x, y + h, x, y + h - r2, x, y + h - r2);
            getpath.AddLine(x, y + h - r2, x, y + r2);
            return getpath;
        }

        /// <summary>
        /// 画半圆函数
        /// </summary>
        /// <param name="r1">半圆率</param>
        public static GraphicsPath HalfRoundRect(RectangleF r, float r1, float r2, int c)
        {
            // Every value of c reaches the default branch. The right side stays square, r2 sizes
            // the top-left curve and r1 the bottom-left one.
            GraphicsPath getpath = new GraphicsPath();
            switch (c)
            {
                default:
                    getpath.AddLine(r.Left + r2, r.Top, r.Right, r.Top);
                    getpath.AddLine(r.Right, r.Top, r.Right, r.Bottom);
                    getpath.AddLine(r.Right, r.Bottom, r.Left + r1, r.Bottom);
                    getpath.AddBezier(r.Left + r1, r.Bottom, r.Left, r.Bottom, r.Left, r.Bottom - r1, r.Left, r.Bottom - r1);
                    getpath.AddLine(r.Left, r.Bottom - r1, r.Left, r.Top + r2);
                    getpath.AddBezier(r.Left, r.Top + r2, r.Left, r.Top, r.Left + r2, r.Top, r.Left + r2, r.Top);
                    break;
            }
            return getpath;
        }
    }
}
