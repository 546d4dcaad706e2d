/*
 * A day cell in a year view's month grid that knows which month it belongs to. Days outside that
 * month are out of scope: they take their own back color, stop hit testing and are not highlighted
 * as today unless ShowOutOfScopeDays is set. CalcLayout places the content below the header and
 * computes DPI-scaled one-unit border strips. OptimizeTextHeaderSize and
 * ResetOptimizedTextHeaderSize work as a pair: the first saves the header's original paddings once
 * and applies the optimal cell's font delta and paddings, and the second restores them.
 */
#region using
using System;
using System.Drawing;

using CYMENEX.XtraScheduler.Services;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Services.Implementation;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Drawing;
using System.Windows.Forms;
#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region YearSingleMonthCell
	public class YearSingleMonthCell : HorizontalSingleMonthCell {
		#region Fields
		Rectangle contentBounds;
		/// <summary>
		/// Original header paddings saved at the first optimization; null means nothing is saved.
		/// </summary>
		Padding? SourcePadding = null;
		#endregion
		public YearSingleMonthCell(BaseHeaderAppearanceContainer headerAppearance, int month, bool enhancedBorderCalculation) : base(headerAppearance, enhancedBorderCalculation) {
			this.Month = month;
		}

		#region Properties
		public int Month { get; private set; }
		public WeekDays WorkDays { get; set; }
		public bool HighlightWeekends { get; set; }
		public bool ShowOutOfScopeDays { get; set; }
		public Color OutOfScopeDaysBackColor { get; set; }
		public DateTime Date { get { return Interval.Start; } set { Interval.Start = value; } }
		public Rectangle HeaderBounds { get { return Header != null ? Header.Bounds : Rectangle.Empty; } }
		public override Rectangle ContentBounds { get { return contentBounds; } }
		#endregion
		public void CalcLayout(bool hideHeaderCaption, SchedulerHeaderPainter painter) {
			// Content is the cell minus the header's height taken from the top.
			contentBounds = RectUtils.CutFromTop(Bounds, this.Header.Bounds.Height);
			Rectangle cellBounds = Bounds;
			SchedulerCoordConverter converter = SchedulerCoordConverter.CreateCoordConverter(false);
			int horizontalScaledBorderWidth = painter.ScaleDPI.ScaleHorizontal(1);
			int verticalScaledBorderWidth = painter.ScaleDPI.ScaleVertical(1);

			if (HasLeftBorder)
				LeftBorderBounds = converter.Transform(cellBounds, RectUtils.GetLeftSideRect(cellBounds, horizontalScaledBorderWidth));
			if (HasBottomBorder)
				BottomBorderBounds = RectUtils.GetBottomSideRect(cellBounds, verticalScaledBorderWidth);
			if (HasTopBorder)
				TopBorderBounds = RectUtils.GetTopSideRect(cellBounds, verticalScaledBorderWidth);
			if (HasRightBorder)
				RightBorderBounds = converter.Transform(cellBounds, RectUtils.GetRightSideRect(cellBounds, horizontalScaledBorderWidth));
			// The caption is cleared after layout, so the header keeps its bounds but shows no
			// text.
			if (hideHeaderCaption)
				this.Header.Caption = string.Empty;
		}
		#region Helper function for calculation

		/// <summary>
		/// True when the cell's date falls outside its month, e.g. Mar 31 in a cell whose Month is
		/// 4.
		/// </summary>
		protected bool Alternate { get { return Date.Month != Month; } }
		/// <summary>
		/// A weekday outside WorkDays counts as a holiday, as does a day with no WeekDays mapping.
		/// </summary>
		protected bool IsHoliday {
			get {
				WeekDays? weekDay = GetWeekDay(Date);
				if (!weekDay.HasValue)
					return true;
				return !(WorkDays.HasFlag(weekDay.Value));
			}
		}

		protected WeekDays? GetWeekDay(DateTime date) {
			switch (date.DayOfWeek) {
				case DayOfWeek.Sunday:
					return WeekDays.Sunday;
				case DayOfWeek.Monday:
					return WeekDays.Monday;
				case DayOfWeek.Tuesday:
					return WeekDays.Tuesday;
				case DayOfWeek.Wednesday:
					return WeekDays.Wednesday;
				case DayOfWeek.Thursday:
					return WeekDays.Thursday;
				case DayOfWeek.Friday:
					return WeekDays.Friday;
				case DayOfWeek.Saturday:
					return WeekDays.Saturday;
				default:
					return null;
			}
		}
		#endregion
		public bool IsOutOfScopeDay { get { return Alternate; } }
		#region Calculate color
		/// <summary>
		/// Out-of-scope days take OutOfScopeDaysBackColor even on weekends; only in-scope holidays
		/// with HighlightWeekends get colorSchema.Cell.
		/// </summary>
		protected internal override Color CalculateAppearanceBackColor(SchedulerColorSchema colorSchema) {
			if (Alternate)
				return OutOfScopeDaysBackColor;
			if (HighlightWeekends && IsHoliday)
				return colorSchema.Cell;
			return colorSchema.CellLight;
		}
		protected internal override Color CalculateAppearanceBorderColor(SchedulerColorSchema colorSchema) {
			if (!Alternate)
				return colorSchema.CellLightBorderDark;
			return colorSchema.CellBorderDark;
		}
		#endregion
		/// <summary>
		/// The setter passes the selection on to the header so both stay in step.
		/// </summary>
		public override bool Selected {
			get {
				return base.Selected;
			}
			set {
				base.Selected = value;
				Header.Selected = value;
			}
		}
		/// <summary>
		/// A hidden out-of-scope day returns None instead of nextHitInfo, so the hit ends here
		/// rather than passing to the next element.
		/// </summary>
		public override SchedulerHitInfo CalculateHitInfo(Point pt, SchedulerHitInfo nextHitInfo) {
			if (HitTestBounds.Contains(pt)) {
				if (this.IsOutOfScopeDay && !this.ShowOutOfScopeDays)
					return SchedulerHitInfo.None;
				return new SchedulerHitInfo(this, this.HitTestType, nextHitInfo, pt);
			}
			return nextHitInfo;
		}
		/// <summary>
		/// Always resets the header's appearance, and restores paddings only if some were saved.
		/// Clearing SourcePadding lets the next optimization save fresh originals.
		/// </summary>
		internal void ResetOptimizedTextHeaderSize() {
			((YearViewCellHeader)Header).ResetOptimalAppearance();
			if (!SourcePadding.HasValue)
				return;

			HeaderPreliminaryResult.ContentLeftPadding = SourcePadding.Value.Left;
			HeaderPreliminaryResult.ContentRightPadding = SourcePadding.Value.Right;
			HeaderPreliminaryResult.ContentTopPadding = SourcePadding.Value.Top;
			HeaderPreliminaryResult.ContentBottomPadding = SourcePadding.Value.Bottom;
			SourcePadding = null;
		}
		internal void OptimizeTextHeaderSize(int optimalFontSizeDelta, SchedulerHeaderPreliminaryLayoutResult optimalHeaderPreliminaryResult) {
			// The ?? keeps the first saved paddings, so repeated optimizations never overwrite the
			// originals with optimized values.
			SourcePadding = SourcePadding ?? new Padding(HeaderPreliminaryResult.ContentLeftPadding, HeaderPreliminaryResult.ContentTopPadding, HeaderPreliminaryResult.ContentRightPadding, HeaderPreliminaryResult.ContentBottomPadding);
			((YearViewCellHeader)Header).SetOptimalAppearance(optimalFontSizeDelta);

			HeaderPreliminaryResult.ContentLeftPadding = optimalHeaderPreliminaryResult.ContentLeftPadding;
			HeaderPreliminaryResult.ContentRightPadding = optimalHeaderPreliminaryResult.ContentRightPadding;
			HeaderPreliminaryResult.ContentTopPadding = optimalHeaderPreliminaryResult.ContentTopPadding;
			HeaderPreliminaryResult.ContentBottomPadding = optimalHeaderPreliminaryResult.ContentBottomPadding;
		}
		/// <summary>
		/// An out-of-scope day is highlighted as today only when out-of-scope days are shown.
		/// </summary>
		protected override bool CalcCanHighlightToday(SchedulerViewBase view) {
			if (IsOutOfScopeDay)
				return ShowOutOfScopeDays && base.CalcCanHighlightToday(view);
			return base.CalcCanHighlightToday(view);
		}
	}
	#endregion	
}
