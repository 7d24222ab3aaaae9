/*
 * Hosts a keyed set of Ctl_ImageTextButton children in a scrolling panel and arranges them in one
 * column or one row. Add creates or updates a button by key, copies the list's Item appearance
 * settings onto it, routes its mouse and check events to the list's own events, then relayouts.
 * PerformLayoutCustomly, also run on every OnLayout, stacks the buttons in Controls order,
 * starting from the current scroll offset. The check mode decides whether a click toggles a button
 * and, in Single mode, unchecks the others. Item appearance settings are read only inside Add, so
 * changing them later leaves existing buttons unchanged until Add is called again for their key.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System;
using System.Diagnostics;

namespace MelleLin.Gui
{
public class Ctl_ImageTextButtonList : ScrollableControl ,ICtl_ImageTextButtonList
    {
        /// <summary>
        /// V stacks items top to bottom and H left to right. Both Add and PerformLayoutCustomly
        /// read it, so existing items move only on the next layout pass after a change.
        /// </summary>
        public RichButtonListItemLayoutStyle ItemLayoutStyle
        {
            get { return _itemLayoutStyle; }
            set { _itemLayoutStyle = value; }
        }
  

        private RichButtonListItemLayoutStyle _itemLayoutStyle =  RichButtonListItemLayoutStyle.V ;

        public event ClickRichButtonEventHandler ClickRichButton;

        /// <summary>
        /// Built fresh on each read by scanning Controls. Non-button children are skipped, and so
        /// are buttons with zero width or height, even when they are checked.
        /// </summary>
        public List<Ctl_ImageTextButton> CheckedButtons
        {
            get
            {
                List<Ctl_ImageTextButton> btns = new List<Ctl_ImageTextButton>();
                foreach ( Control c in Controls)
                {
                    Ctl_ImageTextButton b = c as Ctl_ImageTextButton;
                    if (b != null && b.IsChecked && b.Width != 0 && b.Height != 0) btns.Add(b);
                }
                return btns;
            }
        }


        public ImageTxtButtonListItemCheckMode ItemCheckMode
        {
            get { return _itemCheckMode; }
            set { _itemCheckMode = value; }
        }
        private ImageTxtButtonListItemCheckMode _itemCheckMode = ImageTxtButtonListItemCheckMode.None;
        /// <summary>
        /// Gives the item height in V layout and the item width in H layout. Layout ignores it when
        /// ItemWidthOrHeightAutomatic is true and splits the client length evenly instead.
        /// </summary>
        public int ItemWidthOrHeight
        {
            get { return _itemWidthOrHeight; }
            set { _itemWidthOrHeight = value; }
        }
        private int _itemWidthOrHeight = 23;
        public bool ItemWidthOrHeightAutomatic
        {
            get { return _itemWidthOrHeightAutomatic; }
            set { _itemWidthOrHeightAutomatic = value; }
        }
        private bool _itemWidthOrHeightAutomatic = false;

        public event DoubleClickRichButtonEventHandler DoubleClickRichButton;

        public Font ItemFont
        {
            get { return _itemFont; }
            set { _itemFont = value; }
        }
        private Font _itemFont = SystemFonts.DefaultFont;
        public Image ItemBackImageNormal
        {
            get { return _itemBackImageNormal; }
            set { _itemBackImageNormal = value; }
        }
        private Image _itemBackImageNormal;
        public Image ItemBackImageHover
        {
            get { return _itemBackImageHover; }
            set { _itemBackImageHover = value; }
        }
        private Image _itemBackImageHover;
        public Image ItemBackImagePushed
        {
            get { return _itemBackImagePushed; }
            set { _itemBackImagePushed = value; }
        }
        private Image _itemBackImagePushed;
        public Image ItemBackImageDisabled
        {
            get { return _itemBackImageDisabled; }
            set { _itemBackImageDisabled = value; }
        }
        private Image _itemBackImageDisabled;
        /// <summary>
        /// X is the gap at left and right and Y the gap at top and bottom. For example, V items get
        /// width Width minus 2*X and H items get height Height minus 2*Y.
        /// </summary>
        public Point ItemMargin
        {
            get { return _itemMargin; }
            set { _itemMargin = value; }
        }
        private Point _itemMargin = new Point(0, 0);
        public AnchorStyles ItemTextAnchor
        {
            get { return _itemTextAnchor; }
            set { _itemTextAnchor = value; }
        }
        private AnchorStyles _itemTextAnchor = AnchorStyles.Top | AnchorStyles.Left;

        public Color ItemBackColorTL
        {
            get { return _itemBackColorTL; }
            set { _itemBackColorTL = value; }
        }
        private Color _itemBackColorTL = Color.LightCyan;
        public Color ItemBackColorBR
        {
            get { return _itemBackColorBR; }
            set { _itemBackColorBR = value; }
        }
        private Color _itemBackColorBR = Color.WhiteSmoke;
        public Color ItemBackColorHover
        {
            get { return _itemBackColorHover; }
            set { _itemBackColorHover = value; }
        }
        private Color _itemBackColorHover = Color.Coral;
        public Color ItemBackColorPushed
        {
            get { return _itemBackColorPushed; }
            set { _itemBackColorPushed = value; }
        }
        private Color _itemBackColorPushed = Color.DarkGreen;

		private System.ComponentModel.IContainer components = null;
		public Ctl_ImageTextButtonList()
		{
			// 该调用是设计器必需的
			InitializeComponent();
		    // ResizeRedraw repaints the whole control on resize, so the border drawn in
		    // OnPaintBackground follows the new size. AutoScroll shows scrollbars when items run
		    // past the client area.
		    this.SetStyle(ControlStyles.ResizeRedraw,true);
            AutoScroll = true;
		}
        /// <summary>
        /// 本方法支持就地修改数据
        /// </summary>
        public void Add(string key,string text,object tag)
        {
            lock (this)
            {
                // An existing key is reused in place. Calling Add again only refreshes the text,
                // look, tag and size, and does not attach a second set of handlers.
                Ctl_ImageTextButton bn = Find(key);
                if (bn == null)
                {
                    bn = new Ctl_ImageTextButton();

                    // Forwards the click to each ClickRichButton subscriber in turn, passing the
                    // button as sender. The double-click handler below does the same for
                    // DoubleClickRichButton.
                    bn.MouseClick += delegate(object sender,MouseEventArgs e)
                    {
                        if (ClickRichButton != null)
                        {
                            Delegate[] ds = ClickRichButton.GetInvocationList();
                            foreach (Delegate d in ds)
                                d.DynamicInvoke( sender as Ctl_ImageTextButton,e);
                        }
                    };
                    bn.MouseDoubleClick += delegate(object sender, MouseEventArgs e)
                    {
                        if (DoubleClickRichButton != null)
                        {
                            Delegate[] ds = DoubleClickRichButton.GetInvocationList();
                            foreach (Delegate d in ds)
                                d.DynamicInvoke(sender as Ctl_ImageTextButton, e);
                        }
                    };
                    // Keeps Single mode exclusive: when one button becomes checked, every other
                    // checked button is set unchecked. Multi mode leaves all states alone. Any
                    // check change in None mode throws; Add sets AutoChangeCheckStateOnClick true
                    // only for the other two modes.
                    bn.CheckStateChanged += delegate(Ctl_ImageButton sender, bool newCheckedState)
                    {
                        Ctl_ImageTextButton c = sender as Ctl_ImageTextButton;
                        if (c == null) return;

                        if (ItemCheckMode == ImageTxtButtonListItemCheckMode.Single)
                        {
                            if (newCheckedState)
                            {
                                foreach (Ctl_ImageTextButton b in CheckedButtons)
                                    if (b != sender && b.IsChecked) b.IsChecked = false;
                            }
                        }
                        else if (ItemCheckMode == ImageTxtButtonListItemCheckMode.Multi)
                        {

                        }
                        else    // Debug
                            throw new Exception("无选择模式：居然收到bn_CheckStateChanged？？？");
                    };

                    // Moves focus to the list itself whenever the pointer rests on an item.
                    bn.MouseHover += delegate { Focus(); };

                    Controls.Add(bn);
                }

                bn.Text = text;
                bn.TextMargin = 5;
                bn.TextAnchor = ItemTextAnchor;
                bn.Name = key;

                bn.BackColorTL = ItemBackColorTL;
                bn.BackColorBR = ItemBackColorBR;
                bn.BackColorHover = ItemBackColorHover;
                bn.BackColorPushed= ItemBackColorPushed;

                bn.ImgNormal= ItemBackImageNormal;
                bn.ImgDisabled= ItemBackImageDisabled;
                bn.ImgPush = ItemBackImagePushed;
                bn.ImgHover= ItemBackImageHover;

                bn.AutoChangeCheckStateOnClick = (ItemCheckMode != ImageTxtButtonListItemCheckMode.None);

                bn.Column1Width =3;
                bn.Column3Width = 3;
                bn.Line1Height = 3;
                bn.Line3Height = 3;

                bn.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;    // 非垂直方向布局时，不使用此值

                // Sets the initial size: a V item spans the list width minus both X margins, with
                // height ItemWidthOrHeight, and an H item is the reverse. PerformLayoutCustomly
                // then trims the size for a visible scrollbar and, in automatic mode, recomputes
                // the length.
                if (ItemLayoutStyle == RichButtonListItemLayoutStyle.V)
                {
                    bn.Width = this.Width-ItemMargin.X*2;
                    bn.Height = ItemWidthOrHeight;
                }
                else if (ItemLayoutStyle == RichButtonListItemLayoutStyle.H)
                {
                    bn.Width = ItemWidthOrHeight;
                    bn.Height = this.Height-ItemMargin.Y*2;
                }

                bn.Font = ItemFont;
                bn.Tag = tag;

                bn.Invalidate();

                // Relayout runs on every Add, so items appear in Controls order, with new keys at
                // the end.
                PerformLayoutCustomly();
            }
        }
        public bool Contains(string key)
        {
            return Controls.ContainsKey(key);
        }
        public Ctl_ImageTextButton Find(string key)
        {
            if (Contains(key))
                return Controls[key] as Ctl_ImageTextButton ;
            else
                return null;
        }
        /// <summary>
        /// Index 0 in Controls is the first item that layout places. This call therefore moves the
        /// item to the top in V layout or to the far left in H layout.
        /// </summary>
        public void BringItemToFront(string key)
        {
            Ctl_ImageTextButton bn = Find(key);
            if (bn != null)
            {
                Controls.SetChildIndex(bn, 0);
            }
        }
        public void BringItemToFront(Control item)
        {
            Controls.SetChildIndex(item, 0);
        }
        public void Clear()
        {
            // Disposing a button removes it from Controls, as in Remove, and frees its handle.
            for (int i = Controls.Count - 1; i >= 0; i--)
                Controls[i].Dispose();
            Controls.Clear();
        }
        /// <summary>
        /// Disposing the button also removes it from Controls. The remaining buttons are then
        /// restacked to close the gap.
        /// </summary>
        public void Remove(string key)
        {
            if (Contains(key))
            {
                Find(key).Dispose();
                PerformLayoutCustomly();
            }
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            ControlPaintEx.DrawControlBorder(e.Graphics, ClientRectangle);
        }
        public void PerformLayoutCustomly()
        {
            SuspendLayout();
            if (ItemLayoutStyle == RichButtonListItemLayoutStyle.V)
            {
                // AutoScrollPosition.Y is zero or negative once scrolled. Items are therefore
                // placed relative to the scrolled origin, and the whole stack moves with the
                // scrollbar.
                int curTop = AutoScrollPosition.Y + ItemMargin.Y;
                for (int i = 0; i < Controls.Count; i ++ )
                {
                    // The cast has no null check; it relies on every child having been added
                    // through Add.
                    Ctl_ImageTextButton bn = Controls[i] as Ctl_ImageTextButton;
                    bn.Location = new Point(ItemMargin.X, curTop);
                    // Automatic height splits Height minus both margins evenly, and the last item
                    // takes whatever is left. Example: Height 101, margin Y 5 and three items give
                    // 91/3 = 30, with tops at 5, 35 and 65, so the last height is 101 - 5 - 65 =
                    // 31.
                    if (ItemWidthOrHeightAutomatic)
                    {
                        bn.Height = (Height-ItemMargin.Y*2) / Controls.Count;
                        if (i == Controls.Count - 1)
                            bn.Height = Height - ItemMargin.Y - bn.Top ;
                    }
                    curTop += bn.Height;

                    // While the vertical scrollbar is shown, 18 more pixels are taken off each
                    // item's width.
                    if (VScroll)
                        bn.Width = Width - ItemMargin.X*2 - 18;
                    else
                        bn.Width = Width - ItemMargin.X*2;
                }
            }
            else if (ItemLayoutStyle == RichButtonListItemLayoutStyle.H)
            {
                int curLeft =AutoScrollPosition.X + ItemMargin.X;
                for (int i = 0; i < Controls.Count; i ++)
                {
                    Ctl_ImageTextButton bn = Controls[i] as Ctl_ImageTextButton;
                    bn.Location = new Point(curLeft, ItemMargin.Y);
                    if (ItemWidthOrHeightAutomatic)
                    {
                        // Uses the same split as V but along the width. The last item fills up to
                        // Width minus the right margin.
                        bn.Width = (Width - ItemMargin.X*2) / Controls.Count;
                        if (i == Controls.Count - 1)
                            bn.Width = Width - ItemMargin.X - bn.Left;
                    }
                    curLeft += bn.Width;

                    if (HScroll)
                        bn.Height = Height - ItemMargin.Y*2 - 18;
                    else
                        bn.Height = Height - ItemMargin.Y*2;
                }
            }
            ResumeLayout();
        }


        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // Running the custom pass after base layout keeps items fitted whenever WinForms lays
            // out the control, for example on resize.
            PerformLayoutCustomly();
        }

		// 清理所有正在使用的资源。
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

		// Windows 窗体设计器支持所必需的方法 - 不要使用代码编辑器修改
		// 此方法的内容。
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
    }
}
