/*
 * Sets the border sides of week containers in a week view grouped by resource category headers
 * when enhanced border calculation is on. It uses the container's First and Last position flags
 * and the view's vertical separator setting.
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
	#region WeekViewGroupByResourceCategoryHeadersCellsLayoutCalculator
	class WeekViewGroupByResourceCategoryHeadersCellsLayoutCalculator : WeekViewGroupByResourceTabAreaCellsLayoutCalculator {
		public WeekViewGroupByResourceCategoryHeadersCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter)
			: base(cache, viewInfo, painter) {
		}
		/// <summary>
		/// The base handles the case where the enhanced option is off. Otherwise, borders are reset
		/// before any side is set again.
		/// </summary>
		protected internal override void InitializeContainerBorders(SchedulerViewCellContainer container) {
			if (!ViewInfo.EnhancedBorderCalculation) {
				base.InitializeContainerBorders(container);			
				return;
			}
			ResetContainerBorders(container);			
			// A container that is not a SingleWeekViewInfo keeps the cleared borders from the
			// reset above.
			SingleWeekViewInfo weekViewInfo = container as SingleWeekViewInfo;
			if (weekViewInfo == null)
				return;
			// A masked result of None means the Last flag is absent. Such containers get a right
			// border only if the vertical separator is shown.
			weekViewInfo.HasRightBorder = (weekViewInfo.Position & SchedulerItemLayoutPosition.Last) == SchedulerItemLayoutPosition.None ? ViewInfo.HasVerticalSeparator : false;
			weekViewInfo.HasLeftBorder = (weekViewInfo.Position & SchedulerItemLayoutPosition.First) == SchedulerItemLayoutPosition.None;
		}		
	}
	#endregion
}
