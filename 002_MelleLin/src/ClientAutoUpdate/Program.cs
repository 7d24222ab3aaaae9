/*
 * Runs the auto-update window on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace MelleLin.ClientAutoUpdate
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form_AutoUpdate());
        }
    }
}
