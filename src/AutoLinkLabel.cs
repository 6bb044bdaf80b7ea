using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CommonUtils
{
	/// <summary>
	/// A <see cref="System.Windows.Forms.LinkLabel"/> whose link area is taken from tags in <see cref="TaggedText"/>.
	/// </summary>
	public class AutoLinkLabel : System.Windows.Forms.LinkLabel
	{
		/// <summary>
		/// Variable for storing a reference to the Container
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public AutoLinkLabel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Only the first pair of tags is used. Both tags are taken out before the text is shown.
		/// </summary>
		public static readonly string LINK_START = "<LINK>";
		public static readonly string LINK_END = "</LINK>";

		private string _taggedText = "";
		/// <summary>
		/// Tagged <see cref="string"/> that may include <see cref="AutoLinkLabel"/> links.
		/// The link is enclosed between <see cref="LINK_START"/> and 
		/// <see cref="LINK_END"/> tags.
		/// </summary>
		[Category("Appearance"),Localizable(true)]
		public string TaggedText
		{
			set
			{
				_taggedText = value;
				string t = value;
				this.Text = value;
				// Text without tags is all one link, as on a new LinkLabel, and no earlier link is
				// kept. A start tag with no end tag after it links the rest of the text. A null
				// value throws here.
				this.LinkArea = new LinkArea(0, value.Length);
				if( value.Contains(LINK_START)) 
				{
					int startIdx = t.IndexOf(LINK_START);
					t = t.Remove(startIdx, LINK_START.Length);
					// The end index is found after the start tag has been taken out, so endIdx -
					// startIdx is the link length in the shown text. For "a<LINK>bc</LINK>" that
					// gives start 1 and length 2.
					int endIdx = t.IndexOf(LINK_END, startIdx);
					if (endIdx < 0)
						endIdx = t.Length;
					else
						t = t.Remove(endIdx, LINK_END.Length);
					
					this.LinkArea = new LinkArea(startIdx, endIdx - startIdx);
				}
				this.Text = t;
			}
			get
			{
				return _taggedText;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
