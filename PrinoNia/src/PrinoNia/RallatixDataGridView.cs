/*
 * A DataGridView preset for read-only display of DataTables with single full-row selection, where
 * the first column can be hidden. DtDataSource binds a table only when it has rows and otherwise
 * unbinds, and the DataSourceHiddenFirstCol property stores a table and binds it that way. The Get
 * methods read cell values by position, from the selected row by index, or by column name, and
 * return null instead of throwing when the lookup fails.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace PrinoNia
{
    public class RallatixDataGridView : DataGridView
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
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // RallatixDataGridView
            // 
            this.AllowUserToAddRows = false;
            this.AllowUserToResizeRows = false;
            this.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCellsExceptHeader;
            this.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.ColumnHeadersHeight = 15;
            this.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.MultiSelect = false;
            this.RowHeadersVisible = false;
            this.RowTemplate.Height = 23;
            this.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Sorted += new System.EventHandler(this.RallatixDataGridView_Sorted);
            this.EnabledChanged += new System.EventHandler(this.RallatixDataGridView_EnabledChanged);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region 显示和数据处理
        public System.Data.DataTable DataSourceHiddenFirstCol
        {
            get
            {
                return _DataSourceHiddenFirstCol;
            }
            set
            {
                _DataSourceHiddenFirstCol = value;
                // The field keeps the assigned table even when it has no rows and DtDataSource
                // leaves the grid unbound.
                DtDataSource(value);
            }
        }
        private System.Data.DataTable _DataSourceHiddenFirstCol = null;
        #endregion

        public RallatixDataGridView()
        {
            InitializeComponent();
        }

        public void DtDataSource(System.Data.DataTable _DT)
        {
            // A table with zero rows is treated like null, so the grid is cleared instead of
            // showing headers with no rows; hiding Columns[0] requires that binding produced at
            // least one column.
            if (_DT != null && _DT.Rows.Count > 0)
            {
                this.DataSource = _DT;
                this.Columns[0].Visible = false;
            }
            else
            {
                this.DataSource = null;
            }
        }

        public void DtDataSource(System.Data.DataTable _DT, bool _CanColunm1Show)
        {
            if (_DT != null && _DT.Rows.Count > 0)
            {
                this.DataSource = _DT;
                if (_CanColunm1Show == false)
                {
                    this.Columns[0].Visible = false;
                }
            }
            else
            {
                this.DataSource = null;
            }
        }

        public object GetData(int row, int column)
        {
            try
            {
                // The indexer takes column before row, so GetData(2, 0) reads row 2, column 0. An
                // out-of-range index is caught and returns null, the same result as a cell that
                // holds null.
                return this[column, row].Value;
            }
            catch
            {
                return null;
            }
        }

        public object GetSelectedData(int column)
        {
            try
            {
                // With MultiSelect off, SelectedRows has at most one entry; with no selection the
                // [0] access throws and null is returned.
                return this[column, this.SelectedRows[0].Index].Value;
            }
            catch
            {
                return null;
            }
        }
        public object GetSelectedData(string colName)
        {
            try
            {
                // An unknown column name also ends in null.
                return this.SelectedRows[0].Cells[colName].Value;
            }
            catch
            {
                return null;
            }
        }

        private void RallatixDataGridView_EnabledChanged(object sender, EventArgs e)
        {
            if (this.Enabled == true)
            {
                // Raising Height by one and lowering it again leaves the size unchanged, but makes
                // the grid resize twice each time it becomes enabled.
                this.Height = this.Height + 1;
                this.Height = this.Height - 1;
            }
        }

        private void RallatixDataGridView_Sorted(object sender, EventArgs e)
        {

        }
    }
}
