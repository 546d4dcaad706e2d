/*
 * Time indicator painter for the Windows XP style that overrides only the top border width and
 * fixes it at one pixel; other measures come from TimeIndicatorPainter.
 */
using CYMENEX.Utils;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.Utils.Painter;

namespace CYMENEX.XtraScheduler.Drawing {
	#region TimeIndicatorWindowsXPPainter
	public class TimeIndicatorWindowsXPPainter : TimeIndicatorPainter {
		public TimeIndicatorWindowsXPPainter(bool isRightToLeft)
			: base(isRightToLeft) {
		}
		public override int GetTopBorderWidth(BorderObjectViewInfo viewInfo) {
			return 1;
		}
	}
	#endregion
}
