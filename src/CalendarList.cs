/*
 * A weekly schedule picker: a grid of 24 hour columns by 7 day rows, Monday first, with day names
 * on the left and hour labels on top. CalculateSizes recomputes layout on each resize and stores
 * it in the Rect of every cell and header object. Painting and HitTest both read those rectangles,
 * so what is drawn and what is clicked stay in step. Mouse presses and drags, clicks on a day or
 * hour header, and keys change the Selected flags in the cells array, and these interactions raise
 * Change; setting cells through the indexer does not. A separate keyboard cursor cell is moved by
 * the arrow keys and the mouse, toggled by Space, and outlined only while the control has focus.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Globalization;

namespace CommonUtils
{
	public class CalendarList : System.Windows.Forms.UserControl
	{
		#region CellInfo class
		/// <summary>
		/// Holds the info for a single cell
		/// </summary>
		protected class CellInfo
		{
			public CellInfo()
			{
			}
			public CellInfo(int column, int row) : base()
			{
				Row = row;
				Column = column;
			}
			private int row;
			public int Row
			{
				set
				{
					row = value;
				}
				get
				{
					return row;
				}
			}
			private int column;
			public int Column
			{
				set
				{
					column = value;
				}
				get
				{
					return column;
				}
			}
			private Rectangle rect;
			public Rectangle Rect
			{
				set
				{
					rect = value;
				}
				get
				{
					return rect;
				}
			}
			private bool selected;
			public bool Selected
			{
				set
				{
					selected = value;
				}
				get
				{
					return selected;
				}
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Takes the day first and the hour second, while cells is stored hour first, so this[0, 9]
		/// reads cells[9, 0], which is Monday at 09h. Day must be 0 to 6 and hour 0 to 23, or the
		/// array throws. Setting a cell here neither repaints nor raises Change.
		/// </summary>
		public bool this[int day, int hour]
		{
			set
			{
				cells[hour, day].Selected = value;
			}
			get
			{
				return cells[hour, day].Selected;
			}
		}
		#endregion

		#region Members
		// sizes and rectangles
		private Rectangle listRect;

		// contents
		#region Hours & Days
		protected class DayInfo
		{
			public DayInfo(DayOfWeek day)
			{
				this.day = day;
			}
			private DayOfWeek day;
			public DayOfWeek Day
			{
				set
				{
					day = value;
				}
				get
				{
					return day;
				}
			}
			private Rectangle rect;
			public Rectangle Rect
			{
				set
				{
					rect = value;
				}
				get
				{
					return rect;
				}
			}
			/// <summary>
			/// Maps the day to its row, from Monday as 0 to Sunday as 6, which matches the order of
			/// the days array and of the cell rows; only a value outside the defined days reaches
			/// the default.
			/// </summary>
			public int DayIdx
			{
				get
				{
					switch (day)
					{
						case DayOfWeek.Monday : return 0;
						case DayOfWeek.Tuesday : return 1;
						case DayOfWeek.Wednesday : return 2;
						case DayOfWeek.Thursday : return 3;
						case DayOfWeek.Friday : return 4;
						case DayOfWeek.Saturday : return 5;
						case DayOfWeek.Sunday : return 6;
						default : return 0;
					}
				}
			}
		}

		protected class HourInfo
		{
			public HourInfo(int hour)
			{
				this.hour = hour;
			}
			private int hour;
			public int Hour
			{
				set
				{
					hour = value;
				}
				get
				{
					return hour;
				}
			}
			private Rectangle rect;
			public Rectangle Rect
			{
				set
				{
					rect = value;
				}
				get
				{
					return rect;
				}
			}
		}

		#endregion

		/// <summary>
		/// Indexed [column, row], which is [hour, day].
		/// </summary>
		private CellInfo[,] cells;
		/// <summary>
		/// Cell where the current drag began; it is null when no drag is in progress.
		/// </summary>
		private CellInfo mouseDownItem;
		/// <summary>
		/// Whatever HitTest returned on the last press. OnMouseUp compares it by reference, so a
		/// header toggles only when it is pressed and released on the same header.
		/// </summary>
		private object mouseDownHitTest;
		/// <summary>
		/// State the drag applies: true when the pressed cell was unselected, so a drag that starts
		/// on an empty cell selects and one that starts on a selected cell clears.
		/// </summary>
		private bool selectAction;
		private int rowHeight;
		private int columnWidth;
		private DayInfo[] days;
		private HourInfo[] hours;
		private Rectangle[] hoursTxtRect;   // to hold the rectangle for hour caption - written over 3 hours
		#endregion

		#region Initialization and dispose

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private int columnsCount = 24;
		private int rowsCount = 7;
		/// <summary>
		/// Pixel layout: the day column is 40 wide and the header band is 30 tall. The bottom 10
		/// pixels of the band hold the hour strip, and the labels keep 3 pixels clear above it.
		/// </summary>
		private int daysColumnWidth = 40;
		private int hoursLineHeight = 30;
		private int hoursOffset = 10;
		private int textOffset = 3;

		public CalendarList()
		{
			// Double buffering with all painting in WM_PAINT keeps the frequent Refresh calls from
			// flickering, and ResizeRedraw repaints the whole control after a resize.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint|ControlStyles.UserPaint|
				ControlStyles.DoubleBuffer|ControlStyles.ResizeRedraw, true);
			
			// Grid area below the header and right of the day column; CalculateSizes fills in its
			// size.
			listRect = new Rectangle(daysColumnWidth, hoursLineHeight, 0, 0);
			cells = new CellInfo[columnsCount, rowsCount];
			for (int col = 0; col < columnsCount; col++)
				for (int row = 0; row < rowsCount; row++)
					cells[col, row] = new CellInfo(col, row);

			days = new DayInfo[] {	new DayInfo(DayOfWeek.Monday),
									new DayInfo(DayOfWeek.Tuesday),
									new DayInfo(DayOfWeek.Wednesday),
									new DayInfo(DayOfWeek.Thursday),
									new DayInfo(DayOfWeek.Friday),
									new DayInfo(DayOfWeek.Saturday),
									new DayInfo(DayOfWeek.Sunday)};
			hours = new HourInfo[columnsCount];
			// One caption slot for each third hour from 0 to 21, plus one for the closing 24h: 24
			// / 3 + 1 = 9.
			hoursTxtRect = new Rectangle[columnsCount / 3 + 1];
			for (int i = 0; i < columnsCount; i++)
				hours[i] = new HourInfo(i);

			// Starts the keyboard cursor at Monday 00h. Field initializers run before this body,
			// so the = null on the field declaration does not undo it.
			keyboardSelectedObject = cells[0, 0];

			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 
			this.SuspendLayout();
			// 
			// CalendarList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "CalendarList";
			this.Size = new System.Drawing.Size(405, 300);
			this.Enter += new System.EventHandler(this.CalendarList_Enter);
			this.Load += new System.EventHandler(this.CalendarList_Load);
			this.Leave += new System.EventHandler(this.CalendarList_Leave);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CalendarList_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion

		#endregion
		#region Events
		/// <summary>
		/// Raised by SendChangeEvent with null event arguments after mouse, header or key selection
		/// actions.
		/// </summary>
		public event EventHandler Change;
		#endregion

		#region Utility functions
		private void CalendarList_Load(object sender, System.EventArgs e)
		{}

		/// <summary>
		/// Row height follows the column width, not the control height, so the grid does not
		/// stretch to fill the height.
		/// </summary>
		private void CalculateSizes()
		{
			int listWidth = this.Width - daysColumnWidth;
			// With the designer width of 405, listWidth is 365 and columnWidth is (365 - 1) / 24 =
			// 15 by integer division, so rowHeight is 18 and the grid is 360 by 126. Cell [i, j]
			// then sits at (40 + 15i, 30 + 18j), and the leftover pixels stay blank on the right.
			columnWidth = (listWidth - 1) / columnsCount;
			rowHeight = columnWidth + 3;
			listRect.Width = columnWidth * columnsCount;
			listRect.Height = rowHeight * rowsCount;

			// calculate cell rectangle
			for (int i = 0; i < columnsCount; i ++)
				for (int j = 0; j < rowsCount; j ++)
					cells[i, j].Rect = new Rectangle(daysColumnWidth + i * columnWidth, hoursLineHeight + j * rowHeight, columnWidth, rowHeight);

			int t = hoursLineHeight;
			for( int i = 0; i < rowsCount; i++)
			{
				days[i].Rect = new Rectangle(0, t, daysColumnWidth, rowHeight);
				t += rowHeight;
			}
			int l = daysColumnWidth, o = 0;
			for( int i = 0; i < columnsCount; i++)
			{
				// Each hour gets a 10-pixel strip just above the grid, at y 20 to 30 with the
				// defaults. This strip is the hour's hover and click target.
				hours[i].Rect = new Rectangle(l, listRect.Top - hoursOffset, columnWidth, hoursOffset);
				// Captions are centered on every third column boundary: the slot starts half a
				// column to its left, is 1.5 columns wide and ends 3 pixels above the strip. With
				// 15-pixel columns, the 03h slot for i = 3 spans x 78 to 100.
				if (i % 3 == 0)
					hoursTxtRect[o++] = new Rectangle(l - columnWidth / 2, 0, columnWidth + columnWidth / 2, listRect.Top - hoursOffset - textOffset);
				l += columnWidth;
			}
			// After the loop, o is 8 and l is the grid's right edge. The last slot, for 24h, is
			// therefore two columns wide and reaches one column past that edge: x 385 to 415 with
			// the defaults.
			hoursTxtRect[o] = new Rectangle(l - columnWidth, 0, columnWidth * 2, listRect.Top - hoursOffset - textOffset);
		}

		/// <summary>
		/// Returns either CellInfo, DayInfo or HourInfo object
		/// </summary>
		private object HitTest(int x, int y)
		{
			// Scans column by column. For each column it tests every cell, tests the day headers
			// only on the first pass, and then tests the column's hour strip. The first rectangle
			// that contains the point wins. The caption slots above the strip are never returned,
			// and a point outside everything gives null.
			for( int i = 0; i < columnsCount; i++ )
			{
				for (int j = 0; j < rowsCount; j++ )
					if( cells[i, j].Rect.Contains( x, y ) )
						return cells[i, j];
					else if (i == 0 && days[j].Rect.Contains(x, y))
						return days[j];
				if (hours[i].Rect.Contains(x, y))
					return hours[i];
			}
			return null;
		}
		/// <summary>
		/// Painting and hit testing need fresh rectangles; until the first resize they are all
		/// empty.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			CalculateSizes();
		}
		#endregion

		#region Draw functions
		/// <summary>
		/// Grows the default font family one point at a time until the sample "AA" overflows the
		/// rectangle, then steps back one point. If the overflow first happens at 9 points it
		/// returns 8; an overflow at 1 or 2 points gives 1.
		/// </summary>
		private float FindDaySize(Graphics g, RectangleF rec)
		{
			float fontSize = 1;
			do
			{
				Font font = new Font(Control.DefaultFont.FontFamily, fontSize);
				SizeF size = g.MeasureString("AA", font);
				font.Dispose();
				if( size.Width > rec.Width || size.Height > rec.Height)
					break;
				fontSize ++;
			}while(true);
			return fontSize > 2 ? fontSize - 1 : 1;
		}

		/// <summary>
		/// Returns the first whole font size at which "24h" no longer fits the hour caption slot,
		/// with 2 as the lowest, so one size less is the largest that fits.
		/// </summary>
		private float FindHourSize(Graphics g, RectangleF rec)
		{
			float fontSize = 1;
			do
			{
				Font font = new Font(Control.DefaultFont.FontFamily, fontSize);
				SizeF size = g.MeasureString("24h", font);
				font.Dispose();
				if( size.Width > rec.Width || size.Height > rec.Height)
					break;
				fontSize ++;
			}while(true);
			return fontSize > 2 ? fontSize : 2;
		}

		/// <summary>
		/// Paint order matters: selected cells are filled first, then the headers, then the grid
		/// lines on top so they stay visible over the cell gradients, and the focus outline last.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			e.Graphics.FillRectangle(SystemBrushes.Window, listRect);
			for(int i = 0; i < columnsCount; i ++)
				for (int j = 0; j < rowsCount; j ++)
					if( cells[i, j].Selected )
						DrawCell(e.Graphics, cells[i, j].Rect);

			DrawDaysColumn(e.Graphics);
			DrawHoursRow(e.Graphics);
			DrawGrid(e.Graphics);

			if (keyboardSelectedObject != null)
				DrawSelCell(e.Graphics, keyboardSelectedObject.Rect);
		}

		private void DrawGrid(Graphics g)
		{
			// System pens are shared objects, so they are not disposed here.
			Pen pen = SystemPens.ControlDark;
			Pen boldpen = SystemPens.ControlDarkDark;

			g.DrawRectangle(pen, listRect);
			// Starts at the bottom of the first row and draws only the rowsCount - 1 inner lines,
			// because DrawRectangle already drew the outer border.
			int top = rowHeight + hoursLineHeight;
			for(int i = 0; i < rowsCount - 1; i++)
			{
				g.DrawLine(pen, daysColumnWidth, top, daysColumnWidth + listRect.Width, top);
				top += rowHeight;
			}
			// Draws all 25 column boundaries, 0 through 24. Every third one, including both edges,
			// uses the darker pen and rises 3 pixels higher into the caption area: from y 17
			// instead of 20 with the defaults.
			for(int i = daysColumnWidth, j = 0; j <= columnsCount; j++)
			{
				if (j % 3 == 0)
					g.DrawLine(boldpen, i, hoursLineHeight - hoursOffset - textOffset, i, hoursLineHeight + listRect.Height);
				else
					g.DrawLine(pen, i, hoursLineHeight - hoursOffset, i, hoursLineHeight + listRect.Height);
				i += columnWidth;
			}
		}

		private void DrawDaysColumn(Graphics g)
		{
			DayInfo hoverDay = null;
			// The header under the pointer is highlighted as a hover cue.
			if (hoverObject != null && hoverObject is DayInfo)
				hoverDay = hoverObject as DayInfo;
			// One font size serves every day. It is measured against a rectangle the size of a day
			// header, which all rows share.
			Font font = new Font(Control.DefaultFont.FontFamily, FindDaySize(g, new RectangleF(0, hoursLineHeight, daysColumnWidth, rowHeight)));
			for(int i = 0; i < rowsCount; i++)
			{
				LinearGradientBrush brush = new LinearGradientBrush(days[i].Rect, SystemColors.ControlDark, SystemColors.ControlLightLight, 25);
				// Shortest day names of the current culture.
				string str = DateTimeFormatInfo.CurrentInfo.GetShortestDayName(days[i].Day);
				g.FillRectangle(brush, days[i].Rect);
				brush.Dispose();
				g.DrawRectangle(SystemPens.ControlDark, days[i].Rect);
				// DayIdx equals the position in days, so this matches the hovered row. The hover
				// fill goes over the base fill but under the text.
				if (hoverDay != null && hoverDay.DayIdx == i)
				{
					LinearGradientBrush brush1 = new LinearGradientBrush(hoverDay.Rect, 
						SystemColors.InactiveCaption, SystemColors.ControlLightLight, 25);
					g.FillRectangle(brush1, hoverDay.Rect);
					brush1.Dispose();
				}
				SizeF size = g.MeasureString(str, font);
				g.DrawString(str, font, SystemBrushes.WindowText, CenterRectangle(days[i].Rect, size).Location);
			}
			font.Dispose();
		}

		private void DrawHoursRow(Graphics g)
		{
			HourInfo hoverHour = null;
			if (hoverObject != null && hoverObject is HourInfo)
				hoverHour = hoverObject as HourInfo;
			// FindHourSize returns the first size that no longer fits, so subtracting 1 gives the
			// largest size that fits, at least 1. The first slot stands for all of them, since
			// only the last slot is wider.
			Font font = new Font(Control.DefaultFont.FontFamily, FindHourSize(g, hoursTxtRect[0]) - 1);
			Rectangle rec = new Rectangle(daysColumnWidth, listRect.Top - hoursOffset, listRect.Width, hoursOffset);
			Brush br = new LinearGradientBrush(rec, SystemColors.ControlDark, SystemColors.ControlLightLight, LinearGradientMode.Vertical);
			g.FillRectangle(br, rec);
			br.Dispose();
			// Nine labels, i from 0 to 8: 0 becomes "00h", 3 becomes "03h", 12 stays "12h" and 24
			// gives "24h".
			for (int i = 0; i <= columnsCount / 3; i ++)
			{
				Rectangle r = hoursTxtRect[i];
				string str = (i * 3).ToString();
				if (str.Length == 1)
					str = "0" + str;
				str += "h";
				SizeF size = g.MeasureString(str, font);
				g.DrawString(str, font, SystemBrushes.WindowText, CenterRectangle(r, size).Location);
			}
			font.Dispose();
			// The hover highlight is painted after the labels; it lies in the strip below the
			// caption slots, so it does not cover them.
			if (hoverHour != null)
			{
				LinearGradientBrush brush = new LinearGradientBrush(hoverHour.Rect, 
					SystemColors.Highlight, SystemColors.ControlLightLight, 90);
				g.FillRectangle(brush, hoverHour.Rect);
				brush.Dispose();
			}
		}

		private void DrawCell(Graphics g, Rectangle rect)
		{
			LinearGradientBrush brush = new LinearGradientBrush(rect, 
				Color.CornflowerBlue, Color.White, 45);
			g.FillRectangle(brush, rect);
			brush.Dispose();
		}

		private void DrawSelCell(Graphics g, Rectangle rect)
		{
			// The cursor outline appears only while focused, inset by one pixel so it sits inside
			// the grid lines already drawn.
			if (focused)
			{
				Rectangle r = new Rectangle(rect.Left + 1, rect.Top + 1, rect.Width - 2, rect.Height - 2);
				ControlPaint.DrawFocusRectangle(g, r);
			}
		}

		/// <summary>
		/// Offsets a rectangle so that the given size is centered in it; callers use only its
		/// Location. For example, a 12 by 10 text in a 40 by 18 day header at (0, 30) starts at
		/// (14, 34). Text larger than the rectangle gets a negative offset.
		/// </summary>
		private RectangleF CenterRectangle(RectangleF recLarge, SizeF sizeSmaller)
		{
			return new RectangleF(recLarge.Location, recLarge.Size) {
				X = recLarge.X + (recLarge.Width / 2f - sizeSmaller.Width / 2f),
				Y = recLarge.Y + (recLarge.Height / 2f - sizeSmaller.Height / 2f)};
		}
		#endregion

		#region Select functions
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			mouseDownHitTest = HitTest(e.X, e.Y);

			if( listRect.Contains(e.X, e.Y) )
			{
				mouseDownItem = mouseDownHitTest as CellInfo;
				if (mouseDownItem != null)
				{
					// cells[...] here is the same object as mouseDownItem, so this reads the
					// pressed cell's own state.
					selectAction = !cells[mouseDownItem.Column, mouseDownItem.Row].Selected;
					MouseDownHelper(e.X, e.Y, selectAction);
				}
			}
		}

		private void MouseDownHelper(int x, int y, bool select)
		{
			// Sets the pressed cell at once, so a click with no movement still changes it and
			// raises Change.
			if( mouseDownItem != null)
			{
				cells[mouseDownItem.Column, mouseDownItem.Row].Selected = select;
				Refresh();
				SendChangeEvent();
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			object currHitTest = HitTest(e.X, e.Y);
			// While a button is held, the keyboard cursor follows the pointer over cells.
			if (e.Button != MouseButtons.None && currHitTest is CellInfo)
			{
				keyboardSelectedObject = currHitTest as CellInfo;
			}
			// Stored for the header hover highlights drawn in OnPaint.
			hoverObject = currHitTest;
			if (currHitTest != null)
			{
				if (currHitTest is CellInfo)
				{
					Cursor = Cursors.Arrow;
					if( mouseDownItem != null)
					{
						// Applies the drag state to the whole block between the anchor and this
						// cell. Cells are only ever set here, so when the drag shrinks, cells it
						// already covered keep their new state.
						SelectRect(mouseDownItem, currHitTest as CellInfo, selectAction);
					}
				}
				else if (currHitTest is HourInfo)
				{
					Cursor = Cursors.Hand;
				}
				else if (currHitTest is DayInfo)
				{
					Cursor = Cursors.Hand;
				}
			}
			else
				Cursor = Cursors.Arrow;
			// Leaving the cell area ends the drag; moving back onto the cells does not resume it.
			if (hoverObject == null || !(hoverObject is CellInfo))
			{
				mouseDownItem = null;
			}
			// Repaints on every move so the hover highlights follow the pointer.
			Refresh();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			object currHit = HitTest(e.X, e.Y);
			if( currHit != null)
			{
				// A release on a cell ends the drag and leaves the cursor on that cell.
				if( currHit is CellInfo )
				{
					mouseDownItem = null;
					keyboardSelectedObject = currHit as CellInfo;
				}
				else if (currHit is HourInfo)
				{
					if (currHit == mouseDownHitTest)
						SelectHour(currHit as HourInfo);
				}
				else if (currHit is DayInfo)
				{
					if (currHit == mouseDownHitTest)
						SelectDay(currHit as DayInfo);
				}
			}else
				mouseDownItem = null;
		}

		private void CalendarList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// && binds tighter than ||, so Delete alone clears everything, as does Ctrl+X, while
			// Ctrl+A selects everything.
			if (e.KeyCode == Keys.Up)
				MoveSelection(MoveDirection.Up);
			else if (e.KeyCode == Keys.Down)
				MoveSelection(MoveDirection.Down);
			else if (e.KeyCode == Keys.Left)
				MoveSelection(MoveDirection.Left);
			else if (e.KeyCode == Keys.Right)
				MoveSelection(MoveDirection.Right);
			else if (e.KeyCode == Keys.Space)
				ChangeSelectionState();
			else if (e.KeyCode == Keys.A && e.Control)
				SelectAll(true);
			else if (e.KeyCode == Keys.X && e.Control || e.KeyCode == Keys.Delete)
				SelectAll(false);
		}
		
		protected override bool IsInputKey(Keys keyData)
		{
			// Arrow keys would otherwise move focus to another control and never reach KeyDown;
			// marking them as input keys delivers them here. Only bare arrows match, because
			// keyData includes the modifiers.
			if (keyData == Keys.Left || keyData == Keys.Right || keyData == Keys.Up || keyData == Keys.Down)
				return true;
			return base.IsInputKey(keyData);
		}

		/// <summary>
		/// Orders the two corners so a drag in any direction covers the same block. An anchor at
		/// column 5, row 3 with the pointer at column 2, row 1 sets columns 2 to 5 of rows 1 to 3.
		/// Change is raised on every call, even when nothing changed, and OnMouseMove does the
		/// repaint.
		/// </summary>
		private void SelectRect(CellInfo info1, CellInfo info2, bool select)
		{
			int i1 = Math.Min(info1.Column, info2.Column), i2 = Math.Max(info1.Column, info2.Column),
				j1 = Math.Min(info1.Row, info2.Row), j2 = Math.Max(info1.Row, info2.Row);
			for (int i = i1; i <= i2; i ++)
				for (int j = j1; j <= j2; j ++)
					cells[i, j].Selected = select;
			SendChangeEvent();
		}
		private void SelectHour(HourInfo hourInfo)
		{
			// Toggles the column as a unit. If all seven days at this hour are selected it clears
			// them; otherwise it selects them all, so 5 of 7 selected becomes 7.
			bool allSelected = true;
			for (int i = 0; i < rowsCount; i++)
				if (!cells[hourInfo.Hour, i].Selected)
				{
					allSelected = false;
					break;
				}
			for (int i = 0; i < rowsCount; i++)
				cells[hourInfo.Hour, i].Selected = !allSelected;
			Refresh();
			SendChangeEvent();
		}
		/// <summary>
		/// Same rule over the 24 hours of one day, using DayIdx as the row.
		/// </summary>
		private void SelectDay(DayInfo dayInfo)
		{
			bool allSelected = true;
			for (int i = 0; i < columnsCount; i++)
				if (!cells[i, dayInfo.DayIdx].Selected)
				{
					allSelected = false;
					break;
				}
			for (int i = 0; i < columnsCount; i++)
				cells[i, dayInfo.DayIdx].Selected = !allSelected;
			Refresh();
			SendChangeEvent();
		}
		private void ChangeSelectionState()
		{
			if (keyboardSelectedObject != null)
			{
				CellInfo info = keyboardSelectedObject;
				info.Selected = !info.Selected;
				Refresh();
				SendChangeEvent();
			}
		}
		private enum MoveDirection
		{
			Up,
			Down,
			Left,
			Right
		}
		private CellInfo keyboardSelectedObject = null;
		/// <summary>
		/// Moves only the cursor, not the selection, and raises no Change. A move past an edge is
		/// ignored, so Right at column 23 stays put.
		/// </summary>
		private void MoveSelection(MoveDirection direction)
		{
			CellInfo info;
			if (keyboardSelectedObject != null)
				info = keyboardSelectedObject;
			else
				info = cells[0, 0];
			switch (direction)
			{
				case MoveDirection.Down :
					if (info.Row + 1 < rowsCount)
						info = cells[info.Column, info.Row + 1];
					break;
				case MoveDirection.Up :
					if (info.Row > 0)
						info = cells[info.Column, info.Row - 1];
					break;
				case MoveDirection.Left :
					if (info.Column > 0)
						info = cells[info.Column - 1, info.Row];
					break;
				case MoveDirection.Right :
					if (info.Column + 1 < columnsCount)
						info = cells[info.Column + 1, info.Row];
					break;
			}
			keyboardSelectedObject = info;
			Refresh();
		}
		private void SelectAll(bool select)
		{
			for (int i = 0; i < columnsCount; i++)
				for (int j = 0; j < rowsCount; j++)
					cells[i, j].Selected = select;
			Refresh();
			SendChangeEvent();
		}
		
		private void SendChangeEvent()
		{
			if (Change != null)
				Change(this, null);
		}
		#endregion

		#region Focus functions
		/// <summary>
		/// The focus flag only controls whether DrawSelCell outlines the cursor cell.
		/// </summary>
		private void CalendarList_Enter(object sender, System.EventArgs e)
		{
			focused = true;
			Refresh();
		}
		private void CalendarList_Leave(object sender, System.EventArgs e)
		{
			focused = false;
			Refresh();
		}
		#endregion
		private bool focused = false;
		private object hoverObject;
	}
}
