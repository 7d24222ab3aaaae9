namespace MelleLin.Gui
{
    partial class Form_Trackbar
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

        private void InitializeComponent()
        {
            this.ctl_Trackbar = new MelleLin.Gui.Ctl_Trackbar();
            this.SuspendLayout();
            // 
            // ctl_Trackbar
            // 
            this.ctl_Trackbar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctl_Trackbar.LineWidth = 1;
            this.ctl_Trackbar.Location = new System.Drawing.Point(0, 0);
            this.ctl_Trackbar.MinimumSize = new System.Drawing.Size(100, 34);
            this.ctl_Trackbar.Name = "ctl_Trackbar";
            this.ctl_Trackbar.SelectedValue = 1;
            this.ctl_Trackbar.Size = new System.Drawing.Size(190, 42);
            this.ctl_Trackbar.TabIndex = 0;
            this.ctl_Trackbar.ValueMax = 30;
            this.ctl_Trackbar.ValueMin = 1;
            this.ctl_Trackbar.ValueName = "1";
            this.ctl_Trackbar.ValueChanged += new MelleLin.Gui.Ctl_Trackbar.ValueChangedEventHandler(this.ctl_Trackbar_ValueChanged);
            // 
            // Form_Trackbar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(190, 42);
            this.Controls.Add(this.ctl_Trackbar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form_Trackbar";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Form_Trackbar";
            this.ResumeLayout(false);
        }

        private Ctl_Trackbar ctl_Trackbar;
    }
}
