/*
 * A PictureBox that shows its image zoomed into a gray box and, on a mouse click, opens that image
 * in a modal Form_ZoomIn. A balloon tooltip invites the click.
 */
using System.ComponentModel; 
using System.Drawing; 
using System.Windows.Forms;
namespace MelleLin.Gui
{
	public class PictureBoxWithZoomInForm : PictureBox
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Component Designer generated code
		private System.ComponentModel.IContainer components = null;

		private ToolTip _imageTip;

		private void InitializeComponent()
		{ 
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// PictureBoxWithZoomInForm
			this.BackColor = System.Drawing.Color.Gray;
			this.Size = new System.Drawing.Size(152, 143);
			SizeMode = PictureBoxSizeMode.Zoom;
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		public PictureBoxWithZoomInForm() : base()
		{
			// Windows Form Designer support
			InitializeComponent();
			_imageTip = new ToolTip();
			_imageTip.UseAnimation = true;
			_imageTip.IsBalloon = true;
			_imageTip.SetToolTip(this, "点击查看大图");
		}
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick (e);
			// Clicks on an empty box do nothing. ShowDialog blocks until the zoom form closes.
			if (Image != null)
			{
				Form_ZoomIn frm = new Form_ZoomIn(Image);
				frm.ShowDialog();
			}
		}
	}
}
