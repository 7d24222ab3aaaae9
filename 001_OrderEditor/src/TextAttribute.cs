/*
 * Draws free text the same way as the number label. The string is rendered on the shared scratch
 * bitmap, and only its measured area is stretched into the bounds after the origin is moved to the
 * centre and rotated.
 */
using System;
using System.Drawing;
using System.Drawing.Text;

namespace OrderEditor
{
	/// <summary>
	/// 文字属性
	/// </summary>
	[Serializable]
	public class TextAttribute : BaseAttribute
	{
		public string Text;
		public Font Font;

		public override AttributeType Type
		{
			get { return AttributeType.Text; }
		}

		public override void PaintObject(Graphics gBmp)
		{
			Size SizeByPixel = GBmpMini.MeasureString(Text, Font).ToSize();

			// Clearing first removes whatever the previous item left on the shared bitmap.
			GBmpMini.Clear(Color.Transparent);
			GBmpMini.DrawString(Text, Font, ResMgr.GetSolidBrush(Color), 0, 0);

			gBmp.TranslateTransform(Center.X, Center.Y);
			// 旋转坐标系
			gBmp.RotateTransform(-RotateAngle);

			Rectangle rectAfterRotate = ClientBounds;
			rectAfterRotate.Offset(-rectAfterRotate.Width / 2, -rectAfterRotate.Height / 2);
			// 绘制
			gBmp.DrawImage(BmpMini, rectAfterRotate, 0, 0, SizeByPixel.Width, SizeByPixel.Height, GraphicsUnit.Pixel);

			// 恢复坐标系
			gBmp.RotateTransform(RotateAngle);
			gBmp.TranslateTransform(-Center.X, -Center.Y);
		}
	}
}
