/*
 * Draws a width-by-height bitmap, filled with the UI object's brush when one is set and framed by
 * a one-unit black strip on each side from RectUtils. The Graphics object is disposed by using.
 * The caller owns the returned Bitmap.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Native;

using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraScheduler {
	#region  UserInterfaceObjectWinHelper
	public static class UserInterfaceObjectWinHelper {
		public static Bitmap CreateBitmap(UserInterfaceObjectWin uiObject, int width, int height) {
			return CreateBitmap(uiObject.Brush, width, height);
		}
		internal static Bitmap CreateBitmap(Brush brush, int width, int height) {
			Rectangle bounds = new Rectangle(0, 0, width, height);
			Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height);
			using (Graphics graphics = Graphics.FromImage(bitmap)) {
				if (brush != null)
					graphics.FillRectangle(brush, bounds);
				graphics.FillRectangle(Brushes.Black, RectUtils.GetTopSideRect(bounds, 1));
				graphics.FillRectangle(Brushes.Black, RectUtils.GetLeftSideRect(bounds, 1));
				graphics.FillRectangle(Brushes.Black, RectUtils.GetRightSideRect(bounds, 1));
				graphics.FillRectangle(Brushes.Black, RectUtils.GetBottomSideRect(bounds, 1));
			}
			return bitmap;
		}
	}
	#endregion
}
