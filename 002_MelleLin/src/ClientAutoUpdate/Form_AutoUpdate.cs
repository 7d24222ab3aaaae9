/*
 * Brings the client's files up to date before it runs. The constructor reads a file list from an
 * ini file beside the executable and queues the files that are missing or older on disk. Once the
 * form is shown, a worker thread downloads each queued file to a '.temp' copy, kills the running
 * client, swaps the new files in, restarts the client and closes the form. The two dictionaries
 * are the hand-off between the constructor and the worker, and the worker reaches controls only
 * through Invoke or BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using MelleLin.Misc;
using System.Diagnostics;
using MelleLin.Data;
using MelleLin.Gui;

namespace MelleLin.ClientAutoUpdate
{
    public class Form_AutoUpdate : Form_NEFormBase
    {
        private const string UrlHeader = "http://updates.example/EduClient/AutoUpdate";
        private const string IniFileName = "AutoUpdate.ini";

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label _lblExePath;
        private System.Windows.Forms.Label _lblCurrVersion;
        private Ctl_Button _bnCancel;
        private System.Windows.Forms.ProgressBar _progressBar;
        private System.Windows.Forms.Label _lblProgress;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this._lblExePath = new System.Windows.Forms.Label();
            this._lblCurrVersion = new System.Windows.Forms.Label();
            this._bnCancel = new MelleLin.Gui.Ctl_Button();
            this._progressBar = new System.Windows.Forms.ProgressBar();
            this._lblProgress = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _sysbnMinnimize
            // 
            this._sysbnMinnimize.Location = new System.Drawing.Point(506, 1);
            this._sysbnMinnimize.Visible = false;
            // 
            // _sysbnMaximize
            // 
            this._sysbnMaximize.Location = new System.Drawing.Point(526, 1);
            this._sysbnMaximize.Visible = false;
            // 
            // _sysbnClose
            // 
            this._sysbnClose.Location = new System.Drawing.Point(546, 1);
            this._sysbnClose.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("LiSu", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label1.Location = new System.Drawing.Point(52, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(274, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "正在获取最新版本信息……";
            // 
            // _lblExePath
            // 
            this._lblExePath.AutoSize = true;
            this._lblExePath.BackColor = System.Drawing.Color.Transparent;
            this._lblExePath.Location = new System.Drawing.Point(54, 96);
            this._lblExePath.Name = "_lblExePath";
            this._lblExePath.Size = new System.Drawing.Size(41, 12);
            this._lblExePath.TabIndex = 1;
            this._lblExePath.Text = "文件：";
            this._lblExePath.Visible = false;
            // 
            // _lblCurrVersion
            // 
            this._lblCurrVersion.AutoSize = true;
            this._lblCurrVersion.BackColor = System.Drawing.Color.Transparent;
            this._lblCurrVersion.Location = new System.Drawing.Point(54, 172);
            this._lblCurrVersion.Name = "_lblCurrVersion";
            this._lblCurrVersion.Size = new System.Drawing.Size(65, 12);
            this._lblCurrVersion.TabIndex = 2;
            this._lblCurrVersion.Text = "当前版本：";
            // 
            // _bnCancel
            // 
            this._bnCancel.BackColor = System.Drawing.Color.Transparent;
            this._bnCancel.Location = new System.Drawing.Point(434, 172);
            this._bnCancel.Name = "_bnCancel";
            this._bnCancel.Size = new System.Drawing.Size(92, 26);
            this._bnCancel.TabIndex = 3;
            this._bnCancel.Text = "取消";
            this._bnCancel.Visible = false;
            this._bnCancel.Click += new System.EventHandler(this._bnCancel_Click);
            // 
            // _progressBar
            // 
            this._progressBar.Location = new System.Drawing.Point(121, 127);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(405, 12);
            this._progressBar.TabIndex = 4;
            this._progressBar.Visible = false;
            // 
            // _lblProgress
            // 
            this._lblProgress.AutoSize = true;
            this._lblProgress.BackColor = System.Drawing.Color.Transparent;
            this._lblProgress.Location = new System.Drawing.Point(54, 127);
            this._lblProgress.Name = "_lblProgress";
            this._lblProgress.Size = new System.Drawing.Size(41, 12);
            this._lblProgress.TabIndex = 5;
            this._lblProgress.Text = "进度：";
            this._lblProgress.Visible = false;
            // 
            // Form_AutoUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(575, 219);
            this.ControlBox = false;
            this.Controls.Add(this._bnCancel);
            this.Controls.Add(this._lblProgress);
            this.Controls.Add(this._progressBar);
            this.Controls.Add(this._lblExePath);
            this.Controls.Add(this._lblCurrVersion);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.Name = "Form_AutoUpdate";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "自动更新";
            this.TopMost = true;
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this._lblCurrVersion, 0);
            this.Controls.SetChildIndex(this._lblExePath, 0);
            this.Controls.SetChildIndex(this._progressBar, 0);
            this.Controls.SetChildIndex(this._lblProgress, 0);
            this.Controls.SetChildIndex(this._sysbnMinnimize, 0);
            this.Controls.SetChildIndex(this._sysbnMaximize, 0);
            this.Controls.SetChildIndex(this._sysbnClose, 0);
            this.Controls.SetChildIndex(this._bnCancel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public Form_AutoUpdate()
        {
            try
            {
                InitializeComponent();

                CenterToScreen();

                string iniPath = Application.StartupPath + "\\" + IniFileName;
                string[] iniContents = File.ReadAllLines(iniPath);

                currVersion = iniContents[0];
                newVersion = iniContents[1];
                xue321ClientExePath = iniContents[2];

                for (int i = 3; i + 1 < iniContents.Length; i = i + 2)
                {
                    string url = iniContents[i];
                    string lastWriteTime = iniContents[i + 1];

                    // http://...    ==   StartupPath\...
                    string localPath = Application.StartupPath + url.Substring(UrlHeader.Length);

                    // A file is queued when it is absent or its local time is older than the
                    // listed one; for example, local 10:00 against listed 11:00 downloads, while
                    // 11:00 against 11:00 does not.
                    if (!File.Exists(localPath) || File.GetLastWriteTime(localPath) < DateTime.Parse(lastWriteTime))
                    {
                        fileSrcToDest.Add(url, localPath);
                        destFileLastWriteTime.Add(localPath, DateTime.Parse(lastWriteTime));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
            }
        }

        /// <summary>
        /// Started here rather than in the constructor so the form and its handle exist before the
        /// worker calls Invoke on it.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            autoUpdateThread = new Thread(UpdateThreadFunc);
            autoUpdateThread.Start();

            Application.DoEvents();
        }

        private void UpdateThreadFunc()
        {
            try
            {
                WebClient wc = new WebClient();
                wc.DownloadProgressChanged += wc_DownloadProgressChanged;
                Exception downloadError = null;
                AutoResetEvent downloaded = new AutoResetEvent(false);
                // Keeps only the first error and signals after every file. This lets the loop wait
                // for one download to finish before starting the next on the same WebClient.
                wc.DownloadFileCompleted += (s, e) => { downloadError = downloadError ?? e.Error; downloaded.Set(); };

                // 开始下载文件
                this.Invoke(new MethodInvoker(VisibleDownloadControls));

                // A failed download does not stop the loop: every file is attempted, and the first
                // error is rethrown afterwards, before any client process is killed or any file
                // replaced.
                foreach (KeyValuePair<string, string> pair in fileSrcToDest)
                {
                    string destDir = Path.GetDirectoryName(pair.Value);
                    if (!Directory.Exists(destDir))
                        Directory.CreateDirectory(destDir);

                    SetLabelText setLabelTextProxy = SetLabelTextFunc;
                    this.BeginInvoke(setLabelTextProxy, new object[] { _lblExePath, "文件：" + Path.GetFileName(pair.Value) });

                    wc.DownloadFileAsync(new Uri(pair.Key), pair.Value + ".temp");
                    downloaded.WaitOne();
                }
                if (downloadError != null)
                    throw downloadError;

                string xue321ClientExeName = Path.GetFileNameWithoutExtension(xue321ClientExePath);

                // Processes are matched by the executable name without its extension, and each
                // gets half a second after Kill before the next step.
                Process[] oldProcessSet = Process.GetProcessesByName(xue321ClientExeName);
                foreach (Process oldProcess in oldProcessSet)
                {
                    oldProcess.Kill();
                    Thread.Sleep(500);
                }

                // Deleting and then moving swaps each '.temp' file in, and deleting a file that
                // does not exist yet is not an error, so new files work too. Stamping the listed
                // time makes the next start's comparison treat the file as current.
                foreach (KeyValuePair<string, string> pair in fileSrcToDest)
                {
                    string destFile = pair.Value;
                    File.Delete(destFile);
                    File.Move(destFile + ".temp", destFile);

                    if (destFileLastWriteTime.ContainsKey(destFile))
                        File.SetLastWriteTime(destFile, destFileLastWriteTime[destFile]);
                }

                // With nothing queued, both loops do nothing, and the client is still killed and
                // started again.
                Process.Start(xue321ClientExePath);

                this.BeginInvoke(new MethodInvoker(Close));
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                // A ThreadAbortException comes from Cancel, which is already closing the form.
                // Only other failures are shown, and the visible Cancel button then closes the
                // window.
                if (!(ex is ThreadAbortException))
                {
                    // 升级失败，告诉用户（取消按钮关闭窗口）
                    SetLabelText setLabelTextProxy = SetLabelTextFunc;
                    this.BeginInvoke(setLabelTextProxy, new object[] { label1, "自动升级失败" });
                    this.BeginInvoke(setLabelTextProxy, new object[] { _lblExePath, ex.Message });
                }
            }
        }

        private delegate void SetLabelText(Label label, string text);

        private delegate void wc_DownloadProgressChangedEventHandler(object sender, DownloadProgressChangedEventArgs e);

        /// <summary>
        /// Progress events raised off the UI thread are re-posted to it with BeginInvoke, so the
        /// bar is only set on the UI thread.
        /// </summary>
        void wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (_progressBar.InvokeRequired)
            {
                wc_DownloadProgressChangedEventHandler proxy = wc_DownloadProgressChanged;
                this.BeginInvoke(proxy, new object[] { sender, e });
            }
            else
            {
                _progressBar.Value = e.ProgressPercentage;
            }
        }

        /// <summary>
        /// Download URL mapped to local destination path; the constructor fills it and the worker
        /// reads it.
        /// </summary>
        private Dictionary<string, string> fileSrcToDest = new Dictionary<string, string>();
        private Dictionary<string, DateTime> destFileLastWriteTime = new Dictionary<string, DateTime>();

        private void _bnCancel_Click(object sender, EventArgs e)
        {
            autoUpdateThread.Abort();

            Close();
        }

        private void SetLabelTextFunc(Label label, string text)
        {
            label.Text = text;
        }

        private void VisibleDownloadControls()
        {
            Height = 240;
            label1.Text = "自动升级，进行中……";
            _lblExePath.Visible = true;
            _progressBar.Visible = true;
            _lblProgress.Visible = true;
            _bnCancel.Visible = true;
            _lblCurrVersion.Text = "版本：从 " + currVersion + " 升级到 " + newVersion;

            Application.DoEvents();
        }

        private System.Threading.Thread autoUpdateThread;

        private string currVersion;
        private string newVersion;
        private string xue321ClientExePath;
    }
}
