/*
 * A TextBox that checks its own text on every change against the format chosen in TextType. When
 * the text fails, it turns the border red, sets isError and writes a message into a shared tip
 * label. TextChanged trims the text, runs the check for the current TextType and calls
 * showTipInfo, which finds the label once by walking up to the enclosing Form and then caches it.
 * The BorderColor setter invalidates the control, and WndProc hands every message, after the
 * native edit control has processed it, to a SolvofenDraw together with the current border color
 * and size. Enter, Leave and EnabledChanged switch the background, and the Get methods convert the
 * text through Convert.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Utils;
using System.Windows.Forms;

namespace PrinoNia
{
    #region 编辑框
    public class DalverexTextBox : TextBox
    {
        #region 组件设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary> 
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DalverexTextBox
            // 
            this.TextChanged += new System.EventHandler(this.DalverexTextBox_TextChanged);
            this.Leave += new System.EventHandler(this.DalverexTextBox_Leave);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DalverexTextBox_KeyPress);
            this.Enter += new System.EventHandler(this.DalverexTextBox_Enter);
            this.EnabledChanged += new System.EventHandler(this.DalverexTextBox_EnabledChanged);
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Selects which branch TextChanged runs; Date never marks an error, so only Number, Int,
        /// Normal, Email, Chinese, Phone and NormalCh can set isError to true.
        /// </summary>
        public enum tType { All, Number, Int, Normal, Email, Date, Chinese, Phone, NormalCh };

        /// <summary>
        /// Set by TextChanged: true after a failed check, false after a passing check, after empty
        /// text or for Date.
        /// </summary>
        public bool isError = false;

        /// <summary>
        /// Cached tip label; it stays null until showTipInfo finds one, so the search repeats on
        /// each call until it succeeds.
        /// </summary>
        Label tipInfo = null;
        SolvofenDraw solvofenDraw = new SolvofenDraw();

        /// <summary>
        /// When false, WndProc also calls DrawText on solvofenDraw; TextChanged itself still
        /// accepts empty text and clears the error.
        /// </summary>
        private bool _IsCanNull = true;
        [Description("是否允许内容为空，默认允许")]
        [DefaultValue(true)]
        public bool IsCanNull
        {
            get { return _IsCanNull; }
            set { _IsCanNull = value; }
        }

        private tType _TextType = tType.All;
        [Description("要求内容的数据类型")]
        [DefaultValue(tType.All)]
        public tType TextType
        {
            get { return _TextType; }
            set { _TextType = value; }
        }

        private bool isTab = true;
        [Description("是否重载Tab为回车")]
        [DefaultValue(true)]
        public bool IsTabToEnter
        {
            get { return isTab; }
            set { isTab = value; }
        }

        /// <summary>
        /// TextChanged sets this to Color.Red on a failed check and back to ControlDarkDark
        /// otherwise; the setter's Invalidate makes the next paint pass through WndProc with the
        /// new color.
        /// </summary>
        private Color _borderColor = SystemColors.ControlDarkDark;
        [Description("文本框的边框颜色")]
        [DefaultValue(typeof(Color), "ControlDarkDark")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        public DalverexTextBox()
        {
            // Double buffering is turned on here; the container constructor skips these styles.
            // UserPaint stays off, as the native edit control paints its own text.
            this.SetStyle(ControlStyles.UserPaint, false);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            
            InitializeComponent();
        }
        public DalverexTextBox(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        protected override void WndProc(ref Message m)
        {
            // The base call comes first, so the native control has processed the message before
            // solvofenDraw receives it with the current width and height.
            base.WndProc(ref m);
            
            //绘制边框
            solvofenDraw.borderColor = _borderColor;
            solvofenDraw.DrawBorder(ref m, this.Width, this.Height);
            if (!this.IsCanNull)
            {
                solvofenDraw.DrawText(ref m, this.Width, this.Height);
            }
        }

        private void DalverexTextBox_TextChanged(object sender, EventArgs e)
        {
            // Assigning the trimmed text raises TextChanged again, which is harmless because the
            // second pass leaves the text unchanged. While the box has focus a trailing space is
            // kept, so words can be typed apart; Leave trims it.
            this.Text = this.Focused ? this.Text.TrimStart() : this.Text.Trim();
            // Empty text is never an error, whatever TextType says: it resets the border, tip and
            // flag and skips every type check.
            if (this.Text == null || this.Text == "")
            {
                BorderColor = SystemColors.ControlDarkDark;
                showTipInfo("");
                isError = false;
                return;
            }
            if (TextType == tType.All)
            {
                
            }
            // Each checked type follows one pattern: a Utils test, then either a red border, a
            // message and isError true, or the default border, a cleared tip and isError false;
            // the tests compare TextType with distinct values, so at most one branch runs.
            if (TextType == tType.Number)
            {
                if (Utils.Utils.IsDouble(this.Text) == false)
                {
                    BorderColor = Color.Red;
                    showTipInfo("的数字格式不正确(支持小数)");
                    isError = true;
                }
                else
                {
                    BorderColor = SystemColors.ControlDarkDark;
                    isError = false;
                    showTipInfo("");
                }
            }
            if (TextType == tType.Int)
            {
                if (Utils.Utils.IsInt(this.Text) == false)
                {
                    BorderColor = Color.Red;
                    showTipInfo("只能输入整数");
                    isError = true;
                }
                else
                {
                    BorderColor = SystemColors.ControlDarkDark;
                    isError = false;
                    showTipInfo("");
                }
            }
            if (TextType == tType.Normal)
            {
                if (Utils.Utils.IsNormal(this.Text) == false)
                {
                    BorderColor = Color.Red;
                    showTipInfo("只能输入数字字母和\"_\"");
                    isError = true;
                }
                else
                {
                    BorderColor = SystemColors.ControlDarkDark;
                    isError = false;
                    showTipInfo("");
                }
            }
            // Date runs no test, so any non-empty text passes.
            if (TextType == tType.Date)
            {
                BorderColor = SystemColors.ControlDarkDark;
                isError = false;
                showTipInfo("");
            }
            if (TextType == tType.Chinese)
            {
                if (Utils.Utils.IsCh(this.Text) == false)
                {
                    BorderColor = Color.Red;
                    showTipInfo("只能输入汉字");
                    isError = true;
                }
                else
                {
                    BorderColor = SystemColors.ControlDarkDark;
                    isError = false;
                    showTipInfo("");
                }
            }
            if (TextType == tType.Email)
            {
                if (Utils.Utils.IsEmail(this.Text) == false)
                {
                    BorderColor = Color.Red;
                    showTipInfo("的邮箱地址格式不正确");
                    isError = true;
                }
                else
                {
                    BorderColor = SystemColors.ControlDarkDark;
                    isError = false;
                    showTipInfo("");
                }
            }
            if (TextType == tType.Phone)
            {
                if (Utils.Utils.IsPhone(this.Text) == false)
                {
                    BorderColor = Color.Red;
                    showTipInfo("只能输入数字和\"-\"");
                    isError = true;
                }
                else
                {
                    BorderColor = SystemColors.ControlDarkDark;
                    isError = false;
                    showTipInfo("");
                }
            }
            if (TextType == tType.NormalCh)
            {
                if (Utils.Utils.IsNormalCh(this.Text) == false)
                {
                    BorderColor = Color.Red;
                    showTipInfo("只能输入字母数字和汉字");
                    isError = true;
                }
                else
                {
                    BorderColor = SystemColors.ControlDarkDark;
                    isError = false;
                    showTipInfo("");
                }
            }
        }

        /// <summary>
        /// While no tip label is known, finds the parent Form and takes its DalverexTxtTipInfo.
        /// </summary>
        private void showTipInfo(string p)
        {
            // The search climbs the parent chain to the first Form, looks only at that Form's
            // direct children and keeps the last CalreNo.DalverexTxtTipInfo among them; controls
            // nested in panels or other containers are not found.
            if (tipInfo == null)
            {
                Control c = this.Parent;
                while (c != null)
                {
                    if (c is Form)
                    {
                        foreach (Control t in c.Controls)
                        {
                            if (t is CalreNo.DalverexTxtTipInfo)
                            {
                                tipInfo = (Label)t;
                            }
                        }
                        // The loop stops at the first Form even when no label was found there, so
                        // an outer form is never searched.
                        break;
                    }
                    c = c.Parent;
                }
            }
            if (tipInfo != null)
            {
                // A non-empty message is prefixed with Tag if it is set, otherwise with Name; for
                // a box named txtAge with type Int, the label reads "txtAge 只能输入整数". An empty
                // message clears the label, and any box sharing it can do this, which erases
                // another box's message.
                if (p.Length > 0)
                {
                    if (this.Tag != null)
                    {
                        tipInfo.Text = this.Tag.ToString() + " " + p;
                    }
                    else
                    {
                        tipInfo.Text = this.Name + " " + p;
                    }
                }
                else
                {
                    tipInfo.Text = "";
                }
            }
        }

        /// <summary>
        /// Convert parses with the current culture and throws FormatException for empty or
        /// non-numeric text, and OverflowException when the value is out of range; isError or the
        /// text should be checked before calling.
        /// </summary>
        public int GetInt32()
        {
            return Convert.ToInt32(this.Text);
        }

        /// <summary>
        /// Same exceptions as GetInt32, for the decimal range and format.
        /// </summary>
        public decimal GetDecimal()
        {
            return Convert.ToDecimal(this.Text);
        }

        /// <summary>
        /// Same exceptions as GetInt32, for double parsing.
        /// </summary>
        public double GetDouble()
        {
            return Convert.ToDouble(this.Text);
        }

        private void DalverexTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A typed single quote is discarded, so it cannot be entered from the keyboard; pasted
            // text does not raise KeyPress and is not filtered here.
            if (e.KeyChar == '\'')
            {
                e.Handled = true;
            }
            // Escape is swallowed here so the text box does not act on it.
            if (e.KeyChar == (char)Keys.Escape)
            {
                e.Handled = true;
            }
        }

        private void DalverexTextBox_Enter(object sender, EventArgs e)
        {
            // Highlights the focused box; Leave and EnabledChanged set the background back to
            // white.
            this.BackColor = Color.FromArgb(200, 226, 234);
        }

        private void DalverexTextBox_Leave(object sender, EventArgs e)
        {
            // When trimming changes the text, TextChanged fires and the check runs again on the
            // trimmed value.
            this.Text = this.Text.Trim();
            this.BackColor = Color.White;
        }

        private void DalverexTextBox_EnabledChanged(object sender, EventArgs e)
        {
            // Resets to white on both enabling and disabling, including when a box is disabled
            // while still highlighted.
            this.BackColor = Color.White;
        }
    }
    #endregion
}
