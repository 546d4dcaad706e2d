/*
 * Declares two dependency painters, one for the Ultra Flat style and one for the Windows XP style.
 * Both only pass the right-to-left flag to GanttDependenciesPainter, so they draw dependencies
 * exactly as that base class does.
 */
using CYMENEX.Data;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Drawing.Customization;

namespace CYMENEX.XtraScheduler.Drawing {
	#region GanttDependenciesUltraFlatPainter
	public class GanttDependenciesUltraFlatPainter : GanttDependenciesPainter {
		public GanttDependenciesUltraFlatPainter(bool isRightToLeft) : base(isRightToLeft) { }
	}
	#endregion
	#region GanttDependenciesWindowsXPPainter
	public class GanttDependenciesWindowsXPPainter : GanttDependenciesPainter {
		public GanttDependenciesWindowsXPPainter(bool isRightToLeft) : base(isRightToLeft) { }
	}
	#endregion
}
