/*
 * Starts the server by handing control to ServerObj.Run on an STA thread.
 */
using System;

namespace MelleLin.Server
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            ServerObj.Run();
        }
    }
}
