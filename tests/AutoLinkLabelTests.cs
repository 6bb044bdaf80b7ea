/*
 * Checks how AutoLinkLabel turns TaggedText into the shown Text and a LinkArea, including input
 * with no tags or with unmatched tags.
 */
using Xunit;

namespace CommonUtils.Tests
{
	public class AutoLinkLabelTests
	{
		[Fact]
		public void TagsAreTakenOutAndMarkTheLink()
		{
			AutoLinkLabel label = new AutoLinkLabel();
			using (Shown.On(label))
			{
				label.TaggedText = "Read <LINK>the terms</LINK> first";
				Assert.Equal("Read the terms first", label.Text);
				Assert.Equal("the terms", label.Text.Substring(label.LinkArea.Start, label.LinkArea.Length));
				// TaggedText returns the string as it was given, tags included, not a version
				// rebuilt from Text.
				Assert.Equal("Read <LINK>the terms</LINK> first", label.TaggedText);
			}
		}

		[Fact]
		public void TextWithoutTagsShowsAsItIs()
		{
			AutoLinkLabel label = new AutoLinkLabel();
			using (Shown.On(label))
			{
				label.TaggedText = "No link here";
				Assert.Equal("No link here", label.Text);
			}
		}

		[Fact]
		public void AStartTagWithoutAnEndTagLinksTheRest()
		{
			AutoLinkLabel label = new AutoLinkLabel();
			using (Shown.On(label))
			{
				// A start tag with no end tag links everything from the tag to the end of the
				// text.
				label.TaggedText = "Read <LINK>the terms";
				Assert.Equal("Read the terms", label.Text);
				Assert.Equal("the terms", label.Text.Substring(label.LinkArea.Start, label.LinkArea.Length));

				// An end tag that comes before the start tag stays in the text as literal
				// characters, and the link runs from the start tag to the end.
				label.TaggedText = "Read </LINK>the <LINK>terms";
				Assert.Equal("Read </LINK>the terms", label.Text);
				Assert.Equal("terms", label.Text.Substring(label.LinkArea.Start, label.LinkArea.Length));
			}
		}
	}
}
