/*
 * Lays out year view months when grouping by resource. Each resource header anchors one month,
 * which hangs below that header. Each month uses the weekday headers that belong to that header's
 * resource.
 */
#region Using Directives

using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Diagnostics;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Drawing.Internal;
using CYMENEX.XtraScheduler.Native;
using System.ComponentModel;
#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region YearViewGroupByResourceCellsLayoutCalculator
	[EditorBrowsable(EditorBrowsableState.Advanced)] 
	public class YearViewGroupByResourceCellsLayoutCalculator : YearViewGroupCellsLayoutCalculator {
		public YearViewGroupByResourceCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter)
			: base(cache, viewInfo, painter) {
		}
		protected override ResourceBaseCollection VisibleResources { get { return ViewInfo.VisibleResources; } }
		protected override SingleMonthViewInfo CreateMonth(Resource resource, SchedulerColorSchema colorSchema) {
			return CreateHorizontalResourceMonth(resource, View.GetVisibleIntervals()[0], colorSchema);
		}
		/// <summary>
		/// The parameter indexes resource headers. The month spans the header's width from the
		/// header's bottom down to the bounds' bottom. For example, a header with left 10, right
		/// 110 and bottom 30, in bounds with bottom 400, gives 10, 30, 110, 400 before
		/// AdjustWeekVerticallyUp is applied.
		/// </summary>
		protected override Rectangle CalcMonthBounds(Rectangle bounds, int weekNumber) {
			Rectangle headerBounds = ViewInfo.ResourceHeaders[weekNumber].Bounds;
			return AdjustWeekVerticallyUp(headerBounds.Left, headerBounds.Bottom, headerBounds.Right, bounds.Bottom);
		}
		/// <summary>
		/// Headers are looked up per resource, so different resources can have different weekday
		/// header sets.
		/// </summary>
		protected override SchedulerHeaderCollection GetHeadersByMonthNumber(int weekNumber) {
			SchedulerHeader monthHeader = ViewInfo.ResourceHeaders[weekNumber];
			return ViewInfo.GetResourceWeekDaysHeaders(monthHeader.Resource);
		}
	}
	#endregion
}
