/*
 * Pops up a topmost window, kept out of the taskbar, showing a default animated picture and a red
 * label; the constructor swaps in the caller's image and text when they are not null. It starts
 * out reporting OK, and the Escape handler turns the result into Cancel before closing.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelleLin.Gui
{
	/// <summary>
	/// 弹出显示等待提示图片
	/// </summary>
	public class Form_Wait : Form_NEFormBase
	{
		private System.Windows.Forms.PictureBox _img;
		private System.Windows.Forms.Label _lblText;
		private int _borderWidth = 1;

		// 必需的设计器变量。
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 重载的构造函数，传入Image和Text，和显示框边框宽度
		/// </summary>
		/// <param name="img"></param>
		/// <param name="noticeString"></param>
		/// <param name="borderWidth"></param>
		public Form_Wait(Image img,string noticeString,int borderWidth)
		{
			InitializeComponent();

			// A null image keeps the picture loaded by InitializeComponent.
			if(img!=null) this._img.Image = img;

			if(noticeString != null) this._lblText.Text = noticeString;


			// Negative widths are ignored and the default of 1 is kept; for example -3 leaves 1,
			// while 0 is stored.
			if(!(borderWidth<0)) _borderWidth = borderWidth;

			// 设置返回值
			DialogResult = DialogResult.OK;

			//设置播放动画为屏幕中心
			CenterToScreen();
		}

		//按下Esc键窗体关闭
		private void Form_Wait_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
		{
			if(e.KeyCode == Keys.Escape)
			{
				// Set before Close so a caller waiting on the dialog reads Cancel instead of the
				// OK set in the constructor.
				DialogResult = DialogResult.Cancel;
				Close();
			}
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Wait));
			this._img = new System.Windows.Forms.PictureBox();
			this._lblText = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this._img)).BeginInit();
			this.SuspendLayout();
			// 
			// _sysbnMinnimize
			// 
			resources.ApplyResources(this._sysbnMinnimize, "_sysbnMinnimize");
			// 
			// _sysbnMaximize
			// 
			resources.ApplyResources(this._sysbnMaximize, "_sysbnMaximize");
			// 
			// _sysbnClose
			// 
			resources.ApplyResources(this._sysbnClose, "_sysbnClose");
			// 
			// _img
			// 
			resources.ApplyResources(this._img, "_img");
			this._img.BackColor = System.Drawing.Color.White;
			this._img.Image = MelleLin.ResourceManager.ResMgr.GetImage("girl10.gif");
			this._img.Name = "_img";
			this._img.TabStop = false;
			// 
			// _lblText
			// 
			resources.ApplyResources(this._lblText, "_lblText");
			this._lblText.BackColor = System.Drawing.Color.Transparent;
			this._lblText.ForeColor = System.Drawing.Color.Red;
			this._lblText.Name = "_lblText";
			// 
			// Form_Wait
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this._img);
			this.Controls.Add(this._lblText);
			this.Name = "Form_Wait";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Form_Wait_PreviewKeyDown);
			this.Controls.SetChildIndex(this._lblText, 0);
			this.Controls.SetChildIndex(this._img, 0);
			this.Controls.SetChildIndex(this._sysbnMinnimize, 0);
			this.Controls.SetChildIndex(this._sysbnMaximize, 0);
			this.Controls.SetChildIndex(this._sysbnClose, 0);
			((System.ComponentModel.ISupportInitialize)(this._img)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
