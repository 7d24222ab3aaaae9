namespace MelleLin.Gui
{
    partial class Ctl_Colorbox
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Ctl_Colorbox
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
