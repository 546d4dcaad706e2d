/*
 * Keeps series interaction data and indicators in step with a heavy update. Execute collects the
 * refined series whose interaction must be recalculated: those from updated series, from point
 * changes, and from updated groups, or every active series in design mode. It adds or removes
 * series whose activity flipped. It then recalculates, refreshes series-group containers and
 * applies view data, in that order. Indicators are refreshed last, and ShouldUpdateMeasureUnits is
 * returned when any series changed activity or was recalculated.
 */
using System;
using System.Collections.Generic;
namespace CYMENEX.Charts.Native {
	class InteractionExecutor : IUpdateActionExecutor {
		readonly SeriesController seriesController;
		public InteractionExecutor(SeriesController seriesController) {
			this.seriesController = seriesController;
		}
		void UpdateSeriesGroupsInteraction() {
			foreach(var container in seriesController.SeriesRepository.InteractionManager.SeriesGroupsInteractionContainers)
				container.Recalculate();
		}
		void ApplySeriesInteractionData() {
			foreach(var container in seriesController.SeriesRepository.InteractionManager.InteractionContainers)
				container.ApplySeriesViewData();
		}
		/// <summary>
		/// With shouldUpdateIndicators set, the given lists are replaced by one Reset for the
		/// legend series and an empty points list, which forces a refresh of every legend series.
		/// </summary>
		void UpdateIndicators(bool shouldUpdateIndicators, ICollection<RefinedSeriesUpdateInfo> updatesSeriesInfo, ICollection<RefinedSeriesPointsUpdateInfo> updatedPointsInfo) {
			var indicatorsCalculator = seriesController.Diagram as IIndicatorCalculator;
			if(indicatorsCalculator != null) {
				if(shouldUpdateIndicators) {
					updatesSeriesInfo = new List<RefinedSeriesUpdateInfo>() {
						new RefinedSeriesUpdateInfo(ChartCollectionOperation.Reset, seriesController.SeriesForLegend),
					};
					updatedPointsInfo = new List<RefinedSeriesPointsUpdateInfo>();
				}
				if(updatesSeriesInfo.Count != 0 || updatedPointsInfo.Count != 0) {
					// Point changes are grouped per refined series so each series gets one
					// UpdateSeriesIndicators call; three point infos on series A and one on B give
					// two calls.
					var updatedPoints = new Dictionary<RefinedSeries, List<RefinedSeriesPointsUpdateInfo>>();
					foreach(var pointInfo in updatedPointsInfo) {
						var refinedSeries = pointInfo.RefinedSeries;
						if(!updatedPoints.ContainsKey(refinedSeries))
							updatedPoints.Add(refinedSeries, new List<RefinedSeriesPointsUpdateInfo>());
						updatedPoints[refinedSeries].Add(pointInfo);
					}
					// Any series-level change invalidates indicators for all legend series before
					// the per-series updates run.
					if(updatesSeriesInfo.Count > 0)
						indicatorsCalculator.Invalidate(seriesController.SeriesForLegend);
					foreach(var seriesInfo in updatesSeriesInfo) {
						// Reset, InsertItem and UpdateItem update each listed series with a null
						// points list; RemoveItem and other operations trigger no per-series call.
						switch(seriesInfo.Operation) {
							case ChartCollectionOperation.Reset:
							case ChartCollectionOperation.InsertItem:
							case ChartCollectionOperation.UpdateItem:
								foreach(var refinedSeries in seriesInfo.RefinedSeries)
									indicatorsCalculator.UpdateSeriesIndicators(refinedSeries, null);
								break;
						}
					}
					foreach(var item in updatedPoints) {
						indicatorsCalculator.UpdateSeriesIndicators(item.Key, item.Value);
					}
				}
			}
		}
		public SeriesControllerChanges Execute(SeriesController.IExecutorContext context) {
			if(context.IsHeavyUpdate) {
				if(context.ShouldUpdateSeriesGroupsInteractionKeys)
					seriesController.SeriesRepository.InteractionManager.UpdateSeriesGroupsKeys();
				var refinedSeriesForRecalculate = new HashSet<RefinedSeries>(context.UpdatedSeries);
				// Points on a null or inactive series are skipped. Change types that need
				// interaction rework mark their series for recalculation; the rest are patched
				// through UpdatePoints.
				foreach(var pointInfo in context.UpdatedPointsInfo)
					if(pointInfo.RefinedSeries != null && pointInfo.RefinedSeries.ActualIsActive) {
						if(ActionTypeHelper.ShouldUpdateInteraction(pointInfo.UpdateType))
							refinedSeriesForRecalculate.Add(pointInfo.RefinedSeries);
						else seriesController.SeriesRepository.InteractionManager.UpdatePoints(pointInfo);
					}
				// Series whose activity flipped are added or removed directly, and the loops below
				// do not add them to the recalculation set.
				foreach(var refinedSeries in context.ActiveChangedSeries) {
					if(!refinedSeries.ActualIsActive)
						seriesController.SeriesRepository.InteractionManager.RemoveSeries(refinedSeries);
					else seriesController.SeriesRepository.InteractionManager.AddSeries(refinedSeries);
				}
				// In design mode every active series is recalculated, not only the series in
				// updated groups.
				if(seriesController.DataContainer.DesignMode) {
					foreach(var refinedSeries in seriesController.SeriesRepository.ActiveRefinedSeries)
						if(!context.ActiveChangedSeries.Contains(refinedSeries))
							refinedSeriesForRecalculate.Add(refinedSeries);
				}
				else {
					foreach(var group in context.UpdatedGroups) {
						foreach(var refinedSeries in group.RefinedSeries)
							if(!context.ActiveChangedSeries.Contains(refinedSeries))
								refinedSeriesForRecalculate.Add(refinedSeries);
					}
				}
				var shouldRecalculateInteraction = refinedSeriesForRecalculate.Count > 0;
				// The non-short-circuit | evaluates all operands. Group containers refresh when
				// asked, when anything is recalculated, or when activity changed.
				var shouldUpdateGroupsInteraction = context.ShouldUpdateSeriesGroupsInteraction | shouldRecalculateInteraction | context.ActiveChangedSeries.Count > 0;
				if(shouldRecalculateInteraction)
					seriesController.SeriesRepository.InteractionManager.RecalculateFor(refinedSeriesForRecalculate);
				if(shouldUpdateGroupsInteraction)
					UpdateSeriesGroupsInteraction();
				// View data is also applied for point-only changes that needed no recalculation.
				if(shouldUpdateGroupsInteraction || context.UpdatedPointsInfo.Count > 0)
					ApplySeriesInteractionData();
				UpdateIndicators(context.ShouldUpdateIndicators, context.UpdatedSeriesInfo, context.UpdatedPointsInfo);
				if(context.ActiveChangedSeries.Count > 0 || shouldRecalculateInteraction)
					return SeriesControllerChanges.ShouldUpdateMeasureUnits;
			}
			return SeriesControllerChanges.NoChanges;
		}
	}
}
