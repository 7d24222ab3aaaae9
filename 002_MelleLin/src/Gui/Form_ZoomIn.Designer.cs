namespace MelleLin.Gui
{
	partial class Form_ZoomIn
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
			this._pbImage = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this._pbImage)).BeginInit();
			this.SuspendLayout();
			// 
			// _pbImage
			// 
			this._pbImage.BackColor = System.Drawing.Color.White;
			this._pbImage.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pbImage.Location = new System.Drawing.Point(0, 0);
			this._pbImage.Name = "_pbImage";
			this._pbImage.Size = new System.Drawing.Size(309, 284);
			this._pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this._pbImage.TabIndex = 0;
			this._pbImage.TabStop = false;
			this._pbImage.Click += new System.EventHandler(this._pbImage_Click);
			// 
			// Form_ZoomIn
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(309, 284);
			this.Controls.Add(this._pbImage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "Form_ZoomIn";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "查看图片";
			this.TopMost = true;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Click += new System.EventHandler(this.Form_ZoomIn_Click);
			((System.ComponentModel.ISupportInitialize)(this._pbImage)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.PictureBox _pbImage;
	}
}
