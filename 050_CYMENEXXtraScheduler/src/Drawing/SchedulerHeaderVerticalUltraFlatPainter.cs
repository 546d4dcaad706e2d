/*
 * Vertical header painter that only forwards the right-to-left flag to
 * SchedulerHeaderUltraFlatPainter and inherits all its drawing.
 */
using System.Drawing.Drawing2D;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler.Drawing {
	public class SchedulerHeaderVerticalUltraFlatPainter : SchedulerHeaderUltraFlatPainter {
		public SchedulerHeaderVerticalUltraFlatPainter(bool isRightToLeft)
			: base(isRightToLeft) {
		}
	}
}
