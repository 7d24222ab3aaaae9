/*
 * Describes the main window and the tray icon as interfaces and keeps one main-window reference in
 * a static field that other code can reach. IMainForm repeats Form members such as InvokeRequired,
 * Invoke and BeginInvoke, so callers on other threads can marshal work onto the UI thread.
 */
using System;
using MelleLin.Misc;
using System.Windows.Forms;

namespace MelleLin.DataMgr
{
    public interface IMainForm : IWin32Window
    {
        bool Created { get; }
        bool InvokeRequired { get; }
        Object Invoke(Delegate method);
        Object Invoke(Delegate method, params Object[] args);
        IAsyncResult BeginInvoke(Delegate del);
        IAsyncResult BeginInvoke(Delegate del,  params Object[] objs);

        INotifyIcon INotifyIcon { get; }

        IFileShareMgr IFileShareMgr { get; }

        Boolean Visible { get; set; }

        string ProductName { get; }

        void RefreshTitle();

        void TryClose();

        void StartShakeContactName(long accountID);

        void StopShakeContactName(long account);
    }
    public delegate void NotifyIconMouseClickEventHandler(object sender, MouseEventArgs e);
    public interface INotifyIcon
    {
        void StartFlashTrayIcon();
        void StopFlashTrayIcon();

        event NotifyIconMouseClickEventHandler MouseClick;
    }

    public static class InterfaceMgr
    {
        /// <summary>
        /// Holds null until it is assigned, so any read before then gets null.
        /// </summary>
        static public IMainForm IMainForm;
    }
}
