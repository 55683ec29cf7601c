using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using CalreNo;
using ControlList;
using PrinoNia;
using Xunit;
using tType = PrinoNia.DalverexTextBox.tType;

namespace Tests
{
    public class PrinoNiaTests
    {
        [Theory]
        [InlineData(tType.Number, "-3.25", "3.2.5")]
        [InlineData(tType.Int, "42", "4.2")]
        [InlineData(tType.Normal, "a_1", "a-1")]
        [InlineData(tType.Chinese, "汉字", "汉a")]
        [InlineData(tType.Email, "a.b@c.com", "a@b")]
        [InlineData(tType.Phone, "010-1234", "010+1234")]
        [InlineData(tType.NormalCh, "ab12汉", "ab_")]
        public void TextIsTrimmedAndCheckedByTextType(tType type, string good, string bad)
        {
            DalverexTextBox box = new DalverexTextBox();
            box.TextType = type;
            using (Shown.Form(new TextBox(), box))
            {
                box.Text = bad;
                Assert.True(box.isError);
                Assert.Equal(Color.Red, box.BorderColor);
                box.Text = " " + good + " ";
                Assert.Equal(good, box.Text);
                Assert.False(box.isError);
                Assert.Equal(SystemColors.ControlDarkDark, box.BorderColor);
            }
        }

        [Fact]
        public void MessagesGoToTheFormsTipLabel()
        {
            DalverexTextBox qty = new DalverexTextBox();
            qty.TextType = tType.Int;
            qty.Tag = "Qty";
            DalverexTextBox count = new DalverexTextBox();
            count.TextType = tType.Int;
            count.Name = "count";
            Panel panel = new Panel();
            panel.Controls.Add(count);
            DalverexTxtTipInfo tip = new DalverexTxtTipInfo();
            using (Shown.Form(qty, panel, tip))
            {
                qty.Text = "12a";
                Assert.Equal("Qty 只能输入整数", tip.Text);
                qty.Text = "12";
                Assert.Equal("", tip.Text);
                count.Text = "x";
                Assert.Equal("count 只能输入整数", tip.Text);
                count.Text = "";
                Assert.Equal("", tip.Text);
                Assert.False(count.isError);
            }
        }

        [Fact]
        public void BorderIsPaintedInBorderColor()
        {
            DalverexTextBox box = new DalverexTextBox();
            box.TextType = tType.Int;
            box.IsCanNull = false;
            box.Location = new Point(20, 20);
            using (Form form = Shown.Form(box))
            {
                box.Text = "12a";
                box.Refresh();
                Shown.Pump();
                Assert.Equal(Color.Red.ToArgb(), Shown.Pixel(form, box.Left, box.Top + box.Height / 2));
                box.Text = "12";
                box.Refresh();
                Shown.Pump();
                Assert.Equal(SystemColors.ControlDarkDark.ToArgb(), Shown.Pixel(form, box.Left, box.Top + box.Height / 2));
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void QuoteAndEscapeAreSwallowedAndFocusColoursTheBox()
        {
            DalverexTextBox box = new DalverexTextBox();
            TextBox other = new TextBox();
            using (Form form = Shown.Form(box, other))
            {
                foreach (char c in "'\x1b")
                {
                    KeyPressEventArgs e = new KeyPressEventArgs(c);
                    Shown.Call(box, "OnKeyPress", e);
                    Assert.True(e.Handled);
                }
                KeyPressEventArgs letter = new KeyPressEventArgs('a');
                Shown.Call(box, "OnKeyPress", letter);
                Assert.False(letter.Handled);

                form.ActiveControl = box;
                Assert.Equal(Color.FromArgb(200, 226, 234), box.BackColor);
                box.Text = " New ";
                Assert.Equal("New ", box.Text);
                box.Text += "York ";
                form.ActiveControl = other;
                Assert.Equal(Color.White, box.BackColor);
                Assert.Equal("New York", box.Text);
                form.ActiveControl = box;
                box.Enabled = false;
                Assert.Equal(Color.White, box.BackColor);
            }
        }

        [Fact]
        public void ReadsNumbersAndThrowsOnBadText()
        {
            DalverexTextBox box = new DalverexTextBox();
            using (Shown.Form(box))
            {
                box.Text = "12";
                Assert.Equal(12, box.GetInt32());
                box.Text = "2.5";
                Assert.Equal(2.5m, box.GetDecimal());
                Assert.Equal(2.5, box.GetDouble());
                Assert.Throws<FormatException>(() => box.GetInt32());
            }
        }

        [Fact]
        public void SearchBarOpensMovesAndAccepts()
        {
            SearchBar bar = new SearchBar(new Container());
            bar.Location = new Point(10, 10);
            bar.Width = 100;
            DataTable items = Shown.Items();
            bar.TextChanged += delegate { bar.dgvRebing(items); };
            object chosen = null;
            bar.Accept = delegate { chosen = bar.getDgvSelectedData("name"); };
            TextBox other = new TextBox();
            other.Top = 300;
            using (Form form = Shown.Form(bar, other))
            {
                bar.Text = "a";
                Panel panel = form.Controls.OfType<Panel>().Single();
                Assert.True(bar.IsShow);
                Assert.Equal(new Point(110, 10), panel.Location);
                Assert.Equal(3, bar.GetDgvRowsCount());
                Shown.Call(bar, "OnKeyDown", new KeyEventArgs(Keys.Down));
                Shown.Call(bar, "OnKeyDown", new KeyEventArgs(Keys.Down));
                Shown.Call(bar, "OnKeyDown", new KeyEventArgs(Keys.Up));
                DataGridView grid = panel.Controls.OfType<DataGridView>().Single();
                Assert.Equal(1, grid.SelectedRows.Count);
                Assert.Equal(2, bar.getDgvSelectedData(0));
                Shown.Call(bar, "OnKeyDown", new KeyEventArgs(Keys.Return));
                Assert.Equal("Apricot", chosen);
                Assert.Equal("", bar.Text);
                Assert.False(bar.IsShow);

                bar.Text = "a";
                KeyEventArgs left = new KeyEventArgs(Keys.Left);
                Shown.Call(bar, "OnKeyDown", left);
                Assert.False(left.Handled);
                Shown.Call(bar, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                Assert.False(bar.IsShow);
                bar.Text = "ap";
                form.ActiveControl = bar;
                form.ActiveControl = grid;
                Assert.True(bar.IsShow);
                grid.CurrentCell = grid[1, 0];
                Shown.Call(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 0));
                Assert.Equal("Apple", chosen);
                Assert.Equal("", bar.Text);

                form.ActiveControl = bar;
                form.ActiveControl = other;
                Assert.Equal(bar.GuideWord, bar.Text);
                Assert.Equal(Color.Gray, bar.ForeColor);
                Assert.False(bar.IsShow);
                form.ActiveControl = bar;
                Assert.Equal("", bar.Text);
                bar.ClearDgvRows();
                Assert.Equal(0, bar.GetDgvRowsCount());
            }
        }

        [Fact]
        public void SearchBarPlacesItsPanelByShowType()
        {
            SearchBar bar = new SearchBar();
            bar.Location = new Point(10, 200);
            bar.Width = 100;
            Panel holder = new Panel();
            holder.Location = new Point(5, 5);
            holder.Size = new Size(400, 300);
            holder.Controls.Add(bar);
            using (Form form = Shown.Form(holder))
            {
                bar.ShowType = "up";
                bar.Text = "a";
                Panel panel = form.Controls.OfType<Panel>().Single(p => p != holder);
                Assert.Equal(new Point(115, 205 + bar.Height - panel.Height), panel.Location);
                bar.Text = "";
                bar.ShowType = "special";
                bar.Text = "a";
                Assert.Equal(new Rectangle(15, 205 + bar.Height, 100, 150), panel.Bounds);
            }
        }

        [Fact]
        public void DisplayGridBindsWithFirstColumnHidden()
        {
            RallatixDataGridView grid = new RallatixDataGridView();
            DataTable items = Shown.Items();
            using (Shown.Form(grid))
            {
                grid.DataSourceHiddenFirstCol = items;
                Assert.Same(items, grid.DataSourceHiddenFirstCol);
                Assert.False(grid.Columns[0].Visible);
                Assert.Equal(3, grid.Rows.Count);
                Assert.Equal("Apricot", grid.GetData(1, 1));
                Assert.Null(grid.GetData(9, 1));
                grid.CurrentCell = grid[1, 2];
                Assert.Equal(3, grid.GetSelectedData(0));
                Assert.Equal("Avocado", grid.GetSelectedData("name"));
                Assert.Null(grid.GetSelectedData("price"));

                grid.DtDataSource(Shown.Items(), true);
                Assert.True(grid.Columns[0].Visible);
                int height = grid.Height;
                grid.Enabled = false;
                grid.Enabled = true;
                Assert.Equal(height, grid.Height);
                grid.DtDataSource(items.Clone());
                Assert.Null(grid.DataSource);
                Assert.Null(grid.GetSelectedData(0));
            }
        }

        [Fact]
        public void PicButtonTakesThePictureOfEachMouseState()
        {
            Bitmap normal = new Bitmap(40, 20), over = new Bitmap(50, 25), pressed = new Bitmap(60, 30);
            DalverexPicButton button = new DalverexPicButton();
            button.DefaultImage = normal;
            button.MouseOnImage = over;
            button.MouseOnClickImage = pressed;
            using (Shown.Form(button))
            {
                Assert.Same(normal, button.BackgroundImage);
                Assert.Equal(new Size(40, 20), button.Size);
                Shown.Call(button, "OnMouseEnter", EventArgs.Empty);
                Assert.Same(over, button.BackgroundImage);
                Shown.Call(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                Assert.Same(pressed, button.BackgroundImage);
                Assert.Equal(new Size(60, 30), button.Size);
                Shown.Call(button, "OnMouseLeave", EventArgs.Empty);
                Assert.Same(pressed, button.BackgroundImage);
            }
        }

        [Fact]
        public void RoundedShapesFollowTheirRadii()
        {
            RectangleF r = new RectangleF(0, 0, 100, 40);
            using (GraphicsPath one = SolvofenControl.RoundRect(r, 10), four = SolvofenControl.RoundRect(r, 10, 10, 10, 10))
            {
                Assert.Equal(four.PathPoints, one.PathPoints);
                Assert.Equal(r, one.GetBounds());
                Assert.False(one.IsVisible(1, 1));
                Assert.True(one.IsVisible(50, 20));
            }
            using (GraphicsPath topRight = SolvofenControl.RoundRect(r, 0, 20, 0, 0))
            {
                Assert.True(topRight.IsVisible(1, 1));
                Assert.False(topRight.IsVisible(98, 2));
            }
            using (GraphicsPath half = SolvofenControl.HalfRoundRect(r, 10, 10, 0))
            {
                Assert.False(half.IsVisible(1, 1));
                Assert.True(half.IsVisible(98, 1));
            }
            using (GraphicsPath carve = SolvofenControl.RoundRectCarve(r, 10, 5, 5))
            {
                Assert.Equal(r, carve.GetBounds());
                Assert.True(carve.IsVisible(50, 2));
                Assert.False(carve.IsVisible(50, 20));
            }
            Type tools = typeof(SolvofenControl).Assembly.GetType("PrinoNia.GraphicsTools");
            using (GraphicsPath bottom = (GraphicsPath)tools.GetMethod("CreateBottomRoundRectangle").Invoke(null, new object[] { new Rectangle(0, 0, 100, 40), 10 }))
            {
                Assert.True(bottom.IsVisible(1, 1) && bottom.IsVisible(98, 1));
                Assert.False(bottom.IsVisible(1, 39));
            }
        }
    }
}
