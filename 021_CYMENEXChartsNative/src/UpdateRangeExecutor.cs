/*
 * Execute runs on heavy updates, or on XY diagrams with DependentValueRange when only visual point
 * indices change. It takes a snapshot of the Y axis whole range first. It then refreshes axis data
 * and user values for all axes, deserializing ranges when asked. Ranges are updated through
 * RangeUpdateEnqueuer, with the axes of updated groups passed for reset, and filtered indexes are
 * recalculated. Finally the snapshot is compared with the new whole range.
 */
using System.Collections.Generic;
using System;
namespace CYMENEX.Charts.Native {
	/// <summary>
	/// Rebuilds axis data and ranges, and reports whether the value axis whole range moved.
	/// </summary>
	class UpdateRangeExecutor : IUpdateActionExecutor {
		readonly SeriesController seriesController;
		public UpdateRangeExecutor(SeriesController seriesController) {
			this.seriesController = seriesController;
		}
		/// <summary>
		/// Only groups whose key has axis data with a non-null whole range contribute; an axis
		/// shared by two groups is added twice.
		/// </summary>
		List<IAxisData> GetAxesForReset(IEnumerable<RefinedSeriesGroup> groupsWithChangedScaleMap) {
			var list = new List<IAxisData>();
			foreach (RefinedSeriesGroup seriesGroup in groupsWithChangedScaleMap) {
				if (seriesGroup.GroupKey.AxisData != null && seriesGroup.GroupKey.AxisData.WholeRange!=null){
					list.Add(seriesGroup.GroupKey.AxisData);
				}
			}
			return list;
		}
		void UpdateDiagramAxes(IXYDiagram diagram, bool shouldDeserializeRange) {
			if(diagram == null) return;
			var axes = diagram.AllAxes;
			UpdateAxes(axes);
			if(shouldDeserializeRange)
				DeserializeAxesRange(axes);
		}
		/// <summary>
		/// Group axis data is refreshed before each axis recalculates its user values.
		/// </summary>
		void UpdateAxes(IEnumerable<IAxisData> axes) {
			seriesController.SeriesRepository.GroupController.UpdateAxisData(axes, seriesController.InteractionManager);
			foreach(var axis in axes)
				axis.UpdateUserValues();
		}
		void DeserializeAxesRange(IEnumerable<IAxisData> axes) {
			foreach(var axis in axes)
				axis.Deserialize();
		}
		void UpdateRange(VisualRangeUpdateMode updateMode,List<IAxisData> axesForReset) {
			RangeUpdateEnqueuer.Update(seriesController.SeriesRepository.GroupController, updateMode, seriesController.Diagram as IXYDiagram, seriesController.SeriesForLegend,axesForReset);
			seriesController.SeriesRepository.GroupController.CalculateFilteredIndexes();
		}
		/// <summary>
		/// A missing diagram, Y axis or whole range gives a default MinMaxValues, which is what the
		/// before-and-after comparison then uses.
		/// </summary>
		MinMaxValues CopyValueAxisWholeRange(IXYDiagram diagram) {
			if (diagram != null && diagram.AxisY != null && diagram.AxisY.WholeRange != null) {
				return new MinMaxValues(diagram.AxisY.WholeRange);
			}
			return new MinMaxValues();
		}
		public SeriesControllerChanges Execute(SeriesController.IExecutorContext context) {
			var xydiagram = seriesController.Diagram as IXYDiagram;
			// The DependentValueRange check lets light updates still refresh ranges when only
			// visible point indices change.
			if(context.IsHeavyUpdate || (xydiagram != null && xydiagram.DependentValueRange && context.ShouldUpdateVisualPointIndicesOnly)) {
				var wholeRange = CopyValueAxisWholeRange(xydiagram);
				UpdateDiagramAxes(xydiagram, context.ShouldDeserializeRange);
				var axesForReset = GetAxesForReset(context.UpdatedGroups);
				UpdateRange(context.RangeUpdateMode, axesForReset);
				
				var wholeRangeAfterReset = CopyValueAxisWholeRange(xydiagram);
				// Only a value axis whole-range change is reported; other axes changing returns no
				// changes.
				if (!wholeRange.Equals(wholeRangeAfterReset)) { 
					return SeriesControllerChanges.ValueRangeChanged;
				}
			}
			return SeriesControllerChanges.NoChanges;
		}
	}
}
