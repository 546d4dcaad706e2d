/*
 * Sizes and places the horizontal current-time line. Its height comes from the scheduler skin's
 * time indicator element when one applies, otherwise from the height given to the constructor, and
 * its width always matches the available bounds. CalculateBounds centres that height on the given
 * position.
 */
#region Using Directives
using System.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils;
using DrawingRectangle = System.Drawing.Rectangle;

#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region HorisontalTimeIndicatorItem
	public class HorisontalTimeIndicatorItem : TimeIndicatorBaseItem {
		public HorisontalTimeIndicatorItem(int height)
			: base() {
			this.Height = height;
		}
		public override int ImageIndex { get { return 0; } }
		int Height { get; }
		public override DrawingRectangle CalculateBounds(DrawingRectangle availableBounds, int position, CYMENEX.Utils.Drawing.GraphicsCache cache) {
			Size size = CalcContentSize(cache, availableBounds);
			// Centres the line on position using integer division: position 100 with height 5
			// gives Y = 98, so the line covers rows 98 to 102.
			return new DrawingRectangle(new Point(availableBounds.X, position - (size.Height / 2)), size);
		}
		protected internal override Size CalcContentSize(CYMENEX.Utils.Drawing.GraphicsCache cache, DrawingRectangle availableBounds) {
			if (cache != null) {
				// When the cache has no active skin name, the skin is looked up from the default
				// look and feel instead of the cache.
				ISkinProvider provider = string.IsNullOrEmpty(cache.ActiveSkinName) ? (ISkinProvider)UserLookAndFeel.Default : (ISkinProvider)cache;
				SkinElement skinElement = SchedulerSkins.GetSkin(provider)[SkinElementName];
				if (skinElement != null && skinElement.Info.Size.MinSize != new Size(10, 10)) {
					using (var forcedSkinElementDpiChange = SafeForcedSkinElementDpiChange.Create(skinElement, cache.ScaleFactor, false)) {
						return new Size(availableBounds.Width, skinElement.Size.MinSize.Height);
					}
				}
			}
			return new Size(availableBounds.Width, Height);
		}
	}
	#endregion
}
