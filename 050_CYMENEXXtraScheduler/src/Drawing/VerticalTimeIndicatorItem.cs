/*
 * Sizes and places the vertical current-time line. Its width comes from the scheduler skin's time
 * indicator element when one applies, otherwise 3, and its height always matches the available
 * bounds. CalculateBounds centres that width on the given position.
 */
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils;
using DrawingRectangle = System.Drawing.Rectangle;


namespace CYMENEX.XtraScheduler.Drawing {
	public class VerticalTimeIndicatorItem : TimeIndicatorBaseItem {
		public override int ImageIndex {
			get { return 1; }
		}
		public override DrawingRectangle CalculateBounds(DrawingRectangle availableBounds, int position, CYMENEX.Utils.Drawing.GraphicsCache cache) {
			Size size = CalcContentSize(cache, availableBounds);
			// With position 50 and the fallback width 3, X = 50 - 1 = 49, so the line covers
			// columns 49 to 51.
			return new DrawingRectangle(new Point(position - (size.Width / 2), availableBounds.Y), size);
		}
		protected internal override Size CalcContentSize(CYMENEX.Utils.Drawing.GraphicsCache cache, DrawingRectangle availableBounds) {
			if (cache != null) {
				SkinElement skinElement = SchedulerSkins.GetSkin(cache)[SkinElementName];
				if (skinElement != null && skinElement.Info.Size.MinSize != new Size(10, 10)) {
					// The width is read while the scope created with cache.ScaleFactor is open,
					// and that scope is disposed as the method returns.
					using (var forcedSkinElementDpiChange = SafeForcedSkinElementDpiChange.Create(skinElement, cache.ScaleFactor, false)) {
						return new Size(skinElement.Size.MinSize.Width, availableBounds.Height);
					}
				}
			}
			return new Size(3, availableBounds.Height);
		}
	}
}
