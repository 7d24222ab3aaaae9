namespace MelleLin.Gui
{
    partial class Form_Fontbox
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
            this._fontbox = new MelleLin.Gui.Ctl_Fontbox();
            this.SuspendLayout();
            // 
            // _fontbox
            // 
            this._fontbox.AutoSize = true;
            this._fontbox.BackColor = System.Drawing.Color.WhiteSmoke;
            this._fontbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._fontbox.Location = new System.Drawing.Point(0, 0);
            this._fontbox.MaximumSize = new System.Drawing.Size(127, 91);
            this._fontbox.MinimumSize = new System.Drawing.Size(127, 91);
            this._fontbox.Name = "_fontbox";
            this._fontbox.SelectedFont = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this._fontbox.Size = new System.Drawing.Size(127, 91);
            this._fontbox.TabIndex = 0;
            // 
            // Form_Fontbox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(127, 91);
            this.Controls.Add(this._fontbox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form_Fontbox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Form_Fontbox";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Ctl_Fontbox _fontbox;
    }
}
