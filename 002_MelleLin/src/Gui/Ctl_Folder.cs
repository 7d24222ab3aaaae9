/*
 * Draws a scrollable two-level list in which each father row can expand to show its child rows
 * below it. AddFatherList and SelectChild change the items or the selection and call Invalidate.
 * OnPaint then runs SetBounds to recompute Bounds in unscrolled content coordinates, sets
 * AutoScrollMinSize, and draws each item shifted by AutoScrollPosition. The mouse handlers shift
 * the pointer back the same way and hit-test those Bounds, so they see the layout from the last
 * paint. Every row is _itemHeight tall, the height of a side-bar image, and each item's State
 * chooses its image or fill color.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using MelleLin.ResourceManager;
using MelleLin.Data;

namespace MelleLin.Gui
{
    /// <summary>
    /// 类似文件夹控件
    /// </summary>
    public class Ctl_Folder : ScrollableControl
    {
        #region 变量声明
        /// <summary>
        /// 文件类型
        /// </summary>
        private class FatherItem : IMouseUIItem
        {

            #region 属性
            /// <summary>
            /// Identifies the father in layout, events and selection; layout matches by name and
            /// stops at the first match, so two fathers with the same name get the same Bounds.
            /// </summary>
            public string name;

            public Rectangle Bounds
            {
                get { return _bounds; }
                set { _bounds = value; }
            }

            public MouseUIItemState State
            {
                get { return _state; }
                set { _state = value; }
            }

            /// <summary>
            /// When false, SetBounds skips this father's children, and neither painting nor hit
            /// testing looks at them, so their Bounds may be left from an earlier layout.
            /// </summary>
            public bool isOutspread = false;

            public List<ChildItem> _childrenList = new List<ChildItem>();

            private MouseUIItemState _state = MouseUIItemState.Normal;
            private Rectangle _bounds = Rectangle.Empty; 
            #endregion

        }
        /// <summary>
        /// 课程
        /// </summary>
        private class ChildItem : IMouseUIItem
        {
            #region 属性
            /// <summary>
            /// Matched by name within its father, so two children with the same name share the
            /// first one's Bounds, and both highlight when that name is selected.
            /// </summary>
            public String Name;

            public Rectangle Bounds
            {
                get { return _bounds; }
                set { _bounds = value; }
            }

            public MouseUIItemState State
            {
                get { return _state; }
                set
                {
                    _state = value;
                }
            }

            public ChildItem(String name)
            {
                this.Name = name;
            }

            private MouseUIItemState _state = MouseUIItemState.Normal;
            private Rectangle _bounds = Rectangle.Empty; 
            #endregion




        }
        /// <summary>
        /// 鼠标管理器
        /// </summary>
        MouseUIItemStateMgr _mouseUIItemStateMgr;

        /// <summary>
        /// 正在选中的文章
        /// </summary>
        private string _selectFather = "";
        /// <summary>
        /// 正在选中的文章
        /// </summary>
        private string _selectChild = "";


        /// <summary>
        /// 文件夹鼠标移动高度
        /// </summary>
        private int _itemHeight = ResMgr.GetImage("SideBarExtent1.bmp").Height;


        /// <summary>
        /// Insertion order is display order: each row's top is computed from its index in this
        /// list.
        /// </summary>
        private List<FatherItem> _fatherList = new List<FatherItem>();

        /// <summary>
        /// 文章父项点击事件
        /// </summary>
        public delegate void FatherClickEventHandler(string father, bool isOutspread);
        /// <summary>
        /// 文章子项点击事件
        /// </summary>
        public delegate void ChildClickEventHandler(string father, string childName);

        #endregion

        #region 构造

        /// <summary>
        /// 构造
        /// </summary>
        public Ctl_Folder()
        {

            _mouseUIItemStateMgr = new MouseUIItemStateMgr(this);
            this.BackColor = System.Drawing.Color.Thistle;
            // 初始化窗口部件
            InitializeComponent();

            // Double buffering with all painting done in WM_PAINT avoids flicker, since OnPaint
            // redraws every row; Selectable lets the Focus call in OnMouseClick take focus.
            this.SetStyle(ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.AutoScroll = true;
        } 
        #endregion

        #region  事件
        /// <summary>
        /// 父项点击事件
        /// </summary>
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event FatherClickEventHandler FatherClick;

        /// <summary>
        /// 子项点击事件
        /// </summary>
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event ChildClickEventHandler ChildClick; 
        #endregion

        /// <summary>
        /// The first argument becomes the father's name and the rest become its children, each
        /// through ToString, so a null element throws. For example, AddFatherList(true, "Math",
        /// "Algebra", "Geometry") adds an expanded father Math with two children. With no arguments
        /// the father's name stays null. The new father goes after all earlier fathers.
        /// </summary>
        public void AddFatherList(bool isOutspread, params Object[] list)
        {
            FatherItem item = new FatherItem();

            List<ChildItem> itemList = new List<ChildItem>();
            for (int i = 0; i < list.Length; i++)
            {
                if (i == 0)
                {
                    item.name = list[i].ToString();
                }
                else
                {
                    ChildItem child = new ChildItem(list[i].ToString());
                    itemList.Add(child);
                    _mouseUIItemStateMgr.AddItem(child);

                }
            }
            item.isOutspread = isOutspread;
            item._childrenList = itemList;
            _fatherList.Add(item);
            _mouseUIItemStateMgr.AddItem(item);
            this.Invalidate();
        }

        /// <summary>
        /// Expands the first father with that name and stores the selection even when no name
        /// matches; no event is raised. The orange highlight appears only where both stored names
        /// match a father and one of its children.
        /// </summary>
        public void SelectChild(string fatherName,string childName)
        {
            for (int i = 0; i < _fatherList.Count; i++)
            {
                if (_fatherList[i].name == fatherName)
                {
                    _fatherList[i].isOutspread = true;
                    break;
                }
            }
            _selectFather = fatherName;
            _selectChild = childName;
            this.Invalidate();
           
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Bounds must be current both for drawing and for the mouse handlers' hit tests, so
            // the layout is redone on every paint.
            SetBounds();

            AutoScrollMinSize = CalcScrollInfo();
            for (int i =0; i < _fatherList.Count; i++)
            {

                
                Rectangle fatherRect = _fatherList[i].Bounds;
                bool isOutspread = false;
                // Bounds are in content coordinates; AutoScrollPosition is zero or negative, so
                // adding it moves rows up as the view scrolls down.
                fatherRect.Offset(AutoScrollPosition.X, AutoScrollPosition.Y);
                Image fatherImage;
                if(_fatherList[i].State == MouseUIItemState.Normal )
                {
                    if (_fatherList[i].isOutspread) isOutspread = true;
                    fatherImage = isOutspread ? ResMgr.GetImage("SideBarNormal1.bmp") : ResMgr.GetImage("SideBarExtent1.bmp");                
                    ControlPaintEx.DrawImage9Grid(e.Graphics, fatherRect, fatherImage, 25, 0, 0, 0);
                }
                else if(_fatherList[i].State == MouseUIItemState.Hover)
                {
                    if (_fatherList[i].isOutspread) isOutspread = true;
                    fatherImage = isOutspread ? ResMgr.GetImage("SideBarNormal2.bmp") : ResMgr.GetImage("SideBarExtent2.bmp");                
                    ControlPaintEx.DrawImage9Grid(e.Graphics, fatherRect, fatherImage, 25, 0, 0, 0);
                }
                else
                {
                    // For any other state, such as Pushed, the image pairing is reversed: expanded
                    // rows use the Extent image and collapsed rows the Normal one.
                    if (_fatherList[i].isOutspread) isOutspread = true;
                    fatherImage = isOutspread ? ResMgr.GetImage("SideBarExtent3.bmp") : ResMgr.GetImage("SideBarNormal3.bmp");  
                    ControlPaintEx.DrawImage9Grid(e.Graphics, fatherRect, fatherImage, 25, 0, 0, 0);
                }
                fatherRect.Offset(20, 5);
                e.Graphics.DrawString(_fatherList[i].name, SystemFonts.DefaultFont, Brushes.White, fatherRect);

                //绘制课程
                if (_fatherList[i].isOutspread)
                {
                    for (int j = 0; j < _fatherList[i]._childrenList.Count; j++)
                    {


                        Rectangle childRect = _fatherList[i]._childrenList[j].Bounds;
                        childRect.Offset(AutoScrollPosition.X, AutoScrollPosition.Y );;

                        //改变颜色
                        if(_fatherList[i]._childrenList[j].State == MouseUIItemState.Normal)
                            e.Graphics.FillRectangle(Brushes.WhiteSmoke, childRect);
                        else if (_fatherList[i]._childrenList[j].State == MouseUIItemState.Hover)
                            e.Graphics.FillRectangle(Brushes.Yellow, childRect);
                        else
                            e.Graphics.FillRectangle(Brushes.Bisque, childRect);
                        // Drawn after the state fill, so the selected child stays orange whatever
                        // its mouse state.
                        if (_selectFather == _fatherList[i].name && _selectChild == _fatherList[i]._childrenList[j].Name)
                            e.Graphics.FillRectangle(Brushes.Orange, childRect);
                        childRect.Offset(15, 5);
                        e.Graphics.DrawString(_fatherList[i]._childrenList[j].Name, SystemFonts.DefaultFont, Brushes.Black, childRect); 
                    }
                }
                    
            }
            
        }

        /// <summary>
        /// Handles only the left button. A hit on a father flips its expanded flag and passes the
        /// new value to FatherClick; otherwise, a hit on a child of an expanded father records it
        /// as selected and passes both names to ChildClick. Each break sits inside the subscriber
        /// check, so with no subscriber the scan continues, and the child break leaves only the
        /// inner loop.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            this.Focus();
            // Converts the client point to content coordinates: when the view is scrolled 40
            // pixels down, AutoScrollPosition.Y is -40, so a click at y 10 tests y 50.
            Point pt = new Point(e.X - AutoScrollPosition.X, e.Y - AutoScrollPosition.Y);
            if (e.Button == MouseButtons.Left)
            {
                for (int i = 0; i < _fatherList.Count; i++)
                {
                    if (_fatherList[i].Bounds.Contains(pt))
                    {
                        _fatherList[i].isOutspread = !_fatherList[i].isOutspread;
                        if (FatherClick != null)
                        {
                            FatherClick(_fatherList[i].name, _fatherList[i].isOutspread);
                            break;
                        }
                    }
                    else
                    {
                        if(_fatherList[i].isOutspread)
                        {
                            for(int j=0;j<_fatherList[i]._childrenList.Count;j ++)
                            {
                                if(_fatherList[i]._childrenList[j].Bounds.Contains(pt))
                                {
                                    _selectFather = _fatherList[i].name;
                                    _selectChild = _fatherList[i]._childrenList[j].Name;

                                    if(ChildClick!=null)
                                    {
                                        ChildClick(_fatherList[i].name ,_fatherList[i]._childrenList[j].Name);
                                        break;
                                    }
                                }
                            }

                        }
                    }
                }

                
            }
        }

        /// <summary>
        /// Shows the hand cursor over any father row or any child row of an expanded father, and
        /// the arrow elsewhere, using the same content-coordinate point as OnMouseClick.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point pt = new Point(e.X - AutoScrollPosition.X, e.Y - AutoScrollPosition.Y);
            Boolean isFind = false;
            for (int i = 0; i < _fatherList.Count; i++)
            {
                if (_fatherList[i].Bounds.Contains(pt))
                {
                    isFind = true;
                    break;
                }
                else
                {
                    if(_fatherList[i].isOutspread)
                    {
                        for(int j =0; j <_fatherList[i]._childrenList.Count;j++)
                        {
                            if(_fatherList[i]._childrenList[j].Bounds.Contains(pt))
                            {
                                isFind = true;
                                break;
                            }
                        }

                    }
                }
            }
            if (isFind)
                this.Cursor = Cursors.Hand;
            else
                this.Cursor = Cursors.Arrow;

           
            
        }

        /// <summary>
        /// Gives the full-width row rectangle of the first father with that name, or
        /// Rectangle.Empty when there is none. The first father sits at top 0. For later fathers,
        /// CalcFatherTop replaces the running total, because only it counts the shown children
        /// above.
        /// </summary>
        private Rectangle CalcFatherBounds(string fatherName)
        {
            int top = 0;
            
            for(int i = 0; i < _fatherList.Count; i ++)
            {
                if(_fatherList[i].name == fatherName)
                {
                    if(i >0)
                        top = CalcFatherTop(fatherName);

                    return new Rectangle(0,top,this.Width,_itemHeight);
                }
                top = top + _itemHeight;
            }

            return Rectangle.Empty;

        }

        /// <summary>
        /// Each row above the child adds one _itemHeight: the i earlier fathers, the father itself,
        /// j earlier siblings and the shown children of expanded fathers above. With rows of 30,
        /// father A expanded with 3 children and B second, B's child at index 1 gets (2 + 1 + 3) ×
        /// 30 = 180: A at 0, A's children at 30, 60 and 90, B at 120, and B's first child at 150.
        /// Returns Rectangle.Empty when either name is missing.
        /// </summary>
        private Rectangle CalcChildrenBounds(string fatherName,string childrenName)
        {
            int top = 0;
            int shownChildrenAbove = 0;
            for(int i = 0; i < _fatherList.Count; i ++)
            {
                if(i > 0)
                {
                    //判断如果前一个父项已被展开，加上前一个父项的所有子项个数
                    if(_fatherList[i-1].isOutspread)
                    {
                        // Adds the previous father's children only when that father is expanded,
                        // since collapsed children take no rows.
                        shownChildrenAbove += _fatherList[i-1]._childrenList.Count;
                    }
                }

                if(_fatherList[i].name == fatherName)
                {
                    //循环子项列表
                    for(int j =0; j <_fatherList[i]._childrenList.Count; j ++)
                    {
                        
                        if (_fatherList[i]._childrenList[j].Name == childrenName)
                        {
                            top = (i+1) * _itemHeight +j * _itemHeight + shownChildrenAbove * _itemHeight ;                        
                            return new Rectangle(0, top, this.Width, _itemHeight);
                        }
                    }
                }
            }

            return Rectangle.Empty ;

        }

        /// <summary>
        /// A father's top is one row for each earlier father plus one for each shown child above
        /// it; in the example above, B gets 30 × (3 + 1) = 120. Returns 0 when the name is missing,
        /// the same value as for the first father.
        /// </summary>
        private int CalcFatherTop(string fatherName)
        {
            int top = 0;
            int shownChildrenAbove = 0;
            for(int i = 0; i < _fatherList.Count; i ++)
            {
                if(i > 0)
                {
                    if(_fatherList[i-1].isOutspread)
                    {
                        shownChildrenAbove += _fatherList[i-1]._childrenList.Count ;
                    }
                }

                if(_fatherList[i].name == fatherName)
                {
                    return top = _itemHeight * (shownChildrenAbove+i);
                }
            }

            return top;
        }

        /// <summary>
        /// Recomputes every father's Bounds and, for expanded fathers, every child's. Each
        /// calculation rescans the list from the top, so the whole pass grows with the square of
        /// the item count.
        /// </summary>
        private void SetBounds()
        {
            for (int i = 0; i < _fatherList.Count; i++)
            {
                _fatherList[i].Bounds = CalcFatherBounds(_fatherList[i].name);
                if (_fatherList[i].isOutspread)
                {
                    for (int j = 0; j < _fatherList[i]._childrenList.Count; j++)
                    {
                        _fatherList[i]._childrenList[j].Bounds = CalcChildrenBounds(_fatherList[i].name, _fatherList[i]._childrenList[j].Name);
                    }
                }
            }



        }

        /// <summary>
        /// 设置滚动长度
        /// </summary>
        private Size CalcScrollInfo()
        {
            // Content height is one row per father plus one per child of an expanded father: with
            // rows of 30, one expanded father with 3 children and one collapsed father give 5 × 30
            // = 150. A width of 1 never calls for horizontal scrolling.
            int totalHeight = _fatherList.Count * _itemHeight;
            for(int i=0; i <_fatherList.Count; i ++)
            {
                if(_fatherList[i].isOutspread)
                    totalHeight += _fatherList[i]._childrenList.Count  * _itemHeight;
            }
            return new Size(1, totalHeight);

            
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }




    }
}
