/*
 * Moves the origin to the item's centre, rotates, and stretches the image into a bounds-sized
 * rectangle centred there. Then it undoes the rotation and the translation in reverse order.
 */
using System;
using System.Drawing;

namespace OrderEditor
{
	/// <summary>
	/// 图片属性
	/// </summary>
	[Serializable]
	public class ImageAttribute : BaseAttribute
	{
		public Image Image;

		public override AttributeType Type
		{
			get { return AttributeType.Image; }
		}

		public override void PaintObject(Graphics gBmp)
		{
			gBmp.TranslateTransform(Center.X, Center.Y);
			// 旋转坐标系
			gBmp.RotateTransform(-RotateAngle);

			Rectangle rectAfterRotate = ClientBounds;
			rectAfterRotate.Offset(-rectAfterRotate.Width / 2, -rectAfterRotate.Height / 2);
			// 绘制
			gBmp.DrawImage(Image, rectAfterRotate);

			// 恢复坐标系
			gBmp.RotateTransform(RotateAngle);
			gBmp.TranslateTransform(-Center.X, -Center.Y);
		}
	}
}
