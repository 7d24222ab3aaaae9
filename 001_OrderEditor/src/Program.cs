/*
 * Runs the main form with the first command-line argument, or null if there is none.
 */
using System;
using System.Windows.Forms;

namespace OrderEditor
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new MainForm(args.Length > 0 ? args[0] : null));
        }
    }
}
