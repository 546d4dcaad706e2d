/*
 * Vertical header painter that adds nothing to SchedulerHeaderOffice2003Painter: it only forwards
 * the right-to-left flag and inherits all drawing.
 */
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils.WXPaint;
using CYMENEX.Utils;
namespace CYMENEX.XtraScheduler.Drawing {
	public class SchedulerHeaderVerticalOffice2003Painter : SchedulerHeaderOffice2003Painter {
		public SchedulerHeaderVerticalOffice2003Painter(bool isRightToLeft)
			: base(isRightToLeft) {
		}
	}
}
