/*
 * Gives a borderless form its own drawn frame, title bar, icon, caption and minimize, maximize and
 * close buttons. It also provides dragging, edge resizing, maximize/restore and a system-style
 * context menu, all by hit-testing fixed pixel offsets. OnPaint renders the frame into an
 * offscreen bitmap through PainWindow and caches a window Graphics in g. Hover tracking and the
 * Move and Size menu items draw on that cached g directly, so they rely on at least one paint
 * having run. The location and size fields hold the last normal bounds; OnSizeChanged and
 * OnLocationChanged update them only while isMax is false, and Restore reads them back. Setting
 * isDialog hides the minimize and maximize buttons and makes the click handlers ignore everything
 * but close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Design;

namespace MelleLin.Gui
{
	/// <summary>
	/// Form_FormBase 摘要说明。
	/// </summary>
	/// <remarks>
	/// 该类是一个美化窗体基类，
	/// 加载了类似QQ和MSN的窗体框架
	/// </remarks>
	public class Form_FormBase:System.Windows.Forms.Form
	{
        public const int WM_NCPAINT = 0x0085;       //这个是非工作区绘画消息         
		//viewSource{		
		private System.ComponentModel.IContainer      components = null;
		/// <summary>
		/// Last window position while not maximized; Restore moves the form back here.
		/// </summary>
		private Point           location = new Point(0, 0);
		/// <summary>
		/// Client coordinates of the last mouse-down; dragging keeps this point under the cursor.
		/// </summary>
		private Point           grabPoint= new Point(0, 0);
		/// <summary>
		/// Last size while not maximized, read back by Restore; it stays 600×400 until a size
		/// change records one.
		/// </summary>
		private Size		    size = new Size(600,400);
		/// <summary>
		/// True between Max and Restore; while set, dragging and edge resizing are skipped and the
		/// saved bounds are not overwritten.
		/// </summary>
		private bool            isMax=false;
		/// <summary>
		/// Set on mouse-down and cleared on left-button release; while set, CursorResizeForm keeps
		/// the current resize cursor instead of resetting it to Default.
		/// </summary>
		private bool            isMouseDown=false;
		/// <summary>
		/// Window Graphics recreated on every OnPaint and released in Dispose; drawing on it
		/// outside a paint is unbuffered and is replaced by the next repaint.
		/// </summary>
		private Graphics	    g=null;
		private bool            IsDiaLog = false;
        private Color DeskTop = Color.FromArgb(122, 150, 223);                 //桌面颜色
        private Color Caption = Color.FromArgb(216, 228, 248);                //标题栏外面一圈框颜色
		#region   右键弹出菜单	
		/// <summary>
		/// Opened by a right-click on the title bar, a left-click on the icon, or Alt+Space; Max
		/// and Restore enable and disable its items.
		/// </summary>
		private System.Windows.Forms.ContextMenu ControlMenu;
		private System.Windows.Forms.MenuItem menuSeparator;
		private System.Windows.Forms.MenuItem menuRestore;
		private System.Windows.Forms.MenuItem menuMove;
		private System.Windows.Forms.MenuItem menuSize;
		private System.Windows.Forms.MenuItem menuMin;
		private System.Windows.Forms.MenuItem menuMax;
		private System.Windows.Forms.MenuItem menuClose;
		#endregion	
		//viewSource}				
		#region  Windows 原理性方法，请修改派生类，千万不要修改这里

#region   调用API USER32；GetCursorPos
[ DllImport( "user32", EntryPoint = "GetCursorPos" ) ]
        public static extern int GetCursorPos( out Point lpPoint );
#endregion
#region	 修改  的工作区域
		[ DllImport( "user32", EntryPoint = "GetSystemMenu" ) ]
        public static extern int GetSystemMenu( IntPtr hwnd, int bRevert );

        [ DllImport( "user32", EntryPoint = "LoadMenu" ) ]
        public static extern int LoadMenu( IntPtr hInstance, string lpString );
		
		public enum MouseEvents : uint
		{
			/// <summary>
			/// Movement occurred.
			/// </summary>
			MOUSEEVENTF_MOVE        = 0x0001,
			/// <summary>
			/// The left button was pressed.
			/// </summary>
			MOUSEEVENTF_LEFTDOWN    = 0x0002,
			/// <summary>
			/// The left button was released.
			/// </summary>
			MOUSEEVENTF_LEFTUP      = 0x0004,
			/// <summary>
			/// The right button was pressed.
			/// </summary>
			MOUSEEVENTF_RIGHTDOWN   = 0x0008,
			/// <summary>
			/// The right button was released.
			/// </summary>
			MOUSEEVENTF_RIGHTUP     = 0x0010,
			/// <summary>
			/// The middle button was pressed.
			/// </summary>
			MOUSEEVENTF_MIDDLEDOWN  = 0x0020,
			/// <summary>
			/// The middle button was released.
			/// </summary>
			MOUSEEVENTF_MIDDLEUP    = 0x0040,

			/// <summary>
			/// The x position is absolute.
			/// </summary>
			MOUSEEVENTF_ABSOLUTE    = 0x8000
		}
		/// <summary>
		/// This method can be used to synthesize mouse motion and button clicks.
		/// </summary>
		/// <param name="dwFlags">
		/// Determines what the mouse event looks like to the application.
		/// </param>
		/// <param name="dx">Specifies the mouse's absolute X position along the X axis.</param>
		/// <param name="dy">Specifies the mouse's absolute Y position along the Y axis.</param>
		/// <param name="cButtons">Is not used.</param>
		/// <param name="dwExtraInfo">Is not used.</param>
		[DllImport("user32.dll")]		
		public static extern void mouse_event(MouseEvents dwFlags, int dx, int dy, int cButtons, UIntPtr dwExtraInfo);

		/// <summary>
		/// WM_NCPAINT is handled here and not passed to base.WndProc, so default non-client
		/// painting does not run for it; every other message goes to the base handler.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{			
			switch (m.Msg)
			{				
				case WM_NCPAINT:
                    {

                        IntPtr region = m.WParam;
                        RectangleF r;
                        // A wParam of 1 means the whole frame needs repainting and carries no
                        // region handle, so a 23-pixel strip just above the client area is used as
                        // the bounds instead.
                        if (region != (IntPtr)1)
                        {
                            // The region is wrapped only to read its bounds; it and the temporary
                            // Graphics are disposed before the message returns.
                            Region rgn = Region.FromHrgn(region);
                            Graphics gNc = this.CreateGraphics();
                            r = rgn.GetBounds(gNc);
                            PaintNonClientArea(gNc, r);
                            gNc.Dispose();
                            rgn.Dispose();
                        }
                        else {
                            Graphics gNc = this.CreateGraphics();
                            r = new Rectangle(0, -23, this.Width, 23);
                            PaintNonClientArea(gNc, r);
                            gNc.Dispose();
                        }
                        break;
                    }
				default:
                    {
                        base.WndProc(ref m);
                        break;
                    }
			}
		}		
		#endregion
		#endregion
		/// <summary>
		/// When true, the form acts as a dialog: minimize and maximize are neither drawn nor
		/// hit-tested, mouse-down records no grab point and opens no menu, and double-click does
		/// nothing.
		/// </summary>
		public bool isDialog
		{
			get
			{
				return IsDiaLog;
			}
			set
			{
				IsDiaLog = value;
			}
		}
		private void PaintNonClientArea(Graphics g,RectangleF r)
		{ 
           
		}	  	
		/// <summary>
		/// Drops the standard border so all chrome comes from PainWindow; the 160-pixel minimum
		/// width leaves room for the 70-pixel button strip.
		/// </summary>
		public Form_FormBase()
		{	
			InitializeComponent();
			this.MinimumSize = new System.Drawing.Size( 160 , 20 );
			this.FormBorderStyle= System.Windows.Forms.FormBorderStyle.None; 			
		}
        /// <summary>
        /// Besides the designer container, releases the cached window Graphics g.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (g != null) g.Dispose();
            }
            base.Dispose(disposing);
        }

		//viewSource{{				
		#region 传说中的消息过程			
		protected override void OnPaint(PaintEventArgs e)
		{ 
            // The previous cached Graphics is disposed before a new one is taken, so only one is
            // held at a time; the frame itself is drawn on e.Graphics.
            if (g != null) g.Dispose();
            g = this.CreateGraphics();
            PainWindow(e.Graphics);
            base.OnPaint(e);
		}

		public override string Text
		{
			get{ return base.Text;}
			// Draws the caption straight onto a fresh window Graphics before storing the value in
			// base.Text.
			set{ DrawText( this.CreateGraphics());base.Text = value; }
		}
		
		protected override void OnMouseMove( MouseEventArgs e )
		{  
			base.OnMouseMove (e);
			// Hover tracking covers only the right 70 pixels of the top 25, the strip holding the
			// buttons, and runs even while maximized.
			if( e.X > this.Width - 70 && e.Y < 25 )
				HotTrackTitleButtons( e );
			// A maximized form is neither moved nor edge-resized.
			if( isMax ) return;
			CursorResizeForm( e, this ); //改变窗体大小
			// The Y tests reduce to 1 through 20, the title row. The new Location is the screen
			// mouse position minus grabPoint: a grab at (100,10) with the mouse at (500,300) puts
			// the form at (400,290).
			if( e.Button == MouseButtons.Left && e.Y > 0 && e.Y< 30 && e.X < this.Width - 70  && e.Y <= 20)
				this.Location = new Point( Control.MousePosition.X - grabPoint.X , Control.MousePosition.Y - grabPoint.Y );
			else 	return;			
		}

		protected override void OnMouseDown( MouseEventArgs e )
		{ 
			base.OnMouseDown (e);
			// Dialogs return before grabPoint and isMouseDown change, and never open the menu from
			// the mouse.
			if (isDialog) return;

            this.isMouseDown = true;
		
            grabPoint = new Point(e.X, e.Y);

			// A right-click anywhere on the title bar outside the button strip opens the menu at
			// the cursor. A left-click on the icon area (x below 26) opens it just under the icon.
			if(e.Button == MouseButtons.Right && e.X > 0 && e.X < this.Width - 70 && e.Y > 0 && e.Y < 22)
			{ 
				this.ControlMenu.Show(this,new Point(e.X, e.Y));
			}
			else if(e.Button == MouseButtons.Left && e.X > 0 && e.X < 26 && e.Y > 0 && e.Y < 22)
				this.ControlMenu.Show(this,new Point(0, 20));
		}
		
		protected override void OnMouseUp( MouseEventArgs e )
		{
			base.OnMouseUp (e);
			// Only left-button releases act; clearing isMouseDown lets the cursor reset to Default
			// again.
			if(!(e.Button == MouseButtons.Left)) return;
            isMouseDown = false;
			// Close is tested before the dialog check, so it also works for dialogs. On a
			// 600-pixel-wide form, a release at x 577–593 and y 8–19 closes it.
			if(e.X > this.Width-24 && e.X < this.Width-6 && e.Y > 7 && e.Y < 20 ) this.Close();			
			if (isDialog) return;
			// Minimize covers x between Width-57 and Width-48, and maximize/restore between
			// Width-48 and Width-23; the latter toggles on isMax.
			if(e.X > this.Width-57 && e.X < this.Width-48 && e.Y > 7 && e.Y < 20 )
                this.WindowState = FormWindowState.Minimized; 
			if( e.X > this.Width - 48 && e.X < this.Width-23 && e.Y > 7 && e.Y < 20 )
			{ 
				if( isMax )
					Restore(); 
				else 
					Max(); 	
			}
		}		 
		
		protected override void OnKeyDown( KeyEventArgs e )
		{ 
			base.OnKeyDown (e);
			// Alt+Space opens the menu at (4,22), below the left end of the title bar.
			if(e.Alt && e.KeyCode == Keys.Space)
				this.ControlMenu.Show(this,new Point(4,22));
		}
		
		protected override void  OnSizeChanged(EventArgs e)
		{
            base.OnSizeChanged(e);
			// Sizes of 20 pixels or less in either direction are not recorded. At the 160×20
			// minimum, the height of 20 returns early, so Restore keeps the earlier size.
			if( this.Size.Width <= 20 ||this.Size.Height <= 20 ) return ;
            
			// Max and Restore change Size while isMax is true, so their intermediate bounds never
			// overwrite the saved normal ones.
			if (!isMax)
			{ 
				this.location = this.Location;
				this.size     = this.Size;
			}			
		}

		protected override void OnMouseDoubleClick( MouseEventArgs e )
		{
            base.OnMouseDoubleClick(e);
			if(!isDialog)
			{			
				Point point = new Point(0,0);
				// GetCursorPos returns screen coordinates, and subtracting Location makes them
				// window-relative. Double-clicks below the top 20 pixels or inside the button
				// strip therefore do not toggle.
				GetCursorPos( out point );
				if(point.X-this.Location.X >= this.Width-70 || point.Y-this.Location.Y >= 20  )return;			
				// Toggles by size, not by isMax: a form at least as large as the first screen's
				// working area in both directions is restored, and anything smaller is maximized.
				if(this.Size.Width >= System.Windows.Forms.Screen.AllScreens[0].WorkingArea.Size.Width
					&& this.Size.Height >= System.Windows.Forms.Screen.AllScreens[0].WorkingArea.Size.Height )
					Restore();
				else
				{
					Max();
				}
			}            
		}
		
		protected override void  OnLocationChanged(EventArgs e)
		{
            base.OnLocationChanged(e);
			// Records every move, drags included, as the restore position while not maximized.
			if (!isMax) this.location = this.Location;			
		}
		
		#endregion
		//viewSource}}
		#region 图画
		private void PainWindow( Graphics gx)
		{			
			// Everything is drawn into a form-sized bitmap first and copied to the paint Graphics
			// with a single DrawImage.
			Bitmap bitmap = new Bitmap(this.Width,this.Height);
			Graphics g    = Graphics.FromImage( bitmap );

			// Four 1-pixel line pairs form a bevel: dark outer top/left, white inner top/left,
			// darker outer bottom/right, light inner bottom/right.
			Pen p  		  = new Pen(Color.FromArgb(133,150,202),1);
			g.DrawLine(p, new Point( 0          , 0 ) , new Point( 0		   , this.Height)           );
			g.DrawLine(p, new Point( 0          , 0 ) , new Point( this.Width  , 0          )           );
			p.Dispose();
				
			p		      = new Pen(Color.White,1);
			g.DrawLine(p, new Point( 1          , 1 ) , new Point( 1           , this.Height-1)         );
			g.DrawLine(p, new Point( 1          , 1 ) , new Point( this.Width-1, 1   )                  );
			p.Dispose();
				
			p		      = new Pen(Color.FromArgb(90,108,162),1);
			g.DrawLine(p, new Point( this.Width-1, 1   ) , new Point( this.Width-1,this.Height  )        );
			g.DrawLine(p, new Point( 1,this.Height-1   ) , new Point( this.Width  ,this.Height-1)        );
			p.Dispose();
			
			p		      = new Pen(Color.FromArgb(191,202,235),1);
			g.DrawLine(p, new Point( this.Width-2, 2   ) , new Point( this.Width-2,this.Height-2)         );
			g.DrawLine(p, new Point( 2,this.Height-2   ) , new Point( this.Width-2,this.Height-2)         );
			p.Dispose();
				
			Brush brush   = new SolidBrush(Color.FromArgb(206,216,239)); 
			// Light-blue fill at a 2-pixel inset; the body is then drawn at a 4-pixel inset.
			g.FillRectangle( brush,2,2,this.Width-4,this.Height-4);		
			brush.Dispose();
				 
			// A form still on the default Control color has Caption assigned and gets a gradient
			// body. Caption is built from ARGB values and is not a known color, so later paints
			// take the first branch and fill with it solidly.
			if ( this.BackColor.ToKnownColor() != KnownColor.Control )
			{															
			   brush = new SolidBrush(this.BackColor);
			   g.FillRectangle( brush,4,4,this.Width-8,this.Height-8);
			   brush.Dispose();
			}else
            {
                this.BackColor = Caption;                   
				brush = new LinearGradientBrush(
					new Rectangle(new Point( 4,4 ),new Size( this.Width-8,20 ))
					,Color.FromArgb(248,248,248),Color.FromArgb(220,226,240),3600,true);
				g.FillRectangle( brush,4,4,this.Width-8,this.Height-8);
				brush.Dispose();
			}					
			// The 20-pixel title bar gradient at (4,4) is drawn over the body fill; the icon,
			// caption and buttons sit inside it.
			brush = new LinearGradientBrush(
				new Rectangle(new Point( 4,4 ),new Size( this.Width-8,20 ))
				,Color.FromArgb(192,208,240),Color.FromArgb(248,248,248),120,true);							
			g.FillRectangle( brush, 4, 4 , this.Width-8, 20 );				
			brush.Dispose();
			
			this.DrawIcon(g);			
			this.DrawText(g);
			// Dialogs get only the close button; the maximize button also requires MaximizeBox.
			if(!isDialog)
			{
				this.DrawMinButtonNormal(g);
				if(this.MaximizeBox)
					this.DrawMaxButtonNormal(g);
			}
			this.DrawCloseButtonNormal(g);
            gx.DrawImage(bitmap, 0, 0);
			g.Dispose();
			bitmap.Dispose();
		}		
		private void DrawIcon(Graphics g )
		{			
			// The 16×16 icon sits at (6,6) in the title bar; the caption starts at x=26, just
			// right of it.
			g.DrawIcon( this.Icon, new Rectangle( new Point( 6 , 6 ) ,  new Size( 16,16 ))			);		
		}
		
		private void DrawText(Graphics g )
		{						
			Brush brush = new SolidBrush( Color.FromArgb( 61,77,129) );
			// A new Font is created on each call.
			g.DrawString(this.Text,new Font("tohoma",9),brush,new PointF( 26,6), StringFormat.GenericDefault);
		}
				
		/// <summary>
		/// The Normal and Hover variants of each button draw the same grey 16×16 square and glyph,
		/// differing only in the 14×14 gradient one pixel inside it. Minimize is at Width-57,
		/// maximize at Width-40, close at Width-23.
		/// </summary>
		private void DrawMinButtonNormal(Graphics g)
		{									
			Brush brush =new SolidBrush(Color.FromArgb(128,144,168));
			g.FillRectangle( brush , this.Width-57,6 , 16, 16 ); 									
			brush = new LinearGradientBrush(
				new Rectangle(new Point( 6,this.Width-63 ),new Size( 17,17 ))
				,Color.FromArgb(199,207,231),Color.FromArgb(248,248,248),LinearGradientMode.Vertical);
			g.FillRectangle( brush , this.Width-57+1,7 , 14, 14 );
		
			Pen pen ;
            // With MinimizeBox off the dash is drawn silver, but the button is still drawn.
            if (this.MinimizeBox)
                pen = new Pen(Color.FromArgb(48, 64, 120), 3);
            else pen = new Pen(Color.Silver, 3);
			g.DrawLine( pen, new Point ( Width - 53, 17 ), new Point( Width-46,17 ) );
		}
		
		private void DrawMinButtonHover(Graphics g)
		{									
			Brush brush =new SolidBrush( Color.FromArgb(128,144,168) ) ;
			g.FillRectangle( brush , this.Width-57, 6 , 16, 16 ); 				
			brush = new LinearGradientBrush(
				new Rectangle(new Point( 6,this.Width-63 ),new Size( 17,17 ))
				,Color.White , Color.Snow , LinearGradientMode.Vertical );
			g.FillRectangle( brush , this.Width-57+1,7 , 14, 14 );
		
			Pen pen ;
            if (this.MinimizeBox)
                pen = new Pen(Color.FromArgb(48, 64, 120), 3);
            else pen = new Pen(Color.Silver, 3);
			g.DrawLine( pen, new Point ( Width - 53, 17 ), new Point( Width-46,17 ) );
		}
		private void DrawMaxButtonNormal(Graphics g)
		{				
			Brush brush =new SolidBrush(Color.FromArgb(128,144,168));
			g.FillRectangle( brush , this.Width-40,6, 16, 16 ); 						
			brush = new LinearGradientBrush(
				new Rectangle(new Point( 6,this.Width-63 ),new Size( 17,17 ))
				,Color.FromArgb(199,207,231),Color.FromArgb(248,248,248),LinearGradientMode.Vertical );			
			g.FillRectangle( brush , this.Width-39,7 , 14, 14 );			
			Pen pen;
			// Not maximized: a dark 10×10 square with a 6-pixel white bar centred at y=15 leaves a
			// dark top band, showing one window. Maximized: two overlapping 7×7 squares with
			// 4-pixel bars show a restore icon.
			if (!this.isMax )
			{											
				brush = new SolidBrush(Color.FromArgb(48,64,120));
				g.FillRectangle( brush , this.Width-37,9 , 10, 10 ); 						
				pen = new Pen(Color.White,6);
				g.DrawLine( pen, new Point( Width-36,15 ), new Point( Width-28,15 ) );								
			}
			else
			{ 
				brush = new SolidBrush(Color.FromArgb(48,64,120));
				g.FillRectangle( brush , this.Width-34,9 , 7,7 ); 						
				pen = new Pen(Color.White,4);
				g.DrawLine( pen, new Point( Width-33,13 ), new Point( Width-28,13 ));
				
				g.FillRectangle( brush , this.Width-37,12 , 7,7 );
				g.DrawLine( pen, new Point( Width-36,16 ), new Point( Width-31,16 ));								
			}	
		}
		
		private void DrawMaxButtonHover(Graphics g)
		{				
			Brush brush =new SolidBrush(Color.FromArgb(128,144,168));
			g.FillRectangle( brush , this.Width-40,6, 16, 16 ); 						
			brush = new LinearGradientBrush(
				new Rectangle(new Point( 6,this.Width-63 ),new Size( 17,17 ))
				,Color.White , Color.Snow , LinearGradientMode.Vertical );			
			g.FillRectangle( brush , this.Width-39,7, 14, 14 );
			Pen pen;
			if (!this.isMax )
			{											
				brush = new SolidBrush(Color.FromArgb(48,64,120));
				g.FillRectangle( brush , this.Width-37,9, 10, 10 ); 						
				pen = new Pen(Color.White,6);
				g.DrawLine( pen, new Point( Width-36,15 ), new Point( Width-28,15 ) );								
			}
			else
			{ 
				brush = new SolidBrush(Color.FromArgb(48,64,120));
				g.FillRectangle( brush , this.Width-34,9, 7,7 ); 						
                pen = new Pen(Color.White,4);
				g.DrawLine( pen, new Point( Width-33,13 ), new Point( Width-28,13 ));
				
				g.FillRectangle( brush , this.Width-37,12 , 7,7 );
				g.DrawLine( pen, new Point( Width-36,16 ), new Point( Width-31,16 ));								
			}	
		}
				
		private void DrawCloseButtonNormal(Graphics g)
		{
			Brush brush = new SolidBrush(Color.FromArgb(128,144,168));
			g.FillRectangle( brush , this.Width-23,6, 16, 16 ); 						
			
			brush = new LinearGradientBrush(
				new Rectangle(new Point( 6,this.Width-63 ),new Size( 17,17 ))
				,Color.FromArgb(199,207,231),Color.FromArgb(248,248,248),LinearGradientMode.Vertical );			
			g.FillRectangle( brush , this.Width-23+1,7, 14, 14 );
			
			// Two 2-pixel diagonals across the square from (Width-20,9) to (Width-11,18) form the
			// X.
			Pen pen = new Pen(Color.FromArgb(48,64,120),2);
			g.DrawLine( pen, new Point( Width-20,9 ), new Point( Width-11,18) );
			g.DrawLine( pen, new Point( Width-11,9 ), new Point( Width-20,18) );
		}
	
		private void DrawCloseButtonHover(Graphics g)
		{
			Brush brush = new SolidBrush(Color.FromArgb(128,144,168));
			g.FillRectangle( brush , this.Width-23,6 , 16, 16 ); 						
			
			brush = new LinearGradientBrush(
				new Rectangle(new Point( 6,this.Width-63 ),new Size( 17,17 ))
				,Color.Red,Color.Snow,LinearGradientMode.Vertical );			
			g.FillRectangle( brush , this.Width-23+1,7 , 14, 14 );
		
			Pen pen = new Pen(Color.FromArgb(48,64,120),2);
			g.DrawLine( pen,new Point( Width-20,9 ), new Point( Width-11,18 ));
			g.DrawLine( pen,new Point( Width-11,9 ), new Point( Width-20,18 ));
		}
		#endregion
		#region 工具性函数
		private void InitializeComponent() 
		{
            this.ControlMenu = new System.Windows.Forms.ContextMenu();
            this.menuRestore = new System.Windows.Forms.MenuItem();
            this.menuMove = new System.Windows.Forms.MenuItem();
            this.menuSize = new System.Windows.Forms.MenuItem();
            this.menuMin = new System.Windows.Forms.MenuItem();
            this.menuMax = new System.Windows.Forms.MenuItem();
            this.menuSeparator = new System.Windows.Forms.MenuItem();
            this.menuClose = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // ControlMenu
            // 
            this.ControlMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuRestore,
            this.menuMove,
            this.menuSize,
            this.menuMin,
            this.menuMax,
            this.menuSeparator,
            this.menuClose});
            // 
            // menuRestore
            // 
            this.menuRestore.Enabled = false;
            this.menuRestore.Index = 0;
            this.menuRestore.Text = "还原(&R)";
            // 
            // menuMove
            // 
            this.menuMove.Index = 1;
            this.menuMove.Text = "移动(&M)";
            this.menuMove.Click += new System.EventHandler(this.menuMove_Click);
            // 
            // menuSize
            // 
            this.menuSize.Index = 2;
            this.menuSize.Text = "大小(&S)";
            this.menuSize.Click += new System.EventHandler(this.menuSize_Click);
            // 
            // menuMin
            // 
            this.menuMin.Index = 3;
            this.menuMin.Text = "最小化(&N)";
            this.menuMin.Click += new System.EventHandler(this.menuMin_Click);
            // 
            // menuMax
            // 
            this.menuMax.Index = 4;
            this.menuMax.Text = "最大化(&X)";
            this.menuMax.Click += new System.EventHandler(this.menuMax_Click);
            // 
            // menuSeparator
            // 
            this.menuSeparator.Index = 5;
            this.menuSeparator.Text = "-";
            // 
            // menuClose
            // 
            this.menuClose.DefaultItem = true;
            this.menuClose.Index = 6;
            this.menuClose.Shortcut = System.Windows.Forms.Shortcut.AltF4;
            this.menuClose.Text = "关闭(&C)";
            this.menuClose.Click += new System.EventHandler(this.menuClose_Click);
            // 
            // Form_FormBase
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(160, 120);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form_FormBase";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.QuavonexMsnForm_Load);
            this.ResumeLayout(false);

		}        	
		protected override void OnCreateControl()
		{
			base.OnCreateControl (); 
		}
		
		/// <summary>
		/// Size and Location are set while isMax is still true, so the size and location handlers
		/// skip them. The flag is cleared afterwards, and the menu switches back to its normal item
		/// set.
		/// </summary>
		private void Restore()
		{ 
			this.Size     = this.size;
			this.Location = this.location;
			this.WindowState= System.Windows.Forms.FormWindowState.Normal;
			this.isMax    = false;
			this.Invalidate();			
			this.menuMax.Enabled	  = true;
			this.menuRestore.Enabled  = false;
			this.menuSize.Enabled	  = true;
			this.menuMove.Enabled	  = true;			
		}
		
		private void Max()
		{					
			// isMax is set before Size and Location change, so the handlers keep the saved normal
			// bounds. The form then fills the first screen's working area from (0,0).
			this.isMax    = true;
			this.Size     = System.Windows.Forms.Screen.AllScreens[0].WorkingArea.Size;
			this.Location = new Point(0,0);
			this.Invalidate();
			this.menuMax.Enabled	  = false;
			this.menuRestore.Enabled  = true;
			this.menuSize.Enabled	  = false;
			this.menuMove.Enabled	  = false;
		}
	   
		private void HotTrackTitleButtons( MouseEventArgs e )
		{			
			// Checks close, then minimize, then maximize. The button under the cursor is drawn
			// hovered, those checked before it are drawn normal, and later ones are left
			// untouched, all on the cached g. Over minimize, for example, close is redrawn normal,
			// minimize hovered and maximize left as it was.
			if(e.X > this.Width - 23
				&& e.X < this.Width - 7 && e.Y > 7 && e.Y < 20)
			{
				this.DrawCloseButtonHover(g);
			}
			else
			{
				this.DrawCloseButtonNormal(g);
				// Dialogs stop after the close button since they draw no others.
				if (isDialog) return;
				if(e.X > this.Width - 57
					&& e.X < this.Width - 41 && e.Y > 7 && e.Y < 22)
				{												
					this.DrawMinButtonHover( g );
				}
				else
				{										
					this.DrawMinButtonNormal( g );
					if(e.X > this.Width - 40
						&& e.X < this.Width - 24 && e.Y > 7 && e.Y < 22)
					{												
						this.DrawMaxButtonHover(g);
					}
					else
					{						
						this.DrawMaxButtonNormal(g);
					}
				}
			}
		}
		
		private void CursorResizeForm(MouseEventArgs e , Control control)
		{ 
			// Picks the cursor by priority: the bottom-right 10×10 corner gets SizeNWSE, the right
			// or left 6 pixels SizeWE, and the bottom 6 pixels SizeNS. Elsewhere it resets to
			// Default only while no button is held, so a resize cursor stays during a drag.
			if(e.Y > control.Height - 10 && e.Y < control.Height &&
				e.X > control.Width - 10 && e.X < control.Width )
				control.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
			else
				if( e.X > control.Width - 6 && e.X < control.Width && control.Cursor != System.Windows.Forms.Cursors.SizeNWSE)
				control.Cursor = System.Windows.Forms.Cursors.SizeWE;
			else
				if( e.Y > control.Height - 6 && e.Y < control.Height && control.Cursor != System.Windows.Forms.Cursors.SizeNWSE)
				control.Cursor = System.Windows.Forms.Cursors.SizeNS;
			else 
				if ( e.X > 0 && e.X < 6 && control.Cursor != System.Windows.Forms.Cursors.SizeNESW)
				control.Cursor = System.Windows.Forms.Cursors.SizeWE;
			else 
				if( !isMouseDown) 
				control.Cursor = System.Windows.Forms.Cursors.Default;
			
			// With the left button held, size follows the screen mouse position plus 3: Left=100
			// and mouse X=700 give Width 603. SizeWE also requires e.X above 16.
			if(e.Button == MouseButtons.Left)
			{
				if(control.Cursor == System.Windows.Forms.Cursors.SizeWE && e.X > 16)
					control.Width = System.Windows.Forms.Control.MousePosition.X - control.Left + 3;
				else
					if(control.Cursor == System.Windows.Forms.Cursors.SizeNWSE)
				{					
					control.Width = System.Windows.Forms.Control.MousePosition.X - control.Left + 3;
					control.Height = System.Windows.Forms.Control.MousePosition.Y - control.Top + 3;
					
				}
				else
					if(control.Cursor == System.Windows.Forms.Cursors.SizeNS)
					control.Height = System.Windows.Forms.Control.MousePosition.Y - control.Top + 3;								
			}
		}
		protected override void DefWndProc(ref System.Windows.Forms.Message m)
		{
			base.DefWndProc (ref m);
		}
		
		//viewSource{
		//右键弹出菜单	
		private void menuClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		private void menuMax_Click(object sender, System.EventArgs e)
		{
			Max();
		}

		private void menuMin_Click(object sender, System.EventArgs e)
		{
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized; 
		}

		private void menuSize_Click(object sender, System.EventArgs e)
		{ 
			// Draws a 4-pixel black outline on the cached window Graphics and switches to the
			// SizeAll cursor; nothing here changes the form's size.
			Pen pen = new Pen (Color.Black,4);
			g.DrawLine( pen, new Point ( 0, 0 ), new Point( 0, this.Height ) );
			g.DrawLine( pen, new Point ( 0, 0 ), new Point(this.Width, 0 ) );
			g.DrawLine( pen, new Point ( this.Width, 0 ), new Point( this.Width , this.Height) );
			g.DrawLine( pen, new Point ( 0, this.Height), new Point(this.Width, this.Height ) );
			this.Cursor = System.Windows.Forms.Cursors.SizeAll;
		}

		private void menuMove_Click(object sender, System.EventArgs e)
		{ 
			Pen pen = new Pen (Color.Black,4);
			g.DrawLine( pen, new Point ( 0, 0 ), new Point( 0, this.Height ) );
			g.DrawLine( pen, new Point ( 0, 0 ), new Point(this.Width, 0 ) );
			g.DrawLine( pen, new Point ( this.Width, 0 ), new Point( this.Width , this.Height) );
			g.DrawLine( pen, new Point ( 0, this.Height), new Point(this.Width, this.Height ) );
			// Synthesizes a MOVE mouse event, passing the window-centre screen values as dx and
			// dy.
			mouse_event(MouseEvents.MOUSEEVENTF_MOVE, this.Location.X+this.Width/2 , this.Location.Y+this.Height/2 ,0 , UIntPtr.Zero );
			this.Cursor = System.Windows.Forms.Cursors.SizeAll;
		}
		//viewSource}	
		//消除快捷按钮和控件的重叠
		protected override void OnControlAdded(ControlEventArgs e)
		{
			// Moves child controls clear of the title bar and left border: a control at Top 10
			// goes to 34, while one at Top 30 stays.
			if( e.Control.Top < 24 ) e.Control.Top += 24;
			if( e.Control.Left < 2 ) e.Control.Left +=2 ;
		}		

		private void QuavonexMsnForm_Load(object sender, System.EventArgs e)
		{
			// Enlarges the form on Load by 22 pixels of height and 2 of width, room for the drawn
			// title bar and border.
			this.Height += 22;
			this.Width  += 2;
		}
        #endregion
	}
}
