/*
 * Server monitor window. Its constructor subscribes to the Network singleton's receive and send
 * events and logs each message as a row in a list view; on close it unsubscribes and removes its
 * tray icon. Network events are re-posted to the UI thread before any control is touched. The tray
 * icon moves the window between a point just left of the screen's working area and that area's
 * left edge, and offers Exit. Buttons clear the rows, save the log and open the log folder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using MelleLin.Net;
using MelleLin.Msgs;
using MelleLin.Server;
using MelleLin.Gui;
using MelleLin.Misc;
using MelleLin.ResourceManager;

namespace MelleLin.Server
{
    class MainForm : System.Windows.Forms.Form
    {
        System.Windows.Forms.CheckBox _cbAutoScroll;
        System.Windows.Forms.ListView _lvMsgs;
        System.Windows.Forms.Label label1;
        private MelleLin.Gui.Ctl_Button _bnClearMsgHistroy;
        private MelleLin.Gui.Ctl_Button _bnSaveLog;
        private MelleLin.Gui.Ctl_Button _bnViewLogFile;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._cbAutoScroll = new System.Windows.Forms.CheckBox();
            this._lvMsgs = new System.Windows.Forms.ListView();
            this.label1 = new System.Windows.Forms.Label();
            this._bnViewLogFile = new MelleLin.Gui.Ctl_Button();
            this._bnSaveLog = new MelleLin.Gui.Ctl_Button();
            this._bnClearMsgHistroy = new MelleLin.Gui.Ctl_Button();
            this.SuspendLayout();
            // 
            // _cbAutoScroll
            // 
            this._cbAutoScroll.AutoSize = true;
            this._cbAutoScroll.BackColor = System.Drawing.Color.Transparent;
            this._cbAutoScroll.Checked = true;
            this._cbAutoScroll.CheckState = System.Windows.Forms.CheckState.Checked;
            this._cbAutoScroll.Location = new System.Drawing.Point(22, 329);
            this._cbAutoScroll.Name = "_cbAutoScroll";
            this._cbAutoScroll.Size = new System.Drawing.Size(74, 17);
            this._cbAutoScroll.TabIndex = 6;
            this._cbAutoScroll.Text = "自动滚动";
            this._cbAutoScroll.UseVisualStyleBackColor = false;
            this._cbAutoScroll.KeyDown += new System.Windows.Forms.KeyEventHandler(this._cbAutoScroll_KeyDown);
            // 
            // _lvMsgs
            // 
            this._lvMsgs.FullRowSelect = true;
            this._lvMsgs.LabelEdit = true;
            this._lvMsgs.Location = new System.Drawing.Point(12, 44);
            this._lvMsgs.Name = "_lvMsgs";
            this._lvMsgs.Size = new System.Drawing.Size(403, 266);
            this._lvMsgs.TabIndex = 5;
            this._lvMsgs.UseCompatibleStateImageBehavior = false;
            this._lvMsgs.View = System.Windows.Forms.View.Details;
            this._lvMsgs.SizeChanged += new System.EventHandler(this._lvMsgs_SizeChanged);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(13, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 25);
            this.label1.TabIndex = 7;
            // 
            // _bnViewLogFile
            // 
            this._bnViewLogFile.BackColor = System.Drawing.Color.Transparent;
            this._bnViewLogFile.Color_ButtonBG_Bottom_Disabled = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(176)))), ((int)(((byte)(230)))), ((int)(((byte)(84)))));
            this._bnViewLogFile.Color_ButtonBG_Bottom_Hover = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._bnViewLogFile.Color_ButtonBG_Bottom_Normal = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._bnViewLogFile.Color_ButtonBG_Bottom_Pushed = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._bnViewLogFile.Color_ButtonBG_Top_Disabled = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(104)))), ((int)(((byte)(255)))), ((int)(((byte)(111)))));
            this._bnViewLogFile.Color_ButtonBG_Top_Hover = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._bnViewLogFile.Color_ButtonBG_Top_Normal = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this._bnViewLogFile.Color_ButtonBG_Top_Pushed = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this._bnViewLogFile.Color_ButtonText_Disabled = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this._bnViewLogFile.Color_ButtonText_Hover = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this._bnViewLogFile.Color_ButtonText_Normal = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this._bnViewLogFile.Color_ButtonText_Pushed = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this._bnViewLogFile.Cursor = System.Windows.Forms.Cursors.Hand;
            this._bnViewLogFile.Location = new System.Drawing.Point(308, 321);
            this._bnViewLogFile.Name = "_bnViewLogFile";
            this._bnViewLogFile.Size = new System.Drawing.Size(97, 26);
            this._bnViewLogFile.TabIndex = 9;
            this._bnViewLogFile.Text = "查看log文件";
            this._bnViewLogFile.Click += new System.EventHandler(this._bnViewLogFile_Click);
            // 
            // _bnSaveLog
            // 
            this._bnSaveLog.BackColor = System.Drawing.Color.Transparent;
            this._bnSaveLog.Color_ButtonBG_Bottom_Disabled = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(176)))), ((int)(((byte)(230)))), ((int)(((byte)(84)))));
            this._bnSaveLog.Color_ButtonBG_Bottom_Hover = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._bnSaveLog.Color_ButtonBG_Bottom_Normal = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._bnSaveLog.Color_ButtonBG_Bottom_Pushed = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._bnSaveLog.Color_ButtonBG_Top_Disabled = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(104)))), ((int)(((byte)(255)))), ((int)(((byte)(111)))));
            this._bnSaveLog.Color_ButtonBG_Top_Hover = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._bnSaveLog.Color_ButtonBG_Top_Normal = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this._bnSaveLog.Color_ButtonBG_Top_Pushed = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this._bnSaveLog.Color_ButtonText_Disabled = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this._bnSaveLog.Color_ButtonText_Hover = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this._bnSaveLog.Color_ButtonText_Normal = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this._bnSaveLog.Color_ButtonText_Pushed = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this._bnSaveLog.Cursor = System.Windows.Forms.Cursors.Hand;
            this._bnSaveLog.Location = new System.Drawing.Point(205, 321);
            this._bnSaveLog.Name = "_bnSaveLog";
            this._bnSaveLog.Size = new System.Drawing.Size(97, 26);
            this._bnSaveLog.TabIndex = 8;
            this._bnSaveLog.Text = "保存log";
            this._bnSaveLog.Click += new System.EventHandler(this._bnSaveLog_Click);
            // 
            // _bnClearMsgHistroy
            // 
            this._bnClearMsgHistroy.BackColor = System.Drawing.Color.Transparent;
            this._bnClearMsgHistroy.Color_ButtonBG_Bottom_Disabled = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(176)))), ((int)(((byte)(230)))), ((int)(((byte)(84)))));
            this._bnClearMsgHistroy.Color_ButtonBG_Bottom_Hover = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._bnClearMsgHistroy.Color_ButtonBG_Bottom_Normal = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._bnClearMsgHistroy.Color_ButtonBG_Bottom_Pushed = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._bnClearMsgHistroy.Color_ButtonBG_Top_Disabled = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(104)))), ((int)(((byte)(255)))), ((int)(((byte)(111)))));
            this._bnClearMsgHistroy.Color_ButtonBG_Top_Hover = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._bnClearMsgHistroy.Color_ButtonBG_Top_Normal = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this._bnClearMsgHistroy.Color_ButtonBG_Top_Pushed = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this._bnClearMsgHistroy.Color_ButtonText_Disabled = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this._bnClearMsgHistroy.Color_ButtonText_Hover = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this._bnClearMsgHistroy.Color_ButtonText_Normal = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this._bnClearMsgHistroy.Color_ButtonText_Pushed = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this._bnClearMsgHistroy.Cursor = System.Windows.Forms.Cursors.Hand;
            this._bnClearMsgHistroy.Location = new System.Drawing.Point(100, 321);
            this._bnClearMsgHistroy.Name = "_bnClearMsgHistroy";
            this._bnClearMsgHistroy.Size = new System.Drawing.Size(97, 26);
            this._bnClearMsgHistroy.TabIndex = 4;
            this._bnClearMsgHistroy.Text = "清空";
            this._bnClearMsgHistroy.Click += new System.EventHandler(this._bnClearMsgHistroy_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(430, 372);
            this.Controls.Add(this._bnViewLogFile);
            this.Controls.Add(this._bnSaveLog);
            this.Controls.Add(this._lvMsgs);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._cbAutoScroll);
            this.Controls.Add(this._bnClearMsgHistroy);
            this.MinimumSize = new System.Drawing.Size(226, 117);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "示例学院服务器";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        System.Windows.Forms.NotifyIcon _trayIcon;
        System.Windows.Forms.ContextMenuStrip _trayMenu;
        /// <summary>
        /// Title without the start-time suffix that the constructor appends.
        /// </summary>
        string _formText;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        List<Keys> _psw = new List<Keys>();

        public MainForm()
        {   
            InitializeComponent();
            _trayMenu = new ContextMenuStrip();
            _trayMenu.Items.Add("Exit");
            // Items[0] is the Exit entry just added, the menu's only item.
            _trayMenu.Items[0].Click += new EventHandler(_trayMenuExit_Click);
            _trayIcon = new NotifyIcon();
            _trayIcon.Icon = ResMgr.GetIcon("Icon.ico");
            _trayIcon.Text = "NE服务器(新版本)";
            _trayIcon.Visible = true;
            _trayIcon.ShowBalloonTip(5, "提示", "NE服务器已经启动……", ToolTipIcon.Info);
            _trayIcon.ContextMenuStrip = _trayMenu;
            _trayIcon.MouseClick += new MouseEventHandler(_trayIcon_MouseClick);
            int timeColumnWidth = 150;
            this._lvMsgs.Columns.Add("时间", timeColumnWidth);
            // The two message columns split what is left of the form's outer width after the time
            // column; e.g. a Width of 450 gives each 150 pixels.
            this._lvMsgs.Columns.Add("接收", (this.Width - timeColumnWidth) / 2);
            this._lvMsgs.Columns.Add("发送", (this.Width - timeColumnWidth) / 2);

            Rectangle rect = Screen.PrimaryScreen.WorkingArea;
            // This point puts the window's right edge on the working area's left edge, fully off
            // screen; the tray click handler compares against the same point.
            this.Location = new Point(rect.Left - this.Width, rect.Bottom - this.Height);
            DateTime startTime = DateTime.Now;
            _formText = this.Text;
            this.Text = this.Text + " 启动于" + startTime.ToString();
            // Subscription comes last, after the three list view columns exist, so AddItem can
            // fill them all.
            ListenMsg(true);
        }

        private void _trayIcon_MouseClick(object sender, MouseEventArgs e)
        {
            // A left click toggles position: from the off-screen point it moves to the left edge,
            // and from anywhere else it goes off screen. A right click falls through so the
            // NotifyIcon shows its ContextMenuStrip, and any other button closes the form.
            if (e.Button
                == System.Windows.Forms.MouseButtons.Left)
            {
                Rectangle rect = Screen.PrimaryScreen.WorkingArea;
                Point offScreen = new Point(rect.Left - this.Width, rect.Bottom - this.Height);
                Point onScreen = new Point(rect.Left, rect.Bottom - this.Height);
                if (this.Location == offScreen)
                    this.Location = onScreen;
                else
                    this.Location = offScreen;
            }
            else if (e.Button != System.Windows.Forms.MouseButtons.Right)
            {
                this.Close();
            }
        }

        private void _trayMenuExit_Click(Object sender, EventArgs e)
        {
            this.Close();
        }

        void ListenMsg(bool listen)
        {
            if (listen)
            {
                Network.GetSingleton().OnMsg +=
                    new MsgHandler(OnMsgComing);
                Network.GetSingleton().OnMsgSending +=
                    new MsgHandler(OnMsgSent);
            }
            else
            {
                // Removing with a fresh delegate works because delegates compare equal when their
                // target and method match.
                Network.GetSingleton().OnMsg -=
                    new MsgHandler(OnMsgComing);
                Network.GetSingleton().OnMsgSending -=
                    new MsgHandler(OnMsgSent);
            }
        }

        void OnMsgSent(Network net, Msg m)
        {
            // Network events may arrive on another thread; BeginInvoke queues this same handler on
            // the UI thread without blocking the sender, and there InvokeRequired is false, so
            // AddItem runs.
            if (this._lvMsgs.InvokeRequired)
                this._lvMsgs.BeginInvoke(new MsgHandler(OnMsgSent), net, m);
            else
                AddItem(m, null);
        }

        void OnMsgComing(Network net, Msg m)
        {
            if (this._lvMsgs.InvokeRequired)
                this._lvMsgs.BeginInvoke(new MsgHandler(OnMsgComing), net, m);
            else
                AddItem(null, m);
        }

        void AddItem(Msg send, Msg receive)
        {
            // The first column joins the row count before adding with the time of day, e.g. "3
            // 14:05:07.1234567" for the fourth row.
            string time = this._lvMsgs.Items.Count.ToString() +
                " " + DateTime.Now.TimeOfDay.ToString();
            string msgReceive = "";
            string msgSend = "";
            int packageSize = 0;
            // Each handler above passes exactly one of send and receive, so one message column
            // stays empty.
            if (receive != null)
            {
                msgReceive = receive.ToString();
                packageSize = receive.ToNetworkPackage().Data.Length;
            }
            if (send != null)
            {
                msgSend = send.ToString();
                packageSize = send.ToNetworkPackage().Data.Length;
            }
            ListViewItem item = new ListViewItem(new string[]{
                time, msgReceive, msgSend
            });
            this._lvMsgs.Items.Add(item);
            // Scrolls to the newest row only while the auto-scroll box is checked.
            if (this._cbAutoScroll.Checked)
            {
                this._lvMsgs.EnsureVisible
                    (this._lvMsgs.Items.Count - 1);
            }
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Unsubscribing stops the singleton from calling handlers on a closed form; disposing
            // the icon removes it from the tray.
            ListenMsg(false);
            this._trayIcon.Dispose();
        }

        private void _lvMsgs_SizeChanged(object sender, EventArgs e)
        {
        }

        private void _bnClearMsgHistroy_Click(object sender, EventArgs e)
        {
            this._lvMsgs.Items.Clear();
        }

        private void _cbAutoScroll_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void _bnSaveLog_Click(object sender, EventArgs e)
        {
            Logger.Save("NEServer", true);
        }

        private void _bnViewLogFile_Click(object sender, EventArgs e)
        {
            // A Win32Exception here means no program could open the folder, so its path is shown
            // instead.
            try { Logger.OpenLogFileFolder(); }
            catch (System.ComponentModel.Win32Exception) { MessageBox.Show("没有打开文件夹的程序（xdg-open），log文件在：" + Logger.LogFileFolder); }
        }
    }
}
