/*
 * Draws an owner-painted button whose look is worked out again on each paint rather than stored.
 * OnPaint picks a colour pair, a text offset and a border width from Enabled, from whether the
 * screen cursor lies over the client area, and from whether the left mouse button is down. The
 * mouse and focus handlers only invalidate, so every state change reaches the screen through
 * OnPaint. Space or Enter in OnKeyPress, and PerformClick, both raise Click with a synthetic
 * left-button event. ControlPaintEx supplies the centred text and the border.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D; 
using System.Windows.Forms;
namespace MelleLin.Gui
{
	public class Ctl_Button : System.Windows.Forms.Control
	{
		/// <summary>
		/// Default colours for each state. The disabled ones carry alpha 150 and 40, so they blend
		/// with whatever shows through the transparent background. The setters below do not
		/// invalidate, so a changed colour appears only on the next repaint.
		/// </summary>
		private Color _Color_ButtonText_Normal = Color.FromArgb(0, 0, 0);		//按钮文字颜色
		private Color _Color_ButtonBG_Top_Normal = Color.FromArgb(192, 192, 255);	//按钮上部背景颜色
		private Color _Color_ButtonBG_Bottom_Normal = Color.FromArgb(192, 255, 255);	//按钮下部背景颜色
		private Color _Color_ButtonText_Hover = Color.FromArgb(0, 0, 0);			//鼠标悬停文字颜色
		private Color _Color_ButtonBG_Top_Hover = Color.FromArgb(192, 255, 255);	//鼠标悬停上部背景颜色
		private Color _Color_ButtonBG_Bottom_Hover = Color.FromArgb(192, 255, 255);	//鼠标悬停下部背景颜色
		private Color _Color_ButtonText_Pushed = Color.FromArgb(0, 0, 0);		//鼠标按下文字颜色
		private Color _Color_ButtonBG_Top_Pushed = Color.FromArgb(192, 192, 255);	//鼠标按下上部背景颜色
		private Color _Color_ButtonBG_Bottom_Pushed = Color.FromArgb(192, 255, 255);	//鼠标按下下部背景颜色
		private Color _Color_ButtonText_Disabled = Color.FromArgb(150, 0, 0, 0);		//禁用文字颜色
		private Color _Color_ButtonBG_Top_Disabled = Color.FromArgb(40, 104, 255, 111);	//禁用上部背景颜色
		private Color _Color_ButtonBG_Bottom_Disabled = Color.FromArgb(40, 176, 230, 84);	//禁用下部背景颜色

		public Color Color_ButtonText_Normal
		{
			get{return _Color_ButtonText_Normal;}
			set{_Color_ButtonText_Normal = value;}
		}
		public Color Color_ButtonBG_Top_Normal
		{
			get{return _Color_ButtonBG_Top_Normal;}
			set{_Color_ButtonBG_Top_Normal = value;}
		}
		public Color Color_ButtonBG_Bottom_Normal
		{
			get{return _Color_ButtonBG_Bottom_Normal;}
			set{_Color_ButtonBG_Bottom_Normal = value;}
		}
		public Color Color_ButtonText_Hover
		{
			get{return _Color_ButtonText_Hover;}
			set{_Color_ButtonText_Hover = value;}
		}
		public Color Color_ButtonBG_Top_Hover
		{
			get{return _Color_ButtonBG_Top_Hover;}
			set{_Color_ButtonBG_Top_Hover = value;}
		}
		public Color Color_ButtonBG_Bottom_Hover
		{
			get{return _Color_ButtonBG_Bottom_Hover;}
			set{_Color_ButtonBG_Bottom_Hover = value;}
		}
		public Color Color_ButtonText_Pushed
		{
			get{return _Color_ButtonText_Pushed;}
			set{_Color_ButtonText_Pushed = value;}
		}
		public Color Color_ButtonBG_Top_Pushed
		{
			get{return _Color_ButtonBG_Top_Pushed;}
			set{_Color_ButtonBG_Top_Pushed = value;}
		}
		public Color Color_ButtonBG_Bottom_Pushed
		{
			get{return _Color_ButtonBG_Bottom_Pushed;}
			set{_Color_ButtonBG_Bottom_Pushed = value;}
		}
		public Color Color_ButtonText_Disabled
		{
			get{return _Color_ButtonText_Disabled;}
			set{_Color_ButtonText_Disabled = value;}
		}
		public Color Color_ButtonBG_Top_Disabled
		{
			get{return _Color_ButtonBG_Top_Disabled;}
			set{_Color_ButtonBG_Top_Disabled = value;}
		}
		public Color Color_ButtonBG_Bottom_Disabled
		{
			get{return _Color_ButtonBG_Bottom_Disabled;}
			set{_Color_ButtonBG_Bottom_Disabled = value;}
		}
		public Ctl_Button() : base()
		{
			// UserPaint hands all drawing to OnPaint. SupportsTransparentBackColor must be set
			// before BackColor can take Color.Transparent on the next line. OptimizedDoubleBuffer
			// smooths the many full repaints the mouse handlers cause.
			SetStyle(ControlStyles.UserPaint|ControlStyles.SupportsTransparentBackColor|ControlStyles.OptimizedDoubleBuffer, true);
			BackColor = Color.Transparent;
			// Selectable lets the control take focus, which OnKeyPress and the gold focus frame
			// depend on.
			SetStyle(ControlStyles.Selectable, true);
			Cursor = Cursors.Hand;
		}
		public void PerformClick()
		{
			// Passes a left-button, single-click MouseEventArgs at (0,0), so Click handlers that
			// inspect the arguments see an ordinary left click.
			InvokeOnClick(this, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			Graphics g = e.Graphics;
			Color bgTop, bgBottom, textColor;
			int deltaTextX, deltaTextY;
			bool drawThickBorder;
			// Disabled wins over every mouse state. Otherwise the state is read live from the
			// cursor and Control.MouseButtons at paint time, so a press that began elsewhere and
			// is dragged over the button also paints as pushed.
			if (Enabled==false)
			{
				bgTop = Color_ButtonBG_Top_Disabled;
				bgBottom = Color_ButtonBG_Bottom_Disabled;
				textColor = Color_ButtonText_Disabled;
				deltaTextX = deltaTextY = 1;
				drawThickBorder = false;
			}
			else
			{
				if (RectangleToScreen(ClientRectangle).Contains(Cursor.Position))
				{
					if ((MouseButtons&MouseButtons.Left)!=0)
					{
						bgTop = Color_ButtonBG_Top_Pushed;
						bgBottom = Color_ButtonBG_Bottom_Pushed;
						textColor = Color_ButtonText_Pushed;
						// Pushed shifts the text two pixels instead of one. Together with the
						// thicker border, this is the only layout change between states.
						deltaTextX = deltaTextY =2;
						drawThickBorder = true;
					}
					else
					{
						bgTop = Color_ButtonBG_Top_Hover;
						bgBottom = Color_ButtonBG_Bottom_Hover;
						textColor = Color_ButtonText_Hover;
						deltaTextX=deltaTextY=1;
						drawThickBorder = true;
					}
				}
				else
				{
					bgTop = Color_ButtonBG_Top_Normal;
					bgBottom = Color_ButtonBG_Bottom_Normal;
					textColor = Color_ButtonText_Normal;
					deltaTextX=deltaTextY=1;
					drawThickBorder = false;
				}
			}
			// An angle of 90 degrees runs the gradient from bgTop at the top edge to bgBottom at
			// the bottom edge.
			using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, bgTop, bgBottom, 90.0F))
			{
				g.FillRectangle(brush, ClientRectangle);
			}
			using (Brush brush = new SolidBrush(textColor))
			{
				ControlPaintEx.DrawStringCenter(g, Text, ClientRectangle, brush, Font, deltaTextX, deltaTextY);
			}
			// Hover and pushed get a border width of 4; normal and disabled get 2.
			ControlPaintEx.DrawControlBorder(g, ClientRectangle, drawThickBorder?4:2);
			// ContainsFocus is also true when a child holds focus. The 3-pixel gold rectangle is
			// drawn last so it sits over the border.
			if (ContainsFocus)
			{
				using(Pen pen = new Pen(Color.Gold, 3))
				{
					g.DrawRectangle(pen, 0, 0, Width-1, Height-1);
				}
			}
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			// Taking focus on press lets Space and Enter reach OnKeyPress afterwards and brings up
			// the focus frame.
			Focus();
			Invalidate(false);	//激发Paint事件对整个客户区进行重绘制
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			Invalidate(false);
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			Invalidate(false);
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			Invalidate(false);
		}
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			// Repaints so the gold focus frame is added or removed.
			Invalidate();
		}
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
			Invalidate();
		}
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress (e);
			// '\r' is the character Enter produces, so both keys click just as the mouse does.
			if(e.KeyChar==' ' || e.KeyChar=='\r')
				PerformClick();
		}
	}
}
