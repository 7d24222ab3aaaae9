/*
 * Makes a borderless window that paints everything itself: the client background, a border that
 * changes with focus, a gradient strip along the top, and a rounded caption tab centred on the top
 * edge. All colours come from Colors, so picking a seed colour in the colour box re-themes the
 * window when it repaints. Because FormBorderStyle is None, WndProc answers hit tests itself. A
 * 3-pixel band around the client area maps to resize edges and corners, and everywhere else counts
 * as caption, so any blank spot drags the window. OnLayout keeps the close, maximise and minimise
 * buttons packed against the right edge, and their click handlers drive WindowState. OnLoad copies
 * the buttons' visibility into the Win32 window style so the system menu offers the same commands.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MelleLin.Misc;

namespace MelleLin.Gui
{
    public class Form_NEFormBase : System.Windows.Forms.Form
    {
        #region Libraries
        private global::System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Minimum text height used when sizing the caption tab in OnPaint; the tab ends up twice
        /// this tall plus margins.
        /// </summary>
        private int _captionHeight = 20;
        /// <summary>
        /// Height of the gradient strip that OnPaint fills along the top of the client area,
        /// starting one pixel down.
        /// </summary>
        private int _topBorderHeight = 18;
        #endregion Libraries


        #region Sys Controls
        /// <summary>
        /// Protected so derived forms can move or hide the buttons; OnLoad reads their Visible
        /// flags once, so hiding one after load does not change the window style.
        /// </summary>
        protected Ctl_SystemButton _sysbnMinnimize;

        protected Ctl_SystemButton _sysbnMaximize;

        protected Ctl_SystemButton _sysbnClose;

        private System.Windows.Forms.ToolTip _tooltip;

        /// <summary>
        /// Hidden by default; when shown, pressing it opens a Form_Colorbox whose choice re-themes
        /// the window.
        /// </summary>
        protected Ctl_ImageButton _sysbnColorSetting;

        private Rectangle _rcNormalBounds;
        #endregion Sys Controls



        #region Override
        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip, so disposing the container here also releases the
            // tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (IsDisposed)
                return;

            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_NEFormBase));
            _tooltip = new System.Windows.Forms.ToolTip(components);
            _sysbnColorSetting = new Ctl_ImageButton();
            _sysbnClose = new Ctl_SystemButton();
            _sysbnMaximize = new Ctl_SystemButton();
            _sysbnMinnimize = new Ctl_SystemButton();
            SuspendLayout();
            // 
            // _tooltip
            // 
            _tooltip.AutomaticDelay = 0;
            _tooltip.AutoPopDelay = 5000;
            _tooltip.InitialDelay = 0;
            _tooltip.ReshowDelay = 0;
            _tooltip.ShowAlways = true;
            _tooltip.UseAnimation = false;
            _tooltip.UseFading = false;
            // 
            // _sysbnColorSetting
            // 
            _sysbnColorSetting.Anchor = (AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right));
            _sysbnColorSetting.AnimatenStateChangingSize = new Point(1, 1);
            _sysbnColorSetting.AnimateStateChanging = true;
            _sysbnColorSetting.AutoChangeCheckStateOnClick = false;
            _sysbnColorSetting.BackColor = Color.Transparent;
            _sysbnColorSetting.BackColorBR = Color.Yellow;
            _sysbnColorSetting.BackColorHover = Color.Coral;
            _sysbnColorSetting.BackColorPushed = Color.DarkGreen;
            _sysbnColorSetting.BackColorTL = Color.Yellow;
            _sysbnColorSetting.ButtonState = RichButtonState.Normal;
            _sysbnColorSetting.Column1Width = 0;
            _sysbnColorSetting.Column3Width = 0;
            _sysbnColorSetting.Cursor = Cursors.Hand;
            _sysbnColorSetting.ImgDisabled = null;
            _sysbnColorSetting.ImgHover = null;
            _sysbnColorSetting.ImgNormal = null;
            _sysbnColorSetting.ImgPush = null;
            _sysbnColorSetting.IsChecked = false;
            _sysbnColorSetting.Line1Height = 0;
            _sysbnColorSetting.Line3Height = 0;
            _sysbnColorSetting.Location = new Point(15, 15);
            _sysbnColorSetting.Name = "_sysbnColorSetting";
            _sysbnColorSetting.Size = new Size(10, 10);
            _sysbnColorSetting.TabIndex = 3;
            _sysbnColorSetting.TabStop = false;
            _sysbnColorSetting.Text = "ctl_Button1";
            _sysbnColorSetting.TooltipCaption = "修改窗口颜色";
            _sysbnColorSetting.Visible = false;
            _sysbnColorSetting.MouseDown += _sysbnColorSetting_MouseDown;
            // 
            // _sysbnClose
            // 
            _sysbnClose.Anchor = (AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right));
            _sysbnClose.BackColor = Color.Transparent;
            _sysbnClose.Cursor = Cursors.Hand;
            _sysbnClose.Location = new Point(198, 7);
            _sysbnClose.Name = "_sysbnClose";
            _sysbnClose.Size = new Size(19, 17);
            _sysbnClose.SystemButtonType = Ctl_SystemButton.SysBnType.Close;
            _sysbnClose.TabIndex = 2;
            _sysbnClose.TabStop = false;
            _sysbnClose.Text = "ctl_Button3";
            _sysbnClose.MouseClick += _sysbnClose_MouseClick;
            // 
            // _sysbnMaximize
            // 
            _sysbnMaximize.Anchor = (AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right));
            _sysbnMaximize.BackColor = Color.Transparent;
            _sysbnMaximize.Cursor = Cursors.Hand;
            _sysbnMaximize.Location = new Point(170, 7);
            _sysbnMaximize.Name = "_sysbnMaximize";
            _sysbnMaximize.Size = new Size(19, 17);
            _sysbnMaximize.SystemButtonType = Ctl_SystemButton.SysBnType.MaxRestore_Max;
            _sysbnMaximize.TabIndex = 1;
            _sysbnMaximize.TabStop = false;
            _sysbnMaximize.Text = "ctl_Button2";
            _sysbnMaximize.MouseClick += _sysbnMaximize_MouseClick;
            // 
            // _sysbnMinnimize
            // 
            _sysbnMinnimize.Anchor = (AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right));
            _sysbnMinnimize.BackColor = Color.Transparent;
            _sysbnMinnimize.Cursor = Cursors.Hand;
            _sysbnMinnimize.Location = new Point(144, 7);
            _sysbnMinnimize.Name = "_sysbnMinnimize";
            _sysbnMinnimize.Size = new Size(19, 17);
            _sysbnMinnimize.SystemButtonType = Ctl_SystemButton.SysBnType.Min;
            _sysbnMinnimize.TabIndex = 0;
            _sysbnMinnimize.TabStop = false;
            _sysbnMinnimize.Text = "ctl_Button1";
            _sysbnMinnimize.MouseClick += _sysbnMinnimize_MouseClick;
            // 
            // Form_NEFormBase
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(226, 100);
            Controls.Add(_sysbnColorSetting);
            Controls.Add(_sysbnClose);
            Controls.Add(_sysbnMaximize);
            Controls.Add(_sysbnMinnimize);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MinimumSize = new Size(226, 100);
            Name = "Form_NEFormBase";
            Text = "Form_NEFormBase";
            SizeChanged += Form_NEFormBase_SizeChanged;
            ResumeLayout(false);
        }
        #endregion

        #endregion Override


        #region Constructors
        public Form_NEFormBase()
        {
            InitializeComponent();
            // UserPaint, Opaque and AllPaintingInWmPaint make OnPaint the only painter
            // (OnPaintBackground is empty below), and ResizeRedraw repaints the whole window on
            // resize so the centred caption tab and the border are redrawn at the new size.
            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
            // Maximising fills the primary screen's working area, so the taskbar stays uncovered;
            // the value is captured once, here in the constructor.
            MaximizedBounds = Screen.PrimaryScreen.WorkingArea;
        }
        #endregion // Constructors



        #region Properties

        public ToolTip Tooltip
        {
            get
            {
                return _tooltip;
            }
            set
            {
                _tooltip = value;
            }
        }


        public int CaptionHeight
        {
            get
            {
                return _captionHeight;
            }
            set
            {
                _captionHeight = value;
            }
        }


        int NonClientBorderWidth
        {
            get
            {
                return (this.Width - this.ClientSize.Width) / 2;
            }
        }

        int SysCaptionHeight
        {
            get
            {
                return this.Height - this.ClientSize.Height - NonClientBorderWidth;
            }
        }


        public int TopBorderHeight
        {
            get
            {
                return this._topBorderHeight;
            }
            set
            {
                this._topBorderHeight = value;
            }
        }


        /// <summary>
        /// The caption is drawn in OnPaint rather than by the system, so setting the text must
        /// repaint; Invalidate(false) leaves child controls alone.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }

            set
            {
                base.Text = value;
                Invalidate(false);
            }
        }
        #endregion // Properties



        #region Overrides
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // With FormBorderStyle None these bits start cleared; setting WS_SYSMENU plus the box
            // flags makes the system menu offer minimise and maximise only when the matching
            // button is visible.
            long style = Win32APIs.GetWindowLong(this.Handle, Win32APIs.GWL_STYLE);
            if (_sysbnMinnimize.Visible)
                style |= Win32APIs.WS_MINIMIZEBOX;
            else
                style &= ~Win32APIs.WS_MINIMIZEBOX;

            if (_sysbnMaximize.Visible)
                style |= Win32APIs.WS_MAXIMIZEBOX;
            else
                style &= ~Win32APIs.WS_MAXIMIZEBOX;

            style |= Win32APIs.WS_SYSMENU;

            Win32APIs.SetWindowLong(this.Handle, Win32APIs.GWL_STYLE, style);
        }


        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _rcNormalBounds = Bounds;
        }


        /// <summary>
        /// Repaint on activation changes because the border, top strip and caption colours all
        /// depend on ContainsFocus.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            Invalidate(false);
        }


        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            Invalidate(false);
        }



        protected override void OnPaint(PaintEventArgs e)
        {
            // Skip painting when the clip region or the client area is empty, for example while
            // minimised, because the gradient brushes below throw on a zero-size rectangle.
            if (e.ClipRectangle.Width * e.ClipRectangle.Height == 0 || ClientRectangle.Width * ClientRectangle.Height == 0)
                return;


            Rectangle rc = this.ClientRectangle;
            Graphics g = e.Graphics;


            Color color1, color2;
            LinearGradientBrush brush;


            // Clear the background
            if (BackgroundImage == null)
            {
                brush = new LinearGradientBrush(rc, Colors.FormClientBG_Top, Colors.FormClientBG_Bottom, 90.0f, true);
                using (brush)
                    g.FillRectangle(brush, rc);
            }
            else
            {
                ControlPaintEx.DrawImage9Grid(e.Graphics, rc, BackgroundImage, 5, 5, 5, 5);
            }



            // Draw the form border
            color1 = this.ContainsFocus ? Colors.FormBorder_Focused : Colors.FormBorder_UnFocused;
            color2 = this.ContainsFocus ? Colors.FormBorder_Focused_Shadow : Colors.FormBorder_UnFocused_Shadow;


            // A 6-pixel pen is centred on the rectangle's edge, so only about 3 pixels fall inside
            // the client area, matching the 3-pixel resize band in WndProc.
            Pen borderPen1 = new Pen(color1, 6.0f);
            using (borderPen1)
                g.DrawRectangle(borderPen1, rc);

            Pen borderPen2 = new Pen(color2, 1.0f);
            using (borderPen2)
            {
                // Right - 1 and Bottom - 1 are the last visible column and row, so these one-pixel
                // shadow lines sit on the inner right and bottom edges.
                g.DrawLine(borderPen2, rc.Right - 1, rc.Top, rc.Right - 1, rc.Bottom - 1);
                g.DrawLine(borderPen2, rc.Left, rc.Bottom - 1, rc.Right - 1, rc.Bottom - 1);
            }



            // Fill the Top Border
            Rectangle rcTopBorder = rc;
            rcTopBorder.Height = TopBorderHeight;
            // The one-pixel offset starts the strip below the top edge, so it paints over the
            // inner part of the thick border along the top.
            rcTopBorder.Offset(0, 1);

            color1 = this.ContainsFocus ? Colors.FormCaptionBG_Focused_Top : Colors.FormCaptionBG_UnFocused_Top;
            color2 = this.ContainsFocus ? Colors.FormCaptionBG_Focused_Bottom : Colors.FormCaptionBG_UnFocused_Bottom;

            brush = new LinearGradientBrush(rcTopBorder, color1, color2, 90.0f, true);
            using (brush)
                g.FillRectangle(brush, rcTopBorder);




            // Draw the Caption
            Font font = new Font(this.Font.FontFamily, this.Font.Size, FontStyle.Bold);

            int nCaptionTextWidthMargin = 20;
            int nCaptionTextHeightMargin = 5;

            // Text is measured in a box 160 pixels narrower than the window, leaving room for the
            // system buttons. The height is then floored at CaptionHeight, doubled, and margins
            // are added. Example: a 60x14 measurement with CaptionHeight 20 gives a tab 60+40 =
            // 100 wide and 2*20+10 = 50 tall.
            Size sizeCaptionText = g.MeasureString(Text, font, new SizeF(this.Width - 160, CaptionHeight), StringFormat.GenericDefault).ToSize();
            sizeCaptionText.Height = Math.Max(CaptionHeight, sizeCaptionText.Height);
            sizeCaptionText.Height *= 2;
            sizeCaptionText.Width += nCaptionTextWidthMargin * 2;
            sizeCaptionText.Height += nCaptionTextHeightMargin * 2;

            Rectangle captionRect;
            // The tab is centred horizontally and starts at minus half its height, so only its
            // lower half is on screen. In the example it spans y -25 to 25, and its rounded top
            // corners are clipped away.
            captionRect = new Rectangle((Width - sizeCaptionText.Width) / 2, -sizeCaptionText.Height / 2, sizeCaptionText.Width, sizeCaptionText.Height);
            GraphicsPath path = GraphicsPathHelper.CalcRoundRectPath(captionRect);

            // The gradient covers only the visible lower half, so the colour change runs across
            // what the user actually sees.
            Rectangle bgRect = new Rectangle(captionRect.Left, (captionRect.Top + captionRect.Bottom) / 2, captionRect.Width, captionRect.Height / 2);
            color1 = this.ContainsFocus ? Colors.FormCaptionTextBG_Focused_Top : Colors.FormCaptionTextBG_UnFocused_Top;
            color2 = this.ContainsFocus ? Colors.FormCaptionTextBG_Focused_Bottom : Colors.FormCaptionTextBG_UnFocused_Bottom;
            brush = new LinearGradientBrush(bgRect, color1, color2, 90.0f, true);
            using (brush)
                g.FillPath(brush, path);

            Pen pen = new Pen(Colors.ControlBorder, 1.0f);
            using (pen)
            {
                g.DrawPath(pen, path);
                // This midline falls on the window's top edge (y 0 in the example) and closes the
                // visible half of the outline.
                g.DrawLine(pen, captionRect.Left, (captionRect.Top + captionRect.Bottom) / 2, captionRect.Right, (captionRect.Top + captionRect.Bottom) / 2);
            }


            // The text box is the visible half, narrowed by both side margins plus 2, then shifted
            // right by one margin and down by margin+1 so the text sits inside the rounded
            // outline.
            Rectangle textRect = new Rectangle(captionRect.Left, (captionRect.Top + captionRect.Bottom) / 2, captionRect.Width - nCaptionTextWidthMargin * 2 + 2, captionRect.Height / 2);
            textRect.Offset(nCaptionTextWidthMargin, nCaptionTextHeightMargin + 1);

            StringFormat strFormat = new StringFormat(StringFormatFlags.NoWrap);

            g.DrawString(Text, font, SystemBrushes.ActiveCaptionText, textRect, strFormat);
            font.Dispose();
        }


        /// <summary>
        /// Left empty so the form never erases before OnPaint; with Opaque set, OnPaint covers
        /// every pixel, and erasing first would flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            //do not call base.OnPaintBackground(e);
        }


        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case Win32APIs.WM_NCHITTEST:
                    {
                        Point pt;

                        // Check hittest code
                        base.WndProc(ref m);

                        int BORDERWIDTH = 3;        // Choose an appropriate value here


                        bool canResize = true;
                        // LParam packs screen X in the low 16 bits and Y in the high 16 bits;
                        // converting to client coordinates lets the checks below compare against
                        // ClientSize.
                        pt = this.PointToClient(new Point((short)((int)m.LParam & 0xffff), (short)((int)m.LParam >> 16 & 0xffff)));
                        if (canResize)
                        {
                            // Corners take precedence over edges. With a 226x100 client, (2,98) is
                            // HTBOTTOMLEFT and (100,2) is HTTOP. Points outside the band return
                            // HTCAPTION so the body drags the window, while child controls receive
                            // their own hit tests and still get clicks.
                            if (pt.X <= BORDERWIDTH)
                            {
                                if (pt.Y <= BORDERWIDTH)
                                    m.Result = (IntPtr)Win32APIs.HTTOPLEFT;
                                else if (pt.Y >= (ClientSize.Height - BORDERWIDTH))
                                    m.Result = (IntPtr)Win32APIs.HTBOTTOMLEFT;
                                else
                                    m.Result = (IntPtr)Win32APIs.HTLEFT;
                            }
                            else if (pt.X >= (ClientSize.Width - BORDERWIDTH))
                            {
                                if (pt.Y <= BORDERWIDTH)
                                    m.Result = (IntPtr)Win32APIs.HTTOPRIGHT;
                                else if (pt.Y >= (ClientSize.Height - BORDERWIDTH))
                                    m.Result = (IntPtr)Win32APIs.HTBOTTOMRIGHT;
                                else
                                    m.Result = (IntPtr)Win32APIs.HTRIGHT;
                            }
                            else if (pt.Y <= BORDERWIDTH)
                            {
                                m.Result = (IntPtr)Win32APIs.HTTOP;
                            }
                            else if (pt.Y >= (ClientSize.Height - BORDERWIDTH))
                            {
                                m.Result = (IntPtr)Win32APIs.HTBOTTOM;
                            }
                            else
                            {
                                m.Result = (IntPtr)Win32APIs.HTCAPTION;
                            }
                        }
                        else
                        {
                            m.Result = (IntPtr)Win32APIs.HTCAPTION;
                        }
                    }
                    break;


                case Win32APIs.WM_SYSCOMMAND:
                    // 0xF030 is SC_MAXIMIZE; when the maximise button is hidden, a request with
                    // exactly this WParam is swallowed so the system menu cannot maximise.
                    if (!_sysbnMaximize.Visible && m.WParam.ToInt32() == 0xF030)   // SC_MAXIMIZE
                        break;

                    base.WndProc(ref m);
                    break;

                default:
                    base.WndProc(ref m);
                    break;
            }
        }


        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);

            // Buttons are placed right to left, starting 5 pixels inside the right edge with
            // 1-pixel gaps at y 1. A 226-wide form with 19-wide buttons puts close at 202,
            // maximise at 182 and minimise at 162. This overrides the designer locations on every
            // layout pass.
            Point pt = new Point(this.Width - _sysbnClose.Width - 5, 1);
            _sysbnClose.Location = pt;

            pt.Offset(-_sysbnMaximize.Width - 1, 0);
            _sysbnMaximize.Location = pt;

            pt.Offset(-_sysbnMinnimize.Width - 1, 0);
            _sysbnMinnimize.Location = pt;

            _sysbnColorSetting.Location = new Point(2, 1);
        }
        #endregion // Overrides



        #region Interactions
        protected virtual void _sysbnMinnimize_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            WindowState = FormWindowState.Minimized;
        }

        protected virtual void _sysbnMaximize_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            // Toggles the state and swaps the glyph; Form_NEFormBase_SizeChanged sets the same
            // glyph, so both paths agree.
            if (WindowState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Normal;
                _sysbnMaximize.SystemButtonType = Ctl_SystemButton.SysBnType.MaxRestore_Max;
            }
            else
            {
                WindowState = FormWindowState.Maximized;
                _sysbnMaximize.SystemButtonType = Ctl_SystemButton.SysBnType.MaxRestore_Restore;
            }
        }

        protected virtual void _sysbnClose_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            Close();
        }

        private void _sysbnColorSetting_MouseDown(object sender, MouseEventArgs e)
        {
            // Each press creates a new colour box, and this form subscribes to its ColorSelected
            // to re-theme.
            Form_Colorbox formColorbox = new Form_Colorbox();
            formColorbox.Location = e.Location;
            formColorbox.ColorSelected += form_ColorSelected;
            formColorbox.Show();
        }



        void form_ColorSelected(System.Drawing.Color selectedColor)
        {
            // Colors is shared through the type itself, so the new palette reaches every paint;
            // Invalidate(true) repaints this form and all of its children.
            Colors.AffectColorsBySeed(selectedColor);
            this.Invalidate(true);
        }
        #endregion


        /// <summary>
        /// Keeps the maximise glyph in step when the state changes without the button, such as from
        /// the system menu; a minimised window leaves the glyph unchanged.
        /// </summary>
        void Form_NEFormBase_SizeChanged(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                _sysbnMaximize.SystemButtonType = Ctl_SystemButton.SysBnType.MaxRestore_Max;
            }
            else if (WindowState == FormWindowState.Maximized)
            {
                _sysbnMaximize.SystemButtonType = Ctl_SystemButton.SysBnType.MaxRestore_Restore;
            }
        }
    }

}
