/*
 * Draws the current-time indicator line and circle from skin elements of the given look and feel.
 * Each method looks up the element named by the item and returns without drawing if the skin lacks
 * it. If the element has a base color property, the method sets a color matrix built from that
 * color. It then paints with the default skin element painter. The line fills the item's scroll
 * bounds with the item's image index, while the circle uses the image's own size centered on the
 * scroll bounds' top-left point.
 */
using System.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.Skins;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Paint;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
	#region TimeIndicatorSkinPainter
	public class TimeIndicatorSkinPainter : TimeIndicatorPainter {
		UserLookAndFeel lookAndFeel;
		public TimeIndicatorSkinPainter(bool isRightToLeft, UserLookAndFeel lookAndFeel)
			: base(isRightToLeft) {
			this.lookAndFeel = lookAndFeel;
		}
		protected internal override void DrawCurrentTimeItem(GraphicsCache cache, TimeIndicatorBaseItem item) {
			Rectangle bounds = item.ScrollBounds;
			SkinElementInfo viewInfo = GetSkinElementInfo(lookAndFeel, item.SkinElementName, bounds);
			SkinElement element = viewInfo.Element;
			if (element == null)
				return;
			// ColorMatrix is set only when the skin defines PropBaseColor; otherwise it stays as
			// GetSkinElementInfo returned it.
			if (element.Properties.ContainsProperty(SchedulerSkins.PropBaseColor)) {
				Color baseColor = element.Properties.GetColor(SchedulerSkins.PropBaseColor);
				viewInfo.ColorMatrix = XPaint.GetColorMatrix(Color.Transparent, baseColor);
			}
			viewInfo.ImageIndex = item.ImageIndex;
			ObjectPainter.DrawObject(cache, SkinElementPainter.Default, viewInfo);
		}
		protected internal override void DrawCurrentTimeCircleItem(GraphicsCache cache, TimeIndicatorCircleBaseItem item) {
			Rectangle bounds = item.ScrollBounds;
			// No bounds are passed here because they depend on the image size, which is known only
			// after the element is found.
			SkinElementInfo viewInfo = GetSkinElementInfo(lookAndFeel, item.SkinElementName);
			SkinElement element = viewInfo.Element;
			if (element == null) return;
			SkinImage image = element.Image;
			if (element.Properties.ContainsProperty(SchedulerSkins.PropBaseColor)) {
				Color baseColor = element.Properties.GetColor(SchedulerSkins.PropBaseColor);
				viewInfo.ColorMatrix = XPaint.GetColorMatrix(Color.Transparent, baseColor);
			}
			// Uses the size of the first image frame, index 0, whatever the item's state.
			Size size = image.GetImageBounds(0).Size;
			// Centers the image on the bounds' corner: X 100, Y 40 with a 10x10 image gives a
			// rectangle at 95, 35 of size 10x10.
			viewInfo.Bounds = new Rectangle(new Point(bounds.X - size.Width / 2, bounds.Y - size.Height / 2), size);
			ObjectPainter.DrawObject(cache, SkinElementPainter.Default, viewInfo);
		}
	}
	#endregion
}
