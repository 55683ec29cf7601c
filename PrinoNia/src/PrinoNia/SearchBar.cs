/*
 * A TextBox that drops down a panel holding a read-only grid of matches, which the host fills
 * through dgvRebing. Typing text shows the panel next to the box on its form, and clearing the
 * text hides it. Up and Down move a single selected row. Enter or a double-click raises Accept,
 * and the handler reads the chosen row through getDgvSelectedData. When the box is left empty, it
 * shows a gray guide word, which is removed again when the box is entered.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using CalreNo;

namespace PrinoNia
    {
    public class SearchBar : System.Windows.Forms.TextBox
    {
        //基本控件
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the box's own events; both constructors reach this call before the grid and panel
        /// exist.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Enter += new EventHandler(SearchBar_Enter);          
            this.Leave += new EventHandler(SearchBar_Leave);
            this.KeyPress += new KeyPressEventHandler(SearchBar_KeyPress);
            this.TextChanged += new EventHandler(SearchBar_TextChanged);
            this.KeyDown += new KeyEventHandler(SearchBar_KeyDown);      
            this.ResumeLayout(false);

        }

        //函数实现
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The container passed to the constructor, which the box adds itself to.
        /// </summary>
        private System.ComponentModel.IContainer myContainer;
        /// <summary>
        /// Builds the grid and panel through the container constructor, in a container of its own.
        /// </summary>
        public SearchBar()
            : this(new Container())
        {
        }

        //设置DataGridView
        DataGridView dgv;

        //DataGridView实现方案
        Panel dgvPanel;
        /// <summary>
        /// The Accept property reads and writes this same delegate, so subscribing through either
        /// one has the same effect.
        /// </summary>
        public EventHandler accept;
        //提示信息
        string guideWord = "请输入要查询的内容";
        /// <summary>
        /// Set after an Accept handler runs, to the box text as it stands at that point.
        /// </summary>
        string tmpText = "";
        public EventHandler Accept
        {
            get { return accept; }
            set { accept = value; }
        }
        /// <summary>
        /// Sets up the grid to fill the panel and to allow whole-row, single-row selection only,
        /// with no editing, resizing, added rows or headers. The panel starts hidden at 300 by 150.
        /// </summary>
        public SearchBar(IContainer container)
        {
            InitializeComponent();
            myContainer = container;
            
            container.Add(this);
            
            dgv = new DataGridView();
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.EditMode = DataGridViewEditMode.EditProgrammatically;
            dgv.Dock = DockStyle.Fill;
            dgv.MultiSelect = false;
            dgv.AllowUserToResizeColumns = false;
            dgv.AllowUserToResizeRows = false;
            dgv.RowHeadersVisible = false;
            dgv.GridColor = Color.White;
            dgv.AllowUserToAddRows = false;
            dgv.ColumnHeadersVisible = false;

            dgv.DataSource = null;
            dgv.Leave += new EventHandler(SearchBarDgv_Leave);
            dgv.CellDoubleClick += new DataGridViewCellEventHandler(Dgv_RowDoubleClick);
            dgv.KeyPress += new KeyPressEventHandler(dgvKeyPress);
            dgv.KeyDown += new KeyEventHandler(dgvKeyDown);
            dgv.BackgroundColor = Color.White;
            dgvPanel = new Panel();
            dgvPanel.Visible = false;
            dgvPanel.Size = new System.Drawing.Size(300, 150);
            dgvPanel.Controls.Add(dgv);
            showType = "down";

        }//放入控件容器

        //dgv的键盘事件         
        private void dgvKeyPress(Object sender, KeyPressEventArgs e)
        {
            
        }
        /// <summary>
        /// 获得dgv的记录行数
        /// </summary>
        /// <returns>dgv记录行数</returns>
        public int GetDgvRowsCount()
        {
            // Because AllowUserToAddRows is off, this count holds no blank new-row placeholder.
            return dgv.Rows.Count;
        }
        private void dgvKeyDown(Object sender, KeyEventArgs e)
        {
            // On this path the text is cleared before Accept runs, so the handler sees an empty
            // box and must read the choice from the grid.
            if (e.KeyData == Keys.Return)
            {
                e.Handled = true;
                this.Text = "";
                if (Accept != null)
                {
                    Accept(sender, e);
                }
                tmpText = this.Text;
            }
            else if (e.KeyData == Keys.Escape)
            {
                e.Handled = true;
                // Escape returns focus to the box before the panel is hidden.
                this.Focus();
                closeImage();
            }
        }
        /// <summary>
        /// 重新绑定dgv的数据源
        /// </summary>
        /// <param name="dt"></param>
        public void dgvRebing(DataTable dt)
        {
            dgv.DataSource = dt;
        }
        /// <summary>
        /// 获取选择的列值
        /// </summary>
        /// <param name="colum">列索引</param>
        /// <returns>选择列的值</returns>
        public Object getDgvSelectedData(int colum)
        {
            if (dgv.SelectedRows.Count > 0)
            {
                // With FullRowSelect and MultiSelect off, at most one row is selected. With none
                // selected, the box text is returned instead.
                return dgv[colum, dgv.SelectedRows[0].Index].Value;
            }
            return this.Text;
        }
        /// <summary>
        /// 获取选择的列值
        /// </summary>
        /// <param name="colum">列名</param>
        /// <returns>选择列的值</returns>
        public Object getDgvSelectedData(String colum)
        {
            if (dgv.SelectedRows.Count > 0)
            {
                return dgv.SelectedRows[0].Cells[colum].Value;
            }
            return this.Text;
        }
        /// <summary>
        /// 显示
        /// </summary>
        private void showImage()
        {
            // Adds up the Location of each control from the box upward, stopping at the first
            // Form, which gives the box's position in the form's client area. A non-Form cast
            // throws and moves the walk up. A null parent casts without error, so a box with no
            // Form ancestor ends the walk with ctTemp null, and the Add below fails inside its
            // try.
            int x = 0;
            int y = 0;        
            Control ctTemp = this;
            while (true)
            {
                    try
                    {
                        Form ft = (Form)ctTemp;
                        break;
                    }
                    catch
                    {
                        x += ctTemp.Location.X;
                        y += ctTemp.Location.Y;
                        ctTemp = ctTemp.Parent;
                    }                
            }
            
            // Example: a box at (20,200), 120 wide and 25 high. "down" places the panel at
            // (140,200), to the right with the tops aligned. "up" gives (140,75), so the bottoms
            // align. "special" gives (20,225), directly below the box and as wide as it. Any other
            // value leaves the panel over the box.
            switch (ShowType)
            {
                case "up":
                    y -= (dgvPanel.Height - this.Height);
                    x += this.Width;
                    break;
                case "down":
                    x += this.Width;
                    break;
                case "special":
                    y += this.Height;
                    dgvPanel.Width = this.Width;
                    break;
                default:
                    break;
            }
           
            dgvPanel.Visible = true;
            dgvPanel.Location = new Point(x, y);
            try
            {
                // The panel joins the form's own controls, and BringToFront draws it above the
                // controls already there.
                ctTemp.Controls.Add(dgvPanel);
                dgvPanel.BringToFront();
            }
            catch
            {
            }
        }
        /// <summary>
        /// 关闭
        /// </summary>
        private void closeImage()
        {
            if (dgvPanel != null)
            {
                dgvPanel.Visible = false;
            }
        }

        /// <summary>
        /// 查询下拉框是否显示
        /// </summary>
        public bool IsShow
        {
            get
            {
                return dgvPanel.Visible;
            }
        }

        //文本改变
        private void SearchBar_TextChanged(Object sender, EventArgs e)
        {
            // The panel is shown only when it is hidden, so later keystrokes do not reposition or
            // re-add it.
            if (this.Text == "")
            {
                closeImage();
            }
            else
            {
                if (!dgvPanel.Visible)
                {
                    showImage();
                }
            }

        }
        //搜索框的键盘事件
        private void SearchBar_KeyDown(Object sender, KeyEventArgs e)
        {
            // Only the keys handled below are kept from the box; the others still edit and move.
            e.Handled = e.KeyData == Keys.Return || e.KeyData == Keys.Down || e.KeyData == Keys.Up || e.KeyData == Keys.Escape;
            //回车
            if (e.KeyData == Keys.Return)
            {
                // Unlike the grid's Enter path, the handler here still sees the typed text.
                // Clearing the text afterwards hides the panel through TextChanged. With no Accept
                // handler, Enter does nothing beyond being marked handled.
                if (Accept != null)
                {
                   
                    Accept(sender, e);

                    tmpText = this.Text;
                    this.Text = "";
                }
            }
            //方向键下
            else if (e.KeyData == Keys.Down)
            {
                // SelectedRows[0] requires a selected row whenever the grid has rows. Example:
                // with 5 rows and row 4 selected, 4 is not less than 4, so the selection stays
                // put. The new row is scrolled to the top of the view.
                if (dgv.Rows.Count > 0)
                {
                    int selectIndex = dgv.SelectedRows[0].Index;
                    if (dgv.Rows.Count-1 > selectIndex)
                    {
                       
                        // Mono keeps the old row selected beside the new one unless cleared.
                        dgv.ClearSelection();
                        dgv.Rows[selectIndex + 1].Selected = true;
                        dgv.FirstDisplayedScrollingRowIndex = selectIndex + 1;
                    }
                }
            }
            //方向键上
            else if (e.KeyData == Keys.Up)
            {
                if (dgv.Rows.Count > 0)
                {
                    int selectIndex = dgv.SelectedRows[0].Index;
                    // The selection stops at row 0.
                    if (selectIndex > 0)
                    {
                        dgv.ClearSelection();
                        dgv.Rows[selectIndex - 1].Selected = true;
                        dgv.FirstDisplayedScrollingRowIndex = selectIndex - 1;
                    }
                }
            }
            //ESC键
            else if (e.KeyData == Keys.Escape)
            {
                closeImage();
            }

        }

        private void Dgv_RowDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Fires for a double-click on any cell. As with Enter in the box, the handler sees the
            // text before it is cleared.
            if (Accept != null)
            {
                Accept(sender, e);
            }
            tmpText = this.Text;
             this.Text = "";
        }

        /// <summary>
        /// 提示信息
        /// </summary>
        public string GuideWord
        {
            get { return guideWord; }
            set { guideWord = value; }
        }
        /// <summary>
        /// The values "up", "down" and "special" are recognised by showImage; the constructor sets
        /// "down".
        /// </summary>
        String showType;
        /// <summary>
        /// 获取或设置显示的方式
        /// </summary>
        public String ShowType
        {
            get { return showType; }
            set { showType = value; }
        }
        private void SearchBar_Leave(Object sender, EventArgs e)
        {
           
            try
            {
                // Focus moving into the grid or panel keeps the panel open. Under Mono the grid is
                // not focused yet when Leave runs, but is already the form's active control.
                if (!dgv.Focused && !dgvPanel.Focused && FindForm().ActiveControl != dgv)
                {
                    if (this.Text == "")
                    {
                        this.ForeColor = Color.Gray;
                        // Setting the guide word raises TextChanged, which reopens the panel, so
                        // the closeImage call below must come after this assignment.
                        this.Text = guideWord;
                    }
                    closeImage();
                }
            }
            catch (Exception ee)
            {
                // Any exception is shown in a message box; for example, FindForm returns null when
                // the box is not on a form.
                MessageBox.Show(ee.ToString());
            }
        }
        private void SearchBar_Enter(Object sender, EventArgs e)
        {
            this.ForeColor = Color.Black;
            // Clearing the guide word raises TextChanged with empty text, which hides the panel.
            if (this.Text == guideWord)
            {
                this.Text = "";
            }
            // The panel reopens only when there are rows to show and real text in the box.
            if (dgv != null && dgv.Rows.Count > 0 && this.Text!="")
            {
                showImage();

            }
        }
        //dgv的leave事件
        private void SearchBarDgv_Leave(Object sender, EventArgs e)
        {
            // The panel stays open if focus returned to the box.
            if(!this.Focused && !dgv.Focused)
            closeImage();
        }
        //防止键盘蜂鸣
        private void SearchBar_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled in KeyDown does not stop the KeyPress that follows, so Enter and
            // Escape are handled here too. Keys.Escape has the same value, 27, as the escape
            // character.
            if (e.KeyChar == '\r' || e.KeyChar == (char)Keys.Escape)
            {
                e.Handled = true;
            }

        }

        /// <summary>
        /// 设置是否显示列
        /// </summary>
        ///
        ///<param name="colStr">列名</param>
        ///
        ///<param name="visible">true：显示 false：隐藏</param>
        public void SerColHidden(string colStr, bool visible)
        {
            if (dgv != null)
            {
                // colStr must name a column of the current binding; an unknown name yields no
                // column to set.
                dgv.Columns[colStr].Visible = visible;
            }
        }
        /// <summary>
        ///清空dgv记录
        /// </summary>
        public void ClearDgvRows()
        {
            if (dgv != null)
            {
                // A grid bound through dgvRebing is emptied by dropping its table; Rows.Clear
                // would throw InvalidOperationException.
                dgv.DataSource = null;
                // Then removes any rows that were added directly rather than through binding.
                dgv.Rows.Clear();
            }
        }
    }
}
