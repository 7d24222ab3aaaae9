/*
 * Adds a text layer to Ctl_ImageButton. OnPaint lets the base draw the image background, then
 * PaintText draws Text in ForeColor, either centred or anchored to the top-left inside TextMargin.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MelleLin.Gui
{
	public class Ctl_ImageTextButton : Ctl_ImageButton
	{
		private AnchorStyles _textAnchor = AnchorStyles.None;
		private System.ComponentModel.IContainer components = null;
		private int _textMargin;
		public int TextMargin
		{
			get{return _textMargin;}
			set{_textMargin = value;}

		}
		public AnchorStyles TextAnchor
		{
			get
			{
				return _textAnchor;
			}
			set
			{
				_textAnchor = value;
			}
		}
		public Ctl_ImageTextButton() : base()
		{
			InitializeComponent();
		}
		public Ctl_ImageTextButton(IContainer container)
		{
			container.Add(this);
			
			InitializeComponent();
		}
		protected override void OnPaint(PaintEventArgs pevent)
		{
			base.OnPaint (pevent);
			if(pevent.ClipRectangle.Width==0 || pevent.ClipRectangle.Height==0)
			{
				return; 
			}
			PaintText(pevent);
		}
		protected virtual void PaintText(PaintEventArgs pevent)
		{
			using (Brush brush = new SolidBrush(ForeColor))
			{
				Graphics g = pevent.Graphics;
				// The measuring width leaves TextMargin on each side, so long text wraps before it
				// reaches the margins.
				Size size = g.MeasureString(Text, Font, (Width - TextMargin*2)).ToSize();
				Rectangle rect = new Rectangle();
				if(TextAnchor==AnchorStyles.None)
				{
					// Example: on a 100x30 button, text measuring 40x14 gives rect (30, 8, 42,
					// 14), with the width widened by 2 pixels.
					rect = new Rectangle((Width-size.Width)/2, (Height-size.Height)/2, size.Width+2, size.Height);
				}
				else if(TextAnchor == (AnchorStyles.Left | AnchorStyles.Top))
				{
					rect = ClientRectangle;
					// Shrinks the client area by TextMargin on every side, so DrawString wraps
					// within that box.
					rect.Inflate(0-TextMargin, 0-TextMargin);
				}
				else
				{
					// Any anchor other than None or exactly Left|Top throws on every repaint.
					throw new NotImplementedException();
				}
				pevent.Graphics.DrawString(Text, Font, brush, rect);
			}
		}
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
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
