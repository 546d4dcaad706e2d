/*
 * Vertical header painter that only forwards the right-to-left flag to
 * SchedulerHeaderWindowsXPPainter and inherits its themed drawing.
 */
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.WXPaint;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler.Drawing {
	public class SchedulerHeaderVerticalWindowsXPPainter : SchedulerHeaderWindowsXPPainter {
		public SchedulerHeaderVerticalWindowsXPPainter(bool isRightToLeft)
			: base(isRightToLeft) {
		}
	}
}
