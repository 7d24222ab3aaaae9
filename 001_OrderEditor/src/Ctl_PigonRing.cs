/*
 * Holds the order data model and the control that edits one sub-order. An order is a shipping
 * target, a date and a list of sub-orders, and each sub-order has a product name, a note, a
 * background colour and its attributes. SetData hands the sub-order's own attribute list to the
 * paper control, so adding, moving, resizing, rotating, editing or removing attributes changes the
 * SubOrder directly. The mouse handlers share _latestMousePos and each item's OpMode: MouseDown
 * picks a mode, MouseMove applies deltas and MouseUp resets it. Printing lays out up to 100 copies
 * of the design per page, five across, and steps the number attribute's counter once per copy from
 * NumBegin toward NumEnd.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using OrderEditor.Properties;

namespace OrderEditor
{
    /// <summary>
    /// One sub-order: the product name in _modal, a free note, a background colour and the
    /// attributes drawn on it. A new instance starts with the Res.NewSubOrder placeholder as its
    /// name, a white background and an empty list.
    /// </summary>
    [Serializable]
    public class SubOrder
    {
        public SubOrder() { }
        /// <summary>
        /// The given list is stored itself, not copied, so later changes to it also show up here.
        /// </summary>
        public SubOrder(string modal,
            string note,
            Color bgColor,
            List<BaseAttribute> objects)
        {
            _modal = modal;
            _note = note;
            _bgColor = bgColor;
            _objects = objects;
        }
        public string _modal = Res.NewSubOrder;
        public string _note;
        public Color _bgColor = Color.White;
        public List<BaseAttribute> _objects = new List<BaseAttribute>();
        /// <summary>
        /// Starts from the product name and appends, in list order, each text attribute's text and
        /// each number attribute's range; other attribute types add nothing. Example: product "X"
        /// with text "A" and a number range printing as 1 and 9 gives "X, A, 1...9".
        /// </summary>
        public string Name
        {
            get
            {
                string result = _modal;
                foreach (BaseAttribute ba in _objects)
                {
                    if (ba.Type == AttributeType.Text)
                    {
                        result += ", " + (ba as TextAttribute).Text;
                    }
                    else if (ba.Type == AttributeType.Number)
                    {
                        result += ", " + (ba as NumberAttribute).NumBegin
                            + "..." + (ba as NumberAttribute).NumEnd;
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// Returns the first number attribute in the list, or null when there is none. Printing
        /// uses it as the counter and does nothing without it.
        /// </summary>
        public NumberAttribute NumberObject
        {
            get
            {
                foreach (BaseAttribute item in _objects)
                {
                    if (item.Type == AttributeType.Number)
                    {
                        return item as NumberAttribute;
                    }
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Serializable container for a whole order: where and when it ships, and its sub-orders.
    /// </summary>
    [Serializable]
    public class Order
    {
        public string ShippingTo;
        public DateTime ShippingDate;
        public List<SubOrder> PigeonRingDatas;
    }

    public partial class Ctl_PigonRing : UserControl
    {
        /// <summary>
        /// The last mouse position seen by the paper's mouse handlers. MouseMove measures its delta
        /// from here and then moves it forward, and MouseUp resets it to Point.Empty.
        /// </summary>
        private Point _latestMousePos = Point.Empty;

        public Ctl_PigonRing()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Decides what a click means for each attribute by testing its move tag, resize handle,
        /// rotate button, edit button and remove button in that order. The first hit wins for that
        /// item, and continue skips the rest. An item that no button hits leaves move or resize
        /// mode and is deselected, so a click on empty paper clears the whole selection; one
        /// repaint follows.
        /// </summary>
        private void _prPaper_MouseDown(object sender, MouseEventArgs e)
        {
            _latestMousePos = e.Location;

            // Loops over a copy because the edit and remove branches change _prPaper.Objects
            // during the loop, and a foreach over the live list would throw.
            foreach (BaseAttribute item in new List<BaseAttribute>(_prPaper.Objects))
            {
                if (item.BoundsOfMoveTag.Contains(e.Location))
                {
                    item.OpMode = BaseAttribute.OperatingMode.Move;
                    item.Selected = true;
                    continue;
                }
                if (item.BoundsOfDragSize.Contains(e.Location))
                {
                    item.OpMode = BaseAttribute.OperatingMode.DragSize;
                    item.Selected = true;
                    continue;
                }
                if (item.BoundsOfRotate.Contains(e.Location))
                {
                    // Each click turns the item a quarter turn. The modulo keeps angles that start
                    // at 0 within 0, 90, 180 and 270, so 270 + 90 = 360 becomes 0.
                    item.RotateAngle = item.RotateAngle + 90;
                    item.RotateAngle = (item.RotateAngle) % 360;
                    continue;
                }
                // The handling depends on the attribute type. For text and number, the object the
                // dialog returns replaces the old entry and is appended at the end of the list, so
                // it is painted after the others.
                if (item.BoundsOfEdit.Contains(e.Location))
                {
                    if (item.Type == AttributeType.Text)
                    {
                        FormText form = new FormText();
                        form.TextAttribute = item as TextAttribute;
                        form.StartPosition = FormStartPosition.Manual;
                        form.Location = this.PointToScreen(new Point(this.Left, this.Top));
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            _prPaper.Objects.Remove(item);
                            _prPaper.Objects.Add(form.TextAttribute);
                        }
                        continue;
                    }
                    else if (item.Type == AttributeType.Image)
                    {
                        OpenFileDialog open = new OpenFileDialog();
                        open.Filter = "Image File(*.bmp;*.gif;*.jpeg;*.jpg;*.exif;*.png;*.tiff;*.ico)|*.bmp;*.gif;*.jpeg;*.jpg;*.exif;*.png;*.tiff;*.ico";
                        if (open.ShowDialog() == DialogResult.OK)
                        {
                            ImageAttribute imgAttr = item as ImageAttribute;
                            // An image edit changes the picture in place, so the list is unchanged
                            // and only a repaint is needed.
                            imgAttr.Image = Image.FromFile(open.FileName);
                            _prPaper.Invalidate();
                        }
                        continue;
                    }
                    else if (item.Type == AttributeType.Number)
                    {
                        FormNum form = new FormNum();
                        form.NumberAttribute = item as NumberAttribute;
                        form.StartPosition = FormStartPosition.Manual;
                        form.Location = this.PointToScreen(new Point(this.Left, this.Top));
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            _prPaper.Objects.Remove(item);
                            _prPaper.Objects.Add(form.NumberAttribute);
                        }
                        continue;
                    }
                    // Other attribute types have no editor; the click is used up without any
                    // change.
                    continue;
                }
                if (item.BoundsOfRemove.Contains(e.Location))
                {
                    _prPaper.Objects.Remove(item);
                    continue;
                }

                // Reached only when the click hit none of this item's buttons.
                item.OpMode = BaseAttribute.OperatingMode.Normal;
                item.Selected = false;
            }

            _prPaper.Invalidate();
        }

        /// <summary>
        /// While the left button is held, applies the movement since the last event to every item
        /// in move or resize mode. In resize mode the deltas swap axes at 90 or 270 degrees, so the
        /// drag follows the item's own width and height. Example: an item at 90 degrees dragged by
        /// (10, 4) grows 4 wide and 10 high.
        /// </summary>
        private void _prPaper_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                int deltaX = e.Location.X - _latestMousePos.X;
                int deltaY = e.Location.Y - _latestMousePos.Y;
                // Moving the stored point on every event makes each delta the step since the last
                // event, not the total since the press.
                _latestMousePos = e.Location;

                foreach (BaseAttribute item in _prPaper.Objects)
                {
                    if (item.OpMode == BaseAttribute.OperatingMode.Move)
                    {
                        item.Bounds.Offset(deltaX, deltaY);
                    }
                    if (item.OpMode == BaseAttribute.OperatingMode.DragSize)
                    {
                        if (item.RotateAngle == 0 || item.RotateAngle == 180)
                        {
                            item.Bounds.Width += deltaX;
                            item.Bounds.Height += deltaY;
                        }
                        else
                        {
                            item.Bounds.Width += deltaY;
                            item.Bounds.Height += deltaX;
                        }
                    }
                }
            }
            // Repaints on every move, even with no button held, so toolbars drawn from the cursor
            // position track the pointer.
            _prPaper.Invalidate();
        }

        /// <summary>
        /// Ends any move or resize for all items; the selection stays as it is.
        /// </summary>
        private void _prPaper_MouseUp(object sender, MouseEventArgs e)
        {
            _latestMousePos = Point.Empty;
            foreach (BaseAttribute item in _prPaper.Objects)
            {
                item.OpMode = BaseAttribute.OperatingMode.Normal;
            }

            _prPaper.Invalidate();
        }

        /// <summary>
        /// Adds the text attribute returned by the dialog, after placing it so that it does not
        /// land exactly on an existing item.
        /// </summary>
        private void _tsbAddText_Click(object sender, EventArgs e)
        {
            FormText form = new FormText();
            form.StartPosition = FormStartPosition.Manual;
            form.Location = this.PointToScreen(new Point(this.Left, this.Top));
            if (form.ShowDialog() == DialogResult.OK)
            {
                BaseAttribute newItem = form.TextAttribute;
                ReCalcBoundsForNewItem(newItem);

                _prPaper.Objects.Add(newItem);
                _prPaper.Invalidate();
            }
        }

        /// <summary>
        /// Moves the new item to the top edge and halves its height. It then moves it down 30 units
        /// for each existing item, in list order, whose bounds equal its current bounds. Example:
        /// (200, 20, 100, 100) becomes (200, 0, 100, 50); an old item at (200, 0, 100, 50) pushes
        /// it to (200, 30, 100, 50), and a later one at that spot pushes it to 60. The list is
        /// walked once, so a match is counted only if it comes later in the list than the last
        /// shift.
        /// </summary>
        private void ReCalcBoundsForNewItem(BaseAttribute newItem)
        {
            newItem.Bounds.Offset(0, -newItem.Bounds.Top);
            newItem.Bounds.Height = newItem.Bounds.Height / 2;
            foreach (BaseAttribute oldItem in _prPaper.Objects)
            {
                if (oldItem.Bounds == newItem.Bounds)
                {
                    newItem.Bounds.Offset(0, 30);
                }
            }
        }

        /// <summary>
        /// A new image item starts in a fixed 100 by 100 box at (200, 20) before the shared
        /// placement step.
        /// </summary>
        private void _tsbAddImage_Click(object sender, EventArgs e)
        {
            OpenFileDialog open = new OpenFileDialog();
            open.Filter = "Image File(*.bmp;*.gif;*.jpeg;*.jpg;*.exif;*.png;*.tiff;*.ico)|*.bmp;*.gif;*.jpeg;*.jpg;*.exif;*.png;*.tiff;*.ico";
            if (open.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ImageAttribute newItem = new ImageAttribute();
                newItem.Image = Image.FromFile(open.FileName);
                newItem.Bounds = new Rectangle(200, 20, 100, 100);

                ReCalcBoundsForNewItem(newItem);

                _prPaper.Objects.Add(newItem);
                _prPaper.Invalidate();
            }
        }

        /// <summary>
        /// Adds the number attribute returned by the dialog, placed the same way as new text.
        /// </summary>
        private void _tsbAddNumber_Click(object sender, EventArgs e)
        {
            FormNum form = new FormNum();
            form.StartPosition = FormStartPosition.Manual;
            form.Location = this.PointToScreen(new Point(this.Left, this.Top));
            if (form.ShowDialog() == DialogResult.OK)
            {
                BaseAttribute newItem = form.NumberAttribute;
                ReCalcBoundsForNewItem(newItem);

                _prPaper.Objects.Add(newItem);
                _prPaper.Invalidate();
            }
        }

        /// <summary>
        /// Uses the menu item's back colour as the new colour. If any item is selected, only
        /// selected text and number attributes are recoloured. If none is selected, the colour
        /// becomes the paper's background and, when a sub-order is bound, its stored background.
        /// Any item whose colour now equals that background is switched so it stays visible: white
        /// to black, black to white, green to red. Items in other colours keep them, and with no
        /// bound sub-order only the paper changes.
        /// </summary>
        private void _tsmiColor_Click(object sender, EventArgs e)
        {   
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            Color newColor = menuItem.BackColor;

            if (_prPaper.SelectedObjects.Count > 0)
            {
                foreach (BaseAttribute item in _prPaper.Objects)
                {
                    if (item.Selected && item.Type == AttributeType.Text)
                    {
                        item.Color = newColor;
                    }
                    else if (item.Selected && item.Type == AttributeType.Number)
                    {
                        item.Color = newColor;
                    }
                }
            }
            else
            {
                _prPaper.BackColor = menuItem.BackColor;
                if (_data != null)
                {
                    _data._bgColor = menuItem.BackColor;

                    foreach (BaseAttribute item in _prPaper.Objects)
                    {
                        if (item.Color == _data._bgColor)
                        {
                            if (item.Color == Color.White)
                            {
                                item.Color = Color.Black;
                            }
                            else if (item.Color == Color.Black)
                            {
                                item.Color = Color.White;
                            }
                            else if (item.Color == Color.Green)
                            {
                                item.Color = Color.Red;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the product picker maximised, then copies the chosen name and picture to the
        /// label, the preview and the bound sub-order, and finally updates which controls are
        /// visible.
        /// </summary>
        private void _bnModal_Click(object sender, EventArgs e)
        {
            FormModals form = new FormModals();
            form.WindowState = FormWindowState.Maximized;
            form.ShowDialog();
            _lblSubOrderName.Text = form.ModalName;
            _pbModal.Image = form.ModalImage;
            if (_data != null)
            {
                _data._modal = form.ModalName;
            }

            RefreshSubControlVisible();
        }

        /// <summary>
        /// Works out visibility from the label text. The preview and note show whenever the label
        /// differs from the new-sub-order placeholder, which includes the select-product prompt.
        /// The designer toolbar and paper show only for names starting with iComRing, APPR or PPPR,
        /// the same prefixes that printing lays out.
        /// </summary>
        private void RefreshSubControlVisible()
        {
            String labelText = _lblSubOrderName.Text;
            _pbModal.Visible = _lblNote.Visible = _tbNote.Visible = labelText != Res.NewSubOrder;
            bool hasPaper = labelText.StartsWith("iComRing") || labelText.StartsWith("APPR") || labelText.StartsWith("PPPR");
            _tsPRDesigner.Visible = _prPaper.Visible = hasPaper;
        }

        /// <summary>
        /// Prints the sub-order's number range at 100 tags per page. Nothing happens without a
        /// bound sub-order or a number attribute.
        /// </summary>
        private void _tsbPrint_Click(object sender, EventArgs e)
        {
            if (_data == null)
            {
                return;
            }

            NumberAttribute attr = _data.NumberObject;
            if (attr == null)
            {
                return;
            }
            int count = PigeonIDHelper.CalcCount(attr.NumBegin, attr.NumEnd, attr.IDType);
            // This is the ceiling of count / 100 in integer arithmetic. 250 numbers give 200 !=
            // 250, so 3 pages; 200 numbers give exactly 2.
            int pageCount = count / 100 * 100 == count ? count / 100 : count / 100 + 1;
            PrintDocument doc = new PrintDocument();
            doc.BeginPrint += new PrintEventHandler(doc_BeginPrint);
            doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
            doc.DocumentName = pageCount.ToString();
            PrintDialog dialog = new PrintDialog();
            dialog.Document = doc;
            // Any page range from 0 upward is allowed. The preset range covers all pages, 1 to
            // pageCount, or 0 to 0 when there is nothing to print.
            dialog.PrinterSettings.MinimumPage = 0;
            dialog.PrinterSettings.MaximumPage = 999999999;
            dialog.PrinterSettings.FromPage = pageCount > 0 ? 1 : 0;
            dialog.PrinterSettings.ToPage = pageCount;
            dialog.AllowPrintToFile = false;
            dialog.AllowSomePages = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                doc.Print();
            }
        }

        /// <summary>
        /// Before each print run, resets the counter to NumBegin. When a page range was chosen, it
        /// then skips 100 numbers for each page before FromPage, stopping early once the counter
        /// reaches NumEnd. Example: FromPage 3 sets _pageForPrint to 2 and advances 200 times, so
        /// the first tag printed uses the 201st number. This relies on _tsbPrint_Click having
        /// confirmed that a number attribute exists.
        /// </summary>
        void doc_BeginPrint(object sender, PrintEventArgs e)
        {
            if (_data != null)
            {
                _data.NumberObject.NumCurrentForPaint = _data.NumberObject.NumBegin;

                // 只打印所选的页时, 从起始页的第一个编号开始
                PrintDocument doc = sender as PrintDocument;
                _pageForPrint = doc != null && doc.PrinterSettings.PrintRange == PrintRange.SomePages ? doc.PrinterSettings.FromPage - 1 : 0;
                for (int i = 0; i < _pageForPrint * 100 && PigeonIDHelper.IsBigger(_data.NumberObject.NumEnd, _data.NumberObject.NumCurrentForPaint); i++)
                {
                    _data.NumberObject.NumCurrentForPaint = PigeonIDHelper.IncreaseOne(_data.NumberObject.NumCurrentForPaint, _data.NumberObject.IDType);
                }
            }
        }

        // 已打印到的页
        private int _pageForPrint;

        /// <summary>
        /// Prints one page. It picks the layout by product-name prefix, hands the work to
        /// doc_PrintPageEx, then counts the page. PPPR-M is tested before PPPR because every PPPR-M
        /// name also starts with PPPR. A name matching no prefix gives a blank page with
        /// HasMorePages left at false.
        /// </summary>
        void doc_PrintPage(object sender, PrintPageEventArgs e)
        {
            if (_data == null)
            {
                return;
            }

            SubOrder prData=_data;

            // Layout rectangles are given in units where the page width is 210, and scaleRate
            // turns them into page units; a page 827 units wide gives about 3.94 per unit.
            double scaleRate = e.PageBounds.Width / 210.0;
            NumberAttribute num = prData.NumberObject;

            String labelText = _lblSubOrderName.Text;
            if (labelText.StartsWith("iComRing"))
            {
                // Each layout passes whether to rotate the page, the border rectangle and the
                // first tag cell, all in the 210-wide units.
                doc_PrintPageEx(e, prData, scaleRate, num, true, new RectangleF(37.0f, 5.0f, 240.0f, 200.0f), new RectangleF(57.0f, 20.0f, 40.0f, 8.5f));
            }
            else if (labelText.StartsWith("APPR"))
            {
                doc_PrintPageEx(e, prData, scaleRate, num, false, new RectangleF(12.0f, 10.0f, 189.0f, 210.0f), new RectangleF(34.0f, 39.0f, 29.2200012f, 7.55010033f));
            }
            else if (labelText.StartsWith("PPPR-M"))
            {
                doc_PrintPageEx(e, prData, scaleRate, num, true, new RectangleF(30.0f, 9.0f, 226.0f, 180.0f), new RectangleF(45.0f, 24.0f, 39.2200012f, 7.5f));
            }
            else if (labelText.StartsWith("PPPR"))
            {
                doc_PrintPageEx(e, prData, scaleRate, num, false, new RectangleF(10.0f, 43.5f, 190.0f, 210.0f), new RectangleF(25.0f, 68.5f, 32.0f, 8.0f));
            }

            // 只打印所选的页时, 打到结束页为止
            _pageForPrint++;
            PrintDocument doc = sender as PrintDocument;
            // With a page range, printing stops once the counter reaches ToPage. For pages 3 to 4
            // the counter starts at 2, becomes 3 after the first page and 4 after the second, and
            // ends there.
            if (doc != null && doc.PrinterSettings.PrintRange == PrintRange.SomePages && _pageForPrint >= doc.PrinterSettings.ToPage)
            {
                e.HasMorePages = false;
            }
        }
        /// <summary>
        /// Draws the border, then up to 100 tag cells in rows of five. Each cell is a bitmap of the
        /// sub-order's attributes, drawn at paper size on its background colour and scaled into the
        /// cell. The counter advances once per cell, and the loop stops after the cell drawn while
        /// the counter is at or past NumEnd. HasMorePages is true only when all 100 cells were used
        /// without reaching that point.
        /// </summary>
        void doc_PrintPageEx(
            PrintPageEventArgs e,
            SubOrder prData,
            double scaleRate,
            NumberAttribute num,
            bool rotate,
            RectangleF rcInnerBorder,
            RectangleF rcFirstTagBounds)
        {
            // Rotates the drawing by -90 degrees about the page centre, so the layout uses the
            // page's height as its width. Translating, rotating and translating again puts the
            // origin at the rotated page's top-left.
            if (rotate)
            {
                e.Graphics.TranslateTransform(e.PageBounds.Width / 2.0f, e.PageBounds.Height / 2.0f);
                e.Graphics.RotateTransform(-90.0f);
                e.Graphics.TranslateTransform(-e.PageBounds.Height / 2.0f, -e.PageBounds.Width / 2.0f);
            }
            e.Graphics.DrawRectangle(Pens.Black,
                (float)(rcInnerBorder.Left * scaleRate),
                (float)(rcInnerBorder.Top * scaleRate),
                (float)(rcInnerBorder.Width * scaleRate),
                (float)(rcInnerBorder.Height * scaleRate)
                );

            RectangleF rcTagBounds = new RectangleF(
                (float)(rcFirstTagBounds.Left * scaleRate),
                (float)(rcFirstTagBounds.Top * scaleRate),
                (float)(rcFirstTagBounds.Width * scaleRate),
                (float)(rcFirstTagBounds.Height * scaleRate)
                );

            // The bitmap is the size of the paper, so attributes keep the positions they have in
            // the designer and only the scale changes.
            using (Bitmap bmp = new Bitmap(_prPaper.Width, _prPaper.Height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    int i;
                    for (i = 1; i <= 100; i++)
                    {
                        g.Clear(prData._bgColor);
                        foreach (BaseAttribute item in prData._objects)
                        {
                            item.PaintObject(g);
                        }

                        e.Graphics.DrawImage(bmp,
                            rcTagBounds,
                            new RectangleF(0, 0, _prPaper.Width, _prPaper.Height),
                            GraphicsUnit.Pixel
                            );

                        // After every fifth cell the position goes back four cells and down one
                        // row; otherwise it moves one cell to the right. Cells 1 to 5 fill the
                        // first row, and cell 6 starts the second.
                        if (i / 5 * 5 != i)
                        {
                            rcTagBounds.Offset(rcTagBounds.Width, 0.0f);
                        }
                        else
                        {
                            rcTagBounds.Offset(-rcTagBounds.Width * 4, rcTagBounds.Height);
                        }

                        // The check comes after painting, so the cell drawn at the end value is
                        // printed before the loop stops.
                        if (!PigeonIDHelper.IsBigger(num.NumEnd, num.NumCurrentForPaint))
                        {
                            break;
                        }

                        num.NumCurrentForPaint = PigeonIDHelper.IncreaseOne(num.NumCurrentForPaint, num.IDType);
                    }

                    // i passes 100 only when the loop ran through all its cells without a break.
                    e.HasMorePages = i > 100;
                }
            }
            // Reverses the three earlier transforms in the opposite order.
            if (rotate)
            {
                e.Graphics.TranslateTransform(e.PageBounds.Height / 2.0f, e.PageBounds.Width / 2.0f);
                e.Graphics.RotateTransform(90.0f);
                e.Graphics.TranslateTransform(-e.PageBounds.Width / 2.0f, -e.PageBounds.Height / 2.0f);
            }
        }

        /// <summary>
        /// Keeps the bound sub-order's note in step with the text box as the user types.
        /// </summary>
        private void _tbNote_TextChanged(object sender, EventArgs e)
        {
            if (_data != null)
            {
                _data._note = _tbNote.Text;
            }
        }

        /// <summary>
        /// 设置环图数据
        /// </summary>
        /// <param name="data">UI容器</param>
        public void SetData(SubOrder data)
        {
            // Binds the control to a sub-order, or resets it to an empty state when given null.
            // The paper receives the sub-order's own attribute list, so edits on the paper change
            // the data directly. An empty product name shows the select-product prompt instead.
            _data = data;

            if (data != null)
            {
                if (String.IsNullOrEmpty(data._modal))
                {
                    _lblSubOrderName.Text = Res.SelectProduct;
                }
                else
                {
                    _lblSubOrderName.Text = data._modal;
                }
                _tbNote.Text = data._note;
                _pbModal.Image = FormModals.GetModalImage(data._modal);
                _prPaper.BackColor = data._bgColor;
                _prPaper.Objects = data._objects;
            }
            else
            {
                _lblSubOrderName.Text = Res.SelectProduct;
                _tbNote.Clear();
                _pbModal.Image = null;
                _prPaper.BackColor = Color.White;
                _prPaper.Objects = null;
            }

            // Must run after the label is set, because visibility is worked out from the label
            // text.
            RefreshSubControlVisible();

            _prPaper.Invalidate();
        }

        /// <summary>
        /// The sub-order being edited, or null; with null, the handlers leave the data alone.
        /// </summary>
        private SubOrder _data;
    }
}
