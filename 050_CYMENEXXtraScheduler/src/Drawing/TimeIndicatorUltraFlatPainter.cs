/*
 * Time indicator painter for the ultra-flat style that fixes the left and top border widths at one
 * pixel whatever view info is passed and leaves all other measures to TimeIndicatorPainter.
 */
using CYMENEX.Utils;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.Utils.Painter;

namespace CYMENEX.XtraScheduler.Drawing {
	#region TimeIndicatorUltraFlatPainter
	public class TimeIndicatorUltraFlatPainter : TimeIndicatorPainter {
		public TimeIndicatorUltraFlatPainter(bool isRightToLeft)
			: base(isRightToLeft) {
		}
		public override int GetLeftBorderWidth(BorderObjectViewInfo viewInfo) {
			return 1;
		}
		public override int GetTopBorderWidth(BorderObjectViewInfo viewInfo) {
			return 1;
		}
	}
	#endregion
}
