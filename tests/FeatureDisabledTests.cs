/*
 * Checks that FeatureDisabled fills its named child controls from Description and MoreInformation,
 * and that each of its two links raises its own event. Links are clicked through LinkLabel's
 * protected OnLinkClicked, so no mouse input is needed.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using CommonUtils.PropertyPage;
using Xunit;

namespace CommonUtils.Tests
{
	public class FeatureDisabledTests
	{
		static Control Part(Control panel, string name)
		{
			// Searches nested children too, and takes the first control with that name.
			return panel.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Clicks the link as LinkLabel itself reports a click on it.
		/// </summary>
		static void ClickLink(LinkLabel link)
		{
			// Calls the same protected method LinkLabel uses for a real click, so the panel's
			// handlers run as they would for a user.
			typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
		}

		[Fact]
		public void PanelShowsHeadingIconDescriptionAndLinks()
		{
			FeatureDisabled panel = new FeatureDisabled();
			using (Shown.On(panel))
			{
				panel.Description = "Reports need the full edition.";
				panel.MoreInformation = "Read about editions";

				Assert.Equal("Reports need the full edition.", Part(panel, "lblText").Text);
				Assert.Equal("Read about editions", Part(panel, "lnkMoreInfo").Text);
				Assert.NotEqual("", Part(panel, "lblTopInfo").Text);
				Assert.NotEqual("", Part(panel, "lnkUpgrade").Text);
				Assert.NotNull(((PictureBox)Part(panel, "pictureBox1")).Image);
				// Each part must be visible and have a width, so none is hidden or laid out to
				// nothing.
				foreach (string name in new[] { "pnlInfo", "lblTopInfo", "lblText", "pictureBox1", "lnkMoreInfo", "lnkUpgrade" })
					Assert.True(Part(panel, name).Visible && Part(panel, name).Width > 0, name);
			}
		}

		[Fact]
		public void EachLinkRaisesItsOwnEvent()
		{
			FeatureDisabled panel = new FeatureDisabled();
			using (Shown.On(panel))
			{
				LinkLabel more = (LinkLabel)Part(panel, "lnkMoreInfo");
				LinkLabel upgrade = (LinkLabel)Part(panel, "lnkUpgrade");
				// These clicks come before any handler is subscribed, so the test fails if the
				// panel throws when its events have no handlers.
				ClickLink(more);
				ClickLink(upgrade);

				object moreSender = null, upgradeSender = null;
				EventArgs moreArgs = null;
				panel.MoreDetailsLinkClicked += (sender, e) => { moreSender = sender; moreArgs = e; };
				panel.UpdateLicenseLinkClicked += (sender, e) => upgradeSender = sender;

				ClickLink(more);
				Assert.Same(more, moreSender);
				// The panel passes on the link itself as sender and the LinkLabel's own event
				// args, not new ones.
				Assert.IsType<LinkLabelLinkClickedEventArgs>(moreArgs);
				Assert.Null(upgradeSender);

				moreSender = null;
				ClickLink(upgrade);
				Assert.Same(upgrade, upgradeSender);
				Assert.Null(moreSender);
			}
		}
	}
}
