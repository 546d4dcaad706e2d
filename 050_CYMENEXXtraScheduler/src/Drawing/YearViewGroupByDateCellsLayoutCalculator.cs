/*
 * Lays out year view months when grouping by date. Each visible resource, or in the subclass each
 * visible resource category, gets a horizontal month row placed beside its header. All rows share
 * the month headers. Months are built from the first visible interval of the view, and their
 * bounds come from the header anchors.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Drawing.Internal;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Native;
#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region YearViewGroupByDateCellsLayoutCalculator
	[EditorBrowsable(EditorBrowsableState.Advanced)] 
	public class YearViewGroupByDateCellsLayoutCalculator : YearViewGroupCellsLayoutCalculator {
		public YearViewGroupByDateCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter)
			: base(cache, viewInfo, painter) {
		}
		/// <summary>
		/// Visible resources are read from the view info on each access, so the calculator holds no
		/// copy of its own.
		/// </summary>
		protected override ResourceBaseCollection VisibleResources { get { return ViewInfo.VisibleResources; } }
		/// <summary>
		/// Only the first visible interval is used, which assumes the view has at least one.
		/// </summary>
		protected override SingleMonthViewInfo CreateMonth(Resource resource, SchedulerColorSchema colorSchema) {
			return new YearHorizontalMonthViewInfo(ViewInfo, resource, View.GetVisibleIntervals()[0], colorSchema);
		}
		/// <summary>
		/// The row's vertical span comes from the header at monthNumber. Its horizontal span runs
		/// from the header edge to the far side of the bounds. For example, a header with left 0,
		/// right 50, top 20 and bottom 40, inside bounds with right 300, gives 50, 20, 300, 40.
		/// </summary>
		protected override Rectangle CalcMonthBounds(Rectangle bounds, int monthNumber) {
			Rectangle headerBounds = ViewInfo.ResourceHeaders[monthNumber].AnchorBounds;
			Rectangle monthBounds;
			// In right-to-left layout the header sits on the right, so the month fills from the
			// bounds' left edge up to the header's left edge.
			if (IsRightToLeft)
				monthBounds = Rectangle.FromLTRB(bounds.Left, headerBounds.Top, headerBounds.Left, headerBounds.Bottom);
			else
				monthBounds = Rectangle.FromLTRB(headerBounds.Right, headerBounds.Top, bounds.Right, headerBounds.Bottom);
			// Every row after the first is passed through AdjustWeekVerticallyDown with its four
			// edges.
			if (monthNumber > 0)
				monthBounds = AdjustWeekVerticallyDown(monthBounds.Left, monthBounds.Top, monthBounds.Right, monthBounds.Bottom);
			return monthBounds;
		}
		/// <summary>
		/// All rows share the same month headers, whatever the month number.
		/// </summary>
		protected override SchedulerHeaderCollection GetHeadersByMonthNumber(int monthNumber) {
			return ViewInfo.MonthHeaders;
		}
	}
	#endregion
	#region YearViewGroupByDateResourceCategoryCellsLayoutCalculator
	/// <summary>
	/// Builds one year view month per visible resource category instead of per resource.
	/// </summary>
	class YearViewGroupByDateResourceCategoryCellsLayoutCalculator : YearViewGroupByDateCellsLayoutCalculator {
		public YearViewGroupByDateResourceCategoryCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter)
			: base(cache, viewInfo, painter) {
		}
		List<ResourceCategory> VisibleResourceCategories { get { return ViewInfo.VisibleResourceCategories; } }
		/// <summary>
		/// The last category's month is told to draw a bottom border, and months are added in
		/// category order.
		/// </summary>
		public override void CreateMonths() {
			int count = VisibleResourceCategories.Count;
			for (int i = 0; i < count; i++) {
				ResourceCategory resourceCategory = VisibleResourceCategories[i];
				// The colour schema comes from the category's selected resource and that
				// resource's index in the filtered resources.
				SingleMonthViewInfo month = CreateMonth(resourceCategory, GetColorSchema(resourceCategory.SelectedResource, ViewInfo.View.FilteredResources.IndexOf(resourceCategory.SelectedResource)));
				InitializeContainerBorders(month, i == count - 1);
				Months.Add(month);
			}
		}
		/// <summary>
		/// The month carries its resource category rather than a single resource.
		/// </summary>
		protected override SingleMonthViewInfo CreateMonth(ResourceCategory resourceCategory, SchedulerColorSchema colorSchema) {
			return new YearHorizontalMonthViewInfo(ViewInfo, resourceCategory, View.GetVisibleIntervals()[0], colorSchema);
		}
		/// <summary>
		/// Forwards to the base class, which builds a horizontal month for one resource.
		/// </summary>
		protected override SingleMonthViewInfo CreateMonth(Resource resource, SchedulerColorSchema colorSchema) {
			return base.CreateMonth(resource, colorSchema);
		}  
	}
	#endregion
}
