/*
 * Builds the horizontal row of month cells in the year view, with one YearSingleMonthCell per
 * date. It records a single month interval tied either to a resource or to a resource category.
 * The constructors compute "today" in the client time zone before any cells exist, and that value
 * decides which header gets the alternate style. Each cell is set up with the work days, weekend
 * highlighting and out-of-scope-day settings taken from the view. Cell rectangles take their
 * horizontal extent from anchor bounds and their vertical extent from this view info's Bounds.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using CYMENEX.XtraScheduler.Drawing.Internal;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils;



namespace CYMENEX.XtraScheduler.Drawing {
	public class YearHorizontalMonthViewInfo : HorizontalSingleMonthViewInfoBase{
		/// <summary>
		/// Date part of the current moment in the client time zone, compared with cell dates for
		/// header highlighting.
		/// </summary>
		DateTime today;
		public YearHorizontalMonthViewInfo(ISupportWeekCells viewInfo, Resource resource, TimeInterval interval, SchedulerColorSchema colorSchema)
			: base(viewInfo, resource, interval, colorSchema) {
			Initialize();
		}
		public YearHorizontalMonthViewInfo(ISupportWeekCells viewInfo, ResourceCategory resourceCategory, TimeInterval interval, SchedulerColorSchema colorSchema)
			: base(viewInfo, resourceCategory.SelectedResource, interval, colorSchema) {
			this.ResourceCategory = resourceCategory;
			Initialize();
		}
		#region Props
		public YearViewInfo ViewInfo { get { return (YearViewInfo)base.ViewInfo; } }
		/// <summary>
		/// Only an explicit True enables this; Default counts as off.
		/// </summary>
		internal bool CanShowOutOfScopeDays { get { return ViewInfo.View.ShowOutOfScopeDays == CYMENEX.Utils.DefaultBoolean.True; } }
		#endregion Props
		protected internal override SchedulerViewCellBase CreateCellInstance() {
			return new YearSingleMonthCell(ViewInfo.PaintAppearance.SingleWeekCellHeaderAppearance, MainMonth, ViewInfo.EnhancedBorderCalculation);
		}
		protected internal override void CacheHeaderSkinElementInfo(SchedulerHeader header, SchedulerHeaderPainter painter) {
		}
		protected internal override Rectangle[] CalcCellRectangles(DateTime[] dates, Rectangle[] anchorBounds, SchedulerHeaderPainter painter) {
			List<Rectangle> rectangles = new List<Rectangle>();
			for (int i = 0; i < anchorBounds.Length; i++) {
				// Each rectangle takes Y and Height from Bounds and X and Width from the anchor.
				// For example, Bounds 0,100,700,40 with an anchor 50,0,30,20 gives 50,100,30,40.
				// The dates and painter arguments are not used.
				Rectangle r = Bounds;
				r.X = anchorBounds[i].Left;
				r.Width = anchorBounds[i].Width;
				rectangles.Add(r);
			}
			return rectangles.ToArray();
		}
		protected internal override void InitializeCellBorders(SingleMonthCellBase cell, bool groupSeparatorBeforeWeek, bool groupSeparatorAfterWeek) {
			cell.HasBottomBorder = HasBottomBorder;
			// In right-to-left layouts the separating border moves to the right side of the cell
			// and its header.
			if (this.ViewInfo.View.Control.IsRightToLeft) {
				cell.HasRightBorder = true;
				cell.Header.HasRightBorder = true;
			}
			else {
				cell.HasLeftBorder = true;
				cell.Header.HasLeftBorder = true;
			}
		}
		protected internal override bool CalculateCellHeaderAlternate(DateTime date) {
			if (!ViewInfo.View.HeaderAlternateEnabled)
				return false;
			// Works as a date-only match because today has no time part; a cell date with a time
			// of day never matches.
			return date == today;
		}
		protected internal DateTime Today { get { return today; } set { today = value; } }
		void Initialize() {
			TimeZoneHelper helper = ViewInfo.View.Control.InnerControl.TimeZoneHelper;
			// Converts the current time from the local zone to the scheduler's client zone before
			// taking the date, so "today" follows the client zone.
			this.today = TimeZoneEngine.ConvertTime(DateTimeHelper.Now, TimeZoneEngine.Local, helper.ClientTimeZone).Date;
		}
		protected internal override void InitializeCell(SchedulerViewCellBase cell, TimeInterval interval) {
			// Runs the base initialization first. The cast is valid because CreateCellInstance
			// always returns YearSingleMonthCell.
			base.InitializeCell(cell, interval);
			YearSingleMonthCell monthCell = (YearSingleMonthCell)cell;
			monthCell.WorkDays = ViewInfo.View.Control.WorkDays.GetWeekDays();
			monthCell.HighlightWeekends = CanHighlightWeekends;
			monthCell.ShowOutOfScopeDays = CanShowOutOfScopeDays;
			monthCell.OutOfScopeDaysBackColor = OutOfScopeDaysBackColor;
		}
		/// <summary>
		/// Both True and Default enable highlighting; only False turns it off.
		/// </summary>
		bool CanHighlightWeekends { get { return ViewInfo.View.HighlightWeekends == CYMENEX.Utils.DefaultBoolean.True || ViewInfo.View.HighlightWeekends == CYMENEX.Utils.DefaultBoolean.Default; } }
		protected override void CreateCells(DateTime[] monthDates) {
			int count = monthDates.Length;
			for (int i = 0; i < count; i++) {
				// Each cell covers exactly one day starting at its date.
				TimeInterval cellInterval = new TimeInterval(monthDates[i], DateTimeHelper.DaySpan);
				SchedulerViewCellBase cell = CreateCell(cellInterval);
				this.Cells.Add(cell);
			}
			// Takes the middle element, for example index 21 of 42, so the month comes from the
			// centre of the array. An empty array throws IndexOutOfRangeException here.
			DateTime middleYearDate = monthDates[count / 2];
			// Spans from the first day of that month up to the first day of the next month.
			TimeInterval monthInterval = new TimeInterval(DateTimeHelper.GetBeginOfMonth(middleYearDate), DateTimeHelper.GetBeginOfMonth(middleYearDate.AddMonths(1)));
			if (ResourceCategory != null)
				IntervalResources.Add(new IntervalCategory(monthInterval, ResourceCategory));
			else
				IntervalResources.Add(new IntervalResource(monthInterval, Resource));
		}
	}
}
