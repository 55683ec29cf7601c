/*
 * Paints over a window through its device context while paint-related messages are being handled.
 * One method outlines the window with a solid border in a settable colour, and the other draws a
 * red asterisk near its right edge. Both take the message by reference and act only on WM_NCPAINT,
 * WM_ERASEBKGND and WM_PAINT. On those messages they get a DC from GetDCEx, draw, set the message
 * result to 1 and release the DC.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PrinoNia
{
    internal class SolvofenDraw
    {
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = false, ExactSpelling = false)]
        private static extern IntPtr GetDCEx([System.Runtime.InteropServices.InAttribute()] IntPtr hwnd, [System.Runtime.InteropServices.InAttribute()] IntPtr hrgnclip, uint fdwOptions);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hwnd, IntPtr hDC);
        
        
        /// <summary>
        /// These ids are compared with Message.Msg, and both methods leave any other message
        /// untouched.
        /// </summary>
        private static int WM_NCPAINT = 0x85;
        private static int WM_ERASEBKGND = 0x14;
        private static int WM_PAINT = 0xf;

        private Color _borderColor = SystemColors.InactiveCaptionText;

        public Color borderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; }
        }

        /// <summary>
        /// 画边框函数
        /// </summary>
        public void DrawBorder(ref Message message,int width, int height)
        {
            if (message.Msg == WM_NCPAINT || message.Msg == WM_ERASEBKGND || message.Msg == WM_PAINT)
            {
                IntPtr hdc = GetDCEx(message.HWnd, (IntPtr)1, 0x21);

                if (hdc != IntPtr.Zero)
                {
                    try
                    {
                        using (Graphics graphic = Graphics.FromHdc(hdc))
                        {
                            // The caller supplies width and height rather than the window, and the
                            // rectangle starts at the DC origin.
                            Rectangle recf = new Rectangle(0, 0, width, height);
                            ControlPaint.DrawBorder(graphic, recf, _borderColor, ButtonBorderStyle.Solid);
                        }

                        message.Result = (IntPtr)1;
                    }
                    finally
                    {
                        // The DC is released only when GetDCEx returned one, even if drawing fails.
                        ReleaseDC(message.HWnd, hdc);
                    }
                }
            }
        }

        /// <summary>
        /// 画必填函数
        /// </summary>
        public void DrawText(ref Message message, int width, int height)
        {
            if (message.Msg == WM_NCPAINT || message.Msg == WM_ERASEBKGND || message.Msg == WM_PAINT)
            {
                IntPtr hdc = GetDCEx(message.HWnd, (IntPtr)1, 0x21); 
                if (hdc != IntPtr.Zero)
                {
                    try
                    {
                        // A new font is created and disposed on every handled message.
                        using (Graphics graphic = Graphics.FromHdc(hdc))
                        using (Font font = new Font("宋体", 9))
                        {
                            // The asterisk sits 12 pixels in from the right and is centred using a
                            // 12-pixel height. For example, width 100 and height 30 give the point
                            // (88, 9).
                            Point p = new Point(width - 12, (height - 12) / 2);
                            graphic.DrawString("*", font, Brushes.Red, p);
                        }
                        message.Result = (IntPtr)1;
                    }
                    finally
                    {
                        ReleaseDC(message.HWnd, hdc);
                    }
                }
            }
        }
    }
}
