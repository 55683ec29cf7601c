/*
 * A label that briefly pulses its font size whenever it is given non-empty text. Setting Text
 * starts a background thread running ChangeFontSize, and a static lock shared by every instance
 * makes these pulses run one after another. Each size step goes through SetFontSize, which hands
 * the change to the UI thread when needed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace CalreNo
{
    public class DalverexTxtTipInfo : Label
    {
        Thread thread = null;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Static, so pulses started by all labels of this type queue behind each other instead of
        /// overlapping.
        /// </summary>
        public static Object Locker = new Object();

        public DalverexTxtTipInfo()
            : base()
        {
            InitializeComponent();
        }

        public override String Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                // Clearing the text updates it without animating.
                if (base.Text != "")
                {
                    thread = new Thread(new ThreadStart(ChangeFontSize));
                    thread.Start();
                }
            }
        }
        private void ChangeFontSize()
        {
            lock (Locker)
            {
                float i;
                // Each step adds i to the current size, so the font grows by 0+0.2+0.4+0.6+0.8+1.0
                // = 3 points, about 10 ms per step.
                for (i = 0; i < 1.2; i += 0.2f)
                {
                    SetFontSize(Font.Size + i);
                    Thread.Sleep(10);
                }
                // Subtracting a falling series that starts at 1 brings the size back down by
                // roughly the same amount.
                for (i = 1; i > 0.2; i -= 0.2f)
                {
                    SetFontSize(Font.Size - i);
                    Thread.Sleep(10);
                }
                Thread.CurrentThread.Abort();
            }
        }

        /// <summary>
        /// Sets the font on the thread that owns the label's window, once it has one. A step that
        /// finds the window closed meanwhile is dropped.
        /// </summary>
        private void SetFontSize(float size)
        {
            if (IsHandleCreated && InvokeRequired)
            {
                try
                {
                    Invoke(new Action<float>(SetFontSize), size);
                }
                catch (InvalidOperationException)
                {
                }
            }
            else
            {
                Font = new Font(Font.FontFamily, size);
            }
        }
        /// <summary>
        /// Adding the label to the container lets the container dispose it.
        /// </summary>
        public DalverexTxtTipInfo(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);

        }
    }
}
