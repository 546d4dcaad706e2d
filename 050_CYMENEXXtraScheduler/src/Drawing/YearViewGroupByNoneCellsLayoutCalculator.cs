/*
 * Lays out year view months when no grouping is applied. Months are placed in equal slices of the
 * available bounds, one slice for each cell container from the preliminary layout. Every month
 * uses the view's weekday headers, and every month gets colour index 0.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Drawing.Internal;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Native;
using System.ComponentModel;
#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region YearViewGroupByNoneCellsLayoutCalculator
	[EditorBrowsable(EditorBrowsableState.Advanced)] 
	public class YearViewGroupByNoneCellsLayoutCalculator : YearViewGroupCellsLayoutCalculator {
		public YearViewGroupByNoneCellsLayoutCalculator(CYMENEX.Utils.Drawing.GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter)
			: base(cache, viewInfo, painter) {
		}
		protected override ResourceBaseCollection VisibleResources { get { return ViewInfo.VisibleResources; } }
		/// <summary>
		/// Returns 0 whatever the visible index is.
		/// </summary>
		protected internal override int CalculateResourceColorIndex(int visibleIndex) {
			return 0;
		}
		protected override SingleMonthViewInfo CreateMonth(Resource resource, SchedulerColorSchema colorSchema) {
			return CreateHorizontalResourceMonth(resource, View.GetVisibleIntervals()[0], colorSchema);
		}
		/// <summary>
		/// Splits the bounds into as many parts as the preliminary layout has cell containers and
		/// returns the part at monthNumber. monthNumber must therefore be below that count.
		/// </summary>
		protected override Rectangle CalcMonthBounds(Rectangle bounds, int monthNumber) {
			return RectUtils.SplitVertically(bounds, ViewInfo.PreliminaryLayoutResult.CellContainers.Count)[monthNumber];
		}
		/// <summary>
		/// A single weekday header collection serves every month.
		/// </summary>
		protected override SchedulerHeaderCollection GetHeadersByMonthNumber(int monthNumber) {
			return ViewInfo.WeekDaysHeaders;
		}
	}
	#endregion
}
