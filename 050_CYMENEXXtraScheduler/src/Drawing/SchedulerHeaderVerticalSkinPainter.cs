/*
 * Vertical header painter that adds nothing to SchedulerHeaderSkinPainter: it forwards the
 * right-to-left flag and look and feel and inherits all drawing.
 */
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler;
namespace CYMENEX.XtraScheduler.Drawing {
	public class SchedulerHeaderVerticalSkinPainter : SchedulerHeaderSkinPainter {
		public SchedulerHeaderVerticalSkinPainter(bool isRightToLeft, UserLookAndFeel lookAndFeel)
			: base(isRightToLeft, lookAndFeel) {
		}
	}
}
