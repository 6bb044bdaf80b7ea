using System.Windows.Forms;
using Xunit;

// The controls share one X display and message loop, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CommonUtils.Tests
{
	/// <summary>
	/// Puts a control on a shown Form, as a caller's form holds it.
	/// </summary>
	static class Shown
	{
		public static Form On(Control control)
		{
			Form form = new Form();
			form.Controls.Add(control);
			form.Show();
			Application.DoEvents();
			return form;
		}
	}
}
