/*
 * Windows XP style day-view column painter that adds nothing to its base painter.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    public class DayViewColumnWindowsXPPainter : DayViewColumnPainter {
        public DayViewColumnWindowsXPPainter(bool isRightToLeft)
            : base(isRightToLeft) {
        }
    }
}
