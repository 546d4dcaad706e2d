/*
 * Lays out a year view as a column of month containers, plus the corner headers around them.
 * CalculatePreliminaryLayout must run before CalcMonthsLayout. It builds or reuses one month per
 * visible interval and publishes them in ViewInfo.PreliminaryLayoutResult.CellContainers, which
 * CalcMonthsLayout later reads. CalcMonthsLayout sizes each month and pre-fits its day headers. It
 * then measures sample cells and passes them to every month's final layout. A HeaderWasOptimized
 * flag on each month, together with the stored WorstCellBounds, lets unchanged months skip header
 * pre-fitting on a later pass.
 */
using System.Drawing;
using System.ComponentModel;
using CYMENEX.XtraScheduler;
using CYMENEX.Utils.Drawing;
namespace CYMENEX.XtraScheduler.Drawing {
	#region YearViewGroupCellsLayoutCalculator
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class YearViewGroupCellsLayoutCalculator : SchedulerYearBasedViewCellsLayoutCalculator {
		protected YearViewGroupCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter)
			: base(cache, viewInfo, painter) {
		}
		protected abstract ResourceBaseCollection VisibleResources { get; }
		protected internal override void CalculatePreliminaryLayout() {
			CreateMonths();
			CalcMonthsPreliminaryLayout();
			// The list is cleared before the months are added, so repeated passes replace the
			// containers rather than accumulate them.
			ViewInfo.PreliminaryLayoutResult.CellContainers.Clear();
			ViewInfo.PreliminaryLayoutResult.CellContainers.AddRange(this.Months);
		}
		public override void CreateMonths() {
			TimeIntervalCollection intervals = ViewInfo.VisibleIntervals;
			int count = intervals.Count;
			for(int i = 0; i < count; i++) {
				TimeInterval monthInterval = intervals[i];
				// An existing container for the empty resource and this interval is reused and
				// only rebound to the current ViewInfo. A new month is created only when the
				// lookup returns null.
				SingleMonthViewInfo month = (SingleMonthViewInfo)GetCellContainerByResourceAndInterval(ResourceEmpty.Resource, null, monthInterval);
				if(month == null) {
					month = CreateMonth(ResourceEmpty.Resource, GetColorSchema(ResourceEmpty.Resource, 0));
					month.Interval = monthInterval;
				}
				else {
					month.SetViewInfo(ViewInfo);
				}
				// Only the final interval is flagged, so it is the only month without a bottom
				// border.
				InitializeContainerBorders(month, i == count - 1);
				Months.Add(month);
			}
		}
		public override void CalcMonthsLayout(Rectangle bounds) {
			// Reads CellContainers from the preliminary result, so CalculatePreliminaryLayout must
			// have run first.
			Rectangle[] anchors = GetAnchorBounds(GetHeadersByMonthNumber(0));
			bool anchorOptimization = false;
			Rectangle worstCellBounds = CalcMonthBounds(bounds, 0);
			// The sample cell keeps month 0's location and height, but takes the width of the last
			// anchor of month 0's headers.
			worstCellBounds = new Rectangle(worstCellBounds.Location, new Size(anchors[anchors.Length - 1].Width, worstCellBounds.Height));
			// True when the sample bounds equal those stored on an earlier pass, meaning the
			// stored worst cells still fit this size.
			bool recalc = ViewInfo.PreliminaryLayoutResult.WorstCellBounds == worstCellBounds;
			for(int i = 0; i < ViewInfo.PreliminaryLayoutResult.CellContainers.Count; i++) {
				SingleMonthViewInfo month = (SingleMonthViewInfo)ViewInfo.PreliminaryLayoutResult.CellContainers[i];
				Rectangle monthBounds = CalcMonthBounds(bounds, i);
				// Header pre-fitting is skipped only for a month that was already laid out, has an
				// unchanged size, and falls under unchanged sample bounds.
				if(month.HeaderWasOptimized && recalc)
					if(monthBounds.Size == month.Bounds.Size)
						continue;
				month.HeaderWasOptimized = false;
				month.Bounds = monthBounds;
				anchorOptimization |= month.PreCalculateOptimalCellsHeaders(Cache, ContainerPainter.HeaderPainter, GetAnchorBounds(GetHeadersByMonthNumber(i)));
			}
			// Sample cells are rebuilt only when some month reported anchor optimization and the
			// sample bounds changed. Otherwise the stored cells are kept.
			if(anchorOptimization && !recalc) {
				YearSingleMonthCell worstCell = CalculateWorstCell(worstCellBounds, false);
				YearSingleMonthCell worstAltCell = CalculateWorstCell(worstCellBounds, true);
				ViewInfo.PreliminaryLayoutResult.WorstCellBounds = worstCellBounds;
				ViewInfo.PreliminaryLayoutResult.WorstCell = worstCell;
				ViewInfo.PreliminaryLayoutResult.WorstCellAlternate = worstAltCell;
			}
			// Every month gets its final layout, including those skipped above. Setting the flag
			// afterwards allows a later pass to skip their pre-fitting.
			for(int i = 0; i < ViewInfo.PreliminaryLayoutResult.CellContainers.Count; i++) {
				YearViewPreliminaryLayoutResult result = ViewInfo.PreliminaryLayoutResult;
				SingleMonthViewInfo month = result.CellContainers[i] as SingleMonthViewInfo;
				month.Bounds = CalcMonthBounds(bounds, i);
				month.CalcLayout(ViewInfo.GetMonthDates(month.Interval), base.GetAnchorBounds(GetHeadersByMonthNumber(i)), Cache, ContainerPainter.HeaderPainter, result.WorstCell, result.WorstCellAlternate);
				month.HeaderWasOptimized = true;
			}
		}
		private YearSingleMonthCell CalculateWorstCell(Rectangle lineBounds, bool alternate) {
			// Indexes the first container, so at least one month must exist.
			YearSingleMonthCell cell = (YearSingleMonthCell)ViewInfo.PreliminaryLayoutResult.CellContainers[0].CreateCellInstance();
			cell.Bounds = lineBounds;
			int overlap = ContainerPainter.HeaderPainter.VerticalOverlap;
			cell.Header.Bounds = cell.CalculateInitialHeaderBounds(overlap);
			// A fixed two-digit caption makes the sample header measure two-digit text.
			cell.Header.Caption = "33"; 
			cell.Header.Alternate = alternate;
			cell.HeaderPreliminaryResult = cell.Header.CalculateHeaderPreliminaryLayout(Cache, ContainerPainter.HeaderPainter);
			cell.HasLeftBorder = true;
			cell.HasRightBorder = true; 
			cell.CalcBorderBounds(ContainerPainter.HeaderPainter);
			new FitIntoSizeSchedulerHeaderCalculator((YearViewCellHeader)cell.Header, cell.HeaderPreliminaryResult).CalcPreliminaryLayout(Cache);
			return cell;
		}
		/// <summary>
		/// Delegates to the resource overload, using the category's selected resource.
		/// </summary>
		protected virtual SingleMonthViewInfo CreateMonth(ResourceCategory resourceCategory, SchedulerColorSchema colorSchema) { 
			return CreateMonth(resourceCategory.SelectedResource, colorSchema);		
		}
		protected abstract Rectangle CalcMonthBounds(Rectangle bounds, int monthNumber);
		protected internal YearHorizontalMonthViewInfo CreateHorizontalResourceMonth(Resource resource, TimeInterval interval, SchedulerColorSchema colorSchema) {
			return ViewInfo.CreateResourceMonth(resource, interval, colorSchema);
		}
		protected internal YearHorizontalMonthViewInfo CreateHorizontalResourceMonth(ResourceCategory resourceCategory, TimeInterval interval, SchedulerColorSchema colorSchema) {
			return ViewInfo.CreateResourceMonth(resourceCategory, interval, colorSchema);
		}
		protected abstract SchedulerHeaderCollection GetHeadersByMonthNumber(int monthNumber);
		
		/// <summary>
		/// With 12 months, indexes 0 to 10 get a bottom border and index 11 does not. Every month
		/// gets a left border.
		/// </summary>
		protected internal virtual void InitializeContainerBorders(SchedulerViewCellContainer container, bool isLast) {
			ResetContainerBorders(container);
			container.HasLeftBorder = true;
			container.HasBottomBorder = !isLast;
		}
		protected void CalcMonthsPreliminaryLayout() {
			for(int i = 0; i < Months.Count; i++) {
				// The two flags are true when another month precedes or follows month i,
				// respectively.
				Months[i].CalcPreliminaryLayout(ViewInfo.GetMonthDates(Months[i].Interval), Cache, ContainerPainter, i > 0, i < Months.Count - 1);
			}
		}
		protected abstract SingleMonthViewInfo CreateMonth(Resource resource, SchedulerColorSchema colorSchema);
	}
	#endregion
	#region YearViewGroupByResourceCategoryHeadersLayoutCalculator
	class YearViewGroupByResourceCategoryHeadersLayoutCalculator : YearViewGroupByResourceHeadersLayoutCalculator {
		public YearViewGroupByResourceCategoryHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter)
			: base(cache, viewInfo, painter) {
		}
	}
	#endregion
	#region YearViewGroupByDateCategoryHeadersLayoutCalculator
	class YearViewGroupByDateCategoryHeadersLayoutCalculator : YearViewGroupByDateHeadersLayoutCalculator {
		public YearViewGroupByDateCategoryHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter)
			: base(cache, viewInfo, painter) {
		}
	}
	#endregion
	#region YearViewGroupHeadersLayoutCalculator
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class YearViewGroupHeadersLayoutCalculator : VerticalHeadersSupportedLayoutCalculator {
		protected YearViewGroupHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter)
			: base(cache, viewInfo, painter) {
		}
		/// <summary>
		/// Casts the base view info, so this calculator requires a YearViewInfo.
		/// </summary>
		protected internal YearViewInfo ViewInfo { get { return (YearViewInfo)base.ViewInfo; } }
		protected override SchedulerHeaderCollection CreateCorners() {
			return new SchedulerHeaderCollection() { CreateUpperLeftCorner() };
		}
		protected internal override void ClearPreliminaryHeadersLayout() {
			base.ClearPreliminaryHeadersLayout();
			// Clearing here keeps the AddRange in UpdatePreliminaryHeadersLayout from duplicating
			// corners across passes.
			ViewInfo.PreliminaryLayoutResult.Corners.Clear();
		}
		protected internal override void UpdatePreliminaryHeadersLayout() {
			base.UpdatePreliminaryHeadersLayout();
			ViewInfo.PreliminaryLayoutResult.Corners.AddRange(this.ViewInfo.Corners);
		}
	}
	#endregion
}
