using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace MelleLin.Misc
{
    /// <summary>
    /// 界面动画
    /// </summary>
    public static class UIAnimate
    {
        /// <summary>
        /// 在seconds秒内把窗体从from平滑移动到to；hideWhenDone为true时移动完成后隐藏窗体
        /// </summary>
        public static void Animate(Form form, Point from, Point to, float seconds, bool hideWhenDone)
        {
            const int StepMilliseconds = 10;
            int steps = Math.Max(1, (int)(seconds * 1000) / StepMilliseconds);
            for (int i = 1; i <= steps; i++)
            {
                form.Location = new Point(from.X + (to.X - from.X) * i / steps, from.Y + (to.Y - from.Y) * i / steps);
                form.Update();
                Thread.Sleep(StepMilliseconds);
            }
            if (hideWhenDone)
                form.Hide();
        }
    }
}
