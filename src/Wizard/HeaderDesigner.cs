/*
 * A design-time designer for a container control. It turns off the designer's snap grid and
 * removes the BackgroundImage and DrawGrid entries from the properties it exposes.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Collections;

namespace CommonUtils.Wizard
{
	public class HeaderDesigner : System.Windows.Forms.Design.ParentControlDesigner
	{
		protected override bool DrawGrid
		{
			get
			{
				return false;
			}
		}

		protected override void PreFilterProperties(IDictionary properties)
		{
			base.PreFilterProperties (properties);
			if (properties.Contains("BackgroundImage"))
				properties.Remove("BackgroundImage");
			if (properties.Contains("DrawGrid"))
				properties.Remove("DrawGrid");
		}
	}
}
