/*
 * Prints a More button as its text only, in its own appearance and bounds, and skips invisible
 * buttons.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Drawing;
namespace CYMENEX.XtraScheduler.Printing.Native {
	public class MoreItemsPrintPainter : MoreButtonPainter {
		public MoreItemsPrintPainter(bool isRightToLeft) : base(isRightToLeft) { }
		#region public override void Draw
		public override void Draw(GraphicsCache cache, MoreButton moreButton) {
			if (moreButton.Visible) {
				// Throws InvalidCastException for any MoreButton that is not a MoreItems.
				MoreItems item = (MoreItems)moreButton;
				item.Appearance.DrawString(cache, item.Text, item.Bounds);
			}
		}
		#endregion
	}
}
