/*
 * Keeps a DataGridView in edit mode: every selection change and every key release start editing
 * the current cell with its text selected, and Enter is turned into Tab.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CalreNo
{
    public class Vasuneditdgv : DataGridView
    {
        private System.ComponentModel.IContainer components = null;


        public Vasuneditdgv()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Registers the grid with the given container so it is disposed along with it.
        /// </summary>
        public Vasuneditdgv(IContainer container)
        {
            container.Add(this);

            InitializeComponent();

          


        }

        /// <summary>
        /// Any exception from BeginEdit is swallowed, and the selection change then goes without an
        /// edit.
        /// </summary>
        private void Vasuneditdgv_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                base.BeginEdit(true);
            }
            catch
            {
            }
        }

 
        private void Vasuneditdgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Enter is swallowed and a Tab keystroke sent instead, so Enter moves on the way Tab does.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {


            switch (keyData)
            {
                case Keys.Return:
                    {
                        SendKeys.Send("{tab}");
                        return true;
                    }
                default:
                    {
                        return base.ProcessCmdKey(ref msg, keyData);

                    }
            }
            
        }

        /// <summary>
        /// Restarts editing the current cell after every key release, whichever key it was.
        /// </summary>
        private void Vasuneditdgv_KeyUp(object sender, KeyEventArgs e)
        {
           
            base.BeginEdit(true);

           
        }



        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // Vasuneditdgv
            // 
            this.RowTemplate.Height = 23;
            this.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.Vasuneditdgv_CellValueChanged);
            this.SelectionChanged += new System.EventHandler(this.Vasuneditdgv_SelectionChanged);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Vasuneditdgv_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

     

    }
}
