/*
 * Ultra-flat style day-view column painter that adds nothing to its base painter.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    public class DayViewColumnUltraFlatPainter : DayViewColumnPainter {
        public DayViewColumnUltraFlatPainter(bool isRightToLeft)
            : base(isRightToLeft) {
        }
    }
}
