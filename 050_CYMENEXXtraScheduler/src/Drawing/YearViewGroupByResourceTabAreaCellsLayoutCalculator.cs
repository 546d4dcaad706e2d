/*
 * Gives the year view's resource tab area its own calculator type, which overrides nothing.
 */
#region Using Directives

using System.Windows.Forms;

using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Drawing.Internal;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Native;
#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region YearViewGroupByResourceTabAreaCellsLayoutCalculator
	/// <summary>
	/// Behaves exactly like the group-by-resource year calculator, with headers, bounds and month
	/// creation all inherited.
	/// </summary>
	class YearViewGroupByResourceTabAreaCellsLayoutCalculator : YearViewGroupByResourceCellsLayoutCalculator {
		public YearViewGroupByResourceTabAreaCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter)
			: base(cache, viewInfo, painter) {
		}
	}
	#endregion
}
