/*
 * Shows a given image in a borderless, maximized, topmost window that closes when the image or
 * form is clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MelleLin.Data;

namespace MelleLin.Gui
{
	public partial class Form_ZoomIn : Form
	{
		public Form_ZoomIn(Image img)
		{
			InitializeComponent();
			_pbImage.Image = img;
		}



		private void Form_ZoomIn_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void _pbImage_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
