/*
 * Lays out the year view on top of the month view layout. It builds the appearances for month and
 * week headers, creates per-resource month view infos, runs the final layout steps in a fixed
 * order and picks appointment calculators by AppointmentAutoHeight. The header sizes produced by
 * the header calculator decide where the cell area starts, and the preliminary layout result
 * carries worst-cell data between recalculations. Hit testing adds a month header lookup, and the
 * auto-scroll hot zones come in right-to-left or left-to-right forms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.Printing;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Native;
using DrawingsRectangles = System.Drawing.Rectangle;
using CYMENEX.Utils.Drawing;
using CYMENEX.Skins;


namespace CYMENEX.XtraScheduler.Drawing {
	public class YearViewInfo : MonthViewInfo {
		public YearViewInfo(MonthView view)
			: base(view) {
		}
		/// <summary>
		/// Read by hit testing and by GetCellBounds; this is a separate collection from the one of
		/// the same name on YearViewPreliminaryLayoutResult.
		/// </summary>
		public SchedulerHeaderCollection MonthHeaders { get; } = new SchedulerHeaderCollection();
		/// <summary>
		/// Casts the base view, so a view that is not a YearView throws InvalidCastException here.
		/// </summary>
		public new YearView View { get { return (YearView)base.View; } }
		public new YearViewAppearance PaintAppearance { get { return (YearViewAppearance)base.PaintAppearance; } }
		public int MonthCount { get { return View.MonthCount; } }
		internal new YearViewPreliminaryLayoutResult PreliminaryLayoutResult { get { return (YearViewPreliminaryLayoutResult)base.PreliminaryLayoutResult; } }
		/// <summary>
		/// Returns a new appearance on each call. The captions come from the month-specific
		/// settings, while the caption lines and the selection are shared with GetWeekAppearance.
		/// </summary>
		public BaseHeaderAppearance GetMonthAppearance() {
			BaseHeaderAppearance result = new BaseHeaderAppearance();
			result.HeaderCaption.Assign(PaintAppearance.MonthHeaderCaption);
			result.HeaderCaptionLine.Assign(PaintAppearance.HeaderCaptionLine);
			result.AlternateHeaderCaption.Assign(PaintAppearance.MonthAlternateHeaderCaption);
			result.AlternateHeaderCaptionLine.Assign(PaintAppearance.AlternateHeaderCaptionLine);
			result.Selection.Assign(PaintAppearance.Selection);
			return result;
		}
		public BaseHeaderAppearance GetWeekAppearance() {
			BaseHeaderAppearance result = new BaseHeaderAppearance();
			result.HeaderCaption.Assign(PaintAppearance.WeekHeaderCaption);
			result.HeaderCaptionLine.Assign(PaintAppearance.HeaderCaptionLine);
			result.AlternateHeaderCaption.Assign(PaintAppearance.WeekAlternateHeaderCaption);
			result.AlternateHeaderCaptionLine.Assign(PaintAppearance.AlternateHeaderCaptionLine);
			result.Selection.Assign(PaintAppearance.Selection);
			return result;
		}
		internal DateTime[] GetMonthDates(TimeInterval interval) {
			return DateTimeHelper.GetDates(interval);
		}
		internal new YearHorizontalMonthViewInfo CreateResourceMonth(Resource resource, TimeInterval interval, SchedulerColorSchema colorSchema) {
			return new YearHorizontalMonthViewInfo(this, resource, interval, colorSchema);
		}
		internal new YearHorizontalMonthViewInfo CreateResourceMonth(ResourceCategory resourceCategory, TimeInterval interval, SchedulerColorSchema colorSchema) {
			return new YearHorizontalMonthViewInfo(this, resourceCategory, interval, colorSchema);
		}
		/// <summary>
		/// After the base copy, the three worst-cell values are carried over from the old result,
		/// which must be a YearViewPreliminaryLayoutResult or the cast throws.
		/// </summary>
		internal override void CopyPreliminaryResult(ViewInfoBasePreliminaryLayoutResult oldPreliminaryResult) {
			base.CopyPreliminaryResult(oldPreliminaryResult);
			YearViewPreliminaryLayoutResult oldResult = (YearViewPreliminaryLayoutResult)oldPreliminaryResult;
			PreliminaryLayoutResult.WorstCell = oldResult.WorstCell;
			PreliminaryLayoutResult.WorstCellAlternate = oldResult.WorstCellAlternate;
			PreliminaryLayoutResult.WorstCellBounds = oldResult.WorstCellBounds;
		}
		protected internal override ViewInfoBasePreliminaryLayoutResult CreatePreliminaryLayoutResult() {
			return new YearViewPreliminaryLayoutResult();
		}
		protected internal override void CalcFinalLayoutCore(GraphicsCache cache) {
			// A null cache is rejected through Exceptions.ThrowArgumentException before any layout
			// work starts.
			if (cache == null)
				Exceptions.ThrowArgumentException("cache", cache);
			// A zero or negative width or height leaves the layout as it is.
			if (Bounds.Width <= 0 || Bounds.Height <= 0)
				return;
			Rectangle finalBoundsForcalculation = RectUtils.ExpandToTop(Bounds, Painter.ViewAreaOverlap);
			// Headers are laid out first because GetCellBounds measures them to find where the
			// cells go.
			ExecuteHeadersLayoutCalculator(cache, finalBoundsForcalculation);
			ExecuteCellsLayoutCalculator(cache, GetCellBounds(finalBoundsForcalculation));
			// Containers not yet marked as calculated lose their appointments and more buttons
			// before the appointment calculator fills them again.
			ClearCellContainerAppointments();
			ClearCellContainerMoreButtons();
			ExecuteNavigationButtonsLayoutCalculator(cache);
			ExecuteAppointmentLayoutCalculator(cache);
			ExecuteAreasFinalLayout();
		}
		protected internal override SchedulerHitInfo CalculateLayoutHitInfo(Point pt) {
			// Only a header-caption hit is checked again against MonthHeaders; any other result is
			// returned as the base computed it.
			SchedulerHitInfo result = base.CalculateLayoutHitInfo(pt);
			if (result.HitTest != SchedulerHitTest.HeaderCaption)
				return result;
			return CalculateHeaderCollectionHitInfo(pt, MonthHeaders);
		}
		/// <summary>
		/// Always returns four hot zones, each built on the control's mouse handler; the
		/// right-to-left types replace the others when the painter is right-to-left.
		/// </summary>
		protected internal override AutoScrollerHotZoneCollection PopulateHotZones() {
			Native.WinFormsSchedulerMouseHandler mouseHandler = View.Control.MouseHandler;
			AutoScrollerHotZoneCollection bounds = new AutoScrollerHotZoneCollection();
			if (Painter.IsRightToLeft) {
				bounds.Add(new Native.SchedulerYearViewGroupByDateScrollResourceForwardHotZoneRTL(mouseHandler));
				bounds.Add(new Native.SchedulerYearViewGroupByDateScrollResourceBackwardHotZoneRTL(mouseHandler));
				bounds.Add(new Native.SchedulerYearViewGroupByResourceBackwardHotZoneRTL(mouseHandler));
				bounds.Add(new Native.SchedulerYearViewGroupByResourceForwardHotZoneRTL(mouseHandler));
				return bounds;
			}
			bounds.Add(new Native.SchedulerYearViewGroupByDateScrollResourceForwardHotZone(mouseHandler));
			bounds.Add(new Native.SchedulerYearViewGroupByDateScrollResourceBackwardHotZone(mouseHandler));
			bounds.Add(new Native.SchedulerYearViewGroupByResourceBackwardHotZone(mouseHandler));
			bounds.Add(new Native.SchedulerYearViewGroupByResourceForwardHotZone(mouseHandler));
			return bounds;
		}
		protected internal override void ExecuteAppointmentLayoutCalculatorCore(GraphicsCache cache) {
			CreateAppointmentFinalLayoutCalculator(cache).CalculateLayout();
		}
		/// <summary>
		/// Cuts the tallest week-day header height from the top and the widest month header width
		/// from the left, or from the right in right-to-left layout. With header heights 20 and 22
		/// and a month header width of 60, a 500x400 area becomes 440x378. With no headers, nothing
		/// is cut.
		/// </summary>
		protected DrawingsRectangles GetCellBounds(DrawingsRectangles bounds) {
			DrawingsRectangles result = bounds;
			int weekDaysHeaderBottom = 0;
			for (int i = 0; i < WeekDaysHeaders.Count; i++) {
				weekDaysHeaderBottom = Math.Max(weekDaysHeaderBottom, WeekDaysHeaders[i].Bounds.Height);
			}
			int monthHeaderRight = 0;
			for (int i = 0; i < MonthHeaders.Count; i++) {
				monthHeaderRight = Math.Max(monthHeaderRight, MonthHeaders[i].Bounds.Width);
			}
			result = RectUtils.CutFromTop(result, weekDaysHeaderBottom);
			if (Painter.IsRightToLeft)
				result = RectUtils.CutFromRight(result, monthHeaderRight);
			else
				result = RectUtils.CutFromLeft(result, monthHeaderRight);
			return result;
		}
		protected override void ClearCellContainerAppointments() {
			// The foreach casts each container to SingleMonthViewInfo; containers already marked
			// as calculated keep their appointments.
			foreach (SingleMonthViewInfo cellContainer in PreliminaryLayoutResult.CellContainers) {
				if (!cellContainer.IsCalculated)
					cellContainer.AppointmentViewInfos.Clear();
			}
		}
		protected override void ClearCellContainerMoreButtons() {
			foreach (SingleMonthViewInfo cellContainer in PreliminaryLayoutResult.CellContainers) {
				if (!cellContainer.IsCalculated)
					cellContainer.MoreButtons.Clear();
			}
		}
		protected override void CalculateAreaLayout(SchedulerViewCellContainer cellContainer) {
			// The container must be a YearHorizontalMonthViewInfo for this cast to succeed.
			Internal.YearViewTimeRegionCalculator regionCalculator = new Internal.YearViewTimeRegionCalculator((YearHorizontalMonthViewInfo)cellContainer, View.Control.TimeZoneHelper);
			regionCalculator.CompressWeekEnd = false;
			// Cleared first so that a recalculation replaces the container's regions instead of
			// adding to them.
			cellContainer.TimeRegions.Clear();
			regionCalculator.CalculateTo(View.Control.TimeRegions, cellContainer.TimeRegions);
		}
		protected override void CalculateAppointmentsPreliminaryLayout(GraphicsCache cache) {
			Internal.AppointmentPreliminaryLayoutCalculator calculator = CreateAppointmentPreliminaryLayoutCalculator();
			PreliminaryLayoutResult.AppointmentLayoutInfoCollections.AddRange(calculator.CalculatePreliminaryLayout());
		}
		/// <summary>
		/// Both factories test AppointmentAutoHeight, so the preliminary and final calculators
		/// match as long as the flag does not change between the two passes.
		/// </summary>
		Internal.AppointmentPreliminaryLayoutCalculator CreateAppointmentPreliminaryLayoutCalculator() {
			if (AppointmentAutoHeight)
				return new Internal.YearViewAppointmentAutoHeightPreliminaryLayoutCalculator(this);
			else
				return new Internal.YearViewAppointmentPreliminaryLayoutCalculator(this);
		}
		Internal.AppointmentFinalLayoutCalculator CreateAppointmentFinalLayoutCalculator(GraphicsCache cache) {
			if (AppointmentAutoHeight)
				return new Internal.YearViewAppointmentAutoHeightFinalLayoutCalculator(this, cache);
			else
				return new Internal.YearViewAppointmentFinalLayoutCalculator(this, cache);
		}
		/// <summary>
		/// Empty override, so no week-day headers are disposed through this call.
		/// </summary>
		protected internal override void DisposeWeekDaysHeaders() {
		}
	}
	/// <summary>
	/// Preliminary layout state for the year view: the week and month header collections owned
	/// here, plus the worst-cell values that are copied across recalculations.
	/// </summary>
	public class YearViewPreliminaryLayoutResult : WeekViewPreliminaryLayoutResult {
		readonly SchedulerHeaderCollection weekHeaders = new SchedulerHeaderCollection();
		readonly SchedulerHeaderCollection monthHeaders = new SchedulerHeaderCollection();
		internal YearSingleMonthCell WorstCell { get; set; }
		internal YearSingleMonthCell WorstCellAlternate { get; set; }
		internal DrawingsRectangles WorstCellBounds { get; set; }
		/// <summary>
		/// Base disposal runs first. Then, only when disposing is true, each header in both
		/// collections is disposed and the collections are emptied.
		/// </summary>
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if (disposing) {
				this.weekHeaders.ForEach((x) => x.Dispose());
				this.weekHeaders.Clear();
				this.monthHeaders.ForEach((x) => x.Dispose());
				this.monthHeaders.Clear();
			}
		}
		public SchedulerHeaderCollection WeekHeaders { get { return weekHeaders; } }
		public SchedulerHeaderCollection MonthHeaders { get { return monthHeaders; } }
	}
}
