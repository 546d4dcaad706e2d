/*
 * Lays out month-view appointments in week rows, giving every appointment on a row the same fixed
 * height. The preliminary pass builds one intermediate collection per cells info that has no
 * matching preliminary result yet, either in a loop or as tasks on the view's thread manager. The
 * final pass then recreates horizontal view infos, drops items beyond the row capacity or below
 * the first cell, shortens items that overrun the last cell when weekends are compressed, and adds
 * more buttons. A week is flagged IsCalculated once it receives view infos. Later CalculateLayout
 * calls only shift bounds for flagged weeks, and PrepareCellInfoCollection passes on only
 * unflagged ones.
 */
using System;
using CYMENEX.XtraScheduler;
using System.Collections.Generic;
using CYMENEX.Utils.Drawing;
using System.Drawing;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Native;
using System.Linq;
using System.Threading;
namespace CYMENEX.XtraScheduler.Drawing {
	public class MonthViewAppointmentFixedHeightLayoutCalculator : WeekViewAppointmentFixedHeightLayoutCalculator {
		/// <summary>
		/// Set only by the constructor. When true, an empty snap result forces snapping to be
		/// recalculated, and appointments that span several cells are also checked against their
		/// last cell.
		/// </summary>
		bool actualCompressWeekEnd;
		public MonthViewAppointmentFixedHeightLayoutCalculator(ISupportAppointments viewInfo, AppointmentContentLayoutCalculator contentCalculator, GraphicsCache cache, AppointmentPainter painter, bool actualCompressWeekEnd) : base(viewInfo, contentCalculator, cache, painter) {
			this.actualCompressWeekEnd = actualCompressWeekEnd;
		}
		#region Properties
		protected override bool UseSmartPrepareAppointments { get { return true; } } 
		internal bool ActualCompressWeekEnd { get { return actualCompressWeekEnd; } }
		#endregion
		/// <summary>
		/// Snapping is recalculated only when it produced nothing and weekend compression is on; a
		/// non-empty result never triggers it.
		/// </summary>
		protected internal override bool ShouldRecalcSnapToCells(AppointmentViewInfoCollection snapResult) {
			return snapResult.Count == 0 && ActualCompressWeekEnd;
		}
		/// <summary>
		/// Before the base layout runs, each week that already holds calculated view infos has its
		/// appointment and more-button bounds moved by a shifter built for that week. Its current
		/// Bounds are then stored as PrevCalculatedBounds.
		/// </summary>
		public override void CalculateLayout(AppointmentsLayoutResult result, LayoutContextBase layoutContext, AppointmentBaseCollection editedAppointments, ResourceVisuallyContinuousCellsInfosCollection cellsInfos) {
			// The `as` cast yields null for containers that are not MonthSingleWeekViewInfo, and
			// the null check skips them. Distinct makes sure a week shared by several cells infos
			// is shifted only once.
			foreach (MonthSingleWeekViewInfo weekInfo in cellsInfos.SelectMany(ci => ci.CellsInfoCollection).OfType<IVisuallyContinuousCellsInfo>().Select<IVisuallyContinuousCellsInfo, MonthSingleWeekViewInfo>(ci => ci.ScrollContainer as MonthSingleWeekViewInfo).Distinct()) {
				if(weekInfo != null && weekInfo.IsCalculated) {
					ViewBaseItemsBoundsShifter.CreateShifter(weekInfo).ShiftAppointmentViewInfoBounds(); 
					ViewBaseItemsBoundsShifter.CreateShifter(weekInfo).ShiftMoreButtonsBounds(weekInfo.MoreButtons.SelectMany(entry => entry.Value).ToArray<MoreButton>()); 
					weekInfo.PrevCalculatedBounds = weekInfo.Bounds;
				}			
			}
			base.CalculateLayout(result, layoutContext, editedAppointments, cellsInfos);
		}
		/// <summary>
		/// Only cells infos whose week exists and is not yet flagged IsCalculated are passed on, so
		/// weeks laid out earlier are not recomputed here.
		/// </summary>
		protected override VisuallyContinuousCellsInfoCollection PrepareCellInfoCollection(ResourceVisuallyContinuousCellsInfosCollection cellsInfos) {
			VisuallyContinuousCellsInfoCollection result = new VisuallyContinuousCellsInfoCollection();
			foreach (IVisuallyContinuousCellsInfoCore cellInfo in cellsInfos.SelectMany(ci => ci.CellsInfoCollection)) {
				SingleWeekViewInfo weekInfo = cellInfo.ScrollContainer as SingleWeekViewInfo;
				if (weekInfo != null && !weekInfo.IsCalculated) {
					result.Add(cellInfo);
				}
			}
			return result;
		}
		/// <summary>
		/// A week is flagged only when it ends up with at least one view info. A week with no
		/// appointments therefore stays unflagged and is offered again by
		/// PrepareCellInfoCollection.
		/// </summary>
		protected override void CopyCalculatedAppointmentViewInfosToCellContainer(AppointmentViewInfoCollection appointmentViewInfos, IVisuallyContinuousCellsInfo cellsInfo) {
			base.CopyCalculatedAppointmentViewInfosToCellContainer(appointmentViewInfos, cellsInfo);
			SingleWeekViewInfo weekInfo = cellsInfo.ScrollContainer as SingleWeekViewInfo;
			if (weekInfo != null && weekInfo.AppointmentViewInfos.Count > 0) {
				weekInfo.IsCalculated = true;
			}
		}
		/// <summary>
		/// Returns an empty list when the view info has no async accessor. Non-sequential modes
		/// schedule work on threads, and only Synchronous waits for all of it. In the other modes
		/// the returned collections may still be filling, and each collection's Signal shows when
		/// it is done.
		/// </summary>
		public override List<AppointmentIntermediateViewInfoCollection> CalculatePreliminaryLayout(LayoutContextBase layoutContext, List<EditedAppointmentTuple> editedAppointments, ResourceVisuallyContinuousCellsInfosCollection cellsInfos) {
			List<AppointmentIntermediateViewInfoCollection> result = new List<AppointmentIntermediateViewInfoCollection>();
			IViewAsyncAccessor viewAccessor = ViewInfo as IViewAsyncAccessor;
			if (viewAccessor == null)
				return result;
			if (ViewInfo.UseAsyncMode != SchedulerAsyncMode.Sequential) {
				CalculatePreliminaryLayoutCoreParallel(result, layoutContext, editedAppointments, cellsInfos, viewAccessor);
				if (ViewInfo.UseAsyncMode == SchedulerAsyncMode.Synchronous)
					viewAccessor.View.ThreadManager.WaitForAllThreads();
			}
			else
				CalculatePreliminaryLayoutCoreSequential(result, layoutContext, editedAppointments, cellsInfos);
			return result;
		}
		protected override IAppointmentsLayoutResult CalculateFinalLayoutForCellInfo(AppointmentIntermediateViewInfoCollection intermediateResult, IVisuallyContinuousCellsInfo cellsInfo) {
			AppointmentsLayoutResult layoutResult = new AppointmentsLayoutResult();
			if (intermediateResult.Count == 0)
				return layoutResult;
			AppointmentDisplayOptions displayOptions = null;
			SchedulerViewInfoBase schedulerViewInfo = ViewInfo as SchedulerViewInfoBase;
			if(schedulerViewInfo != null)
				displayOptions = schedulerViewInfo.View.AppointmentDisplayOptions;
			// The first item decides the height for the whole cells info. It is recreated and
			// given a preliminary content layout so its content can be measured, and maxIndex is
			// the last row index that fits in the first visible cell.
			AppointmentIntermediateViewInfo first = intermediateResult[0];
			layoutResult.OldAppointmentViewInfos.Add(first.ViewInfo);
			RecreateAppointmentViewInfo(first, cellsInfo);
			PreliminaryContentLayoutCore(first, cellsInfo);
			int height = CalculateAppointmentHeight(first);
			int maxIndex = CalculateAppointmentMaxIndex(height, cellsInfo.GetContentBounds(cellsInfo.FirstVisibleCellIndex).Height);
			
			for (int i = 0; i < intermediateResult.Count; i++) {
				if (ViewInfo.CancellationToken.IsCancellationRequested)
					return layoutResult;
				AppointmentIntermediateViewInfo viewInfo = intermediateResult[i];
				// Items whose row lies beyond the capacity get no view info. Such rows are what
				// CreateMoreButtons later reports.
				if (viewInfo.FirstIndexPosition > maxIndex)
					continue; 
				layoutResult.OldAppointmentViewInfos.Add(viewInfo.ViewInfo);
				RecreateAppointmentViewInfo(viewInfo, cellsInfo);
				CalculateIntermediateViewInfoHeightAndPosition(viewInfo, height);
				// NotFitted items are dropped. Truncated items lose their last cell before their
				// bounds are calculated.
				FitIntoCellResult fitResult = CanFitIntoCells(viewInfo, cellsInfo);
				if (fitResult == FitIntoCellResult.NotFitted)
					continue;
				if (fitResult == FitIntoCellResult.Truncated)
					RecalcAppointmentIntermediateViewInfo(viewInfo, cellsInfo);
				InitializeViewInfoScrollContainer(viewInfo, cellsInfo);
				CalculateIntermediateViewInfoBounds(viewInfo, cellsInfo);
				CalculateContentLayout(viewInfo, cellsInfo);
				CacheAppointmentViewInfosSkinElementInfo(viewInfo.ViewInfo, displayOptions);
				layoutResult.AppointmentViewInfos.Add(viewInfo.ViewInfo);
			}
			// After cancellation the partial result is returned without being copied to the
			// container, so the week stays unflagged and no more buttons are made.
			if (ViewInfo.CancellationToken.IsCancellationRequested)
				return layoutResult;
			CopyCalculatedAppointmentViewInfosToCellContainer(layoutResult.AppointmentViewInfos, cellsInfo);
			CreateMoreButtons(intermediateResult, cellsInfo);
			cellsInfo.ScrollContainer.PrevCalculatedBounds = cellsInfo.ScrollContainer.Bounds;
			return layoutResult;
		}
		void CalculateContentLayout(AppointmentIntermediateViewInfo intermediateViewInfo, IVisuallyContinuousCellsInfo cellsInfo) {
			GraphicsCache cache = GetActualGraphicsCache();
			AppointmentViewInfo viewInfo = intermediateViewInfo.ViewInfo;
			CalculateViewInfoProperties(intermediateViewInfo, cellsInfo);
			ContentCalculator.CalculatePreliminaryContentLayout(cache, viewInfo);
			CalculateFinalViewInfoProperties(viewInfo);
			ContentCalculator.CalculateFinalContentLayout(cache, viewInfo);
		}
		/// <summary>
		/// Builds a fresh HorizontalAppointmentViewInfo with the old time zone helper and a cloned
		/// interval, so no layout state from an earlier pass is reused. When there is no view info
		/// yet, only the restore step runs.
		/// </summary>
		void RecreateAppointmentViewInfo(AppointmentIntermediateViewInfo intermediateViewInfo, IVisuallyContinuousCellsInfo cellsInfo) {
			AppointmentViewInfo oldViewInfo = intermediateViewInfo.ViewInfo;
			if(oldViewInfo != null) {
				intermediateViewInfo.ViewInfo = new HorizontalAppointmentViewInfo(intermediateViewInfo.Appointment, oldViewInfo.TimeZoneHelper);
				intermediateViewInfo.ViewInfo.HighlightLongAppointments = Painter.HighlightLongAppointments;
				intermediateViewInfo.ViewInfo.Interval = oldViewInfo.Interval.Clone(true);
			}
			RestoreOriginalIntermediateViewInfo(intermediateViewInfo, cellsInfo);
		}
		/// <summary>
		/// A nonzero AppointmentHeight overrides measuring; otherwise the height is the content
		/// height plus the frame height.
		/// </summary>
		int CalculateAppointmentHeight(AppointmentIntermediateViewInfo intermediateViewInfo) {
			if (AppointmentHeight != 0)
				return AppointmentHeight;
			int contentHeight = CalculateViewInfoContentHeight(intermediateViewInfo);
			int actualFrameHeight = CalculateViewInfoFrameHeight(intermediateViewInfo.ViewInfo);
			return contentHeight + actualFrameHeight;
		}
		void CalculateIntermediateViewInfoHeightAndPosition(AppointmentIntermediateViewInfo intermediateViewInfo, int height) {
			intermediateViewInfo.Height = height;
			// Rows are stacked at fixed steps: height 20, interspacing 2 and row index 3 give
			// RelativePosition 66.
			intermediateViewInfo.RelativePosition = (height + AppointmentVerticalInterspacing) * intermediateViewInfo.FirstIndexPosition;
		}
		/// <summary>
		/// Checks the bottom against the first cell. For example, top 100, paddings 2 and 2,
		/// position 66 and height 20 give a bottom of 190, which fits a cell whose bottom is 200.
		/// </summary>
		FitIntoCellResult CanFitIntoCells(AppointmentIntermediateViewInfo intermediateResult, IVisuallyContinuousCellsInfo cellsInfo) {
			Rectangle cellBounds = cellsInfo.GetContentBounds(intermediateResult.FirstCellIndex);
			int aptBottom = cellBounds.Top + Painter.TopPadding + intermediateResult.RelativePosition + intermediateResult.Height + Painter.BottomPadding;
			if (aptBottom > cellBounds.Bottom)
				return FitIntoCellResult.NotFitted;
			// Without compression, or for a single-cell item, fitting the first cell is enough.
			if (!ActualCompressWeekEnd || intermediateResult.FirstCellIndex == intermediateResult.LastCellIndex)
				return FitIntoCellResult.Fitted;
			Rectangle lastCell = cellsInfo.GetContentBounds(intermediateResult.LastCellIndex);
			if (aptBottom <= lastCell.Bottom)
				return FitIntoCellResult.Fitted;
			// The item fits the first cell but runs past the bottom of its last cell.
			return FitIntoCellResult.Truncated;
		}
		/// <summary>
		/// Saves the original last cell and end border, then ends the item exactly one cell
		/// earlier, with no end border and with its interval ending where that cell ends.
		/// </summary>
		void RecalcAppointmentIntermediateViewInfo(AppointmentIntermediateViewInfo intermediateViewInfo, IVisuallyContinuousCellsInfo cellsInfo) {
			intermediateViewInfo.OriginalLastCellIndex = intermediateViewInfo.LastCellIndex;
			intermediateViewInfo.OriginalHasEndBorder = intermediateViewInfo.HasEndBorder;
			intermediateViewInfo.IsTruncated = true;
			intermediateViewInfo.LastCellIndex--;
			intermediateViewInfo.HasEndBorder = false;
			intermediateViewInfo.ViewInfo.Interval.End = cellsInfo.GetIntervalByIndex(intermediateViewInfo.LastCellIndex).End;
		}
		void CacheAppointmentViewInfosSkinElementInfo(AppointmentViewInfo viewInfo, AppointmentDisplayOptions displayOptions) {
			// Skin info is cached only when the painter asks for it. Fore color is adjusted only
			// after caching.
			if (!Painter.ShouldCacheSkinElementInfos)
				return;
			viewInfo.PrepareSkinElementInfoCache(Painter, SupportAppointmentsInternal.ColoredSkinElementCache);			
			if(GetAdjustForeColor(displayOptions))
				viewInfo.AutoAdjustForeColor(Painter);
		}
		/// <summary>
		/// Row height here is the smallest appointment height plus interspacing. A visible cell
		/// gets a button when its highest row index exceeds the rows that fit, and a negative index
		/// (no appointments) gets none. Buttons that are already set are kept.
		/// </summary>
		void CreateMoreButtons(AppointmentIntermediateViewInfoCollection viewInfos, IVisuallyContinuousCellsInfo cellsInfo) {
			if (!ViewInfo.ShowMoreButtons || viewInfos.MaxIndexPositionByCells == null)
				return;
			double aptHeight = CalculateMinAppointmentHeight(viewInfos) + AppointmentVerticalInterspacing;
			for (int i = 0; i < cellsInfo.VisibleCells.Count; i++) {
				bool createBtn = false;
				double lastIndx = viewInfos.MaxIndexPositionByCells[i];
				SchedulerViewCellBase cell = cellsInfo.VisibleCells[i];
				if (lastIndx < 0)
					createBtn = false;
				else {
					int maxIndex = CalculateAppointmentMaxIndex(aptHeight, cell.ContentBounds.Height);
					createBtn = lastIndx > maxIndex;
				}
				if (createBtn && cellsInfo.MoreButtons[i] == MoreButton.Empty)
					cellsInfo.MoreButtons[i] = CreateMoreButton(cell, cell.Interval.Start);
			}
		}
		/// <summary>
		/// Cells infos that already have a preliminary result with the same resource and an equal
		/// interval are skipped. Each collection's Signal is set once it is filled, and the
		/// after-step runs once at the end with no cancellation token.
		/// </summary>
		void CalculatePreliminaryLayoutCoreSequential(List<AppointmentIntermediateViewInfoCollection> result, LayoutContextBase layoutContext, List<EditedAppointmentTuple> editedAppointments, ResourceVisuallyContinuousCellsInfosCollection cellsInfos) {
			AppointmentIntermediateLayoutCalculatorCore contentCalculator = CreateIntermediateLayoutCalculator();
			SchedulerViewInfoBase schedViewInfo = ViewInfo as SchedulerViewInfoBase;
			foreach (ResourceVisuallyContinuousCellsInfos cellInfos in cellsInfos) {
				foreach (IVisuallyContinuousCellsInfoCore cellInfo in cellInfos.CellsInfoCollection) {
					#region #UsePreliminaryLayout
					if (schedViewInfo != null && schedViewInfo.PreliminaryLayoutResult.PreliminaryAppointmentResult.Find(par => par.Resource == cellInfo.Resource && par.Interval.Equals(cellInfo.Interval)) != null)
						continue;
					#endregion
					MonthViewIntermediateViewInfosCalculator viewInfosCalculator = new MonthViewIntermediateViewInfosCalculator(AppointmentsSnapToCells, 0.0d, 0.0d, contentCalculator, ViewInfo.CancellationToken.Token);
					AppointmentIntermediateViewInfoCollection viewInfos = contentCalculator.CreateIntermediateViewInfoCollection(cellInfo.Resource, cellInfo.Interval) as AppointmentIntermediateViewInfoCollection;
					result.Add(viewInfos);
					viewInfosCalculator.CalculateAppointmentIntermediateViewInfos((IntervalResource interval) => GetAppointments(layoutContext, interval, editedAppointments), cellInfo as IVisuallyContinuousCellsInfo, viewInfos, Int32.MaxValue, true);
					viewInfos.MaxIndexPositionByCells = viewInfosCalculator.MaxIndexPositionByCells;
					viewInfos.Signal.Set();
				}
			}
			AfterPreliminaryLayoutCalculation(CancellationToken.None);
		}
		/// <summary>
		/// Every collection is added to the result on the calling thread before its task runs, so
		/// the result order follows preparedCellInfos whatever the order in which tasks finish.
		/// </summary>
		void CalculatePreliminaryLayoutCoreParallel(List<AppointmentIntermediateViewInfoCollection> result, LayoutContextBase layoutContext, List<EditedAppointmentTuple> editedAppointments, ResourceVisuallyContinuousCellsInfosCollection cellsInfos, IViewAsyncAccessor viewAccessor) {
			SchedulerViewInfoBase schedViewInfo = ViewInfo as SchedulerViewInfoBase;
			if (schedViewInfo == null)
				return;
			List<IVisuallyContinuousCellsInfoCore> preparedCellInfos = new List<IVisuallyContinuousCellsInfoCore>();
			foreach (IVisuallyContinuousCellsInfoCore cellsInfo in cellsInfos.SelectMany(x=>x.CellsInfoCollection)) {
				#region #UsePreliminaryLayout
				if (schedViewInfo.PreliminaryLayoutResult.PreliminaryAppointmentResult.Find(par => par.Resource == cellsInfo.Resource && par.Interval.Equals(cellsInfo.Interval)) != null)
					continue;
				#endregion
				preparedCellInfos.Add(cellsInfo);
			}
			int calculatedPreparedAppointmentsCount = 0;
			int preparedAppointmentsToCalculateCount = preparedCellInfos.Count;
			AppointmentIntermediateLayoutCalculatorCore contentCalculator = CreateIntermediateLayoutCalculator();
			object lastCalculationLockObject = new object();
			foreach (IVisuallyContinuousCellsInfoCore cellsInfo in preparedCellInfos) {
				MonthViewIntermediateViewInfosCalculator viewInfosCalculator = new MonthViewIntermediateViewInfosCalculator(AppointmentsSnapToCells, 0.0d, 0.0d, contentCalculator, ViewInfo.CancellationToken.Token);
				AppointmentIntermediateViewInfoCollection viewInfos = contentCalculator.CreateIntermediateViewInfoCollection(cellsInfo.Resource, cellsInfo.Interval) as AppointmentIntermediateViewInfoCollection;
				result.Add(viewInfos);
				viewAccessor.View.ThreadManager.Run<AppointmentIntermediateViewInfoCollection>(iRes => {
					try {
						// Reset first so that anyone waiting on the signal blocks until this
						// task's finally sets it, even when the task is cancelled or fails.
						iRes.Signal.Reset();
						viewInfosCalculator.CalculateAppointmentIntermediateViewInfos(interval => GetAppointments(layoutContext, interval, editedAppointments, ViewInfo.CancellationToken.Token), cellsInfo as IVisuallyContinuousCellsInfo, viewInfos, Int32.MaxValue, true);
						viewInfos.MaxIndexPositionByCells = viewInfosCalculator.MaxIndexPositionByCells;
						// A cancelled task invalidates the preliminary layout and returns without
						// counting itself, so the after-step cannot run for this pass.
						if (ViewInfo.CancellationToken.IsCancellationRequested) {
							InvalidatePreliminaryLayout();
							return;
						}
						bool isLastCalculation = false;
						// The counter is checked under the lock, so exactly one task, the last to
						// finish, runs the after-step, and only if the pass has not been
						// cancelled.
						lock (lastCalculationLockObject) {
							calculatedPreparedAppointmentsCount++;
							isLastCalculation = calculatedPreparedAppointmentsCount == preparedAppointmentsToCalculateCount && !ViewInfo.CancellationToken.IsCancellationRequested;
						}
						if (isLastCalculation) {
							AfterPreliminaryLayoutCalculation(ViewInfo.CancellationToken.Token);
						}
					}
					catch (Exception ex) {
						// Failures after cancellation are swallowed. Any other failure is rethrown
						// wrapped, with its message kept.
						if (ViewInfo.CancellationToken.IsCancellationRequested)
							return;
						throw new Exception(ex.Message, ex);
					}
					finally {
						iRes.Signal.Set();
					}
				}, viewInfos);
			}
			// With nothing to calculate, no task would ever reach the counter, so the after-step
			// is called here instead.
			if (preparedAppointmentsToCalculateCount == 0 && !ViewInfo.CancellationToken.IsCancellationRequested) {
				AfterPreliminaryLayoutCalculation(ViewInfo.CancellationToken.Token);
			}
		}
		/// <summary>
		/// Re-sorts only when edited appointments were merged into the fetched list. The sequential
		/// path passes the default token.
		/// </summary>
		AppointmentBaseCollection GetAppointments(LayoutContextBase layoutContext, IntervalResource intervalResource, List<EditedAppointmentTuple> editedAppointments, CancellationToken token=default) {
			AppointmentBaseCollection appointments = layoutContext.GetAppointments(intervalResource.Interval, intervalResource.Resource, token);
			if (IncludeEditedAppointments(editedAppointments, appointments, intervalResource.Resource, intervalResource.Interval))
				appointments.Sort(CreateAppointmentComparer());
			return appointments;
		}
		/// <summary>
		/// Usable height is the cell height minus both paddings plus one interspacing, so n rows
		/// with n−1 gaps between them count as n whole steps. For example, a cell of 100 with
		/// paddings 2 and 2 and interspacing 2 gives 98; divided by 22 that is 4 rows, so the max
		/// index is 3. Returns -1 when there is no room or the height is not positive, so every row
		/// index exceeds it.
		/// </summary>
		int CalculateAppointmentMaxIndex(double appointmentHeight, int cellHeight) {
			double aptMaxIndex = cellHeight - Painter.TopPadding - Painter.BottomPadding + AppointmentVerticalInterspacing;
			if (aptMaxIndex == int.MaxValue || aptMaxIndex <= 0 || appointmentHeight <= 0)
				return -1;
			int maxIndex = (int)(aptMaxIndex / appointmentHeight);
			return maxIndex - 1;
		}
	}
}
