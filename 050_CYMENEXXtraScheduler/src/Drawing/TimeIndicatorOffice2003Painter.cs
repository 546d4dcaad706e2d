/*
 * Time indicator painter that fixes only the top border width at 1 and inherits the rest from
 * TimeIndicatorPainter.
 */
#region Using Directives
using CYMENEX.LookAndFeel;
using CYMENEX.Printing;

#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	public class TimeIndicatorOffice2003Painter : TimeIndicatorPainter {
		public TimeIndicatorOffice2003Painter(bool isRightToLeft)
			: base(isRightToLeft) {
		}
		public override int GetTopBorderWidth(BorderObjectViewInfo viewInfo) {
			return 1;
		}
	}
}
