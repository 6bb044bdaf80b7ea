/*
 * Drives MultiCheckListBox through its protected mouse, key and draw handlers. Check boxes are hit
 * by position inside each item's rectangle. The tests check item storage and indexing, which
 * clicks and keys toggle a box, that OnChange is raised only for toggles, and that values are kept
 * when the column count grows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace CommonUtils.Tests
{
	public class MultiCheckListBoxTests
	{
		/// <summary>
		/// Reaches the control's protected mouse and key handlers. The check boxes are 16 by 16,
		/// right-aligned in the item, 51 pixels apart, each 11 pixels into its slot.
		/// </summary>
		class CheckList : MultiCheckListBox
		{
			public int Changes;
			public CheckList() { OnChange += delegate { Changes++; }; }

			public Point Check(int index, int column)
			{
				Rectangle item = GetItemRectangle(index);
				// Columns are counted from the right edge; + 11 reaches the box inside its slot
				// and + 8 its center. For example, with an item width of 246 and two columns,
				// column 1 is at 246 - 51 + 19 = 214.
				return new Point(item.Width - (ColumnsCount - column) * 51 + 11 + 8, item.Top + 8);
			}
			public void Press(Point p, MouseButtons button) { OnMouseDown(new MouseEventArgs(button, 1, p.X, p.Y, 0)); }
			public void Key(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
			public void Draw(int index)
			{
				using (Graphics g = CreateGraphics())
					OnDrawItem(new DrawItemEventArgs(g, Font, GetItemRectangle(index), index, DrawItemState.None));
			}
		}

		[Fact]
		public void AddAndItemsHoldCheckItems()
		{
			CheckList list = new CheckList();
			using (Shown.On(list))
			{
				list.Add("first");
				list.Add("second");
				// An item made directly with a column count of 2 can be added through Items like
				// those from Add.
				MultiCheckListBox.CheckItem extra = new MultiCheckListBox.CheckItem("extra", 2);
				list.Items.Add(extra);
				Assert.Equal(3, list.Items.Count);
				Assert.Equal("second", list.Items[1].Text);
				Assert.Same(extra, list.Items[2]);
				Assert.False(list.Items[0][1]);
				// A column index at or past the item's count throws.
				Assert.Throws<IndexOutOfRangeException>(() => list.Items[0][2]);
				// An item index outside the list gives null rather than throwing.
				Assert.Null(list.Items[3]);
				Assert.Null(list.Items[-1]);

				list.Items.Remove(extra);
				Assert.Equal(2, list.Items.Count);
				list.Items.Clear();
				Assert.Equal(0, list.Items.Count);
			}
		}

		[Fact]
		public void ClickInACheckBoxTogglesItAndElsewhereNothing()
		{
			CheckList list = new CheckList();
			using (Shown.On(list))
			{
				list.Width = 250;
				list.Add("first");
				list.Add("second");

				list.Press(list.Check(1, 1), MouseButtons.Left);
				Assert.True(list.Items[1][1]);
				Assert.False(list.Items[1][0]);
				Assert.Equal(1, list.Changes);
				list.Press(list.Check(1, 1), MouseButtons.Left);
				Assert.False(list.Items[1][1]);
				Assert.Equal(2, list.Changes);

				// Neither a left click outside every box nor a right click on a box changes a
				// check or raises OnChange.
				list.Press(new Point(5, 5), MouseButtons.Left);
				list.Press(list.Check(0, 0), MouseButtons.Right);
				Assert.False(list.Items[0][0]);
				Assert.Equal(2, list.Changes);
			}
		}

		[Fact]
		public void RaisingColumnsCountGivesAddedItemsTheNewColumn()
		{
			CheckList list = new CheckList();
			using (Shown.On(list))
			{
				list.Width = 250;
				list.Add("first");
				list.Items[0][1] = true;
				list.ColumnsCount = 3;
				// The item is drawn once with three columns before the click lands on the new
				// third box.
				list.Draw(0);
				list.Press(list.Check(0, 2), MouseButtons.Left);
				Assert.True(list.Items[0][2]);
				// Column 1, set before the count was raised, keeps its value.
				Assert.True(list.Items[0][1]);
			}
		}

		[Fact]
		public void SpaceTogglesTheSelectedColumnAndArrowsMoveItWrapping()
		{
			CheckList list = new CheckList();
			using (Shown.On(list))
			{
				list.Add("first");
				list.SelectedIndex = 0;

				// Column 0 is the selected column at the start, so Space toggles it.
				list.Key(Keys.Space);
				Assert.True(list.Items[0][0]);
				Assert.Equal(1, list.Changes);

				list.Key(Keys.Right);
				list.Key(Keys.Space);
				Assert.True(list.Items[0][1]);

				list.Key(Keys.Left);
				list.Key(Keys.Space);
				Assert.False(list.Items[0][0]);
				Assert.True(list.Items[0][1]);
				// Three Space presses gave three changes; the arrow keys raised none.
				Assert.Equal(3, list.Changes);
			}
		}
	}
}
