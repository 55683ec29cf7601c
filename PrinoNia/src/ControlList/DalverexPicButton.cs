/*
 * A user control that shows one image at a time as its background and swaps it on mouse events:
 * entering shows the hover image, pressing shows the click image and leaving shows the leave
 * image. Every swap goes through ChangeImage, which also resizes the control to that image's size.
 * The default image is applied when it is set and again on Load.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ControlList
{
    public class DalverexPicButton : UserControl
    {
        /********************声明变量**************************/
        private System.ComponentModel.IContainer components = null;
        public bool IsClicked = false;
        //鼠标位于按钮范围外一般背景色
        private Image defaultImage;
        //鼠标位于按钮上方时背景色
        private Image mouseOnImage;
        //鼠标离开按钮时背景色
        private Image mouseLeaveImage;
        //鼠标位于按钮正上方,单击时的颜色
        private Image mouseOnClickImage;
        //按钮的enable属性被设置为false时的颜色
        private Image buttonEnabledFalseImage;
        //释放资源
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
            // 
            // DalverexPicButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DalverexPicButton";
            this.Load += new System.EventHandler(this.DalverexPicButton_Load);
            this.MouseLeave += new System.EventHandler(this.DalverexPicButton_MouseLeave);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DalverexPicButton_MouseDown);
            this.MouseEnter += new System.EventHandler(this.DalverexPicButton_MouseEnter);
            this.ResumeLayout(false);
        }
        public Image DefaultImage
        {
            get { return defaultImage; }
            set
            {
                defaultImage = value;
                // Applied at once, so the control takes this image's size even before Load fires.
                ChangeImage(defaultImage);
            }
        }
        public Image MouseOnImage
        {
            get { return mouseOnImage; }
            set { mouseOnImage = value;  }
        }

        public Image MouseLeaveImage
        {
            get { return mouseLeaveImage; }
            set { mouseLeaveImage = value;}
        }

        public Image MouseOnClickImage
        {
            get { return mouseOnClickImage; }
            set { mouseOnClickImage = value;}
        }

        public Image ButtonEnabledFalseImage
        {
            get { return buttonEnabledFalseImage; }
            set { buttonEnabledFalseImage = value; }
        }

        public DalverexPicButton()
        {
            InitializeComponent();
            // User painting, double buffered and done entirely in WM_PAINT, lets the background
            // image be swapped without a separate erase pass that could flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        private void DalverexPicButton_Load(object sender, EventArgs e)
        {
            ChangeImage(defaultImage);
        }

        private void ChangeImage(Image image)
        {
            // Null means no image was set for this state, so the previous picture and size stay;
            // for example, with no MouseOnImage set, hovering keeps the default image.
            if (image != null)
            {
                this.Width = image.Width;
                this.Height = image.Height;
                this.BackgroundImage = image;
            }
        }

        private void DalverexPicButton_MouseEnter(object sender, EventArgs e)
        {
            ChangeImage(mouseOnImage);
        }

        private void DalverexPicButton_MouseDown(object sender, MouseEventArgs e)
        {
            // No handler restores another image on release, so the click image stays until the
            // pointer leaves.
            ChangeImage(mouseOnClickImage);
        }

        private void DalverexPicButton_MouseLeave(object sender, EventArgs e)
        {
            ChangeImage(mouseLeaveImage);
        }
    }
}
