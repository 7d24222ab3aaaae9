namespace MelleLin.Gui
{
    partial class Form_Colorbox
    {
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
            this._colorbox = new MelleLin.Gui.Ctl_Colorbox();
            this.SuspendLayout();
            // 
            // _colorbox
            // 
            this._colorbox.BackColor = System.Drawing.Color.White;
            this._colorbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._colorbox.Location = new System.Drawing.Point(0, 0);
            this._colorbox.Name = "_colorbox";
            this._colorbox.Size = new System.Drawing.Size(160, 120);
            this._colorbox.TabIndex = 0;
            // 
            // Form_Colorbox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(160, 120);
            this.Controls.Add(this._colorbox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form_Colorbox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Form_Colorbox";
            this.ResumeLayout(false);
        }

        #endregion

        private Ctl_Colorbox _colorbox;
    }
}
