using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CalreNo;
using ControlList;
using PrinoNia;

namespace Example
{
    /// <summary>
    /// One form with each control of the library, doing the host program's part for each.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            DataTable items = new DataTable();
            items.Columns.Add("id", typeof(int));
            items.Columns.Add("name", typeof(string));
            foreach (string name in new string[] { "Apple", "Apricot", "Banana", "Blueberry", "Cherry", "Grape" })
            {
                items.Rows.Add(items.Rows.Count + 1, name);
            }

            IContainer components = new Container();
            Form form = new Form();
            form.Text = "Example";
            form.Size = new Size(760, 560);

            // 编辑框和提示信息
            DalverexTextBox qty = new DalverexTextBox();
            qty.TextType = DalverexTextBox.tType.Int;
            qty.IsCanNull = false;
            qty.Tag = "Qty";
            qty.Location = new Point(12, 12);
            DalverexTxtTipInfo tip = new DalverexTxtTipInfo();
            tip.Location = new Point(130, 12);
            tip.Size = new Size(300, 24);
            tip.ForeColor = Color.Red;

            // 搜索框
            SearchBar search = new SearchBar(components);
            search.Location = new Point(12, 50);
            search.Width = 150;
            Label chosen = new Label();
            chosen.Location = new Point(470, 50);
            chosen.AutoSize = true;
            search.TextChanged += delegate { search.dgvRebing(Match(items, search.Text)); };
            search.Accept = delegate { chosen.Text = "Chosen: " + search.getDgvSelectedData("name"); };

            // 显示表格
            RallatixDataGridView view = new RallatixDataGridView();
            view.Location = new Point(12, 220);
            view.Size = new Size(220, 160);
            form.Shown += delegate { view.DtDataSource(items); };

            // 录入表格
            DalverexSearchDataGridView entry = new DalverexSearchDataGridView(components);
            entry.Location = new Point(250, 220);
            entry.Size = new Size(480, 280);
            entry.Columns.Add("name", "Name");
            entry.Columns.Add("id", "Id");
            entry.ImagePanelWidth = 300;
            EventHandler typed = delegate(object sender, EventArgs e)
            {
                if (entry.CurrentCell.ColumnIndex == 0)
                {
                    entry.RebingDt(Match(items, ((Control)sender).Text));
                }
            };
            entry.EditingControlShowing += delegate(object sender, DataGridViewEditingControlShowingEventArgs e)
            {
                e.Control.TextChanged -= typed;
                e.Control.TextChanged += typed;
            };
            entry.Accept = delegate
            {
                entry.IsAcceptSuccess = entry.dgv.SelectedRows.Count > 0;
                if (!entry.IsAcceptSuccess)
                {
                    return;
                }
                object name = entry.GetDgvData("name"), id = entry.GetDgvData("id");
                entry.EndEdit();
                entry.CurrentRow.Cells[0].Value = name;
                entry.CurrentRow.Cells[1].Value = id;
            };

            // 编辑表格
            Vasuneditdgv edit = new Vasuneditdgv();
            edit.Location = new Point(12, 400);
            edit.Size = new Size(220, 100);
            edit.Columns.Add("a", "A");
            edit.Columns.Add("b", "B");

            // 图片按钮
            DalverexPicButton button = new DalverexPicButton();
            button.Location = new Point(470, 12);
            button.MouseOnImage = Plain(Color.LightGreen);
            button.MouseOnClickImage = Plain(Color.DarkGreen);
            button.MouseLeaveImage = Plain(Color.SteelBlue);
            button.DefaultImage = Plain(Color.Gray);

            form.Controls.AddRange(new Control[] { qty, tip, search, chosen, view, entry, edit, button });
            Application.Run(form);
        }

        static DataTable Match(DataTable items, string text)
        {
            DataTable found = items.Clone();
            foreach (DataRow row in items.Rows)
            {
                if (text != "" && row["name"].ToString().StartsWith(text, StringComparison.OrdinalIgnoreCase))
                {
                    found.ImportRow(row);
                }
            }
            return found;
        }

        static Image Plain(Color color)
        {
            Bitmap image = new Bitmap(100, 30);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(color);
            }
            return image;
        }
    }
}
