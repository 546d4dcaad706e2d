/*
 * Computes month view cell layout for grouping by date and by resource. In both modes, week n
 * takes its position from the resource header at index n. GetHeadersByWeekNumber picks the weekday
 * headers that the week's cells line up with. When EnhancedBorderCalculation is off, border setup
 * goes to the base class. When it is on, borders come from the container's First/Last position
 * flags.
 */
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Drawing.Internal;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
namespace CYMENEX.XtraScheduler.Drawing {
	#region MonthViewGroupByDateCellsLayoutCalculator
	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public class MonthViewGroupByDateCellsLayoutCalculator : MonthViewGroupCellsLayoutCalculator {
		public MonthViewGroupByDateCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter)
			: base(cache, viewInfo, painter) {
		}
		/// <summary>
		/// The week fills the strip beside its header, running from the header to the far edge of
		/// bounds. Right-to-left puts it between bounds.Left and the header's left edge.
		/// </summary>
		protected override Rectangle CalcWeekBounds(Rectangle bounds, int weekNumber) {
			Rectangle headerBounds = ViewInfo.ResourceHeaders[weekNumber].AnchorBounds;
			Rectangle result;
			if (IsRightToLeft)
				result = Rectangle.FromLTRB(bounds.Left, headerBounds.Top, headerBounds.Left, headerBounds.Bottom);
			else
				result = Rectangle.FromLTRB(headerBounds.Right, headerBounds.Top, bounds.Right, headerBounds.Bottom);
			// Only weeks after the first go through AdjustWeekVerticallyDown; week 0 keeps the
			// header's exact top.
			if (weekNumber > 0)
				result = AdjustWeekVerticallyDown(result.Left, result.Top, result.Right, result.Bottom);
			return result;
		}
		/// <summary>
		/// Every week shares one weekday header list, whatever weekNumber is.
		/// </summary>
		protected override SchedulerHeaderCollection GetHeadersByWeekNumber(int weekNumber) {
			return ViewInfo.WeekDaysHeaders;
		}
		internal protected override void InitializeContainerBorders(MonthSingleWeekViewInfo container, bool isNotLastContainer) {
			if (!ViewInfo.EnhancedBorderCalculation) {
				base.InitializeContainerBorders(container, isNotLastContainer);
				return;
			}
			ResetContainerBorders(container);
			bool isLast = (container.Position & SchedulerItemLayoutPosition.Last) == SchedulerItemLayoutPosition.Last;
			bool isFirst = (container.Position & SchedulerItemLayoutPosition.First) == SchedulerItemLayoutPosition.First;
			// A top border needs a container that is not First and is FirstVisible, and even then
			// it follows HasVerticalSeparator.
			container.HasTopBorder = !isFirst && container.FirstVisible ? ViewInfo.HasVerticalSeparator : false;
			container.HasRightBorder = false;
			container.HasLeftBorder = true;
			// A container flagged Last still gets a bottom border when isNotLastContainer is true.
			container.HasBottomBorder = !isLast || isNotLastContainer;
		}
	}
	#endregion
	#region MonthViewGroupByResourceCellsLayoutCalculator
	[System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public class MonthViewGroupByResourceCellsLayoutCalculator : MonthViewGroupCellsLayoutCalculator {
		public MonthViewGroupByResourceCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter)
			: base(cache, viewInfo, painter) {
		}
		/// <summary>
		/// The week spans its resource header's column, from the bottom of that resource's first
		/// weekday header down to bounds.Bottom. That resource needs at least one weekday header.
		/// </summary>
		protected override Rectangle CalcWeekBounds(Rectangle bounds, int weekNumber) {
			SchedulerHeader weekHeader = ViewInfo.ResourceHeaders[weekNumber];
			SchedulerHeaderCollection weekDaysHeaders = ViewInfo.GetResourceWeekDaysHeaders(weekHeader.Resource);
			Rectangle weekHeaderBounds = ((GraphicsInfoArgs)weekHeader).Bounds;
			return Rectangle.FromLTRB(weekHeaderBounds.Left, weekDaysHeaders[0].AnchorBounds.Bottom, weekHeaderBounds.Right, bounds.Bottom);
		}
		protected override SchedulerHeaderCollection GetHeadersByWeekNumber(int weekNumber) {
			SchedulerHeader weekHeader = ViewInfo.ResourceHeaders[weekNumber];
			// Each resource column aligns with its own weekday headers rather than a shared list.
			return ViewInfo.GetResourceWeekDaysHeaders(weekHeader.Resource);
		}
		internal protected override void InitializeContainerBorders(MonthSingleWeekViewInfo container, bool hasBottomBorder) {
			if (!ViewInfo.EnhancedBorderCalculation) {
				base.InitializeContainerBorders(container, hasBottomBorder);
				return;
			}
			ResetContainerBorders(container);
			// The bottom border comes straight from the caller's flag. The position flags decide
			// only left and right.
			container.HasBottomBorder = hasBottomBorder;
			bool isFirst = (container.Position & SchedulerItemLayoutPosition.First) == SchedulerItemLayoutPosition.First;
			bool isLast = (container.Position & SchedulerItemLayoutPosition.Last) == SchedulerItemLayoutPosition.Last;
			// A middle column, neither First nor Last, gets a left border and, when
			// HasVerticalSeparator is set, a right one. The last column never gets a right border,
			// and the first never gets a left one.
			container.HasRightBorder = !isLast ? ViewInfo.HasVerticalSeparator : false;
			container.HasLeftBorder = !isFirst;
		}
	}
	#endregion
}
