/*
 * Visits every control under a form or control collection depth first, parent before its children,
 * and calls each OnControl subscriber for each control with the caller's param. The param is kept
 * in a field for the recursion, so starting another walk from inside a handler replaces it for the
 * rest of the outer walk.
 */
using System;
using System.Windows.Forms;

namespace MelleLin.Misc
{
    /// <summary>
    /// Form中所有控件遍历工具(包括gridview中的控件)
    /// </summary>
    public class FormControlsWalker
    {
        #region 私有变量

        object _param;

        #endregion

        #region 事件
        public delegate void ControlEvent(Control control, object param);
        public event ControlEvent OnControl;

        #endregion

        #region 公开方法

        /// <summary>
        /// 遍历整个窗口所有控件
        /// </summary>
        /// <param name="form">窗口本身</param>
        /// <param name="param">用户传入的参数</param>
        public void WalkForm(Form form, object param)
        {
            // Nothing is visited when no handler is subscribed, so WalkStep can rely on OnControl
            // being non-null.
            if (form == null || form.Controls.Count == 0 || OnControl == null)
                return;
            _param = param;
            foreach (Control control in form.Controls)
            {
                WalkStep(control);
            }
        }

        /// <summary>
        /// 遍历任意控件集合中所有控件
        /// </summary>
        /// <param name="controls">控件集合</param>
        /// <param name="param">用户传入的参数</param>
        public void WalkControls(Control.ControlCollection controls, object param)
        {
            if (controls == null || controls.Count == 0 || OnControl == null) return;
            _param = param;
            foreach (Control c in controls)
            {
                WalkStep(c);
            }
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 具体的控件遍历过程,使用递归的方式
        /// </summary>
        /// <param name="control"></param>
        private void WalkStep(Control control)
        {
            // Handlers run one by one through DynamicInvoke, so an exception thrown in a handler
            // arrives wrapped in TargetInvocationException and stops the walk.
            Delegate[] dels = OnControl.GetInvocationList();
            foreach (Delegate del in dels)
            {
                del.DynamicInvoke(new object[] { control, _param });
            }

            //遍历容器控件中的所有子控件
            if (control.Controls.Count > 0)
            {
                foreach (Control c in control.Controls)
                    WalkStep(c);
            }
        }
        #endregion
    }
}
