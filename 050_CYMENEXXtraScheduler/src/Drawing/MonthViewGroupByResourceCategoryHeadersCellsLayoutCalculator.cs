/*
 * Sets the border sides of each week row in a month view grouped by resource category headers when
 * enhanced border calculation is on. It reads the row's position flags within its group, and the
 * separator setting comes from the view info.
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
	#region MonthViewGroupByResourceCategoryHeadersCellsLayoutCalculator
	class MonthViewGroupByResourceCategoryHeadersCellsLayoutCalculator : MonthViewGroupByResourceTabAreaCellsLayoutCalculator {
		public MonthViewGroupByResourceCategoryHeadersCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter)
			: base(cache, viewInfo, painter) {
		}
		/// <summary>
		/// The caller decides whether a bottom border is drawn, so it is passed in rather than
		/// worked out here.
		/// </summary>
		protected internal override void InitializeContainerBorders(MonthSingleWeekViewInfo container, bool hasBottomBorder) {
			if (!ViewInfo.EnhancedBorderCalculation) {
				base.InitializeContainerBorders(container, hasBottomBorder);
				return;
			}
			ResetContainerBorders(container);
			container.HasBottomBorder = hasBottomBorder;
			// Position is a flag set, so a single container can be both First and Last, and each
			// flag is tested on its own.
			bool first = (container.Position & SchedulerItemLayoutPosition.First) == SchedulerItemLayoutPosition.First;
			bool last = (container.Position & SchedulerItemLayoutPosition.Last) == SchedulerItemLayoutPosition.Last;
			// Only containers that are not last get a right border, and only when the view shows a
			// vertical separator.
			container.HasRightBorder = !last ? ViewInfo.HasVerticalSeparator : false; 
			// The first container omits its left border. With First set this gives false, for
			// example.
			container.HasLeftBorder = !first;
		}
	}
	#endregion
}
