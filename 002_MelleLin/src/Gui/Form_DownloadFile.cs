/*
 * Shows a small topmost window while WebClient downloads a URL to a local file in the background,
 * displaying bytes received and percentage. Callers use only the static Show, which builds the
 * form, shows it and starts the download. When the transfer ends, the completion handler disposes
 * the client, then either logs the failure or passes the local path to the callback, and closes
 * the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.ComponentModel;

namespace MelleLin.Gui
{
    /// <summary>
    /// 下载指定的文件
    /// </summary>
    public class Form_DownloadFile : Form_NEFormBase
    {
        public delegate void DownloadFileCompleteEventHandler(string localFileName);
        private DownloadFileCompleteEventHandler _doneCallback;

        /// <summary>
        /// Returns as soon as the download starts; the form is modeless and the callback runs later
        /// from the completion event.
        /// </summary>
        public static void Show(string url, string localFileName,DownloadFileCompleteEventHandler doneCallback)
        {
            Form_DownloadFile frm = new Form_DownloadFile();
            frm.StartDownloadFile(url, localFileName, doneCallback);
        }

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Form_DownloadFile()
        {
          
            InitializeComponent();
            this.CenterToScreen();
        }

        #region 实现功能

        private string _localFileName;
        private WebClient _wc;

        private void StartDownloadFile(string url, string localFileName, DownloadFileCompleteEventHandler doneCallback)
        {
            this._localFileName = localFileName;
            this._doneCallback = doneCallback;
            this._lblText.Text = "正在下载：" + url;

            // The window is shown and messages pumped before the download begins, so it is on
            // screen before any progress event updates its controls.
            this.Show();
            Application.DoEvents();

            _wc = new WebClient();
            _wc.DownloadProgressChanged += new DownloadProgressChangedEventHandler(wc_DownloadProgressChanged);
            _wc.DownloadFileCompleted += new AsyncCompletedEventHandler(wc_DownloadFileCompleted);

            _wc.DownloadFileAsync(new Uri(url), localFileName);
        }

        private void wc_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (_wc != null)
                _wc.Dispose();

            // Cancelled transfers also take this branch; the callback runs only on success, so
            // callers get no signal of failure beyond the log entry.
            if (e.Error != null || e.Cancelled)
                MelleLin.Misc.Logger.Write("下载失败：" + this._lblText.Text + " " + e.Error);
            else if (this._doneCallback != null)
                this._doneCallback(this._localFileName);
            
            this.Close();
        }

        private void wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // TotalBytesToReceive is -1 when the server sends no content length, so the label can
            // read like "1024/-1".
            _lblBytesDownloaded.Text = e.BytesReceived.ToString() + "/" + e.TotalBytesToReceive.ToString();
            // ProgressPercentage runs 0 to 100, matching the standard ProgressBar's default range.
            _progressBar.Value = e.ProgressPercentage;
        }

        #endregion 


        /// <summary>
        /// components is never assigned in InitializeComponent, so only the base disposal runs
        /// here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 设计器生成的代码

        private void InitializeComponent()
        {
            this._progressBar = new System.Windows.Forms.ProgressBar();
            this._lblText = new System.Windows.Forms.Label();
            this._lblBytesDownloaded = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _sysbnMinnimize
            // 
            this._sysbnMinnimize.Location = new System.Drawing.Point(650, 1);
            this._sysbnMinnimize.Visible = false;
            // 
            // _sysbnMaximize
            // 
            this._sysbnMaximize.Location = new System.Drawing.Point(670, 1);
            this._sysbnMaximize.Visible = false;
            // 
            // _sysbnClose
            // 
            this._sysbnClose.Location = new System.Drawing.Point(690, 1);
            this._sysbnClose.Visible = false;
            // 
            // _progressBar
            // 
            this._progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._progressBar.Location = new System.Drawing.Point(14, 74);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(695, 16);
            this._progressBar.TabIndex = 0;
            // 
            // _lblText
            // 
            this._lblText.AutoSize = true;
            this._lblText.BackColor = System.Drawing.Color.Transparent;
            this._lblText.Location = new System.Drawing.Point(14, 54);
            this._lblText.Name = "_lblText";
            this._lblText.Size = new System.Drawing.Size(0, 12);
            this._lblText.TabIndex = 1;
            // 
            // _lblBytesDownloaded
            // 
            this._lblBytesDownloaded.AutoSize = true;
            this._lblBytesDownloaded.BackColor = System.Drawing.Color.Transparent;
            this._lblBytesDownloaded.Location = new System.Drawing.Point(14, 98);
            this._lblBytesDownloaded.Name = "_lblBytesDownloaded";
            this._lblBytesDownloaded.Size = new System.Drawing.Size(0, 12);
            this._lblBytesDownloaded.TabIndex = 2;
            // 
            // Form_DownloadFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(719, 123);
            this.ControlBox = false;
            this.Controls.Add(this._lblBytesDownloaded);
            this.Controls.Add(this._progressBar);
            this.Controls.Add(this._lblText);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_DownloadFile";
            this.ShowInTaskbar = false;
            this.Text = "正在下载文件，请稍候……";
            this.TopMost = true;
            this.Controls.SetChildIndex(this._lblText, 0);
            this.Controls.SetChildIndex(this._progressBar, 0);
            this.Controls.SetChildIndex(this._lblBytesDownloaded, 0);
            this.Controls.SetChildIndex(this._sysbnMinnimize, 0);
            this.Controls.SetChildIndex(this._sysbnMaximize, 0);
            this.Controls.SetChildIndex(this._sysbnClose, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion 

        private System.Windows.Forms.ProgressBar _progressBar;
        private System.Windows.Forms.Label _lblText;
        private System.Windows.Forms.Label _lblBytesDownloaded;
    }
}
