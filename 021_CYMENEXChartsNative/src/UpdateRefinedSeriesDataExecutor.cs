/*
 * Refreshes refined series data on heavy updates. It either updates only point values of series
 * whose activity changed, or fully updates series in updated groups plus those activity-changed
 * series. Full updates touch each series at most once per run, tracked in updatedSeriesData.
 */
using System.Collections.Generic;
namespace CYMENEX.Charts.Native { 
	class UpdateRefinedSeriesDataExecutor : IUpdateActionExecutor {
		readonly HashSet<RefinedSeries> updatedSeriesData = new HashSet<RefinedSeries>();
		/// <summary>
		/// Internal arguments are refreshed before data, and only when the owning group asks for
		/// it.
		/// </summary>
		void UpdateSeriesData(IEnumerable<RefinedSeries> refinedSeries, bool shouldUpdateInternalArguments = false) {
			foreach(var series in refinedSeries) 
				if(!updatedSeriesData.Contains(series)) {
					if(shouldUpdateInternalArguments)
						series.UpdatePointsInternalArguments();
					series.UpdateData();
					updatedSeriesData.Add(series);
				}
		}
		/// <summary>
		/// The set is not cleared on this path, so series that got a full update in the previous
		/// run are skipped here.
		/// </summary>
		void UpdateSeriesPointsValues(IEnumerable<RefinedSeries> refinedSeries) {
			foreach(var series in refinedSeries) 
				if(!updatedSeriesData.Contains(series))
					series.UpdatePointsValues();
		}
		public SeriesControllerChanges Execute(SeriesController.IExecutorContext context) {
			if(context.IsHeavyUpdate) {
				if(context.ShouldUpdatePointsValuesOnly) UpdateSeriesPointsValues(context.ActiveChangedSeries);
				else {
					updatedSeriesData.Clear();
					foreach(var group in context.UpdatedGroups) UpdateSeriesData(group.RefinedSeries, group.ShouldUpdateInternalArguments);
					UpdateSeriesData(context.ActiveChangedSeries);
					// Measure units are requested only when at least one series got a full data
					// update.
					if(updatedSeriesData.Count > 0)
						return SeriesControllerChanges.ShouldUpdateMeasureUnits;
				}
			}
			return SeriesControllerChanges.NoChanges;
		}
	}
}
