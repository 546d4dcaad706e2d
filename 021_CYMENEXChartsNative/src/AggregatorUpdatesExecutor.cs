/*
 * Applies the shared follow-up work of a heavy update for the series controller. It refreshes
 * crosshair data on XY diagrams and, when asked, rebuilds point indices and argument scales of
 * every refined series. It then turns context flags into SeriesControllerChanges bits for the
 * caller. Outside heavy updates it only recalculates filtered indexes, and only when just visual
 * point indices need updating.
 */
using System.Collections.Generic;
namespace CYMENEX.Charts.Native {
	class AggregatorUpdatesExecutor : IUpdateActionExecutor {
		readonly SeriesController seriesController;
		public AggregatorUpdatesExecutor(SeriesController seriesController) {
			this.seriesController = seriesController;
		}
		void UpdateCrosshairData(bool shouldUpdateCrosshair, ICollection<RefinedSeriesUpdateInfo> seriesUpdateInfo, ICollection<RefinedSeriesPointsUpdateInfo> pointsUpdateInfo) {
			var diagram = seriesController.Diagram as IXYDiagram;
			if(diagram != null) {
				if(shouldUpdateCrosshair) {
					// A crosshair refresh replaces the passed lists with one UpdateItem entry for
					// the active refined series; the || below stops after that count of one, so
					// the null points list is not read.
					seriesUpdateInfo = new List<RefinedSeriesUpdateInfo> {
						new RefinedSeriesUpdateInfo(ChartCollectionOperation.UpdateItem, seriesController.ActiveRefinedSeries),
					};
					pointsUpdateInfo = null;
				}
				if(seriesUpdateInfo.Count > 0 || pointsUpdateInfo.Count > 0)
					diagram.UpdateCrosshairData(seriesUpdateInfo, pointsUpdateInfo);
			}
		}
		void UpdatePointsIndices() {
			foreach(var refinedSeries in seriesController.RefinedSeries)
				refinedSeries.UpdatePointsIndices();
		}
		void UpdateArgumentScale() {
			foreach(var refinedSeries in seriesController.RefinedSeries)
				refinedSeries.RecalculateArgumentScale();
		}
		public SeriesControllerChanges Execute(SeriesController.IExecutorContext context) {
			// Changes combine as flags: a heavy update with the reset-selection and animate flags
			// returns RefinedDataUpdated | ShouldResetSelectedItems | ShouldAnimateChart.
			var changes = SeriesControllerChanges.NoChanges;
			if(context.IsHeavyUpdate) {
				changes = SeriesControllerChanges.RefinedDataUpdated;
				UpdateCrosshairData(context.ShouldUpdateCrosshair, context.UpdatedSeriesInfo, context.UpdatedPointsInfo);
				if(context.ShouldUpdatePointsIndices)
					UpdatePointsIndices();
				if(context.ShouldRecalculateArgumentScale)
					UpdateArgumentScale();
				if(context.ShouldResetSelectedItems)
					changes |= SeriesControllerChanges.ShouldResetSelectedItems;
				// Measure-unit updates are reported only for XY diagrams, even when the context
				// asks for them.
				if(seriesController.Diagram is IXYDiagram && context.ShouldUpdateMeasureUnits)
					changes |= SeriesControllerChanges.ShouldUpdateMeasureUnits;
				if(context.ShouldAnimateChart)
					changes |= SeriesControllerChanges.ShouldAnimateChart;
			}
			// Runs whether or not the update is heavy, and adds no change bits.
			if(context.ShouldUpdateVisualPointIndicesOnly)
				seriesController.SeriesRepository.GroupController.CalculateFilteredIndexes();
			return changes;
		}
	}
}
