/*
 * Checks that AutoLabel wraps its caption to its width and sets its own height from the wrapped
 * lines. It also checks that the height is capped at MaxHeight and is recomputed when the width
 * changes.
 */
using System.Windows.Forms;
using Xunit;

namespace CommonUtils.Tests
{
	public class AutoLabelTests
	{
		const string LongCaption = "A caption long enough to need several lines in a narrow label";

		[Fact]
		public void CaptionWrapsAtTheWidthAndTheHeightFollowsIt()
		{
			AutoLabel label = new AutoLabel();
			using (Shown.On(label))
			{
				label.MaxHeight = 500;
				label.Width = 80;
				label.Caption = LongCaption;
				int narrow = label.Height;
				// At width 80 the caption needs more than three lines, which shows that the height
				// follows the wrapping.
				Assert.True(narrow > 3 * label.Font.Height, "height " + narrow);

				label.Width = 400;
				// Widening to 400 must remove at least one line of height without collapsing to
				// zero.
				Assert.InRange(label.Height, 1, narrow - label.Font.Height);
			}
		}

		[Fact]
		public void ResizeCapsTheHeightAtMaxHeight()
		{
			AutoLabel label = new AutoLabel();
			using (Shown.On(label))
			{
				label.Width = 80;
				label.Caption = LongCaption;
				// MaxHeight is never set here, yet the height stops at 30, so that is the cap a
				// new label starts with.
				Assert.Equal(30, label.Height);

				label.MaxHeight = 45;
				label.Width = 70;
				// Narrowing the width is what recomputes the height, and the new cap of 45 now
				// limits it.
				Assert.Equal(45, label.Height);
			}
		}

		[Fact]
		public void CaptionThatFitsGivesOneLineHeight()
		{
			AutoLabel label = new AutoLabel();
			using (Shown.On(label))
			{
				label.Width = 300;
				label.Caption = "Short";
				Assert.InRange(label.Height, label.Font.Height - 2, label.Font.Height + 4);
			}
		}
	}
}
