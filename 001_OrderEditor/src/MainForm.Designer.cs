namespace OrderEditor {
    partial class MainForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.ctl_OrderEditor1 = new OrderEditor.Ctl_OrderEditor();
            this.SuspendLayout();
            // 
            // ctl_OrderEditor1
            // 
            this.ctl_OrderEditor1.AccessibleDescription = null;
            this.ctl_OrderEditor1.AccessibleName = null;
            resources.ApplyResources(this.ctl_OrderEditor1, "ctl_OrderEditor1");
            this.ctl_OrderEditor1.BackgroundImage = null;
            this.ctl_OrderEditor1.Font = null;
            this.ctl_OrderEditor1.Name = "ctl_OrderEditor1";
            // 
            // MainForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.ctl_OrderEditor1);
            this.Font = null;
            this.Name = "MainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }

        private Ctl_OrderEditor ctl_OrderEditor1;
    }
}
