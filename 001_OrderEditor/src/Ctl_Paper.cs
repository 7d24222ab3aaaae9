/*
 * A double-buffered surface that paints an attribute list it does not own; the caller assigns
 * Objects, and nothing is drawn while it is null. Each repaint asks every item, in list order, to
 * draw itself, its status and its toolbar. SelectedObjects returns a new list of the items whose
 * Selected flag is set, or an empty list when Objects is null.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace OrderEditor
{
    /// <summary>
    /// 环图的画纸: 画出各属性及其状态和工具条
    /// </summary>
    public class Ctl_Paper : UserControl
    {
        public List<BaseAttribute> Objects;

        public Ctl_Paper()
        {
            this.DoubleBuffered = true;
        }

        public List<BaseAttribute> SelectedObjects
        {
            get
            {
                List<BaseAttribute> result = new List<BaseAttribute>();
                if (Objects != null)
                {
                    result.AddRange(Objects.FindAll(item => item.Selected));
                }
                return result;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Objects == null)
            {
                return;
            }

            // The cursor is read at paint time, in this control's coordinates, so every repaint
            // passes its current location to PaintToolbar, whatever caused the repaint.
            Point ptMouse = this.PointToClient(Control.MousePosition);
            foreach (BaseAttribute item in Objects)
            {
                item.PaintObject(e.Graphics);
                item.PaintStatus(e.Graphics);
                item.PaintToolbar(e.Graphics, ptMouse);
            }
        }
    }
}
