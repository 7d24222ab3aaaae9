namespace MelleLin.Gui
{
    public partial class Form_Web
    {
        /// <summary> 
        /// 必需的设计器变量。
        ///</summary>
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
            this._web = new MelleLin.Gui.Ctl_Web();
            this.SuspendLayout();
            // 
            // _sysbnMinnimize
            // 
            this._sysbnMinnimize.Location = new System.Drawing.Point(340, 1);
            // 
            // _sysbnMaximize
            // 
            this._sysbnMaximize.Location = new System.Drawing.Point(360, 1);
            // 
            // _sysbnClose
            // 
            this._sysbnClose.Location = new System.Drawing.Point(380, 1);
            // 
            // _web
            // 
            this._web.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._web.Location = new System.Drawing.Point(12, 35);
            this._web.MinimumSize = new System.Drawing.Size(20, 20);
            this._web.Name = "_web";
            this._web.ScrollBarsEnabled = false;
            this._web.Size = new System.Drawing.Size(385, 217);
            this._web.TabIndex = 4;
            // 
            // Form_Web
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(409, 264);
            this.Controls.Add(this._web);
            this.Name = "Form_Web";
            this.Text = "Form_Web";
            this.Controls.SetChildIndex(this._web, 0);
            this.Controls.SetChildIndex(this._sysbnMinnimize, 0);
            this.Controls.SetChildIndex(this._sysbnMaximize, 0);
            this.Controls.SetChildIndex(this._sysbnClose, 0);
            this.Controls.SetChildIndex(this._sysbnColorSetting, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private MelleLin.Gui.Ctl_Web _web;
    }
}
