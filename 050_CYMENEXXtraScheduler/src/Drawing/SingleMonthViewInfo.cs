/*
 * Lays out one month's grid of day cells for one resource. CalcPreliminaryLayout runs first: on
 * its first call it creates one cell per date, registers each interval with its resource or
 * category, and computes appearance, captions and each header's preliminary size. Every call also
 * resets and reinitializes borders. CalcLayout then assigns the cell rectangles from the subclass,
 * sizes and lays out headers, and lays out each cell's content. PreCalculateOptimalCellsHeaders
 * checks whether header text fits, and HeaderWasOptimized makes later passes skip the one-time
 * caption, tooltip and skin work.
 */
#region using directives
using System;
using System.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.TouchSupport;
using CYMENEX.XtraScheduler.Services;
using CYMENEX.XtraScheduler.Drawing;
#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	public abstract class SingleMonthViewInfo : SchedulerViewCellContainer {
		private ISupportWeekCells viewInfo;
	
		protected internal abstract int GetFirstDayIndex();
		protected internal abstract bool CalculateCellHeaderAlternate(DateTime date);
		protected internal abstract void InitializeCellBorders(SingleWeekCellBase cell, bool groupSeparatorBeforeWeek, bool groupSeparatorAfterWeek);
		protected internal abstract int CalculateCellColumnIndex(SingleWeekCellBase cell);
		protected internal abstract Rectangle[] CalcCellRectangles(DateTime[] dates, Rectangle[] anchorBounds, SchedulerHeaderPainter painter);
		protected internal abstract void CacheHeaderSkinElementInfo(SchedulerHeader header, SchedulerHeaderPainter painter);
		protected internal abstract void InitializeCellBorders(SingleMonthCellBase cell, bool groupSeparatorBeforeWeek, bool groupSeparatorAfterWeek);
		
		/// <summary>
		/// viewInfo and resource must be non-null; interval is not checked.
		/// </summary>
		protected SingleMonthViewInfo(ISupportWeekCells viewInfo, Resource resource, TimeInterval interval, SchedulerColorSchema colorSchema)
			: base(colorSchema) {
			if (viewInfo == null)
				Exceptions.ThrowArgumentException("viewInfo", viewInfo);
			if (resource == null)
				Exceptions.ThrowArgumentException("resource", resource);
			this.viewInfo = viewInfo;
			IsCalculated = false;
			Resource = resource;
			Interval = interval;
		}
		/// <summary>
		/// When true, CalculateCellsHeaders neither borrows the optimal header sizes nor reapplies
		/// captions, tooltips and skin info.
		/// </summary>
		internal bool HeaderWasOptimized { get; set; }
		#region InitializeCell
		protected internal override void InitializeCell(SchedulerViewCellBase cell, TimeInterval interval) {
			base.InitializeCell(cell, interval);

			SingleMonthCellBase superDayCell = (SingleMonthCellBase)cell;
			// The subclass decides alternation from the cell's start date; CalculateCellsHeaders
			// uses it to choose which optimal cell to copy from.
			superDayCell.Header.Alternate = CalculateCellHeaderAlternate(superDayCell.Interval.Start.Date);
			superDayCell.Header.Interval = interval;
			superDayCell.Header.Resource = this.Resource;
			superDayCell.Header.ResourceCategory = this.ResourceCategory;
		}
		#endregion

		#region ViewInfo
		public ISupportWeekCells ViewInfo { get { return viewInfo; } }
		internal void SetViewInfo(ISupportWeekCells viewInfo) {
			this.viewInfo = viewInfo;
		}
		#endregion

		#region CalcLayout
		public virtual void CalcLayout(DateTime[] weekDates, Rectangle[] anchorBounds, GraphicsCache cache, SchedulerHeaderPainter painter, YearSingleMonthCell optimalCell, YearSingleMonthCell optimalCellAlternate) {
			Rectangle[] cellRects = CalcCellRectangles(weekDates, anchorBounds, painter);
			CalcLayoutCore(weekDates, cellRects, cache, painter, optimalCell, optimalCellAlternate);
		}
		internal virtual void CalcLayoutCore(DateTime[] weekDates, Rectangle[] cellRects, GraphicsCache cache, SchedulerHeaderPainter painter, YearSingleMonthCell optimalCell, YearSingleMonthCell optimalCellAlternate) {
			// Only the first cellRects.Length cells receive bounds, and a rectangle array longer
			// than Cells throws.
			int count = cellRects.Length;
			for (int i = 0; i < count; i++)
				Cells[i].Bounds = cellRects[i];

			CalculateCellsHeaders(cache, painter, optimalCell, optimalCellAlternate);
			CalcCellsLayout(painter);
		}
		/// <summary>
		/// Returns true when any header, measured at auto width, is at least as wide as its initial
		/// bounds. For example, bounds 30 wide against a measured 34 returns true.
		/// </summary>
		internal bool PreCalculateOptimalCellsHeaders(GraphicsCache cache, SchedulerHeaderPainter painter, Rectangle[] cellRects) {
			int count = cellRects.Length;
			for (int i = 0; i < count; i++)
				Cells[i].Bounds = cellRects[i];

			int cellsCount = Cells.Count;
			int verticalOverlap = painter.VerticalOverlap;
			bool hasOptimized = false;
			for (int i = 0; i < cellsCount; i++) {
				YearSingleMonthCell optimalCell = (YearSingleMonthCell)Cells[i];
				Rectangle headerBounds = optimalCell.CalculateInitialHeaderBounds(verticalOverlap);
				YearViewCellHeader header = (YearViewCellHeader)optimalCell.Header;
				header.Bounds = headerBounds;
				header.ShouldHaveTopBorder = optimalCell.ShouldHaveTopBorder;
				// Clears any earlier optimization so the measurement starts from the original font
				// and paddings.
				optimalCell.ResetOptimizedTextHeaderSize();
				// Auto width is on only for this measurement and is turned off again so later
				// layout uses fixed bounds.
				header.AutoSizeWidth = true;
				header.CalcPreliminaryLayoutCore(cache, optimalCell.HeaderPreliminaryResult);
				header.AutoSizeWidth = false;

				SchedulerHeaderPreliminaryLayoutResult calcedHeaderPreliminaryResult = optimalCell.HeaderPreliminaryResult;
				optimalCell.HeaderPreliminaryResult = calcedHeaderPreliminaryResult;
				if (headerBounds.Width <= calcedHeaderPreliminaryResult.Size.Width)
					hasOptimized = true;
			}
			return hasOptimized;
		}
		protected virtual void CalculateCellsHeaders(GraphicsCache cache, SchedulerHeaderPainter painter, YearSingleMonthCell optimalCell, YearSingleMonthCell optimalCellAlternate) {
			bool isRightToLeft = painter.IsRightToLeft;
			int cellsCount = Cells.Count;
			int verticalOverlap = painter.VerticalOverlap;
			for (int i = 0; i < cellsCount; i++) {
				YearSingleMonthCell cell = (YearSingleMonthCell)Cells[i];
				Rectangle headerBounds = cell.CalculateInitialHeaderBounds(verticalOverlap);
				YearViewCellHeader columnHeader = (YearViewCellHeader)cell.Header;
				SchedulerHeaderPreliminaryLayoutResult headerPreliminaryResult = cell.HeaderPreliminaryResult;
				// Headers marked alternate borrow sizes from the alternate optimal cell and the
				// others from the main one. The optimal cell itself is left as measured.
				YearSingleMonthCell optimalCellAuto = columnHeader.Alternate ? optimalCellAlternate : optimalCell;
				if (optimalCellAuto != null && cell != optimalCellAuto && !HeaderWasOptimized) {
					cell.OptimizeTextHeaderSize(optimalCellAuto.Header.CaptionAppearance.FontSizeDelta, optimalCellAuto.HeaderPreliminaryResult);
					// The header is measured again after taking the smaller font so the height
					// below reflects it.
					columnHeader.CalcPreliminaryLayoutCore(cache, headerPreliminaryResult);
				}
				// Height comes from the preliminary result, while width and position stay from the
				// initial bounds.
				headerBounds.Height = headerPreliminaryResult.Size.Height;
				columnHeader.Bounds = headerBounds;
				columnHeader.CalcLayout(cache, headerPreliminaryResult);
				if (!HeaderWasOptimized) {
					cell.SetHeaderCaption(ViewInfo.GetCaptionFormatProvider(), cache);
					cell.SetHeaderToolTip();
					cell.InitializeRightToLeft(isRightToLeft);
					CacheHeaderSkinElementInfo(columnHeader, painter);
				}
			}
		}
		protected internal virtual void CalcCellsLayout(SchedulerHeaderPainter painter) {
			for (int i = Cells.Count, j = 0; j < i; j++) {
				YearSingleMonthCell cell = (YearSingleMonthCell)Cells[j];
				CalcCellLayoutCore(cell, painter);
			}
		}
		protected internal virtual void CalcCellLayoutCore(YearSingleMonthCell cell, SchedulerHeaderPainter painter) {
			// When the view hides the cell's content, cell.CalcLayout clears the header caption.
			bool shouldHideCaption = ViewInfo.ShouldHideCellContent(cell);
			cell.CalcLayout(shouldHideCaption, painter);
		}
		#endregion
		#region CalcPreliminaryLaout
		protected Color OutOfScopeDaysBackColor { get; set; }
		public void CalcPreliminaryLayout(DateTime[] monthDates, GraphicsCache cache, SingleMonthPainter containerPainter, bool groupSeparatorBeforeWeek, bool groupSeparatorAfterWeek) {
			SchedulerHeaderPainter headerPainter = containerPainter.HeaderPainter;
			bool shouldUpdateAppearance = false;
			// Cells are created only on the first call and reused after that. Appearance, captions
			// and preliminary header sizes are therefore computed once, and monthDates is ignored
			// on later calls.
			if (Cells.Count == 0) {
				OutOfScopeDaysBackColor = containerPainter.GetOutOfScopeDaysBackColor(ColorSchema);
				CreateCells(monthDates);
				shouldUpdateAppearance = true;
			}
			if (shouldUpdateAppearance)
				CalculateFinalAppearance(ViewInfo.PaintAppearance, ColorSchema);
			ResetCellsBorderBounds();
			InitializeCellsBorders(groupSeparatorBeforeWeek, groupSeparatorAfterWeek);
			if (shouldUpdateAppearance)
				foreach (YearSingleMonthCell cell in Cells) {
					cell.SetHeaderCaption(ViewInfo.GetCaptionFormatProvider(), cache);
					cell.HeaderPreliminaryResult = cell.Header.CalculateHeaderPreliminaryLayout(cache, headerPainter);
				}
		}
		protected int MainMonth { 
			get {
				// Month of the interval's midpoint in whole days. For example, Feb 26 to Apr 8 of
				// a non-leap year is 41 days, 41/2 = 20, Feb 26 + 20 = Mar 18, giving 3.
				int timeSpan = (Interval.End - Interval.Start).Days / 2;
				DateTime mainDate = (Interval.Start + new TimeSpan(timeSpan, 0, 0, 0));
				return mainDate.Month;
			}
		}
		protected virtual void CreateCells(DateTime[] monthDates) {
			int count = monthDates.Length;
			for (int i = 0; i < count; i++) {
				// Each cell spans exactly one day starting at its date.
				TimeInterval interval = new TimeInterval(monthDates[i], DateTimeHelper.DaySpan);
				SchedulerViewCellBase cell = CreateCell(interval);
				Cells.Add(cell);
				// Cells with a resource category are registered by category; all others are
				// registered by resource.
				if (cell.ResourceCategory != null)
					IntervalResources.Add(new IntervalCategory(cell.Interval, cell.ResourceCategory));
				else
					IntervalResources.Add(new IntervalResource(cell.Interval, cell.Resource));
			}
		}
		private void ResetCellsBorderBounds() {
			for (int i = 0; i < Cells.Count; i++) {
				SingleMonthCellBase monthCell = (SingleMonthCellBase)Cells[i];
				// Clearing all four strips first means a border that is no longer wanted does not
				// keep its previous rectangle.
				monthCell.BottomBorderBounds = monthCell.TopBorderBounds = monthCell.LeftBorderBounds = monthCell.RightBorderBounds = Rectangle.Empty;
			}
		}
		protected internal virtual void InitializeCellsBorders(bool groupSeparatorBeforeWeek, bool groupSeparatorAfterWeek) {
			int count = Cells.Count;
			for (int i = 0; i < count; i++) {
				SingleMonthCellBase cell = (SingleMonthCellBase)Cells[i];
				InitializeCellBorders(cell, groupSeparatorBeforeWeek, groupSeparatorAfterWeek);
			}
		}
		#endregion
	}
}
