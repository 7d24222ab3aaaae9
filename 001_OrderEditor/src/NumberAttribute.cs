/*
 * Renders the prefix plus the current number onto the shared scratch bitmap at its measured size.
 * That patch is then stretched into the item's centred, rotated bounds.
 */
using System;
using System.Drawing;

namespace OrderEditor
{
	/// <summary>
	/// 编号属性
	/// </summary>
	[Serializable]
	public class NumberAttribute : BaseAttribute
	{
		public Font Font;
		public string NumPrefix;	// 编号前缀
		private string _numBegin;
		public string NumBegin
		{
			get { return _numBegin; }
			set
			{
				_numBegin = value;
				// Setting the start value also resets the number that gets painted.
				// NumCurrentForPaint can still be changed on its own afterwards.
				NumCurrentForPaint = value;
			}
		}
		public string NumEnd;
		public PigeonIDType IDType;	// 标识类型
		public string NumCurrentForPaint;	// 用于打印的编号

		public override AttributeType Type
		{
			get { return AttributeType.Number; }
		}

		public override void PaintObject(Graphics gBmp)
		{
			string numStr = NumPrefix + NumCurrentForPaint;
			// Only this measured region is copied, so the text is scaled to fill Bounds whatever
			// the font size.
			Size SizeByPixel = GBmpMini.MeasureString(numStr, Font).ToSize();

			GBmpMini.Clear(Color.Transparent);
			GBmpMini.DrawString(numStr, Font, ResMgr.GetSolidBrush(Color), 0, 0);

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
