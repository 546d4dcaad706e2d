/*
 * Fixed-height month layout for weeks whose weekend shares a compressed cell. Appointments are
 * walked in layout order; those whose row lies past the first visible cell's capacity, or that
 * cannot fit their start cell, are only counted per cell as invisible and raise that cell's
 * highest used position. Appointments ending on a Sunday or Monday that overflow their end cell
 * lose their last cell. When More buttons show numbers, a second pass either hides rows that lie
 * under a More button or shortens them further. A cancellation request at any check disposes the
 * built view infos and returns an empty collection.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.XtraScheduler.Internal {
	#region MonthViewCompressWeekendAppointmentFinalLayoutCalculator
	using CYMENEX.Utils.Drawing;
	using CYMENEX.XtraScheduler;
	using CYMENEX.XtraScheduler.Drawing;
	internal class MonthViewCompressWeekendAppointmentFinalLayoutCalculator : MonthViewAppointmentFinalLayoutCalculator {
		public MonthViewCompressWeekendAppointmentFinalLayoutCalculator(SchedulerViewInfoBase viewInfo, GraphicsCache cache) : base(viewInfo, cache) {
		}
		protected override AppointmentViewInfoCollection CalculateFinalLayoutForCellInfo(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, SchedulerViewCellContainer cellContainer) {
			AppointmentViewInfoCollection result = new AppointmentViewInfoCollection();
			if(appointmentLayoutInfoCollection.Count == 0)
				return result;
			// Every cell starts at -1, meaning no hidden row; the hide pass only acts on cells
			// whose value becomes greater than 0.
			cellContainer.MaxAppointmentPositionByCells = Enumerable.Repeat<double>(-1, cellContainer.Cells.Count).ToArray();
			List<AppointmentViewInfoLayoutInfoPair> mayHideByMoreButtonAppointments = null;
			// Invisible counts and the hide-candidate list exist only when numbers are shown in
			// More buttons; the list stays null when ShouldForceInvisibleAppointmentCalculation is
			// true, which skips the hide pass.
			if(ViewInfo.ShowNumbersInMoreButtons) {
				cellContainer.InvisibleAppointmentCountByCells = new int[cellContainer.Cells.Count];
				mayHideByMoreButtonAppointments = ShouldForceInvisibleAppointmentCalculation ? null : new List<AppointmentViewInfoLayoutInfoPair>();
			}
			// Row capacity is measured on the first visible cell only, once without and once with
			// room for a More button, and is applied to every cell of the container.
			int cellMaxAppointmentIndex = CalculateAppointmentMaxIndex(cellContainer.Cells[cellContainer.FirstVisibleIndex].ContentBounds.Height);
			int cellMaxAppointmentIndexForShowMoreButton = CalculateAppointmentMaxIndex(cellContainer.Cells[cellContainer.FirstVisibleIndex].ContentBounds.Height - MoreButtonHeight);
			CellContainerLayoutInfo cellContainerLayoutInfo = new CellContainerLayoutInfo(cellContainer);
			cellContainerLayoutInfo.MaxAppointmentPosition = appointmentLayoutInfoCollection.MaxPosition;
			foreach(AppointmentLayoutInfo layoutInfo in appointmentLayoutInfoCollection) {
				// Cancellation is checked before each appointment; partial results are disposed so
				// no half-built view infos leak to the caller.
				if(ViewInfo.CancellationToken.IsCancellationRequested) {
					result.ForEach(x => x.Dispose());
					return new AppointmentViewInfoCollection();
				}
				// Rows beyond the cell's capacity are counted as invisible and raise the affected
				// cells' highest hidden position, but get no view info.
				if(layoutInfo.Position > cellMaxAppointmentIndex) {
					CalculatedInvisibleAppointmentCountByCells(cellContainer, layoutInfo);
					CalculatedMaxAppointmentPositionByCells(cellContainer, layoutInfo, layoutInfo.Position);
					continue;
				}
				bool appointmentCanBeOverlappedByShowMoreButton = false;
				FitIntoCellResult fitted = CanFitIntoCells(layoutInfo, cellContainerLayoutInfo, out appointmentCanBeOverlappedByShowMoreButton);
				if(fitted == FitIntoCellResult.NotFitted) {
					CalculatedInvisibleAppointmentCountByCells(cellContainer, layoutInfo);
					CalculatedMaxAppointmentPositionByCells(cellContainer, layoutInfo, layoutInfo.Position);
					continue;
				}
				AppointmentLayoutInfo truncatedLayoutInfo = layoutInfo;
				// A truncated appointment is marked against its end cell as hidden there, and the
				// shortened span no longer reaches that cell, so the overlap flag is cleared.
				if(fitted == FitIntoCellResult.Truncated) {
					if(ShowMoreButtons) {
						cellContainer.MaxAppointmentPositionByCells[layoutInfo.EndCellIndex] = Math.Max(cellContainer.MaxAppointmentPositionByCells[layoutInfo.EndCellIndex], layoutInfo.Position);
						if(cellContainer.InvisibleAppointmentCountByCells != null)
							CalculatedInvisibleAppointmentCountByCells(cellContainer, layoutInfo.EndCellIndex);
					}
					truncatedLayoutInfo = CompressAppointmentLayoutInfo(layoutInfo, cellContainerLayoutInfo);
					appointmentCanBeOverlappedByShowMoreButton = false;
				}
				AppointmentViewInfo appViewInfo = CreateAppointmentViewInfo(truncatedLayoutInfo, cellContainerLayoutInfo);
				result.Add(appViewInfo);
				// The shortened layoutInfo is stored, so the hide pass sees the span that is
				// actually shown.
				if((truncatedLayoutInfo.Position > cellMaxAppointmentIndexForShowMoreButton || appointmentCanBeOverlappedByShowMoreButton) && mayHideByMoreButtonAppointments != null)
					mayHideByMoreButtonAppointments.Add(new AppointmentViewInfoLayoutInfoPair(appViewInfo, truncatedLayoutInfo));
			}
			// Checked again after the loop so a cancellation raised during the last appointment
			// skips the hide pass.
			if(ViewInfo.CancellationToken.IsCancellationRequested) {
				result.ForEach(x => x.Dispose());
				return new AppointmentViewInfoCollection();
			}
			HideAppointmentsIntersectedWithMoreButtons(mayHideByMoreButtonAppointments, cellContainerLayoutInfo);
			return result;
		}
		/// <summary>
		/// For each candidate whose cells have a hidden row above position 0, it either hides the
		/// appointment completely or gives up its last cell.
		/// </summary>
		protected override void HideAppointmentsIntersectedWithMoreButtons(List<AppointmentViewInfoLayoutInfoPair> mayHideByMoreButtonAppointments, CellContainerLayoutInfo cellContainerLayoutInfo) {
			if(mayHideByMoreButtonAppointments == null)
				return;
			SchedulerViewCellContainer cellContainer = cellContainerLayoutInfo.CellContainer;
			foreach(AppointmentViewInfoLayoutInfoPair pair in mayHideByMoreButtonAppointments) {
				bool shouldCalcRowsVisibility = false;
				AppointmentLayoutInfo layoutInfo = pair.LayoutInfo;
				// Start and end cells of equal height can both hold the same rows, so the
				// appointment is hidden across its whole span; otherwise only its end cell gives
				// way.
				bool rowsCountIsEqual = cellContainer.Cells[layoutInfo.StartCellIndex].Bounds.Height == cellContainer.Cells[layoutInfo.EndCellIndex].Bounds.Height;
				for (int index = layoutInfo.StartCellIndex; index <= layoutInfo.EndCellIndex; index++) {
					if(cellContainer.MaxAppointmentPositionByCells[index] > 0) {
						shouldCalcRowsVisibility = true;
						break;
					}
				}
				if(!shouldCalcRowsVisibility)
					continue;
				if(rowsCountIsEqual) {
					CalculatedMaxAppointmentPositionByCells(cellContainer, layoutInfo, layoutInfo.Position);
					CalculatedInvisibleAppointmentCountByCells(cellContainer, layoutInfo);
					// Hidden appointments are counted in every spanned cell and flagged
					// InvisibleMoreButton rather than removed from the result.
					pair.ViewInfo.Visibility.InvisibleMoreButton = true;
					continue;
				}
				// The end cell counts one more hidden appointment, and the view info is rebuilt
				// from the span shortened by one cell.
				CalculatedInvisibleAppointmentCountByCells(cellContainer, layoutInfo.EndCellIndex);
				layoutInfo = CompressAppointmentLayoutInfo(layoutInfo, cellContainerLayoutInfo);
				UpdateAppointmentViewInfo(pair.ViewInfo, layoutInfo, cellContainerLayoutInfo);
			}
		}
		AppointmentLayoutInfo CompressAppointmentLayoutInfo(AppointmentLayoutInfo appointmentLayoutInfo, CellContainerLayoutInfo cellContainerLayoutInfo) {
			AppointmentLayoutInfo result = appointmentLayoutInfo.Clone();
			result.EndCellIndex--;
			result.End = cellContainerLayoutInfo.GetCellIntervalByIndex(result.EndCellIndex).End;
			return result;
		}
		/// <summary>
		/// Works in container coordinates, starting from the start cell's content top, unlike the
		/// auto-height variant, which uses cell-relative bounds.
		/// </summary>
		FitIntoCellResult CanFitIntoCells(AppointmentLayoutInfo appointmentLayoutInfo, CellContainerLayoutInfo cellContainerLayoutInfo, out bool canBeOverlappedByMoreButton) {
			canBeOverlappedByMoreButton = false;
			// Only appointments ending on a Sunday or Monday are measured; any other end day is
			// reported as Fitted straight away.
			if(appointmentLayoutInfo.End.DayOfWeek != DayOfWeek.Sunday)
				if(appointmentLayoutInfo.End.DayOfWeek != DayOfWeek.Monday)
					return FitIntoCellResult.Fitted;
			SchedulerViewCellContainer cellContainer = cellContainerLayoutInfo.CellContainer;
			double diff = AppointmentViewInfoHeight + AppointmentOffset;
			Rectangle startCellContentBounds = cellContainer.Cells[appointmentLayoutInfo.StartCellIndex].ContentBounds;
			// With content top 0, diff 22 (height 20 plus offset 2), Position 2 and Span 1, bottom
			// is 0 + 44 + 22 - 2 = 64.
			int bottom = startCellContentBounds.Top + (int)(appointmentLayoutInfo.Position * diff) + (int)(appointmentLayoutInfo.Span * diff) - AppointmentOffset;
			// The overlap flag is set when the bottom reaches into the MoreButtonHeight strip at
			// the bottom of the start cell, and again below for the end cell.
			if(ShowMoreButtons && ViewInfo.ShowNumbersInMoreButtons) {
				int availBottom = startCellContentBounds.Bottom - MoreButtonHeight;
				if(bottom > availBottom)
					canBeOverlappedByMoreButton = true;
			}
			// Past the start cell's bottom the appointment cannot be drawn at all, so it becomes
			// NotFitted before the end cell is checked.
			if(bottom > startCellContentBounds.Bottom)
				return FitIntoCellResult.NotFitted;
			if(appointmentLayoutInfo.StartCellIndex == appointmentLayoutInfo.EndCellIndex)
				return FitIntoCellResult.Fitted;
			Rectangle endCellContentBounds = cellContainer.Cells[appointmentLayoutInfo.EndCellIndex].ContentBounds;
			if(ShowMoreButtons && ViewInfo.ShowNumbersInMoreButtons) {
				int availBottom = endCellContentBounds.Bottom - MoreButtonHeight;
				if(bottom > availBottom)
					canBeOverlappedByMoreButton = true;
			}
			// Fitted when the bottom stays within the end cell; otherwise Truncated, and the
			// caller removes the last cell of the span.
			if(bottom <= endCellContentBounds.Bottom)
				return FitIntoCellResult.Fitted;
			return FitIntoCellResult.Truncated;
		}
	}
	#endregion
}
