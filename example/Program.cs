/*
 * Builds a demo window. The HeaderDesigner property listing runs first and prints to the console.
 * Then one of each of five CommonUtils controls is set up, given handlers that write its events to
 * the console, and placed on one form. Application.Run blocks until that form closes, so every
 * later line of output comes from user interaction.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using CommonUtils;
using CommonUtils.PropertyPage;
using CommonUtils.Wizard;

namespace Example
{
	/// <summary>
	/// Puts each CommonUtils control on one form and writes a line for each of their events.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			// Must run before Application.Run, because that call does not return until the form is
			// closed.
			ListHeaderDesignerProperties();

			AutoLabel autoLabel = new AutoLabel();
			autoLabel.Location = new System.Drawing.Point(10, 10);
			autoLabel.Width = 120;
			// At width 120 this caption does not fit on one line, so the label must wrap it and
			// grow taller.
			autoLabel.Caption = "A caption too long for one line of this narrow label";

			AutoLinkLabel linkLabel = new AutoLinkLabel();
			linkLabel.Location = new System.Drawing.Point(10, 60);
			linkLabel.AutoSize = true;
			// The tags are removed from Text and mark the link range, so the label reads "Read the
			// terms first" with "the terms" as the link.
			linkLabel.TaggedText = "Read <LINK>the terms</LINK> first";
			linkLabel.LinkClicked += delegate(object sender, LinkLabelLinkClickedEventArgs e)
			{
				// e.Link.Start and Length index the tag-free Text, so this prints "the terms".
				Console.WriteLine("AutoLinkLabel.LinkClicked: " + linkLabel.Text.Substring(e.Link.Start, e.Link.Length));
			};

			CalendarList calendar = new CalendarList();
			calendar.Location = new System.Drawing.Point(10, 90);
			calendar.Change += delegate
			{
				string cells = "";
				for (int day = 0; day < 7; day++)
					for (int hour = 0; hour < 24; hour++)
						if (calendar[day, hour])
							cells += " " + (DayOfWeek)((day + 1) % 7) + " " + hour + "h";
				Console.WriteLine("CalendarList.Change:" + cells);
			};

			MultiCheckListBox checkList = new MultiCheckListBox();
			checkList.SetBounds(500, 10, 250, 90);
			checkList.Add("Mail");
			checkList.Add("Phone");
			checkList.Add("Text message");
			checkList.OnChange += delegate
			{
				string checks = "";
				for (int i = 0; i < checkList.Items.Count; i++)
					checks += " " + checkList.Items[i].Text + " " + checkList.Items[i][0] + "/" + checkList.Items[i][1];
				Console.WriteLine("MultiCheckListBox.OnChange:" + checks);
			};

			FeatureDisabled featureDisabled = new FeatureDisabled();
			featureDisabled.Location = new System.Drawing.Point(500, 120);
			featureDisabled.Description = "Reports are not part of the edition you use.";
			featureDisabled.MoreInformation = "About the editions";
			featureDisabled.MoreDetailsLinkClicked += delegate(object sender, EventArgs e)
			{
				// The sender is the clicked LinkLabel inside the panel, not the panel itself, so
				// this prints that link's control name.
				Console.WriteLine("FeatureDisabled.MoreDetailsLinkClicked: " + ((Control)sender).Name);
			};
			featureDisabled.UpdateLicenseLinkClicked += delegate(object sender, EventArgs e)
			{
				Console.WriteLine("FeatureDisabled.UpdateLicenseLinkClicked: " + ((Control)sender).Name);
			};

			Form form = new Form();
			form.Text = "CommonUtils";
			form.ClientSize = new System.Drawing.Size(920, 420);
			form.Controls.AddRange(new Control[] { autoLabel, linkLabel, calendar, checkList, featureDisabled });
			Application.Run(form);
		}

		/// <summary>
		/// Does a forms designer host's part: a Panel designed by HeaderDesigner is created on a
		/// design surface, and the grid and background properties that the designer shows are
		/// listed.
		/// </summary>
		static void ListHeaderDesignerProperties()
		{
			// Gives every Panel a DesignerAttribute for HeaderDesigner. The returned provider is
			// kept so it can be removed at the end; without that, Panels would go on reporting
			// this designer for the rest of the process.
			TypeDescriptionProvider provider = TypeDescriptor.AddAttributes(typeof(Panel), new DesignerAttribute(typeof(HeaderDesigner)));
			using (DesignSurface surface = new DesignSurface(typeof(UserControl)))
			{
				IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				// Creating the panel through the host sites it and attaches its designer, which
				// lets the designer filter the properties read below.
				Panel header = (Panel)host.CreateComponent(typeof(Panel));
				string names = "";
				// For a sited component this returns the designer-filtered set, so properties the
				// designer hides, such as BackgroundImage and DrawGrid, do not appear.
				foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(header))
					if (property.Name.Contains("Grid") || property.Name.Contains("Background"))
						names += " " + property.Name;
				Console.WriteLine("HeaderDesigner shows:" + names);
			}
			TypeDescriptor.RemoveProvider(provider, typeof(Panel));
		}
	}
}
