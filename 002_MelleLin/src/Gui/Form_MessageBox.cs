/*
 * Replaces the standard message box with a skinned modal dialog that plays a sound when shown. The
 * designer creates a button for every MessageBoxButtons set, several sharing the same spot; the
 * constructor hides every Ctl_Button and then shows and focuses only the requested set. Each click
 * handler sets the matching DialogResult and closes the form, which ends ShowDialog and returns
 * that value through the static Show overloads. Shorter Show overloads fill in a default caption,
 * OK only, and no owner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Media;
using MelleLin.ResourceManager;

namespace MelleLin.Gui
{
    public class Form_MessageBox : Form_NEFormBase
    {
        /// <summary>
        /// A single player shared by every instance, created when the class is first used, so the
        /// wave resource must be available at that moment.
        /// </summary>
        private static SoundPlayer  s_sp=new SoundPlayer(ResMgr.GetMusic("msgbox.wav"));

        private Ctl_Button m_bnOKCancel_OK;
        private Ctl_Button m_bnOKCancel_Cancel;
        private Ctl_Button m_bnAbortRetryIgnore_Retry;
        private Ctl_Button m_bnAbortRetryIgnore_Abort;
        private Ctl_Button m_bnAbortRetryIgnore_Ignore;
        private Ctl_Button m_bnOK;
        private Ctl_Button m_bnYesNo_Yes;
        private Ctl_Button m_bnYesNo_No;
        private Ctl_Button m_bnYesNoCancel_No;
        private Ctl_Button m_bnYesNoCancel_Yes;
        private Ctl_Button m_bnYesNoCancel_Cancel;
        private Ctl_Button m_bnRetryCancel_Cancel;
        private Ctl_Button m_bnRetryCancel_Retry;
        private System.Windows.Forms.Label m_lblText;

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

        /// <summary>
        /// Buttons from different sets overlap on the row at y 123: for example OK, the
        /// AbortRetryIgnore Retry and the YesNoCancel No all sit at x 146, which works only because
        /// the constructor shows one set.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_MessageBox));
            this.m_bnOKCancel_OK = new MelleLin.Gui.Ctl_Button();
            this.m_bnOKCancel_Cancel = new MelleLin.Gui.Ctl_Button();
            this.m_bnAbortRetryIgnore_Retry = new MelleLin.Gui.Ctl_Button();
            this.m_bnAbortRetryIgnore_Abort = new MelleLin.Gui.Ctl_Button();
            this.m_bnAbortRetryIgnore_Ignore = new MelleLin.Gui.Ctl_Button();
            this.m_bnOK = new MelleLin.Gui.Ctl_Button();
            this.m_bnYesNo_Yes = new MelleLin.Gui.Ctl_Button();
            this.m_bnYesNo_No = new MelleLin.Gui.Ctl_Button();
            this.m_bnYesNoCancel_No = new MelleLin.Gui.Ctl_Button();
            this.m_bnYesNoCancel_Yes = new MelleLin.Gui.Ctl_Button();
            this.m_bnYesNoCancel_Cancel = new MelleLin.Gui.Ctl_Button();
            this.m_bnRetryCancel_Cancel = new MelleLin.Gui.Ctl_Button();
            this.m_bnRetryCancel_Retry = new MelleLin.Gui.Ctl_Button();
            this.m_lblText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _sysbnMinnimize
            // 
            this._sysbnMinnimize.Location = new System.Drawing.Point(288, 1);
            this._sysbnMinnimize.Visible = false;
            // 
            // _sysbnMaximize
            // 
            this._sysbnMaximize.Location = new System.Drawing.Point(308, 1);
            this._sysbnMaximize.Visible = false;
            // 
            // _sysbnClose
            // 
            this._sysbnClose.Location = new System.Drawing.Point(328, 1);
            this._sysbnClose.Visible = false;
            // 
            // _bnOKCancel_OK
            // 
            this.m_bnOKCancel_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_bnOKCancel_OK.BackColor = System.Drawing.Color.Transparent;
            this.m_bnOKCancel_OK.Location = new System.Drawing.Point(103, 123);
            this.m_bnOKCancel_OK.Name = "_bnOKCancel_OK";
            this.m_bnOKCancel_OK.Size = new System.Drawing.Size(75, 23);
            this.m_bnOKCancel_OK.TabIndex = 4;
            this.m_bnOKCancel_OK.Text = "确定";
            this.m_bnOKCancel_OK.Click += new System.EventHandler(this._bnOKCancel_OK_Click);
            // 
            // _bnOKCancel_Cancel
            // 
            this.m_bnOKCancel_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_bnOKCancel_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.m_bnOKCancel_Cancel.Location = new System.Drawing.Point(188, 123);
            this.m_bnOKCancel_Cancel.Name = "_bnOKCancel_Cancel";
            this.m_bnOKCancel_Cancel.Size = new System.Drawing.Size(75, 23);
            this.m_bnOKCancel_Cancel.TabIndex = 6;
            this.m_bnOKCancel_Cancel.Text = "取消";
            this.m_bnOKCancel_Cancel.Click += new System.EventHandler(this._bnOKCancel_Cancel_Click);
            // 
            // _bnAbortRetryIgnore_Retry
            // 
            this.m_bnAbortRetryIgnore_Retry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_bnAbortRetryIgnore_Retry.BackColor = System.Drawing.Color.Transparent;
            this.m_bnAbortRetryIgnore_Retry.Location = new System.Drawing.Point(146, 123);
            this.m_bnAbortRetryIgnore_Retry.Name = "_bnAbortRetryIgnore_Retry";
            this.m_bnAbortRetryIgnore_Retry.Size = new System.Drawing.Size(75, 23);
            this.m_bnAbortRetryIgnore_Retry.TabIndex = 7;
            this.m_bnAbortRetryIgnore_Retry.Text = "重试";
            this.m_bnAbortRetryIgnore_Retry.Click += new System.EventHandler(this._bnAbortRetryIgnore_Retry_Click);
            // 
            // _bnAbortRetryIgnore_Abort
            // 
            this.m_bnAbortRetryIgnore_Abort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_bnAbortRetryIgnore_Abort.BackColor = System.Drawing.Color.Transparent;
            this.m_bnAbortRetryIgnore_Abort.Location = new System.Drawing.Point(61, 123);
            this.m_bnAbortRetryIgnore_Abort.Name = "_bnAbortRetryIgnore_Abort";
            this.m_bnAbortRetryIgnore_Abort.Size = new System.Drawing.Size(75, 23);
            this.m_bnAbortRetryIgnore_Abort.TabIndex = 9;
            this.m_bnAbortRetryIgnore_Abort.Text = "终止";
            this.m_bnAbortRetryIgnore_Abort.Click += new System.EventHandler(this._bnAbortRetryIgnore_Abort_Click);
            // 
            // _bnAbortRetryIgnore_Ignore
            // 
            this.m_bnAbortRetryIgnore_Ignore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_bnAbortRetryIgnore_Ignore.BackColor = System.Drawing.Color.Transparent;
            this.m_bnAbortRetryIgnore_Ignore.Location = new System.Drawing.Point(231, 123);
            this.m_bnAbortRetryIgnore_Ignore.Name = "_bnAbortRetryIgnore_Ignore";
            this.m_bnAbortRetryIgnore_Ignore.Size = new System.Drawing.Size(75, 23);
            this.m_bnAbortRetryIgnore_Ignore.TabIndex = 10;
            this.m_bnAbortRetryIgnore_Ignore.Text = "忽略";
            this.m_bnAbortRetryIgnore_Ignore.Click += new System.EventHandler(this._bnAbortRetryIgnore_Ignore_Click);
            // 
            // _bnOK
            // 
            this.m_bnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_bnOK.BackColor = System.Drawing.Color.Transparent;
            this.m_bnOK.Location = new System.Drawing.Point(146, 123);
            this.m_bnOK.Name = "_bnOK";
            this.m_bnOK.Size = new System.Drawing.Size(75, 23);
            this.m_bnOK.TabIndex = 4;
            this.m_bnOK.Text = "确定";
            this.m_bnOK.Click += new System.EventHandler(this._bnOK_Click);
            // 
            // _bnYesNo_Yes
            // 
            this.m_bnYesNo_Yes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_bnYesNo_Yes.BackColor = System.Drawing.Color.Transparent;
            this.m_bnYesNo_Yes.Location = new System.Drawing.Point(103, 123);
            this.m_bnYesNo_Yes.Name = "_bnYesNo_Yes";
            this.m_bnYesNo_Yes.Size = new System.Drawing.Size(75, 23);
            this.m_bnYesNo_Yes.TabIndex = 13;
            this.m_bnYesNo_Yes.Text = "是";
            this.m_bnYesNo_Yes.Click += new System.EventHandler(this._bnYesNo_Yes_Click);
            // 
            // _bnYesNo_No
            // 
            this.m_bnYesNo_No.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_bnYesNo_No.BackColor = System.Drawing.Color.Transparent;
            this.m_bnYesNo_No.Location = new System.Drawing.Point(188, 123);
            this.m_bnYesNo_No.Name = "_bnYesNo_No";
            this.m_bnYesNo_No.Size = new System.Drawing.Size(75, 23);
            this.m_bnYesNo_No.TabIndex = 12;
            this.m_bnYesNo_No.Text = "否";
            this.m_bnYesNo_No.Click += new System.EventHandler(this._bnYesNo_No_Click);
            // 
            // _bnYesNoCancel_No
            // 
            this.m_bnYesNoCancel_No.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_bnYesNoCancel_No.BackColor = System.Drawing.Color.Transparent;
            this.m_bnYesNoCancel_No.Location = new System.Drawing.Point(146, 123);
            this.m_bnYesNoCancel_No.Name = "_bnYesNoCancel_No";
            this.m_bnYesNoCancel_No.Size = new System.Drawing.Size(75, 23);
            this.m_bnYesNoCancel_No.TabIndex = 12;
            this.m_bnYesNoCancel_No.Text = "否";
            this.m_bnYesNoCancel_No.Click += new System.EventHandler(this._bnYesNoCancel_No_Click);
            // 
            // _bnYesNoCancel_Yes
            // 
            this.m_bnYesNoCancel_Yes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_bnYesNoCancel_Yes.BackColor = System.Drawing.Color.Transparent;
            this.m_bnYesNoCancel_Yes.Location = new System.Drawing.Point(61, 123);
            this.m_bnYesNoCancel_Yes.Name = "_bnYesNoCancel_Yes";
            this.m_bnYesNoCancel_Yes.Size = new System.Drawing.Size(75, 23);
            this.m_bnYesNoCancel_Yes.TabIndex = 13;
            this.m_bnYesNoCancel_Yes.Text = "是";
            this.m_bnYesNoCancel_Yes.Click += new System.EventHandler(this._bnYesNoCancel_Yes_Click);
            // 
            // _bnYesNoCancel_Cancel
            // 
            this.m_bnYesNoCancel_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_bnYesNoCancel_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.m_bnYesNoCancel_Cancel.Location = new System.Drawing.Point(230, 123);
            this.m_bnYesNoCancel_Cancel.Name = "_bnYesNoCancel_Cancel";
            this.m_bnYesNoCancel_Cancel.Size = new System.Drawing.Size(75, 23);
            this.m_bnYesNoCancel_Cancel.TabIndex = 14;
            this.m_bnYesNoCancel_Cancel.Text = "取消";
            this.m_bnYesNoCancel_Cancel.Click += new System.EventHandler(this._bnYesNoCancel_Cancel_Click);
            // 
            // _bnRetryCancel_Cancel
            // 
            this.m_bnRetryCancel_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_bnRetryCancel_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.m_bnRetryCancel_Cancel.Location = new System.Drawing.Point(188, 123);
            this.m_bnRetryCancel_Cancel.Name = "_bnRetryCancel_Cancel";
            this.m_bnRetryCancel_Cancel.Size = new System.Drawing.Size(75, 23);
            this.m_bnRetryCancel_Cancel.TabIndex = 16;
            this.m_bnRetryCancel_Cancel.Text = "取消";
            this.m_bnRetryCancel_Cancel.Click += new System.EventHandler(this._bnRetryCancel_Cancel_Click);
            // 
            // _bnRetryCancel_Retry
            // 
            this.m_bnRetryCancel_Retry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_bnRetryCancel_Retry.BackColor = System.Drawing.Color.Transparent;
            this.m_bnRetryCancel_Retry.Location = new System.Drawing.Point(102, 123);
            this.m_bnRetryCancel_Retry.Name = "_bnRetryCancel_Retry";
            this.m_bnRetryCancel_Retry.Size = new System.Drawing.Size(75, 23);
            this.m_bnRetryCancel_Retry.TabIndex = 15;
            this.m_bnRetryCancel_Retry.Text = "重试";
            this.m_bnRetryCancel_Retry.Click += new System.EventHandler(this._bnRetryCancel_Retry_Click);
            // 
            // _lblText
            // 
            this.m_lblText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblText.BackColor = System.Drawing.Color.Transparent;
            this.m_lblText.Enabled = false;
            this.m_lblText.Location = new System.Drawing.Point(38, 44);
            this.m_lblText.Name = "_lblText";
            this.m_lblText.Size = new System.Drawing.Size(285, 65);
            this.m_lblText.TabIndex = 17;
            this.m_lblText.Text = "label1";
            // 
            // Form_MessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(357, 171);
            this.Controls.Add(this.m_lblText);
            this.Controls.Add(this.m_bnRetryCancel_Cancel);
            this.Controls.Add(this.m_bnRetryCancel_Retry);
            this.Controls.Add(this.m_bnYesNoCancel_Cancel);
            this.Controls.Add(this.m_bnYesNoCancel_Yes);
            this.Controls.Add(this.m_bnYesNo_Yes);
            this.Controls.Add(this.m_bnYesNoCancel_No);
            this.Controls.Add(this.m_bnYesNo_No);
            this.Controls.Add(this.m_bnAbortRetryIgnore_Ignore);
            this.Controls.Add(this.m_bnAbortRetryIgnore_Abort);
            this.Controls.Add(this.m_bnAbortRetryIgnore_Retry);
            this.Controls.Add(this.m_bnOKCancel_Cancel);
            this.Controls.Add(this.m_bnOKCancel_OK);
            this.Controls.Add(this.m_bnOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form_MessageBox";
            this.ShowInTaskbar = false;
            this.Text = "Form_MessageBox";
            this.TopMost = true;
            this.Controls.SetChildIndex(this.m_bnOK, 0);
            this.Controls.SetChildIndex(this.m_bnOKCancel_OK, 0);
            this.Controls.SetChildIndex(this._sysbnMinnimize, 0);
            this.Controls.SetChildIndex(this._sysbnMaximize, 0);
            this.Controls.SetChildIndex(this._sysbnClose, 0);
            this.Controls.SetChildIndex(this.m_bnOKCancel_Cancel, 0);
            this.Controls.SetChildIndex(this.m_bnAbortRetryIgnore_Retry, 0);
            this.Controls.SetChildIndex(this.m_bnAbortRetryIgnore_Abort, 0);
            this.Controls.SetChildIndex(this.m_bnAbortRetryIgnore_Ignore, 0);
            this.Controls.SetChildIndex(this.m_bnYesNo_No, 0);
            this.Controls.SetChildIndex(this.m_bnYesNoCancel_No, 0);
            this.Controls.SetChildIndex(this.m_bnYesNo_Yes, 0);
            this.Controls.SetChildIndex(this.m_bnYesNoCancel_Yes, 0);
            this.Controls.SetChildIndex(this.m_bnYesNoCancel_Cancel, 0);
            this.Controls.SetChildIndex(this.m_bnRetryCancel_Retry, 0);
            this.Controls.SetChildIndex(this.m_bnRetryCancel_Cancel, 0);
            this.Controls.SetChildIndex(this.m_lblText, 0);
            this.ResumeLayout(false);

        }

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Form_MessageBox(string text, string caption, MessageBoxButtons buttons)
        {
            InitializeComponent();
            this.m_lblText.Text = text;
            this.Text = caption;
            // Without hiding every button first, the sets sharing positions would stack visibly on
            // top of each other.
            foreach (Control ctl in this.Controls)
            {
                if (ctl is Ctl_Button)
                    ctl.Visible = false;
            }
            // Each case makes one set visible and gives focus to its first or default choice, so
            // Enter picks it; a value matching no case leaves the dialog without any button.
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    this.m_bnOK.Visible = true;
                    this.m_bnOK.Focus();
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    this.m_bnAbortRetryIgnore_Retry.Visible = this.m_bnAbortRetryIgnore_Abort.Visible = this.m_bnAbortRetryIgnore_Ignore.Visible = true;
                    this.m_bnAbortRetryIgnore_Abort.Focus();
                    break;
                case MessageBoxButtons.OKCancel:
                    this.m_bnOKCancel_OK.Visible = this.m_bnOKCancel_Cancel.Visible = true;
                    this.m_bnOKCancel_OK.Focus();
                    break;
                case MessageBoxButtons.RetryCancel:
                    this.m_bnRetryCancel_Retry.Visible = this.m_bnRetryCancel_Cancel.Visible = true;
                    this.m_bnRetryCancel_Retry.Focus();
                    break;
                case MessageBoxButtons.YesNo:
                    this.m_bnYesNo_Yes.Visible = this.m_bnYesNo_No.Visible = true;
                    this.m_bnYesNo_Yes.Focus();
                    break;
                case MessageBoxButtons.YesNoCancel:
                    this.m_bnYesNoCancel_Yes.Visible = this.m_bnYesNoCancel_No.Visible = this.m_bnYesNoCancel_Cancel.Visible = true;
                    this.m_bnYesNoCancel_Yes.Focus();
                    break;
            }

            // At construction the owner passed to Show has not been applied yet; it only reaches
            // ShowDialog after this constructor returns.
            if (this.Parent == null)
                this.CenterToScreen();
            else
                this.CenterToParent();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Played after base.OnShown so Shown handlers run first; SoundPlayer.Play returns at
            // once and plays in the background.
            s_sp.Play();
        }

        public static DialogResult Show(string text)
        {
            // Default caption used whenever the caller gives only the text.
            return Show(text, " 提  示 ");
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show(text, caption, MessageBoxButtons.OK);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(null, text, caption, buttons);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            Form_MessageBox frm = new Form_MessageBox(text, caption, buttons);
            // Blocks until a click handler sets DialogResult; the form is created per call and not
            // reused.
            return frm.ShowDialog(owner);
        }

        /// <summary>
        /// Setting DialogResult on a modal form ends ShowDialog with that value; every handler
        /// below follows the same pattern, mapping its button to Cancel, Retry, Yes, No, Abort or
        /// OK.
        /// </summary>
        private void _bnAbortRetryIgnore_Ignore_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Ignore;
            this.Close();
        }

        private void _bnYesNoCancel_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void _bnRetryCancel_Retry_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Retry;
            this.Close();
        }

        private void _bnRetryCancel_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void _bnYesNoCancel_Yes_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void _bnYesNo_Yes_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void _bnYesNoCancel_No_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        private void _bnYesNo_No_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        private void _bnAbortRetryIgnore_Abort_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;
            this.Close();
        }

        private void _bnAbortRetryIgnore_Retry_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Retry;
            this.Close();
        }

        private void _bnOKCancel_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void _bnOKCancel_OK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void _bnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
