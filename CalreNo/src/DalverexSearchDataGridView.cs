/*
 * Extends a DataGridView so that editing its first column opens a panel holding a second grid of
 * candidates, placed over the outer grid just below or above the current row. Cell entry and
 * clicks open or close that panel, and the isImageShow flag this keeps decides how ProcessCmdKey
 * treats Enter, Up and Down: with the panel closed these keys move the edit cell, and with it open
 * Up and Down move the candidate selection and Enter calls the Accept delegate. Callers fill the
 * panel through RebingDt and read the chosen row with GetDgvData.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using System.Collections.Generic;

namespace CalreNo
{
    public class DalverexSearchDataGridView : DataGridView
    {
        private IContainer myContainer;
    
        /// <summary>
        /// True while the candidate panel is shown; ShowImage alone sets it and CloseImage alone
        /// clears it, and ProcessCmdKey and RebingDt branch on it.
        /// </summary>
        private Boolean isImageShow = false;

        /// <summary>
        /// Read by the Enter handling right after the Accept delegate returns; nothing in this
        /// class sets it, so Accept's target reports success through IsAcceptSuccess.
        /// </summary>
        private Boolean isAcceptSuccess = false;

        public bool IsAcceptSuccess
        {
            get { return isAcceptSuccess; }
            set { isAcceptSuccess = value; }
        }

        private Boolean allowAccept = true;

        public Boolean AllowAccept
        {
            get { return allowAccept; }
            set { allowAccept = value; }
        }
        private EventHandler accept;

        /// <summary>
        /// Invoked directly, with no null test, on Enter while the panel is shown, so it must be
        /// assigned before the panel can open.
        /// </summary>
        public EventHandler Accept
        {
            get { return accept; }
            set { accept = value; }
        }





        /// <summary>
        /// Inner grid shown inside the popup panel; it fills the panel and lists the candidates
        /// bound by RebingDt.
        /// </summary>
        public DataGridView dgv;
        /// <summary>
        /// Holds dgv, the label and any buttons from SetBtn and SetBtn2; it starts hidden at zero
        /// size and is sized and placed by ShowImage.
        /// </summary>
        private Panel dgvPanel;

        /// <summary>
        /// Raised from the first VisibleChanged that finds the grid visible, after the rows have
        /// been reset to one empty row.
        /// </summary>
        public event EventHandler InitAction;

        /// <summary>
        /// Each call adds the button to the popup panel, and the last button given is the one
        /// SetBtnVisible toggles.
        /// </summary>
        public void SetBtn(Button btn)
        {

            this.btn = btn;

            dgvPanel.Controls.Add(this.btn);


        }

        public void SetBtn2(Button btn)
        {
            this.btn2 = btn;

            dgvPanel.Controls.Add(this.btn2);

        }

        /// <summary>
        /// Shows or hides the label and both buttons together, so SetBtn and SetBtn2 must both have
        /// been called first; shown buttons are raised above the grid that fills the panel.
        /// </summary>
        public void SetBtnVisible(bool visible)
        {
            lab.Visible = visible;

            this.btn.Visible = visible;

            this.btn2.Visible = visible;

            if (visible)
            {
                this.btn.BringToFront();
                this.btn2.BringToFront();
            }
            
        }

        public List<string> NowNameList = new List<string>();



        private Button btn;
        private Button btn2;
        private Label lab;

        private String labText = "";
        public String LabText
        {
            get { return labText; }
            set { labText = value;
            // The text is kept in labText as well as shown on the label.
            if (lab != null)
            {
                lab.Text = value;
            }
            }
        }

        /// <summary>
        /// Popup width in pixels, applied at each ShowImage; the height is always four row heights.
        /// </summary>
        private int imagePanelWidth = 450;

        private System.ComponentModel.IContainer components = null;



        /// <summary>
        /// Builds the popup through the container constructor, in a container of its own.
        /// </summary>
        public DalverexSearchDataGridView()
            : this(new Container())
        {
        }

        public DalverexSearchDataGridView(IContainer container)
        {
            // Registering with the container means disposing the container also disposes this
            // grid.
            container.Add(this);

            InitializeComponent();

            this.myContainer = container;


            #region 初始化Dgv


            // The inner grid selects one whole row at a time, hides its headers and can be edited
            // only from code, so the user just picks a candidate.
            this.dgv = new DataGridView();
            this.dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dgv.Dock = DockStyle.Fill;
            this.dgv.MultiSelect = false;
            this.dgv.AllowUserToResizeColumns = false;
            this.dgv.AllowUserToResizeRows = false;
            this.dgv.RowHeadersVisible = false;
            this.dgv.ColumnHeadersVisible = false;
            this.dgv.AllowUserToAddRows = false;
            this.dgv.GridColor = Color.AliceBlue;
            this.dgv.BackgroundColor = Color.AliceBlue;
            this.dgv.DataSource = null;
            // Under Mono the first binding otherwise makes the form's BindingContext, which rebinds
            // this grid too and moves its current cell to the first row.
            this.dgv.BindingContext = new BindingContext();
            this.dgv.DefaultCellStyle.BackColor = Color.FromArgb(189, 214, 247);


            this.dgv.Leave += SearchDgv_Leave;
            this.dgv.CellDoubleClick += Dgv_RowDoubleClick;


            this.lab = new Label();
            this.lab.Visible = false;
            this.lab.Location = new Point(5, 5);
            this.lab.Size = new System.Drawing.Size(400, 80);
            this.lab.BackColor = Color.AliceBlue;
            this.lab.ForeColor = Color.DarkRed;
            
            lab.BringToFront();

            this.dgvPanel = new Panel();
            this.dgvPanel.Visible = false;
            this.dgvPanel.Size = new System.Drawing.Size(0, 0);
            this.dgvPanel.Controls.Add(this.lab);

            this.dgv.BringToFront();

            this.dgvPanel.Controls.Add(this.dgv);

            #endregion


        }


        /// <summary>
        /// Clicking a cell starts editing it when editable, and keeps the popup open only on an
        /// editable first-column cell.
        /// </summary>
        private void DalverexSearchDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {

            CurrentCellEdit();
            if (CurrentCell.ColumnIndex == 0 && CurrentCell.ReadOnly == false)
            {
                ShowImage();

            }
            else
            {
                CloseImage();
            }
        }

        /// <summary>
        /// 设置单元格编辑模式
        /// </summary>
        private void CurrentCellEdit()
        {


            // BeginEdit(true) selects all of the cell's text, so typing replaces it.
            if (CurrentCell.ReadOnly == false && CurrentCell.IsInEditMode == false)
            {
                BeginEdit(true);
            }
        }


        /// <summary>
        /// Moves the current cell step cells in the flag's direction and starts editing there. A
        /// hidden target retries the move with step one larger, skipping hidden columns. A
        /// read-only target is still made current, and an arrow keystroke is sent so ProcessCmdKey
        /// moves on again, stepping over read-only cells one at a time. Any exception, such as an
        /// out-of-range row index, which throws before the cell moves, is swallowed and the current
        /// cell stays put.
        /// </summary>
        public void MoveCurrentCellAndEdit(CurrentCellMoveFlag flag, int step)
        {

            int column = CurrentCellAddress.X;
            int row = CurrentCellAddress.Y;

            try
            {


                if (flag == CurrentCellMoveFlag.LEFT)
                {
                    if (column - step >= 0)
                    {
                        column -= step;
                    }
                    else
                    {
                        // Past the first column, LEFT wraps to the end of the row before, counting
                        // on from its last column. With 5 columns and step 1, row 3 column 0 goes to
                        // row 2 column 4.
                        row -= 1;
                        column += Columns.Count - step;
                    }


                }
                else if (flag == CurrentCellMoveFlag.RIGHT)
                {
                    if (column + step < Columns.Count)
                    {
                        column += step;
                    }
                    else
                    {
                        // Past the last column, RIGHT wraps to the start of the next row.
                        row += 1;
                        // With 5 columns and step 2 from column 4, column becomes 4 + 2 - 5 = 1 on
                        // the next row.
                        column += step - Columns.Count;
                    }


                }
                else if (flag == CurrentCellMoveFlag.UP)
                {


                    // UP and DOWN keep the column; a row off either end makes the Rows indexer
                    // below throw into the catch.
                    row -= step;


                }
                else if (flag == CurrentCellMoveFlag.DOWN)
                {
                    row += step;

                }

                // Each retry recomputes from CurrentCellAddress, which has not moved yet, so step
                // 2 jumps two cells from the starting cell.
                if (!Rows[row].Cells[column].Visible)
                {
                    MoveCurrentCellAndEdit(flag, step+1);
                    return;
                }



                // Makes the target current without validating the old cell, then ClearSelection
                // leaves only that cell selected.
                SetCurrentCellAddressCore(column, row, false, false, false);
                ClearSelection(column, row, true);

                if (CurrentCell.ReadOnly == false && CurrentCell.IsInEditMode == false && CurrentCell.Visible==true)
                {
                    this.BeginEdit(true);
                }
                else
                {
                    // The sent arrow arrives as a fresh key and goes through ProcessCmdKey, so the
                    // move repeats from the new cell.
                    if (flag == CurrentCellMoveFlag.RIGHT)
                    {
                        SendKeys.Send("{Right}");
                    }
                    else if (flag == CurrentCellMoveFlag.LEFT)
                    {
                        SendKeys.Send("{Left}");
                    }
                    else if (flag == CurrentCellMoveFlag.UP)
                    {
                        SendKeys.Send("{UP}");
                    }
                    else if (flag == CurrentCellMoveFlag.DOWN)
                    {
                        SendKeys.Send("{DOWN}");
                    }


                }

            }
            catch
            {
                


            }





        }


        public enum CurrentCellMoveFlag
        {
            UP = 0,
            DOWN = 1,
            LEFT = 2,
            RIGHT = 3
        }



        public int ImagePanelWidth
        {
            get { return imagePanelWidth; }
            set { imagePanelWidth = value; }
        }

        /// <summary>
        /// Sizes the popup to ImagePanelWidth by four row heights and places it at the grid's left
        /// edge. With room for four rows below the current cell's top it sits just under the
        /// current row; otherwise it ends at that row's top. With a 300-pixel grid, 23-pixel rows
        /// and the cell at Y 250, only 50 pixels remain, so the panel goes to Y 250 - 92 = 158.
        /// </summary>
        public void ShowImage()
        {
           
            int panelMoveX = 0;
            int panelMoveY = 0;


            if (CurrentCell.ReadOnly == false)
            {
            
                {
                    Rectangle rect;
                    rect = GetCellDisplayRectangle(CurrentCell.ColumnIndex, CurrentCell.RowIndex, false);

                    this.dgvPanel.Size = new System.Drawing.Size(imagePanelWidth, CurrentRow.Height * 4);

                    if (this.Height - rect.Y < CurrentRow.Height * 4)
                    {
                        panelMoveY += (rect.Y - 4 * CurrentRow.Height);
                    }
                    else
                    {
                        panelMoveY += (rect.Y + CurrentRow.Height);
                    }




                    this.dgvPanel.Visible = true;
                    this.dgvPanel.Location = new Point(panelMoveX, panelMoveY);

                    // The panel is a child of this grid, so its location is in the grid's client
                    // coordinates, the same ones GetCellDisplayRectangle returns.
                    this.Controls.Add(this.dgvPanel);
                    this.dgvPanel.BringToFront();

                    isImageShow = true;


                }
            }
        }

        /// <summary>
        /// Hides the panel but keeps it among the grid's controls, so a later ShowImage only
        /// reshows and moves it.
        /// </summary>
        public void CloseImage()
        {
            if (this.dgvPanel != null)
            {
                this.dgvPanel.Visible = false;
                isImageShow = false;
            }
        }


        private void SearchDgv_Leave(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Opens the popup first if it is closed, then binds the table to the inner grid; ShowImage
        /// does nothing on a read-only current cell, so the table can then be bound into a hidden
        /// panel.
        /// </summary>
        public void RebingDt(DataTable dt)
        {
            if (!isImageShow)
            {
                ShowImage();
            }
            this.dgv.DataSource = dt;
        }

        /// <summary>
        /// Both overloads read the first selected candidate row, so at least one row must be
        /// selected; this one returns the value as text, the other the raw value by column name.
        /// </summary>
        public String GetDgvData(int colnum)
        {
            return this.dgv.SelectedRows[0].Cells[colnum].Value.ToString();
        }
        public Object GetDgvData(String colName)
        {
            return this.dgv.SelectedRows[0].Cells[colName].Value;
        }



        [Description("当分类节点被单击时")]
        public event EventHandler OnItemAdd;


        /// <summary>
        /// Returning true marks a key as handled, so the grid's own navigation does not also run.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys KeyData)
        {
            int x;

            if (KeyData == Keys.Return)
            {

                // With the popup closed, Enter acts like Right and moves to the next cell.
                if (!isImageShow)
                {
                    MoveCurrentCellAndEdit(CurrentCellMoveFlag.RIGHT, 1);
                    return true;
                }
                else
                {
                    // The Accept target checks the selected candidate and sets IsAcceptSuccess;
                    // only on success is the popup closed and the cell advanced.
                    Accept(new object(), new EventArgs());

                    if (isAcceptSuccess == true)
                    {
                        CloseImage();

                        // On the last row an empty row is appended and the view scrolled so the
                        // current row is at the top, ready for the next entry.
                        if (CurrentCell.RowIndex == Rows.Count - 1)
                        {
                            Rows.Add();
                            FirstDisplayedScrollingRowIndex = CurrentCell.RowIndex;
                        }


                        MoveCurrentCellAndEdit(CurrentCellMoveFlag.RIGHT, 1);

                        if (this.OnItemAdd != null)
                        {
                            OnItemAdd(new object(), new EventArgs());
                        }

                    }

                    return true;
                }
            }
            else if (KeyData == Keys.Right)
            {

                MoveCurrentCellAndEdit(CurrentCellMoveFlag.RIGHT, 1);
                return true;
            }
            else if (KeyData == Keys.Left)
            {

                MoveCurrentCellAndEdit(CurrentCellMoveFlag.LEFT, 1);
                return true;
            }

            else if (KeyData == Keys.Up)
            {
                if (!isImageShow)
                {
                    MoveCurrentCellAndEdit(CurrentCellMoveFlag.UP, 1);
                    return true;
                }
                else
                {

                    // Moves the candidate selection one row up; on the first row x - 1 is -1, so
                    // the scroll is wrapped in a try and an out-of-range value leaves the view as
                    // it was.
                    if (dgv.Rows.Count > 0)
                    {
                        x = dgv.SelectedRows[0].Index;
                        if (x > 0)
                        {
                            dgv.Rows[x - 1].Selected = true;
                            dgv.CurrentCell = dgv.Rows[x - 1].Cells[0];
                        }
                        try
                        {
                            dgv.FirstDisplayedScrollingRowIndex = x - 1;
                        }
                        catch
                        {
                        }
                    }
                    return true;
                }
            }
            else if (KeyData == Keys.Down)
            {

                if (!isImageShow)
                {
                    MoveCurrentCellAndEdit(CurrentCellMoveFlag.DOWN, 1);
                    CurrentCellEdit();
                    return true;
                }
                else
                {

                    // Moves the candidate selection down and scrolls so the row just left is at
                    // the top.
                    if (dgv.Rows.Count > 0)
                    {

                        x = dgv.SelectedRows[0].Index;
                        if (dgv.Rows.Count - 1 > x)
                        {
                            dgv.Rows[x + 1].Selected = true;
                            dgv.CurrentCell = dgv.Rows[x + 1].Cells[0];
                        }
                        dgv.FirstDisplayedScrollingRowIndex = x;
                    }

                    return true;
                }

            }
            else if (KeyData == Keys.Escape)
            {
                // Escape closes the popup and is still passed on to the base key handling.
                CloseImage();
                return base.ProcessCmdKey(ref msg, KeyData);
            }
            else
            {
                return base.ProcessCmdKey(ref msg, KeyData);

            }
         

        }


        /// <summary>
        /// Set after the first complete reset on becoming visible, so later shows keep the rows
        /// already entered.
        /// </summary>
        private bool isInited = false;
        /// <summary>
        /// 当面板显示的时候，新增一行空白行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DalverexSearchDataGridView_VisibleChanged(object sender, EventArgs e)
        {
            // Each time the grid becomes visible, the last row's first cell is made current and
            // put into edit, but the rows are reset to one empty row and InitAction raised only
            // while isInited is false. If any of that throws, isInited stays false and the reset
            // is tried again on the next show.
            if(this.Visible)
            {

                if (!isInited)
                {
                    try
                    {
                        this.NowNameList.Clear();
                        this.Focus();
                        Rows.Clear();
                        Rows.Add();
                        if (InitAction != null)
                        {
                            
                            InitAction(sender, e);
                           
                        }
                        isInited = true;


                    }
                    catch
                    {
                    }
                }

                if (Rows.Count > 0)
                {
                    Rows[Rows.Count - 1].Selected = true;
                    SetCurrentCellAddressCore(0, Rows.Count - 1, false, false, false);
                    SetSelectedCellCore(0, Rows.Count - 1, true);

                    CurrentCell = SelectedCells[0];
                    BeginEdit(true);
                 
                }
               


            }
        }



        /// <summary>
        /// Puts the last row's first cell into edit like the end of the VisibleChanged handler, but
        /// only when that cell is editable and not already editing.
        /// </summary>
        public void SetCurrentRowInLast()
        {
            if (Rows.Count > 0)
            {
                // Mono keeps earlier rows selected beside the last one unless cleared.
                ClearSelection();
                Rows[Rows.Count - 1].Selected = true;
                SetCurrentCellAddressCore(0, Rows.Count - 1, false, false, false);
                SetSelectedCellCore(0, Rows.Count - 1, true);

                CurrentCell = SelectedCells[0];
                CurrentCellEdit();

            }
        }

        /// <summary>
        /// Sends an Enter keystroke to whichever control has focus, the same key that accepts a
        /// candidate in ProcessCmdKey.
        /// </summary>
        private void Dgv_RowDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            SendKeys.Send("{Enter}");
        }

        public void SendEnter()
        {
            SendKeys.Send("{Enter}");
        }



        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it has been set and managed disposal was requested.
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
            // DalverexSearchDataGridView
            // 
            this.AllowUserToAddRows = false;
            this.AllowUserToResizeColumns = false;
            this.AllowUserToResizeRows = false;
            this.GridColor = System.Drawing.SystemColors.Control;
            this.MultiSelect = false;
            this.RowHeadersVisible = false;
            this.RowTemplate.Height = 23;
            this.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DalverexSearchDataGridView_CellClick);
            this.CurrentCellDirtyStateChanged += new System.EventHandler(this.DalverexSearchDataGridView_CurrentCellDirtyStateChanged);
            this.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.DalverexSearchDataGridView_CellEnter);
            this.VisibleChanged += new System.EventHandler(this.DalverexSearchDataGridView_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Entering an editable first-column cell opens the popup; entering any other cell closes
        /// it.
        /// </summary>
        private void DalverexSearchDataGridView_CellEnter(object sender, DataGridViewCellEventArgs e)
        {

            if (CurrentCell.ColumnIndex == 0 && CurrentCell.ReadOnly == false)
            {
                ShowImage();

            }
            else
            {

                CloseImage();
            }
        }

        private void DalverexSearchDataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Commits each change at once, so the cell's value updates while it is still being
            // edited, not only when the cell is left.
            if (IsCurrentCellDirty)
            {
                CommitEdit(DataGridViewDataErrorContexts.CurrentCellChange);
            }
        }

       
    }
}
