/*
 * Lays out the year view's headers: month headers stacked as a column on one side, day-of-week
 * headers as a row across the top, and corner headers where the two meet. Only the no-grouping
 * calculator does real work. It builds month and week headers into the view info's preliminary
 * layout result, measures them, places them in two passes, and then copies them into the view info
 * collections used for drawing. Caption calculators supply full or abbreviated captions and
 * tooltips. Their shared base decides per header whether a tooltip is needed by measuring the full
 * caption against the width the layout gave it.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Extensions;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Text;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Services;
using CYMENEX.XtraScheduler.Services.Implementation;
using CYMENEX.XtraScheduler.Services.Internal;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Internal.Implementations;
using CYMENEX.XtraEditors.Scheduler;

#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region YearViewGroupByDateHeadersLayoutCalculator
	/// <summary>
	/// Date-grouped calculator: owns two header collections created empty in its constructor and
	/// adds no layout logic of its own here.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class YearViewGroupByDateHeadersLayoutCalculator : YearViewGroupHeadersLayoutCalculator {
		public YearViewGroupByDateHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter)
			: base(cache, viewInfo, painter) {
			this.SubLevelHeaders = new SchedulerHeaderCollection();
			this.TopLevelHeaders = new SchedulerHeaderCollection();
		}
		protected override SchedulerHeaderCollection SubLevelHeaders { get; }
		protected override SchedulerHeaderCollection TopLevelHeaders { get; }
	}
	#endregion
	#region YearViewGroupByNoneHeadersLayoutCalculator
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class YearViewGroupByNoneHeadersLayoutCalculator : YearViewGroupHeadersLayoutCalculator {
		public YearViewGroupByNoneHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter)
			: base(cache, viewInfo, painter) {
			// Both caption calculators are built once, during construction, from services looked
			// up through View.Control, so any later change to those services does not reach this
			// instance.
			this.MonthHeaderCaptionCalculator = CreateMonthHeaderCaptionCalculator();
			this.DayOfWeekHeaderCaptionCalculator = CreateDayOfWeekHeaderCaptionCalculator();
		}
		/// <summary>
		/// The top-level and MonthHeaders properties return the same preliminary collection, so
		/// work done through either is visible through the other.
		/// </summary>
		protected override SchedulerHeaderCollection TopLevelHeaders { get { return ViewInfo.PreliminaryLayoutResult.MonthHeaders; } }
		/// <summary>
		/// Even though this reads the resource headers, CreateSubLevelHeaders below returns an
		/// empty collection for this grouping mode.
		/// </summary>
		protected override SchedulerHeaderCollection SubLevelHeaders { get { return ViewInfo.PreliminaryLayoutResult.ResourceHeaders; } }
		YearBasedViewHeaderCaptionCalculator MonthHeaderCaptionCalculator { get; }
		YearBasedViewHeaderCaptionCalculator DayOfWeekHeaderCaptionCalculator { get; }
		SchedulerHeaderCollection WeekHeaders { get { return ViewInfo.PreliminaryLayoutResult.WeekHeaders; } }
		SchedulerHeaderCollection MonthHeaders { get { return ViewInfo.PreliminaryLayoutResult.MonthHeaders; } }
		/// <summary>
		/// The week row's measured height sets where the month column starts, and the month
		/// column's measured width sets where the week row starts. Month headers are laid out once
		/// with the measured height. They are laid out again once CalculateWeekHeadersBounds
		/// reports the height it actually assigned. The second pass makes the month column, and the
		/// corner placed from firstRowBounds, line up with the final week row.
		/// </summary>
		public override void CalcLayout(Rectangle bounds) {
			int weekHeaderHeight = CalculateHeadersHeight(WeekHeaders, TopLevelHeadersPainter);
			int columnWidth = CalculateHeadersWidth(MonthHeaders, SubLevelHeadersPainter);
			// The month column keeps the remaining height and is only columnWidth wide, taken from
			// the right edge in right-to-left layouts and from the left edge otherwise.
			Rectangle firstRowBounds = RectUtils.CutFromTop(bounds, weekHeaderHeight);
			if (IsRightToLeft)
				firstRowBounds = RectUtils.GetRightSideRect(firstRowBounds, columnWidth);
			else
				firstRowBounds = RectUtils.GetLeftSideRect(firstRowBounds, columnWidth);
			CalculateMonthHeadersBounds(firstRowBounds, false);
			Rectangle weekBounds = Rectangle.Empty;
			// The week row takes the horizontal space beside the month column, so its side is the
			// mirror of the month column's side.
			if (IsRightToLeft)
				weekBounds = RectUtils.CutFromRight(bounds, columnWidth);
			else
				weekBounds = RectUtils.CutFromLeft(bounds, columnWidth);
			// The week header area is a strip of the measured week header height taken from the top
			// of the remaining area on the side opposite the month column.
			weekBounds = RectUtils.GetTopSideRect(weekBounds, weekHeaderHeight);
			// The returned height, not the earlier measurement, drives the second month-column
			// pass below.
			weekHeaderHeight = CalculateWeekHeadersBounds(weekBounds, false);
			firstRowBounds = RectUtils.CutFromTop(bounds, weekHeaderHeight);
			if (IsRightToLeft)
				firstRowBounds = RectUtils.GetRightSideRect(firstRowBounds, columnWidth);
			else
				firstRowBounds = RectUtils.GetLeftSideRect(firstRowBounds, columnWidth);
			CalculateMonthHeadersBounds(firstRowBounds, false);
			SchedulerHeaderCollection topCornerHeaders = ViewInfo.PreliminaryLayoutResult.Corners;
			// The corner is anchored at the top-left point of the full bounds and sized against
			// the final month column rectangle.
			PerformUpperCornerLayout(topCornerHeaders, bounds.Location, firstRowBounds);
			// Only after both passes are the preliminary headers published to the view info
			// collections that are drawn.
			ViewInfo.MonthHeaders.AddRange(ViewInfo.PreliminaryLayoutResult.MonthHeaders);
			ViewInfo.WeekDaysHeaders.AddRange(ViewInfo.PreliminaryLayoutResult.WeekHeaders);
			ViewInfo.Corners.AddRange(topCornerHeaders);
		}
		protected internal override SchedulerHeaderCollection CreateSubLevelHeaders() {
			return new SchedulerHeaderCollection();
		}
		/// <summary>
		/// Month headers here carry no resource (ResourceBase.Empty) and no category, since nothing
		/// is grouped.
		/// </summary>
		protected internal override SchedulerHeaderCollection CreateTopLevelHeaders() {
			return CreateMonthHeaders(ResourceBase.Empty, null);
		}
		/// <summary>
		/// Week headers are created after the base preliminary layout. The return value is not
		/// needed because CreateWeekHeaders appends to PreliminaryLayoutResult.WeekHeaders itself.
		/// </summary>
		protected internal override void CalculatePreliminaryLayout() {
			base.CalculatePreliminaryLayout();
			CreateWeekHeaders(ResourceBase.Empty, null);
		}
		/// <summary>
		/// Week headers exist only in this grouping mode, so they are disposed and cleared here in
		/// addition to whatever the base clears.
		/// </summary>
		protected internal override void ClearPreliminaryHeadersLayout() {
			base.ClearPreliminaryHeadersLayout();
			YearViewPreliminaryLayoutResult result = ViewInfo.PreliminaryLayoutResult;
			result.WeekHeaders.ForEach(x => x.Dispose());
			result.WeekHeaders.Clear();
		}
		/// <summary>
		/// Month headers are only removed from the view info list here, while week-day headers are
		/// disposed as well as removed.
		/// </summary>
		protected internal override void ClearViewInfoHeadersLayout() {
			base.ClearViewInfoHeadersLayout();
			ViewInfo.MonthHeaders.Clear();
			ViewInfo.WeekDaysHeaders.ForEach(x => x.Dispose());
			ViewInfo.WeekDaysHeaders.Clear();
		}
		/// <summary>
		/// The header area's height is the week row's height, since month headers sit in a side
		/// column rather than a row.
		/// </summary>
		protected override int CalculateHeadersHeight() {
			return CalculateHeadersHeight(WeekHeaders, TopLevelHeadersPainter);
		}
		/// <summary>
		/// Creates one day-of-week header per day of the first visible interval, which must exist
		/// because index 0 is read unchecked. Days wrap modulo 7 from FirstDayOfWeek: with
		/// FirstDayOfWeek Monday (1) and a 7-day interval, i = 6 gives (1 + 6) % 7 = 0, Sunday. An
		/// interval longer than 7 days repeats the cycle.
		/// </summary>
		SchedulerHeaderCollection CreateWeekHeaders(Resource resource, ResourceCategory resourceCategory) {
			SchedulerHeaderCollection headers = new SchedulerHeaderCollection();
			int count = ViewInfo.VisibleIntervals[0].Duration.Days;
			for (int i = 0; i < count; i++) {
				YearViewDayOfWeekHeader header = new YearViewDayOfWeekHeader(ViewInfo.GetWeekAppearance(), (DayOfWeek)(((int)ViewInfo.FirstDayOfWeek + i) % 7));
				header.HasLeftBorder = true;
				headers.Add(header);
			}
			// The count check guards headers[count - 1] when the interval has zero days. With
			// enhanced border calculation the last header drops its right border so it does not
			// double up with the neighbouring edge.
			if (headers.Count > 0 && ViewInfo.EnhancedBorderCalculation)
				headers[count - 1].HasRightBorder = false;
			ViewInfo.PreliminaryLayoutResult.WeekHeaders.AddRange(headers);
			// Full captions are set immediately so later measurement starts from the full text.
			CalculateFullHeadersCaptions(headers, DayOfWeekHeaderCaptionCalculator);
			return headers;
		}
		/// <summary>
		/// Creates one month header per visible interval, labelled with the first month that starts
		/// inside it.
		/// </summary>
		SchedulerHeaderCollection CreateMonthHeaders(Resource resource, ResourceCategory resourceCategory) {
			SchedulerHeaderCollection headers = new SchedulerHeaderCollection();
			TimeIntervalCollection visibleIntervals = ViewInfo.VisibleIntervals;
			int count = visibleIntervals.Count;
			for (int i = 0; i < count; i++) {
				TimeInterval interval = visibleIntervals[i];
				DateTime intervalStart = interval.Start;
				// An interval starting mid-month is labelled with the following month. One
				// starting on the 29th shows the next month's number, while one starting on the
				// 1st keeps its own. AddMonths rolls December into January of the next year. The
				// header's Interval still holds the unshifted interval.
				if (intervalStart.Day != 1)
					intervalStart = new DateTime(intervalStart.Year, intervalStart.Month, 1).AddMonths(1);
				// Every header except the last gets a left border.
				MonthHeader header = new MonthHeader(ViewInfo.GetMonthAppearance(), intervalStart.Month) {
					AutoSizeWidth = true,
					Resource = resource,
					ResourceCategory = resourceCategory,
					HasLeftBorder = !(i == count - 1),
					Interval = interval,
					ForceAbbreviatedCaption = true
				};
				headers.Add(header);
			}
			CalculateFullHeadersCaptions(headers, MonthHeaderCaptionCalculator);
			return headers;
		}
		/// <summary>
		/// Places week headers inside the given strip, computes their anchors, and returns the
		/// height the week-day layout settles on.
		/// </summary>
		int CalculateWeekHeadersBounds(Rectangle bounds, bool groupSeparatorBeforeHeaders) {
			SchedulerHeaderCollection headers = ViewInfo.PreliminaryLayoutResult.WeekHeaders;
			CalculateInitialHeadersBounds(headers, bounds);
			CalculateInitialHeadersAnchorBounds(headers, groupSeparatorBeforeHeaders, false);
			return CalculateWeekDayHeadersLayout(headers);
		}
		/// <summary>
		/// Month headers are split along the column from the given rectangle, with no group
		/// separators.
		/// </summary>
		void CalculateMonthHeadersBounds(Rectangle bounds, bool groupSeparatorBeforeHeaders) { 
			SchedulerHeaderCollection headers = ViewInfo.PreliminaryLayoutResult.MonthHeaders;
			CalculateInitialVerticalHeadersBounds(headers, bounds);
			CalculateInitialHeadersAnchorBounds(headers, groupSeparatorBeforeHeaders, false);
			CalculateMonthHeadersLayout(headers);
		}
		void CalculateMonthHeadersLayout(SchedulerHeaderCollection headers) {
			SchedulerHeaderPreliminaryLayoutResultCollection preliminaryResults = CalculateHeadersPreliminaryLayout(headers, TopLevelHeadersPainter);
			CalculateHeadersCaptions(headers, preliminaryResults, MonthHeaderCaptionCalculator);
			CalculateHeadersHeight(preliminaryResults);
			CalcFinalLayout(headers, preliminaryResults);
		}
		/// <summary>
		/// Default overload: no separators, zero separator width, a separator height equal to the
		/// full bounds height, and no anchor widths. This leads to the equal-split path.
		/// </summary>
		void CalculateInitialVerticalHeadersBounds(SchedulerHeaderCollection headers, Rectangle bounds) {
			CalculateInitialVerticalHeadersBounds(headers, bounds, new SchedulerHeaderCollection(), 0, bounds.Height);
		}
		void CalculateInitialVerticalHeadersBounds(SchedulerHeaderCollection headers, Rectangle bounds, SchedulerHeaderCollection groupSeparators, int groupSeparatorWidth, int groupSeparatorHeight) {
			CalculateInitialVerticalHeadersBounds(headers, bounds, groupSeparators, groupSeparatorWidth, groupSeparatorHeight, EmptyArray<int>.Instance);
		}
		void CalculateInitialVerticalHeadersBounds(SchedulerHeaderCollection headers, Rectangle bounds, SchedulerHeaderCollection groupSeparators, int groupSeparatorWidth, int groupSeparatorHeight, int[] headerAnchorsWidth) {
			// An empty collection leaves everything untouched, so the split below never divides by
			// zero headers.
			if (headers.Count <= 0)
				return;
			Rectangle[] itemRectangles = CalculateInitialVerticalHeadersRectangles(bounds, headers, groupSeparatorWidth, headerAnchorsWidth);
			SetInitialHeadersBounds(headers, itemRectangles);
			AdjustHeadersWidth(headers, groupSeparatorWidth);
			CalculateInitialGroupSeparatorsBounds(headers, groupSeparators, groupSeparatorWidth, groupSeparatorHeight);
		}
		/// <summary>
		/// Without anchor widths the column is divided equally. With them, the anchor widths are
		/// adjusted first and drive the rectangle sizes.
		/// </summary>
		Rectangle[] CalculateInitialVerticalHeadersRectangles(Rectangle bounds, SchedulerHeaderCollection headers, int groupSeparatorWidth, int[] headerAnchorsWidth) {
			if (headerAnchorsWidth.Length == 0)
				return CalculateInitialVerticalHeadersEqualRectangles(bounds, headers, groupSeparatorWidth);
			AdjustHeadersWidth(headerAnchorsWidth, true, false);
			return CalculateInitialHeadersRectanglesCore(bounds, groupSeparatorWidth, headerAnchorsWidth);
		}
		/// <summary>
		/// The bounds, extended to the right by the separator width, are converted through
		/// CoordConverter. They are split into one rectangle per header and the pieces are
		/// converted back, so the split follows the converter's orientation.
		/// </summary>
		Rectangle[] CalculateInitialVerticalHeadersEqualRectangles(Rectangle bounds, SchedulerHeaderCollection headers, int groupSeparatorWidth) {
			SchedulerCoordConverter schedulerCoordConverter = CoordConverter;
			Rectangle layoutArea = schedulerCoordConverter.Transform(bounds, RectUtils.ExpandToRight(bounds, groupSeparatorWidth));
			Rectangle[] result = RectUtils.SplitVertically(layoutArea, headers.Count);
			schedulerCoordConverter.TransformRectangles(layoutArea, result);
			return result;
		}
		/// <summary>
		/// Order matters here. Full captions are set before measuring, so TextSize reflects the
		/// full text. The tooltip and abbreviation decisions follow, then padding, then a single
		/// height that every week header is given.
		/// </summary>
		int CalculateWeekDayHeadersLayout(SchedulerHeaderCollection headers) {
			CalculateFullHeadersCaptions(headers, DayOfWeekHeaderCaptionCalculator);
			SchedulerHeaderPreliminaryLayoutResultCollection preliminaryResults = CalculateHeadersPreliminaryLayout(headers, TopLevelHeadersPainter);
			CalculateHeadersCaptions(headers, preliminaryResults, DayOfWeekHeaderCaptionCalculator);
			CalculateOptimalWeekDayHeadersLayout(headers, preliminaryResults);
			int result = CalculateHeadersHeight(preliminaryResults);
			AssignHeadersHeight(headers, result);
			CalcFinalLayout(headers, preliminaryResults);
			return result;
		}
		/// <summary>
		/// Every preliminary result gets one pixel of left and right content padding. The result
		/// collection must have at least as many entries as there are headers.
		/// </summary>
		void CalculateOptimalWeekDayHeadersLayout(SchedulerHeaderCollection headers, SchedulerHeaderPreliminaryLayoutResultCollection preliminaryResults) {
			for (int i = 0; i < headers.Count; i++) {
				preliminaryResults[i].ContentLeftPadding = 1;
				preliminaryResults[i].ContentRightPadding = 1;
			}
		}
		/// <summary>
		/// The tooltip flag is computed before any abbreviation replaces the caption, so it
		/// compares the full caption against the available text width.
		/// </summary>
		void CalculateHeadersCaptions(SchedulerHeaderCollection headers, SchedulerHeaderPreliminaryLayoutResultCollection preliminaryResults, YearBasedViewHeaderCaptionCalculator headerCaptionCalculator) {
			CalculateShouldShowToolTip(headers, preliminaryResults, headerCaptionCalculator);
			if (ShouldUseAbbreviatedCaptions(headers, preliminaryResults))
				CalculateAbbreviatedHeadersCaptions(headers, headerCaptionCalculator);
			CalculateHeadersToolTips(headers, headerCaptionCalculator);
		}
		void CalculateAbbreviatedHeadersCaptions(SchedulerHeaderCollection headers, YearBasedViewHeaderCaptionCalculator headerCaptionCalculator) {
			int count = headers.Count;
			for (int i = 0; i < count; i++) {
				headerCaptionCalculator.CalculateAbbreviatedHeaderCaption((SchedulerNoWrappedHeader)headers[i]);
			}
		}
		void CalculateHeadersToolTips(SchedulerHeaderCollection headers, YearBasedViewHeaderCaptionCalculator headerCaptionCalculator) {
			int count = headers.Count;
			for (int i = 0; i < count; i++) {
				headerCaptionCalculator.CalculateHeaderToolTip((SchedulerNoWrappedHeader)headers[i]);
			}
		}
		void CalculateShouldShowToolTip(SchedulerHeaderCollection headers, SchedulerHeaderPreliminaryLayoutResultCollection preliminaryResults, YearBasedViewHeaderCaptionCalculator headerCaptionCalculator) {
			int count = headers.Count;
			for (int i = 0; i < count; i++) {
				headerCaptionCalculator.CalculateShouldShowToolTip((SchedulerNoWrappedHeader)headers[i], Cache.Graphics, preliminaryResults[i].TextSize);
			}
		}
		void CalculateFullHeadersCaptions(SchedulerHeaderCollection headers, YearBasedViewHeaderCaptionCalculator headerCaptionCalculator) {
			int count = headers.Count;
			for (int i = 0; i < count; i++) {
				headerCaptionCalculator.CalculateFullHeaderCaption((SchedulerNoWrappedHeader)headers[i]);
			}
		}
		/// <summary>
		/// Returns true when at least one header's unconstrained caption is wider than its measured
		/// text, because each term is at least textWidth. For example, text widths 40 and 40 with
		/// caption widths 50 and 30 give 50 + 40 = 90 &gt; 80, so abbreviated captions are used for
		/// all headers.
		/// </summary>
		bool ShouldUseAbbreviatedCaptions(SchedulerHeaderCollection headers, SchedulerHeaderPreliminaryLayoutResultCollection preliminaryResults) {
			int totalCaptionWidth = 0;
			int totalTextWidth = 0;
			for (int i = 0, count = headers.Count; i < count; i++) {
				SchedulerHeader header = headers[i];
				int textWidth = preliminaryResults[i].TextSize.Width;
				totalCaptionWidth += Math.Max(textWidth, CalculateHeaderCaptionWidth(header));
				totalTextWidth += textWidth;
			}
			return totalCaptionWidth > totalTextWidth;
		}
		/// <summary>
		/// Measures the current caption with int.MaxValue as the limit argument, giving its width
		/// without the header's width constraint.
		/// </summary>
		int CalculateHeaderCaptionWidth(SchedulerHeader header) {
			StringInfoBase stringInfo = StringPainter.Default.Calculate(Cache, header.CaptionAppearance, header.Caption, int.MaxValue);
			return stringInfo.Bounds.Width;
		}
		/// <summary>
		/// Falls back to the default caption and tooltip services when the control provides none,
		/// so the fixed-format calculator always receives non-null providers.
		/// </summary>
		YearBasedViewHeaderCaptionCalculator CreateMonthHeaderCaptionCalculator() {
			IHeaderCaptionService captionProvider = (IHeaderCaptionService)View.Control.GetService(typeof(IHeaderCaptionService));
			IHeaderToolTipService toolTipProvider = (IHeaderToolTipService)View.Control.GetService(typeof(IHeaderToolTipService));
			if (captionProvider == null)
				captionProvider = new HeaderCaptionService();
			if (toolTipProvider == null)
				toolTipProvider = new HeaderToolTipService();
			return new MonthHeaderFixedFormatCaptionCalculator(new HeaderCaptionFormatProvider(captionProvider), toolTipProvider);
		}
		/// <summary>
		/// Same service lookup and fallbacks as for month headers, but it produces the day-of-week
		/// calculator.
		/// </summary>
		YearBasedViewHeaderCaptionCalculator CreateDayOfWeekHeaderCaptionCalculator() {
			IHeaderCaptionService captionProvider = (IHeaderCaptionService)View.Control.GetService(typeof(IHeaderCaptionService));
			IHeaderToolTipService toolTipProvider = (IHeaderToolTipService)View.Control.GetService(typeof(IHeaderToolTipService));
			if (captionProvider == null)
				captionProvider = new HeaderCaptionService();
			if (toolTipProvider == null)
				toolTipProvider = new HeaderToolTipService();
			return new DayOfWeekHeaderFixedFormatCaptionCalculator(new HeaderCaptionFormatProvider(captionProvider), toolTipProvider);
		}
	}
	#endregion
	#region YearViewGroupByResourceHeadersLayoutCalculator
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class YearViewGroupByResourceHeadersLayoutCalculator : YearViewGroupHeadersLayoutCalculator {
		public YearViewGroupByResourceHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter)
			: base(cache, viewInfo, painter) {
			this.SubLevelHeaders = new SchedulerHeaderCollection();
			this.TopLevelHeaders = new SchedulerHeaderCollection();
		}
		protected override SchedulerHeaderCollection SubLevelHeaders { get; }
		protected override SchedulerHeaderCollection TopLevelHeaders { get; }
	}
	#endregion
	#region YearViewGroupByResourceTabAreasLayoutCalculator
	/// <summary>
	/// Resource tab-area calculator: stores a second painter for tab areas next to the base painter
	/// and, like the other grouping variants, owns two header collections created empty.
	/// </summary>
	class YearViewGroupByResourceTabAreasLayoutCalculator : YearViewGroupHeadersLayoutCalculator {
		SchedulerHeaderPainter tabAreaPainter;
		public YearViewGroupByResourceTabAreasLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter, SchedulerHeaderPainter tabAreaPainter)
			: base(cache, viewInfo, painter) {
			this.tabAreaPainter = tabAreaPainter;
			this.SubLevelHeaders = new SchedulerHeaderCollection();
			this.TopLevelHeaders = new SchedulerHeaderCollection();
		}
		protected override SchedulerHeaderCollection SubLevelHeaders { get; }
		protected override SchedulerHeaderCollection TopLevelHeaders { get; }
	}
	#endregion
	#region YearBasedViewHeaderCaptionCalculator
	/// <summary>
	/// Base for caption strategies. Subclasses set full captions, abbreviated captions and tooltips
	/// on non-wrapping headers, and the constructor rejects a null caption provider or tooltip
	/// service through Guard.
	/// </summary>
	abstract class YearBasedViewHeaderCaptionCalculator {
		protected YearBasedViewHeaderCaptionCalculator(HeaderCaptionFormatProviderBase captionProvider, IHeaderToolTipService toolTipService) {
			Guard.ArgumentNotNull(captionProvider, "captionProvider");
			Guard.ArgumentNotNull(toolTipService, "toolTipService");
			this.CaptionProvider = captionProvider;
			this.ToolTipProvider = toolTipService;
		}
		protected IHeaderToolTipService ToolTipProvider { get; }
		protected HeaderCaptionFormatProviderBase CaptionProvider { get; }
		public abstract void CalculateFullHeaderCaption(SchedulerNoWrappedHeader header);
		public abstract void CalculateAbbreviatedHeaderCaption(SchedulerNoWrappedHeader header);
		public abstract void CalculateHeaderToolTip(SchedulerNoWrappedHeader header);
		/// <summary>
		/// Measures the current caption in its own font with GDI+ MeasureString. A tooltip is
		/// flagged when that width exceeds the width the layout measured: a caption measuring 80
		/// against a text width of 60 sets ShouldShowToolTip to true.
		/// </summary>
		public virtual void CalculateShouldShowToolTip(SchedulerNoWrappedHeader header, Graphics gr, Size textSize) {
			header.ShouldShowToolTip = gr.MeasureString(header.Caption, header.CaptionAppearance.Font).Width > textSize.Width;
		}
	}
	#endregion
}
