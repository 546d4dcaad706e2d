/*
 * Time indicator painter that fixes both the left and top border widths at 1 and takes everything
 * else from TimeIndicatorPainter.
 */
#region Using Directives
using CYMENEX.LookAndFeel;
using CYMENEX.Printing;

#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	public class TimeIndicatorFlatPainter : TimeIndicatorPainter {
		public TimeIndicatorFlatPainter(bool isRightToLeft)
			: base(isRightToLeft) {
		}
		public override int GetLeftBorderWidth(BorderObjectViewInfo viewInfo) {
			return 1;
		}
		public override int GetTopBorderWidth(BorderObjectViewInfo viewInfo) {
			return 1;
		}
	}
}
