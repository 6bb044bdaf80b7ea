using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils
{
	/// <summary>
	///     Label with 2 useful properties:
	/// 1) It auto-sizes its height, and thus there is no need to
	///     manualy resize control when its text size grows (or decreases).
	/// 2) It automatically enlarges itself in order to show its entire caption, and so there is no
	///     need to write \n manually in order to display the caption on multiple lines.
	/// </summary>
	public class AutoLabel : System.Windows.Forms.UserControl
	{

		public AutoLabel()
		{
			InitializeComponent();
			TabStop = false;
			Caption = "AutoLabel";
			// MaxHeight is only applied in Resize. Setting it does not change the height until the
			// next resize.
			maxHeight = 30;
		}

		private string text;
		[Localizable(true), Browsable(true)]
		public string Caption
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
				// Setting Caption sets the height to the full wrapped height without the MaxHeight
				// cap. That height change raises Resize, which then applies the cap.
				Height = RequiredHeight;
				Refresh();
			}
		}
		private int maxHeight;
		public int MaxHeight
		{
			set
			{
				maxHeight = value;
				Refresh();
			}
			get
			{
				return maxHeight;
			}
		}

		#region Properties

		/// <summary>
		///     Gets the height in pixels needed to display the entire caption at the current width.
		/// </summary>
		private int RequiredHeight
		{
			get
			{
				using (Graphics g = this.CreateGraphics())
				{
					// The text is wrapped at the current width, so the needed height depends on
					// the width being set first.
					SizeF size = g.MeasureString(Caption, this.Font, Width);
					return (int)size.Height;
				}
			}
		}

		#endregion

		#region Event Handling

		private void AutoLabel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			try
			{
				Rectangle rec = new Rectangle(0, 0, Width, Height);
				StringFormat sf = new StringFormat();
				// Text past the height is cut off with an ellipsis when MaxHeight limits the
				// control.
				sf.Trimming = StringTrimming.EllipsisCharacter;
				e.Graphics.DrawString(Caption, Font, System.Drawing.SystemBrushes.WindowText, rec, sf);
				sf.Dispose();
			}
			catch {}
		}

		private void AutoLabel_Resize(object sender, System.EventArgs e)
		{
			int newHeight = Math.Min(RequiredHeight, MaxHeight);
			if (newHeight != Height)
			{
				// Setting Height raises Resize again. The next pass finds the same height and
				// stops.
				Height = newHeight;
			}
			Refresh();
		}

		#endregion

		#region Initialization and dispose using code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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
			// AutoLabel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "AutoLabel";
			this.Resize += new System.EventHandler(this.AutoLabel_Resize);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.AutoLabel_Paint);
			this.ResumeLayout(false);
		}
		#endregion

		#endregion
	}
}
