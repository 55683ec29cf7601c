using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CalreNo;
using Xunit;

namespace Tests
{
    public class CalreNoTests
    {
        [Fact]
        public void TipLabelPulsesItsFontOnAMessage()
        {
            DalverexTxtTipInfo tip = new DalverexTxtTipInfo();
            using (Shown.Form(tip))
            {
                float size = tip.Font.Size, largest = 0;
                int changes = 0;
                bool elsewhere = false;
                tip.FontChanged += delegate
                {
                    changes++;
                    largest = Math.Max(largest, tip.Font.Size);
                    elsewhere |= tip.InvokeRequired;
                };
                tip.Text = "Qty 只能输入整数";
                Shown.Pump(400);
                Assert.True(largest > size);
                Assert.False(elsewhere);
                int once = changes;
                tip.Text = "a";
                tip.Text = "b";
                Shown.Pump(600);
                Assert.Equal(3 * once, changes);
                tip.Text = "";
                Assert.Equal("", tip.Text);
            }
        }

        static DalverexSearchDataGridView Entry(int height, DalverexSearchDataGridView grid = null)
        {
            grid = grid ?? new DalverexSearchDataGridView(new Container());
            grid.Size = new Size(400, height);
            grid.Columns.Add("name", "Name");
            grid.Columns.Add("id", "Id");
            return grid;
        }

        [Fact]
        public void EntryGridAcceptsAMatchAndMovesOn()
        {
            DalverexSearchDataGridView grid = Entry(300);
            int inits = 0, added = 0;
            bool allow = false;
            grid.InitAction += delegate { inits++; };
            grid.OnItemAdd += delegate { added++; };
            grid.Accept = delegate
            {
                object name = grid.GetDgvData("name");
                string id = grid.GetDgvData(0);
                grid.EndEdit();
                grid.CurrentRow.Cells[0].Value = name;
                grid.CurrentRow.Cells[1].Value = id;
                grid.IsAcceptSuccess = allow;
            };
            using (Shown.Form(grid))
            {
                Assert.Equal(1, inits);
                Assert.Equal(1, grid.Rows.Count);
                Assert.True(grid.IsCurrentCellInEditMode);
                grid.RebingDt(Shown.Items());
                Panel popup = grid.Controls.OfType<Panel>().Single();
                Assert.True(popup.Visible);
                Assert.Equal(grid.GetCellDisplayRectangle(0, 0, false).Bottom, popup.Top);

                Shown.Key(grid, Keys.Down);
                Shown.Key(grid, Keys.Down);
                Shown.Key(grid, Keys.Up);
                Assert.True(Shown.Key(grid, Keys.Return));
                Assert.True(popup.Visible);
                Assert.Equal(1, grid.Rows.Count);
                allow = true;
                Shown.Key(grid, Keys.Return);
                Assert.Equal("Apricot", grid[0, 0].Value);
                Assert.Equal("2", grid[1, 0].Value);
                Assert.False(popup.Visible);
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal(new Point(1, 0), grid.CurrentCellAddress);
                Assert.Equal(1, added);

                Shown.Key(grid, Keys.Return);
                Assert.Equal(new Point(0, 1), grid.CurrentCellAddress);
                Assert.True(popup.Visible);
                Shown.Key(grid, Keys.Escape);
                Assert.False(popup.Visible);
                Shown.Key(grid, Keys.Left);
                Assert.Equal(new Point(1, 0), grid.CurrentCellAddress);
                Assert.True(grid.IsCurrentCellInEditMode);
                Shown.Key(grid, Keys.Down);
                Assert.Equal(new Point(1, 1), grid.CurrentCellAddress);
                Shown.Key(grid, Keys.Down);
                Assert.Equal(new Point(1, 1), grid.CurrentCellAddress);

                Shown.Key(grid, Keys.Up);
                grid.Visible = false;
                grid.Rows.Add();
                grid.Visible = true;
                Assert.Equal(new Point(0, 2), grid.CurrentCellAddress);
                Assert.Equal(1, inits);
            }
        }

        [Fact]
        public void PopupOpensAboveTheLastRowOfAShortGridWithItsButtons()
        {
            DalverexSearchDataGridView grid = Entry(130, new DalverexSearchDataGridView());
            Button add = new Button(), skip = new Button();
            using (Shown.Form(grid))
            {
                grid.Rows.Add();
                grid.Rows.Add();
                grid.SetCurrentRowInLast();
                grid.RebingDt(Shown.Items());
                Panel popup = grid.Controls.OfType<Panel>().Single();
                Assert.True(popup.Visible);
                Assert.Equal(grid.GetCellDisplayRectangle(0, 2, false).Top, popup.Bottom);

                grid.SetBtn(add);
                grid.SetBtn2(skip);
                grid.LabText = "No such item";
                grid.SetBtnVisible(true);
                Assert.Same(popup, add.Parent);
                Assert.True(add.Visible && skip.Visible);
                Assert.True(popup.Controls.OfType<Label>().Single(l => l.Text == "No such item").Visible);
            }
        }

        [Fact]
        public void EntryGridSkipsHiddenCells()
        {
            DalverexSearchDataGridView grid = Entry(300);
            grid.Columns.Add("qty", "Qty");
            grid.Columns.Add("note", "Note");
            using (Shown.Form(grid))
            {
                grid.Columns["id"].Visible = false;
                grid.Columns["note"].Visible = false;
                grid.Rows.Add();
                Shown.Key(grid, Keys.Right);
                Assert.Equal(new Point(2, 0), grid.CurrentCellAddress);
                Shown.Key(grid, Keys.Right);
                Assert.Equal(new Point(0, 1), grid.CurrentCellAddress);
                Shown.Key(grid, Keys.Left);
                Assert.Equal(new Point(2, 0), grid.CurrentCellAddress);
            }
        }

        [Fact]
        public void SendEnterAcceptsTheSelectedMatch()
        {
            DalverexSearchDataGridView grid = Entry(300);
            object chosen = null;
            grid.Accept = delegate { chosen = grid.GetDgvData("name"); };
            using (Form form = Shown.Form(grid))
            {
                grid.RebingDt(Shown.Items());
                Shown.XFocus(form);
                grid.SendEnter();
                Shown.Loop(300);
                Assert.Equal("Apple", chosen);
            }
        }

        [Fact]
        public void AlwaysEditingGridMovesOnWithEnter()
        {
            Vasuneditdgv grid = new Vasuneditdgv();
            grid.Columns.Add("a", "A");
            grid.Columns.Add("b", "B");
            using (Form form = Shown.Form(grid))
            {
                grid.CurrentCell = grid[1, 0];
                Assert.True(grid.IsCurrentCellInEditMode);
                grid.EndEdit();
                Shown.Call(grid, "OnKeyUp", new KeyEventArgs(Keys.A));
                Assert.True(grid.IsCurrentCellInEditMode);

                grid.CurrentCell = grid[0, 0];
                Shown.XFocus(form);
                Assert.True(Shown.Key(grid, Keys.Return));
                Shown.Loop(300);
                Assert.Equal(new Point(1, 0), grid.CurrentCellAddress);
            }
        }
    }
}
