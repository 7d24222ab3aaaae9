/*
 * Paints a button from nine-grid images, one per visual state, falling back to shared static
 * images and then to gradient fills. The mouse handlers move ButtonState between Normal, Hover and
 * Pushed, and its setter repaints only on a real change. IsChecked behaves the same way and also
 * raises CheckStateChanged. OnPaint hands off to the virtual PaintBackgroundImage, which
 * subclasses build on. A left click can toggle IsChecked, with a rule that depends on whether the
 * parent is a Ctl_ImageTextButtonList and on that list's ItemCheckMode.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using MelleLin.ResourceManager;
using MelleLin.Misc;
namespace MelleLin.Gui
{
	public class Ctl_ImageButton : System.Windows.Forms.Control
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Fallback images shared by all instances. Each one is used only where an instance's own
		/// image for that state is null.
		/// </summary>
		public static Image DefaultImgNormal = null; 
		public static Image DefaultImgHover = null; 
		public static Image DefaultImgPushed = null; 
		public static Image DefaultImgDisabled = null; 
		private bool _autoChangeCheckStateOnClick = false;
		private bool _isChecked = false;
		private Image _imgNormal;
		private Image _imgHover;
		private Image _imgPush;
		private Image _imgDisabled;
		/// <summary>
		/// Pixel sizes of the left and right columns and of the top and bottom rows handed to the
		/// nine-grid drawing of every state image.
		/// </summary>
		int _column1Width = 3;
		int _column3Width = 3;
		int _line1Height = 3;
		int _line3Height = 3;
		RichButtonState _buttonState;
		private bool _animatenStateChanging = false;
		/// <summary>
		/// Offset used by the paint code when AnimateStateChanging is on. Hover moves the image up
		/// and left by this amount; Pushed moves it down and right.
		/// </summary>
		private Point _animatenStateChangingSize = new Point(1, 1);
		private string _tooltipCaption = null;
		
		private Color _backColorTL = Color.LightCoral;
		private Color _backColorBR = Color.WhiteSmoke;
		private Color _backColorHover = Color.Coral;
		private Color _backColorPushed = Color.DarkGreen;
		public event CheckStateChangedEventHandler CheckStateChanged;
		
		public bool AutoChangeCheckStateOnClick
		{
			get
			{
				return _autoChangeCheckStateOnClick;
			}
			set
			{
				_autoChangeCheckStateOnClick = value;
			}
		}
		
		public bool IsChecked
		{
			get
			{
				return _isChecked;
			}
			set
			{
				// Assigning the same value does nothing, so CheckStateChanged fires only on a real
				// change, after the repaint has been queued.
				if(_isChecked!=value)
				{
					_isChecked = value;
					Invalidate();
					if (CheckStateChanged != null) CheckStateChanged (this, IsChecked);
				}
			}
		}
				
		public Image ImgNormal
		{
			get
			{
				return _imgNormal;
			}
			set
			{
				// The image setters do not invalidate, so a new image shows only on the next
				// repaint.
				_imgNormal = value;
			}
		}
		
		public Image ImgHover
		{
			get
			{
				return _imgHover;
			}
			set
			{
				_imgHover = value;
			}
		}
		public Image ImgPush
		{
			get
			{
				return _imgPush;
			}
			set
			{
				_imgPush = value;
			}
		}
		public Image ImgDisabled
		{
			get
			{
				return _imgDisabled;
			}
			set
			{
				_imgDisabled = value;
			}
		}
		public int Column1Width
		{
			get
			{
				return _column1Width;
			}
			set
			{
				_column1Width = value;
			}
		}
		public int Column3Width
		{
			get
			{
				return _column3Width;
			}
			set
			{
				_column3Width = value;
			}
		}
		public int Line1Height
		{
			get
			{
				return _line1Height;
			}
			set
			{
				_line1Height = value;
			}
		}
		public int Line3Height
		{
			get
			{
				return _line3Height;
			}
			set
			{
				_line3Height = value;
			}
		}
		public RichButtonState ButtonState
		{
			get
			{
				return _buttonState;
			}
			set
			{
				if(_buttonState!=value)
				{
					_buttonState = value;
					Invalidate();
				}
			}
		}
		public bool AnimateStateChanging
		{
			get
			{
				return _animatenStateChanging;
			}
			set
			{
				_animatenStateChanging = value;
			}
		}
		public Point AnimatenStateChangingSize
		{
			get
			{
				return _animatenStateChangingSize;
			}
			set
			{
				_animatenStateChangingSize = value;
			}
		}
		public string TooltipCaption
		{
			get
			{
				return _tooltipCaption;
			}
			set
			{
				_tooltipCaption = value;
				// Registration needs a top-level Form_NEFormBase, which is absent until the
				// control is placed on one. OnParentChanged repeats the registration for that
				// case.
				if (TopLevelControl is Form_NEFormBase)
					(TopLevelControl as Form_NEFormBase).Tooltip.SetToolTip(this, TooltipCaption);
			}
		}
		public Color BackColorTL
		{
			get
			{
				return _backColorTL;
			}
			set
			{
				_backColorTL = value;
			}
		}
		public Color BackColorBR
		{
			get
			{
				return _backColorBR;
			}
			set
			{
				_backColorBR = value;
			}
		}
		public Color BackColorHover
		{
			get
			{
				return _backColorHover;
			}
			set
			{
				_backColorHover = value;
			}
		}
		public Color BackColorPushed
		{
			get
			{
				return _backColorPushed;
			}
			set
			{
				_backColorPushed = value;
			}
		}
		public Ctl_ImageButton()
			: base()
		{
			InitializeComponent();
			// These styles are merged with the ones InitializeComponent already set. ResizeRedraw
			// makes a resize repaint the whole control, so the nine-grid layout is drawn again at
			// the new size.
			SetStyle(ControlStyles.UserPaint|ControlStyles.ResizeRedraw|ControlStyles.SupportsTransparentBackColor|ControlStyles.AllPaintingInWmPaint,true);
			Cursor = Cursors.Hand;
			// Only three states get instance images here. ImgDisabled stays null, so disabled
			// painting uses DefaultImgDisabled or, failing that, a light-gray fill.
			ImgNormal = ResMgr.GetImage("ButtonNormal.bmp");
			ImgHover = ResMgr.GetImage("ButtonHover.bmp");
			ImgPush = ResMgr.GetImage("ButtonPushed.bmp");
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			SetStyle(ControlStyles.UserPaint|ControlStyles.OptimizedDoubleBuffer|ControlStyles.SupportsTransparentBackColor,true);
		}
		
		public void PerformClick()
		{
			// Reading Handle creates the window handle if it does not exist yet.
			Win32APIs.LBClick(Handle, false);
		}
		
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick (e);
			// Only left clicks count, and only while AutoChangeCheckStateOnClick is set. Outside a
			// button list, each such click flips IsChecked.
			if(e.Button==MouseButtons.Left && AutoChangeCheckStateOnClick)
			{
				if(Parent is Ctl_ImageTextButtonList==false)
				{
					IsChecked = !IsChecked;
				}
				else
				{
					Ctl_ImageTextButtonList parent = Parent as Ctl_ImageTextButtonList;
					if(parent.ItemCheckMode==ImageTxtButtonListItemCheckMode.None)
					{
						
					}
					else if(parent.ItemCheckMode==ImageTxtButtonListItemCheckMode.Single)
					{
						// Single mode only ever checks, so clicking an item that is already
						// checked leaves it checked.
						if(IsChecked==false)
							IsChecked=true;
					}
					else if(parent.ItemCheckMode==ImageTxtButtonListItemCheckMode.Multi)
					{
						IsChecked = !IsChecked;
					}
					else
					{
						// Any ItemCheckMode value other than None, Single or Multi throws here.
						throw new Exception();
					}
				}
			}
		}
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);
			// Registers the tooltip again on every re-parenting, since the top-level form may only
			// now be known.
			if (TopLevelControl is Form_NEFormBase)
				(TopLevelControl as Form_NEFormBase).Tooltip.SetToolTip(this, TooltipCaption);
		}
		protected override void OnPaint(PaintEventArgs pe)
		{
			// base.OnPaint is not called, so handlers attached to this control's Paint event are
			// not raised.
			PaintBackgroundImage(pe);
		}
		protected virtual void PaintBackgroundImage(PaintEventArgs pevent)
		{
			// An empty clip means there is nothing to draw. Ctl_ImageTextButton reaches this
			// method through base.OnPaint and repeats the check.
			if(pevent.ClipRectangle.Width==0 || pevent.ClipRectangle.Height==0)
			{
				return; 
			}
			// BackColor is filled first, so it shows through transparent parts of the images and
			// through the strip left uncovered by the offset.
			using (Brush brush = new SolidBrush(BackColor))
			{
				pevent.Graphics.FillRectangle(brush, this.ClientRectangle);
			}
			Rectangle rect = ClientRectangle;
			// Example with size (1,1): Hover paints at (-1,-1) and Pushed at (1,1), so moving from
			// hover to pushed shifts the image two pixels in each direction.
			if(AnimateStateChanging)
			{
				if(ButtonState == RichButtonState.Hover)
					rect.Offset(0-AnimatenStateChangingSize.X, 0-AnimatenStateChangingSize.Y);
				else if(ButtonState == RichButtonState.Pushed)
					rect.Offset(AnimatenStateChangingSize);
			}
// The order is disabled, then pushed or checked, then hover, then normal. A checked button
// therefore keeps its pushed look while hovered.
if (Enabled==false)
{
	if (ImgDisabled!=null)
	{
		// Only the disabled drawing receives BackColor as well.
		ControlPaintEx.DrawImage9GridGray(pevent.Graphics, rect, ImgDisabled, Column1Width, Column3Width, Line1Height, Line3Height, BackColor);
	}
	else if (Ctl_ImageButton.DefaultImgDisabled!=null)
	{
		ControlPaintEx.DrawImage9GridGray(pevent.Graphics, rect, Ctl_ImageButton.DefaultImgDisabled, Column1Width, Column3Width, Line1Height, Line3Height, BackColor);
	}
	else
	{
		pevent.Graphics.FillRectangle(Brushes.LightGray, rect);
	}
}
else if (ButtonState == RichButtonState.Pushed || IsChecked == true)
{
	if (ImgPush!=null)
	{
		ControlPaintEx.DrawImage9Grid(pevent.Graphics, rect, ImgPush, Column1Width, Column3Width, Line1Height, Line3Height);
	}
	else if (Ctl_ImageButton.DefaultImgPushed!=null)
	{
		ControlPaintEx.DrawImage9Grid(pevent.Graphics, rect, Ctl_ImageButton.DefaultImgPushed, Column1Width, Column3Width, Line1Height, Line3Height);
	}
	else
	{
		// The gradient is laid out over the unshifted ClientRectangle while it fills the shifted
		// rect.
		using (Brush brush = new LinearGradientBrush(ClientRectangle, BackColorTL, BackColorPushed, LinearGradientMode.Vertical))
		{
			pevent.Graphics.FillRectangle(brush, rect);
		}
	}
}
else if (ButtonState == RichButtonState.Hover)
{
	if (ImgHover!=null)
	{
		ControlPaintEx.DrawImage9Grid(pevent.Graphics, rect, ImgHover, Column1Width, Column3Width, Line1Height, Line3Height);
	}
	else if (Ctl_ImageButton.DefaultImgHover!=null)
	{
		ControlPaintEx.DrawImage9Grid(pevent.Graphics, rect, Ctl_ImageButton.DefaultImgHover, Column1Width, Column3Width, Line1Height, Line3Height);
	}
	else
	{
		// The hover fallback lightens both gradient ends with ColorChanger.More_Light.
		using (Brush brush = new LinearGradientBrush(ClientRectangle, ColorChanger.More_Light(BackColorTL), ColorChanger.More_Light(BackColorHover), LinearGradientMode.Vertical))
		{
			pevent.Graphics.FillRectangle(brush, rect);
		}
	}
}
else if ( ButtonState == RichButtonState.Normal )
{
	if (ImgNormal!=null)
	{
		ControlPaintEx.DrawImage9Grid(pevent.Graphics, rect, ImgNormal, Column1Width, Column3Width, Line1Height, Line3Height);
	}
	else if (Ctl_ImageButton.DefaultImgNormal!=null)
	{
		ControlPaintEx.DrawImage9Grid(pevent.Graphics, rect, Ctl_ImageButton.DefaultImgNormal, Column1Width, Column3Width, Line1Height, Line3Height);
	}
	else
	{
		using (Brush brush = new LinearGradientBrush(ClientRectangle, BackColorTL, BackColorBR, LinearGradientMode.Vertical))
		{
			pevent.Graphics.FillRectangle(brush, rect);
		}
	}
}
else
{
	// Reached only for a ButtonState value other than Normal, Hover and Pushed.
	throw new Exception();
}
		}
		
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			ButtonState = RichButtonState.Hover;
		}
		
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			// While Left alone is held, the state stays Hover after the cursor leaves, and
			// OnMouseUp decides the final state. The equality test means Left held together with
			// another button counts as not held.
			if(Control.MouseButtons==MouseButtons.Left)
				ButtonState = RichButtonState.Hover;
			else
				ButtonState = RichButtonState.Normal;
		}
		
		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			base.OnMouseDown (mevent);
			ButtonState = RichButtonState.Pushed;
		}
		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			base.OnMouseUp (mevent);
			// Releasing inside the client area returns the button to Hover; releasing outside
			// returns it to Normal. Because WinForms captures the mouse on press, this event
			// arrives even when the cursor has left.
			if(ClientRectangle.Contains(mevent.Location))
				ButtonState = RichButtonState.Hover;
			else
				ButtonState = RichButtonState.Normal;
		}
	}
}
