/*
 * Lays out month view headers by reusing the week view header calculators. The group-by-date
 * calculator adds nothing to its week view base. The group-by-none calculator lays out date
 * headers inside the given bounds. It then appends its top-level headers to the view's shared
 * weekday header list and gives every date header collection it creates border and separator
 * settings.
 */
using System.ComponentModel;
using System.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Drawing.Internal;
namespace CYMENEX.XtraScheduler.Drawing {
	#region MonthViewGroupByDateHeadersLayoutCalculator
	class MonthViewGroupByDateHeadersLayoutCalculator : WeekViewGroupByDateHeadersLayoutCalculator {
		public MonthViewGroupByDateHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter)
			: base(cache, viewInfo, painter) {
		}
	}
	#endregion
	[System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public class MonthViewGroupByNoneHeadersLayoutCalculator : WeekViewGroupByNoneHeadersLayoutCalculator {
		public MonthViewGroupByNoneHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter)
			: base(cache, viewInfo, painter) {
		}
		public override void CalcLayout(Rectangle bounds) {
			CalculateDateHeadersBounds(bounds, false);
			// These appended headers form the list that MonthViewGroupByDateCellsLayoutCalculator
			// returns for every week.
			ViewInfo.WeekDaysHeaders.AddRange(TopLevelHeaders);
		}
		internal protected override SchedulerHeaderCollection CreateDateHeaders(Resource resource, ResourceCategory resourceCategory, SchedulerContainerBorders containerBorders, bool isLastLevel) {
			// Borders from containerBorders are applied first, and separators afterwards, to the
			// same collection the base created.
			SchedulerHeaderCollection result = base.CreateDateHeaders(resource, resourceCategory, containerBorders, isLastLevel);
			SetLeftAndRightBorders(result, containerBorders);
			ApplyHeaderSeparators(result);
			return result;
		}
	}
}
