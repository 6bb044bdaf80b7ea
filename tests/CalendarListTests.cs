/*
 * Drives CalendarList, a 7-by-24 grid of day rows and hour columns, through its protected mouse
 * and key handlers. The mouse points are computed from the control's width. The tests check drag
 * selection and clearing, header toggles, keyboard cursor moves and bulk edits, and that Change is
 * raised once for each edit and never for a cursor move.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace CommonUtils.Tests
{
	public class CalendarListTests
	{
		/// <summary>
		/// Reaches the control's protected mouse and key handlers. The day headers are 40 wide, the
		/// hour strip lies 20 to 30 down, and the cells share the rest of the width, 3 higher than
		/// wide.
		/// </summary>
		class Calendar : CalendarList
		{
			/// <summary>
			/// The cells share the width left after the 40-pixel header and one more pixel; for
			/// example, a width of 521 gives (521 - 41) / 24 = 20.
			/// </summary>
			int CellWidth { get { return (Width - 41) / 24; } }
			/// <summary>
			/// The + 2 offsets put the point just inside the cell's top-left corner rather than on
			/// its border.
			/// </summary>
			public Point Cell(int day, int hour) { return new Point(40 + hour * CellWidth + 2, 30 + day * (CellWidth + 3) + 2); }
			/// <summary>
			/// x = 20 lies in the middle of the 40-pixel day header.
			/// </summary>
			public Point Day(int day) { return new Point(20, 30 + day * (CellWidth + 3) + 2); }
			/// <summary>
			/// y = 25 lies in the middle of the hour strip, which runs from 20 to 30.
			/// </summary>
			public Point Hour(int hour) { return new Point(40 + hour * CellWidth + 2, 25); }

			/// <summary>
			/// Counts Change events so tests can tell edits from cursor moves.
			/// </summary>
			public int Changes;
			public Calendar() { Change += delegate { Changes++; }; }

			/// <summary>
			/// The click count is 1 for press and release and 0 for moves, as real mouse messages
			/// carry.
			/// </summary>
			public void Press(Point p) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0)); }
			public void Drag(Point p) { OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, p.X, p.Y, 0)); }
			public void Release(Point p) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0)); }
			public void Tap(Point p) { Press(p); Release(p); }
			public void Key(Keys key) { OnKeyDown(new KeyEventArgs(key)); }

			public List<string> Selected()
			{
				List<string> selected = new List<string>();
				for (int day = 0; day < 7; day++)
					for (int hour = 0; hour < 24; hour++)
						if (this[day, hour])
							selected.Add(day + "," + hour);
				return selected;
			}
		}

		/// <summary>
		/// Lists the cells in both inclusive ranges in day-major order, the same order Selected
		/// uses, so Assert.Equal can compare the two lists element by element.
		/// </summary>
		static List<string> Block(int day1, int day2, int hour1, int hour2)
		{
			List<string> cells = new List<string>();
			for (int day = day1; day <= day2; day++)
				for (int hour = hour1; hour <= hour2; hour++)
					cells.Add(day + "," + hour);
			return cells;
		}

		[Fact]
		public void DragSelectsTheRectangleAndADragFromASelectedCellClears()
		{
			Calendar calendar = new Calendar();
			using (Shown.On(calendar))
			{
				calendar.Press(calendar.Cell(3, 5));
				calendar.Drag(calendar.Cell(1, 2));
				calendar.Release(calendar.Cell(1, 2));
				// A drag from (3,5) up and left to (1,2) still selects the full rectangle, days 1
				// to 3 and hours 2 to 5.
				Assert.Equal(Block(1, 3, 2, 5), calendar.Selected());

				calendar.Press(calendar.Cell(1, 2));
				calendar.Drag(calendar.Cell(2, 4));
				calendar.Release(calendar.Cell(2, 4));
				// The second drag starts on a selected cell, so it clears days 1 to 2, hours 2 to
				// 4. Hour 5 of days 1 and 2 and all of day 3 stay selected.
				Assert.Equal(new[] { "1,5", "2,5", "3,2", "3,3", "3,4", "3,5" }, calendar.Selected());
			}
		}

		[Fact]
		public void LeavingTheCellsEndsTheDrag()
		{
			Calendar calendar = new Calendar();
			using (Shown.On(calendar))
			{
				calendar.Press(calendar.Cell(0, 0));
				calendar.Drag(calendar.Day(0));
				calendar.Drag(calendar.Cell(1, 1));
				// Moving onto the day header ends the drag, so the later move to (1,1) extends
				// nothing.
				Assert.Equal(new[] { "0,0" }, calendar.Selected());
			}
		}

		[Fact]
		public void HeaderClickTogglesTheDayRowOrTheHourColumn()
		{
			Calendar calendar = new Calendar();
			using (Shown.On(calendar))
			{
				calendar[2, 7] = true;
				// Row 2 already has one cell set; the first header click sets the whole row rather
				// than inverting each cell, and the second clears it.
				calendar.Tap(calendar.Day(2));
				Assert.Equal(Block(2, 2, 0, 23), calendar.Selected());
				calendar.Tap(calendar.Day(2));
				Assert.Empty(calendar.Selected());

				calendar.Tap(calendar.Hour(23));
				Assert.Equal(Block(0, 6, 23, 23), calendar.Selected());
				calendar.Tap(calendar.Hour(23));
				Assert.Empty(calendar.Selected());
			}
		}

		[Fact]
		public void HeaderReleasedOnAnotherHeaderChangesNothing()
		{
			Calendar calendar = new Calendar();
			using (Shown.On(calendar))
			{
				calendar.Press(calendar.Day(1));
				calendar.Release(calendar.Day(4));
				calendar.Press(calendar.Hour(3));
				calendar.Release(calendar.Hour(4));
				// Pressing on one header and releasing on another edits nothing and raises no
				// Change.
				Assert.Empty(calendar.Selected());
				Assert.Equal(0, calendar.Changes);
			}
		}

		[Fact]
		public void KeysMoveTheCursorWithinTheGridToggleAndSelectOrClearAll()
		{
			Calendar calendar = new Calendar();
			using (Shown.On(calendar))
			{
				calendar.Key(Keys.Space);
				// The cursor starts at (0,0) and stays inside the grid, so Up on row 0 leaves it
				// there.
				calendar.Key(Keys.Up);
				calendar.Key(Keys.Right);
				calendar.Key(Keys.Space);
				Assert.Equal(new[] { "0,0", "0,1" }, calendar.Selected());

				for (int i = 0; i < 30; i++)
				{
					calendar.Key(Keys.Right);
					calendar.Key(Keys.Down);
				}
				// Thirty Right and Down presses stop at the last cell, (6,23).
				calendar.Key(Keys.Space);
				calendar.Key(Keys.Left);
				calendar.Key(Keys.Space);
				Assert.Equal(new[] { "0,0", "0,1", "6,22", "6,23" }, calendar.Selected());

				calendar.Key(Keys.Control | Keys.A);
				Assert.Equal(7 * 24, calendar.Selected().Count);
				calendar.Key(Keys.Delete);
				Assert.Empty(calendar.Selected());
				calendar.Key(Keys.Control | Keys.A);
				// Ctrl+X clears the grid just as Delete does.
				calendar.Key(Keys.Control | Keys.X);
				Assert.Empty(calendar.Selected());
			}
		}

		[Fact]
		public void ChangeIsRaisedForEditsAndNotForCursorMoves()
		{
			Calendar calendar = new Calendar();
			using (Shown.On(calendar))
			{
				calendar.Key(Keys.Down);
				calendar.Key(Keys.Right);
				// A move and release with no press before them select nothing and raise no Change.
				calendar.Drag(calendar.Cell(4, 4));
				calendar.Release(calendar.Cell(4, 4));
				Assert.Equal(0, calendar.Changes);

				calendar.Key(Keys.Space);
				Assert.Equal(1, calendar.Changes);
				calendar.Tap(calendar.Cell(0, 0));
				Assert.Equal(2, calendar.Changes);
				calendar.Tap(calendar.Day(0));
				Assert.Equal(3, calendar.Changes);
				calendar.Key(Keys.Delete);
				Assert.Equal(4, calendar.Changes);
			}
		}
	}
}
