/*
 * Puts a Panel subclass with HeaderDesigner on a design surface. It checks that the designer
 * removes BackgroundImage and DrawGrid from the visible properties, keeps GridSize and SnapToGrid,
 * and turns grid drawing off.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CommonUtils.Wizard;
using Xunit;

namespace CommonUtils.Tests
{
	public class HeaderDesignerTests
	{
		/// <summary>
		/// The attribute on a subclass binds the designer without registering a TypeDescriptor
		/// provider.
		/// </summary>
		[Designer(typeof(HeaderDesigner))]
		public class Header : Panel
		{
		}

		[Fact]
		public void DesignerHidesBackgroundImageAndDrawGridAndDrawsNoGrid()
		{
			using (DesignSurface surface = new DesignSurface(typeof(UserControl)))
			{
				IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				Header header = (Header)host.CreateComponent(typeof(Header));
				PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(header);
				Assert.Null(properties["BackgroundImage"]);
				Assert.Null(properties["DrawGrid"]);
				Assert.NotNull(properties["GridSize"]);
				Assert.NotNull(properties["SnapToGrid"]);

				HeaderDesigner designer = (HeaderDesigner)host.GetDesigner(header);
				// DrawGrid is a non-public property of ParentControlDesigner, so it is read
				// through reflection.
				PropertyInfo drawGrid = typeof(ParentControlDesigner).GetProperty("DrawGrid", BindingFlags.Instance | BindingFlags.NonPublic);
				Assert.False((bool)drawGrid.GetValue(designer));
			}
		}
	}
}
