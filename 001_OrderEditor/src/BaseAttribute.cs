/*
 * Holds the shared state and drawing for an item placed on the editing surface: its bounds,
 * rotation, colour, selection flag and current operating mode. Subclasses report their kind
 * through Type and draw their content in PaintObject, while the base draws the selection outline
 * and a hover toolbar. The toolbar is a row of five 20-pixel squares, each derived from the one
 * before it and shifted one icon width to the right. A static scratch bitmap and its Graphics are
 * created lazily on first access and shared by every instance, so subclasses can render text there
 * before scaling it into place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace OrderEditor
{
	public enum AttributeType
	{
		None,
		Text,
		Number,
		Image
	}

	/// <summary>
	/// 属性基类
	/// </summary>
	[Serializable]
	public class BaseAttribute
	{
		public enum OperatingMode
		{
			Normal,	// 普通模式
			Move,	// 移动
			DragSize	// 拖大小
		}

		public bool Selected;
		public Rectangle Bounds;
		public int RotateAngle;
		public Color Color;

		// 光栅
		private static Bitmap s_bmpMini;
		/// <summary>
		/// Static, so every attribute draws on the same surface. Its contents last only until the
		/// next PaintObject call on any instance.
		/// </summary>
		private static Graphics s_gBmpMini;

		/// <summary>
		/// Any mode other than Normal keeps the toolbar visible even when the mouse is outside the
		/// item.
		/// </summary>
		public OperatingMode OpMode = OperatingMode.Normal;

		public virtual AttributeType Type
		{
			get { return AttributeType.None; }
		}
		public Bitmap BmpMini
		{
			get
			{
				if (s_bmpMini == null)
					s_bmpMini = new Bitmap(2000, 400);
				return s_bmpMini;
			}
		}
		public Graphics GBmpMini
		{
			get
			{
				if (s_gBmpMini == null)
					s_gBmpMini = Graphics.FromImage(BmpMini);
				return s_gBmpMini;
			}
		}
		public Point Center
		{
			// Uses integer division. For example, Left 10 and Right 21 give X = 15.
			get { return new Point((Bounds.Left + Bounds.Right) / 2, (Bounds.Top + Bounds.Bottom) / 2); }
		}
		public Rectangle ClientBounds
		{
			// Same size as Bounds but at the origin. Subclasses shift it back by half its size to
			// centre it on a translated origin.
			get { return new Rectangle(0, 0, Bounds.Width, Bounds.Height); }
		}
		public Rectangle BoundsOfMoveTag
		{
			get
			{
				Rectangle rect = new Rectangle();
				// Worked example: Bounds 100x70 centred at (200,150) gives X = 200 - 28 = 172 and
				// Y = 150 - 20 = 130, because 100/3.5 and 70/3.5 truncate to 28 and 20.
				rect.X = Center.X - (int)(Bounds.Width / 3.5f);
				rect.Y = Center.Y - (int)(Bounds.Height / 3.5f);
				rect.Width = IconSizeHalf * 2;
				rect.Height = IconSizeHalf * 2;
				return rect;
			}
		}
		public Rectangle BoundsOfDragSize
		{
			get
			{
				Rectangle rect = BoundsOfMoveTag;
				// The row continues 20 pixels apart. In the example above the squares start at X
				// 192, 212, 232 and 252, so the row spans 100 pixels and can reach past small
				// bounds.
				rect.Offset(IconSizeHalf * 2, 0);
				return rect;
			}
		}
		public Rectangle BoundsOfRotate
		{
			get
			{
				Rectangle rect = BoundsOfDragSize;
				rect.Offset(IconSizeHalf * 2, 0);
				return rect;
			}
		}
		public Rectangle BoundsOfEdit
		{
			get
			{
				Rectangle rect = BoundsOfRotate;
				rect.Offset(IconSizeHalf * 2, 0);
				return rect;
			}
		}
		public Rectangle BoundsOfRemove
		{
			get
			{
				Rectangle rect = BoundsOfEdit;
				rect.Offset(IconSizeHalf * 2, 0);
				return rect;
			}
		}

		/// <summary>
		/// 把属性画到图片
		/// </summary>
		public virtual void PaintObject(Graphics gBmp)
		{
		}

		/// <summary>
		/// 把状态信息画到图片
		/// </summary>
		public virtual void PaintStatus(Graphics gBmp)
		{
			if (Selected)
			{
				// Rotates about the Graphics origin and undoes the rotation right away, so later
				// drawing on gBmp is unaffected.
				gBmp.RotateTransform(RotateAngle);
				gBmp.DrawRectangle(ResMgr.GetPen(Color.DarkGray, 2.0f, DashStyle.Solid), Bounds);
				gBmp.RotateTransform(-RotateAngle);
			};
		}

		/// <summary>
		/// 把工具条信息画到图片
		/// </summary>
		public virtual void PaintToolbar(Graphics gBmp, Point ptMouse)
		{
			Brush brush;
			// The toolbar also stays visible while the mouse is over an icon square, even when
			// that square lies outside Bounds.
			if ((OpMode != OperatingMode.Normal) || Bounds.Contains(ptMouse) || BoundsOfMoveTag.Contains(ptMouse) || BoundsOfDragSize.Contains(ptMouse)
				|| BoundsOfRotate.Contains(ptMouse) || BoundsOfEdit.Contains(ptMouse) || BoundsOfRemove.Contains(ptMouse))
				brush = ResMgr.GetSolidBrush(Color.FromArgb(160, 50, 255, 50));
			else
				return;

			gBmp.FillRectangle(brush, BoundsOfMoveTag);
			// Each icon bitmap is disposed right after it is drawn.
			using (Bitmap icon = OrderEditor.Properties.Resources.Move) gBmp.DrawImage(icon, BoundsOfMoveTag);
			gBmp.DrawRectangle(ResMgr.GetPen(Color.DarkGray, 2.0f, DashStyle.Solid), BoundsOfMoveTag);

			gBmp.FillRectangle(brush, BoundsOfDragSize);
			using (Bitmap icon = OrderEditor.Properties.Resources.DragSize) gBmp.DrawImage(icon, BoundsOfDragSize);
			gBmp.DrawRectangle(ResMgr.GetPen(Color.DarkGray, 2.0f, DashStyle.Solid), BoundsOfDragSize);

			gBmp.FillRectangle(brush, BoundsOfRotate);
			using (Bitmap icon = OrderEditor.Properties.Resources.Rotate) gBmp.DrawImage(icon, BoundsOfRotate);
			gBmp.DrawRectangle(ResMgr.GetPen(Color.DarkGray, 2.0f, DashStyle.Solid), BoundsOfRotate);

			gBmp.FillRectangle(brush, BoundsOfEdit);
			using (Bitmap icon = OrderEditor.Properties.Resources.Edit) gBmp.DrawImage(icon, BoundsOfEdit);
			gBmp.DrawRectangle(ResMgr.GetPen(Color.DarkGray, 2.0f, DashStyle.Solid), BoundsOfEdit);

			gBmp.FillRectangle(brush, BoundsOfRemove);
			using (Bitmap icon = OrderEditor.Properties.Resources.Remove) gBmp.DrawImage(icon, BoundsOfRemove);
			gBmp.DrawRectangle(ResMgr.GetPen(Color.DarkGray, 2.0f, DashStyle.Solid), BoundsOfRemove);
		}

		// 工具栏图标的尺寸一半
		private int IconSizeHalf = 10;
	}
}
