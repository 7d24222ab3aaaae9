/*
 * Paints itself: OnPaint passes the event to DoPaint, which, outside the Label case, clears
 * BackColor and fills the invalidated area with a light gradient.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
namespace MelleLin.Gui
{
	/// <summary>
	/// MyControl 的摘要说明。
	/// </summary>
	public class MyControl:System.Windows.Forms.Control 
	{
		public void DoPaint()
		{ 		
		}
		
		public void DoPaint( PaintEventArgs e)
		{			
			if ( this.GetType().ToString() == "System.Windows.Forms.Label")
			{
				e.Graphics.DrawString( this.Text , this.Font , new SolidBrush( this.ForeColor ), 
					this.Location, StringFormat.GenericDefault );    
					
			}				
			else
			{
				this.BackColor = System.Drawing.Color.Empty;
				Brush brush = new LinearGradientBrush(
					new Rectangle(new Point( 4,4 ),new Size( this.Width-8,20 ))
					,Color.FromArgb(248,248,248),Color.FromArgb(220,226,240),3600,true);
				// Only the clip rectangle is filled, while the brush keeps its fixed rectangle at
				// (4,4), Width-8 wide, whatever the clip.
				e.Graphics.FillRectangle( brush ,e.ClipRectangle.X ,
					e.ClipRectangle.Y, e.ClipRectangle.Width, e.ClipRectangle.Height );
			}
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{ 
			DoPaint(e);
		}		
	}
}
