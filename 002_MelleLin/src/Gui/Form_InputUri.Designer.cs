using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace MelleLin.Gui
{
    partial class Form_InputUri
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this._tbInput = new Ctl_TextBox();
            this._bnOK = new Ctl_Button();
            this._bnCancel = new Ctl_Button();
            this.label1 = new System.Windows.Forms.Label();
            this._bnBrowseLocal = new Ctl_Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this._bnBrowseNet = new Ctl_Button();
            this._lvNetSearchResult = new System.Windows.Forms.ListView();
            this._colName = new System.Windows.Forms.ColumnHeader();
            this._colDescription = new System.Windows.Forms.ColumnHeader();
            this._colURL = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // _sysbnMinnimize
            // 
            this._sysbnMinnimize.Location = new System.Drawing.Point(666, 1);
            this._sysbnMinnimize.Visible = false;
            // 
            // _sysbnMaximize
            // 
            this._sysbnMaximize.Location = new System.Drawing.Point(686, 1);
            this._sysbnMaximize.Visible = false;
            // 
            // _sysbnClose
            // 
            this._sysbnClose.Location = new System.Drawing.Point(706, 1);
            this._sysbnClose.Visible = false;
            // 
            // _tbInput
            // 
            this._tbInput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbInput.Location = new System.Drawing.Point(20, 70);
            this._tbInput.Name = "_tbInput";
            this._tbInput.Size = new System.Drawing.Size(694, 21);
            this._tbInput.TabIndex = 0;
            this._tbInput.Text = "http://files.example/docs/sample.doc";
            this._tbInput.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this._tbInput_PreviewKeyDown);
            // 
            // _bnOK
            // 
            this._bnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._bnOK.BackColor = System.Drawing.Color.Transparent;
            this._bnOK.Location = new System.Drawing.Point(275, 251);
            this._bnOK.Name = "_bnOK";
            this._bnOK.Size = new System.Drawing.Size(89, 23);
            this._bnOK.TabIndex = 1;
            this._bnOK.Text = "确定";
            this._bnOK.Click += new System.EventHandler(this._bnOK_Click);
            // 
            // _bnCancel
            // 
            this._bnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._bnCancel.BackColor = System.Drawing.Color.Transparent;
            this._bnCancel.Location = new System.Drawing.Point(383, 251);
            this._bnCancel.Name = "_bnCancel";
            this._bnCancel.Size = new System.Drawing.Size(89, 23);
            this._bnCancel.TabIndex = 2;
            this._bnCancel.Text = "取消";
            this._bnCancel.Click += new System.EventHandler(this._bnCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(18, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(137, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "请输入资源的完整路径：";
            // 
            // _bnBrowseLocal
            // 
            this._bnBrowseLocal.BackColor = System.Drawing.Color.Transparent;
            this._bnBrowseLocal.Location = new System.Drawing.Point(550, 135);
            this._bnBrowseLocal.Name = "_bnBrowseLocal";
            this._bnBrowseLocal.Size = new System.Drawing.Size(116, 23);
            this._bnBrowseLocal.TabIndex = 6;
            this._bnBrowseLocal.Text = "浏览我的电脑";
            this._bnBrowseLocal.Click += new System.EventHandler(this._bnBrowseLocal_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(18, 109);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "可以是：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(42, 140);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(95, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "1，本地文件路径";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(42, 174);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(71, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = "2，网络路径";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(152, 140);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(101, 12);
            this.label5.TabIndex = 10;
            this.label5.Text = "例如 c:\\test.doc";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(152, 174);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(311, 12);
            this.label6.TabIndex = 11;
            this.label6.Text = "例如 http://www.site.example/doc/初三数学中期考试.doc";
            // 
            // _bnBrowseNet
            // 
            this._bnBrowseNet.BackColor = System.Drawing.Color.Transparent;
            this._bnBrowseNet.Enabled = false;
            this._bnBrowseNet.Location = new System.Drawing.Point(550, 169);
            this._bnBrowseNet.Name = "_bnBrowseNet";
            this._bnBrowseNet.Size = new System.Drawing.Size(116, 23);
            this._bnBrowseNet.TabIndex = 12;
            this._bnBrowseNet.Text = "Google搜索";
            this._bnBrowseNet.Click += new System.EventHandler(this._bnBrowseNet_Click);
            // 
            // _lvNetSearchResult
            // 
            this._lvNetSearchResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lvNetSearchResult.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._colName,
            this._colDescription,
            this._colURL});
            this._lvNetSearchResult.Location = new System.Drawing.Point(47, 213);
            this._lvNetSearchResult.Name = "_lvNetSearchResult";
            this._lvNetSearchResult.Size = new System.Drawing.Size(615, 0);
            this._lvNetSearchResult.TabIndex = 13;
            this._lvNetSearchResult.UseCompatibleStateImageBehavior = false;
            this._lvNetSearchResult.View = System.Windows.Forms.View.Details;
            // 
            // _colName
            // 
            this._colName.Text = "名称";
            this._colName.Width = 140;
            // 
            // _colDescription
            // 
            this._colDescription.Text = "描述";
            this._colDescription.Width = 260;
            // 
            // _colURL
            // 
            this._colURL.Text = "网址";
            // 
            // Form_InputUri
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(735, 297);
            this.ControlBox = false;
            this.Controls.Add(this._lvNetSearchResult);
            this.Controls.Add(this._bnBrowseNet);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._bnBrowseLocal);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._bnCancel);
            this.Controls.Add(this._bnOK);
            this.Controls.Add(this._tbInput);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_InputUri";
            this.Text = "请输入资源的完整路径";
            this.Controls.SetChildIndex(this._tbInput, 0);
            this.Controls.SetChildIndex(this._bnOK, 0);
            this.Controls.SetChildIndex(this._bnCancel, 0);
            this.Controls.SetChildIndex(this._sysbnMinnimize, 0);
            this.Controls.SetChildIndex(this._sysbnMaximize, 0);
            this.Controls.SetChildIndex(this._sysbnClose, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this._bnBrowseLocal, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this._bnBrowseNet, 0);
            this.Controls.SetChildIndex(this._lvNetSearchResult, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Ctl_TextBox _tbInput;
        private Ctl_Button _bnOK;
        private Ctl_Button _bnCancel;
        private System.Windows.Forms.Label label1;
        private Ctl_Button _bnBrowseLocal;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private Ctl_Button _bnBrowseNet;
        private ListView _lvNetSearchResult;
        private ColumnHeader _colName;
        private ColumnHeader _colDescription;
        private ColumnHeader _colURL;
        private string _localBrowseFileFilterString = "所有文件(*.*)|*.*";
        public string LocalBrowseFileFilterString
        {
            get { return _localBrowseFileFilterString; }
            set { _localBrowseFileFilterString = value; }
        }
        private string _inputString;
        public string InputString
        {
            get { return _inputString; }
            set { _inputString = value; }
        }
    }
}
