/*
 * Collects argument information across a group's refined series: RefinedSeriesGroupByArgument2
 * computes value ranges from each point's ArgumentY and routes scale type and qualitative mapping
 * to the series' second-argument members. SeriesGroupArgumentIntervalsContainer caches the union
 * of the group's date-time argument intervals without gaps. That cache exists only while the
 * group's axis uses a non-continuous date-time scale that skips ranges without points. Callers
 * read it through GetArgumentsWithoutGaps, which rebuilds it when that setting or the measure unit
 * changes; Invalidate clears it.
 */
namespace CYMENEX.Charts.Native {
	using System;
	using System.Collections.Generic;
    using System.Linq;
	using CYMENEX.Data;
	using CYMENEX.Utils;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// A grouped series container that groups refined series by their second argument.
	/// </summary>
	public class RefinedSeriesGroupByArgument2 : RefinedSeriesGroupByArgument {

		/// <summary>
		/// Initializes a new instance of the <see cref="RefinedSeriesGroupByArgument2"/> class.
		/// </summary>
		/// <param name="groupKey">The group key.</param>
		internal RefinedSeriesGroupByArgument2(RefinedSeriesGroupKey groupKey)
			: base(groupKey, null) {
		}

		/// <summary>
		/// Scans every point of every series, active or not, ignoring invalid ArgumentY values; if
		/// no point qualifies, the result keeps double.MaxValue as minimum and double.MinValue as
		/// maximum.
		/// </summary>
		internal override MinMaxValues GetMinMaxRefined() {
            double minY = double.MaxValue;
            double maxY = double.MinValue;

			foreach (RefinedSeries series in RefinedSeries) {
				foreach (RefinedPoint point in series.Points) {
					if (!GeometricUtils.IsValidDouble(point.ArgumentY)) continue;
					if (point.ArgumentY < minY)
						minY = point.ArgumentY;
					if (point.ArgumentY > maxY)
						maxY = point.ArgumentY;
				}
			}

            return new MinMaxValues(minY, maxY);
		}

        /// <summary>
        /// Unlike GetMinMaxRefined, only active series and their FinalPoints count; infinite
        /// ArgumentY values are skipped and the rest are folded into a range that starts empty.
        /// </summary>
        internal override MinMaxValues GetMinMaxValuesFromSeries(IMinMaxValues rangeForFiltering, ICollection<RefinedSeries> seriesForFiltering) {
            ICollection<RefinedSeries> seriesCollection = RefinedSeries;

            MinMaxValues minMaxValues = MinMaxValues.Empty;
            foreach (RefinedSeries series in seriesCollection) {
                if (!series.ActualIsActive) continue;
                    foreach (RefinedPoint point in series.FinalPoints) {
                        if (double.IsInfinity(point.ArgumentY)) continue;
                        minMaxValues.Union(point.ArgumentY);
                    }
            }
            return minMaxValues;
        }

		protected internal override ActualScaleTypeCore GetScaleType(RefinedSeries series) {
			return series.ArgumentScaleType2;
		}

		/// <summary>
		/// Fills the qualitative map from each series' second argument, matching GetScaleType's use
		/// of ArgumentScaleType2.
		/// </summary>
		protected override void ProcessPoints(RefinedSeries series, AxisQualitativeMap qualitativeMap) {
			series.PopulateArgument2AxisScaleMap(qualitativeMap);
		}

	}
    
	/// <summary>
	/// A helper class to parse unique arguments from all series of a group.
	/// </summary>
    public class SeriesGroupArgumentIntervalsContainer {
        readonly RefinedSeriesGroup owner;
        /// <summary>
        /// Null whenever the union is not available; each Recalculate starts by resetting it.
        /// </summary>
        List<DoubleLimits> argumentsWithoutGaps;
        bool isCalculated;
        DateTimeMeasureUnitNative currentMeasureUnit;
        int currentMeasureUnitMultiplier;
        /// <summary>
        /// Set by a successful Recalculate and cleared by the first read of
        /// ShouldUpdateDependentData.
        /// </summary>
        bool shouldUpdateDependentData;

		/// <summary>
		/// Gets a value indicating whether should update dependent data.
		/// </summary>
		/// <value><c>true</c> if it should update dependent data; otherwise, <c>false</c>.</value>
		public bool ShouldUpdateDependentData {
            // Reading consumes the flag, so only the first read after a successful recalculation
            // returns true.
            get {
                bool result = shouldUpdateDependentData;
                shouldUpdateDependentData = false;
                return result;
            }
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="SeriesGroupArgumentIntervalsContainer"/> class.
		/// </summary>
		/// <param name="group">The series group.</param>
		public SeriesGroupArgumentIntervalsContainer(RefinedSeriesGroup group) {
            owner = group;
        }

		/// <summary>
		/// Recalculates unique arguments of the series group.
		/// </summary>
		/// <param name="measureUnit">The value measureUnit.</param>
		/// <param name="measureUnitMultiplier">The measure unit multiplier.</param>
		void Recalculate(DateTimeMeasureUnitNative measureUnit, int measureUnitMultiplier) {
            // State is reset before any early return, so a failed or skipped calculation leaves
            // the cache null with isCalculated false.
            isCalculated = false;
            argumentsWithoutGaps = null;
            currentMeasureUnit = measureUnit;
            currentMeasureUnitMultiplier = measureUnitMultiplier;
            if (owner.RefinedSeries.Count == 0 || !GetDateTimeSkipRangesWithoutPoints())
                return;
            List<List<DoubleLimits>> measureUnitsCollection = new List<List<DoubleLimits>>();
            foreach (RefinedSeries series in owner.RefinedSeries) {
                if (series.Points.Count == 0)
					continue;
                ArgumentsWithoutGapsInfo info = series.ArgumentsWithoutGaps;
                // A single series that has points but lacks interval data, or whose map's measure
                // unit or multiplier differs from the requested ones, cancels the whole union;
                // series with no points are ignored.
                if (info == null || info.ArgumentsWithoutGaps == null || info.ArgumentsWithoutGaps.Count == 0)
					return;
                AxisDateTimeMap dateTimeMap = info.ScaleTypeMap as AxisDateTimeMap;
                if (dateTimeMap == null || dateTimeMap.MeasureUnit != measureUnit || dateTimeMap.MeasureUnitMultiplier != measureUnitMultiplier)
					return;
                measureUnitsCollection.Add(info.ArgumentsWithoutGaps);
            }
            // For example, per-series intervals [1,3] and [2,5] would be merged into the group's
            // combined intervals.
            argumentsWithoutGaps = LimitsCalculator.CalculateUnion(measureUnitsCollection).UnionResult;
            shouldUpdateDependentData = isCalculated = argumentsWithoutGaps != null;
        }

        bool GetDateTimeSkipRangesWithoutPoints() {
            IAxisData data = owner.GroupKey.AxisData;
            return data != null && data.AxisScaleTypeMap != null &&
                data.AxisScaleTypeMap.ScaleType == ActualScaleTypeCore.DateTime &&
                data.DateTimeScaleOptions.ScaleMode != ScaleModeNative.Continuous &&
                data.DateTimeScaleOptions.SkipRangesWithoutPoints;
        }

        /// <summary>
        /// With skip mode on, a missing map, a map without SkipGaps, or a changed measure unit or
        /// multiplier forces a rebuild; with skip mode off, a still-cached result must be cleared,
        /// which Recalculate does by returning early.
        /// </summary>
        public bool NeedRecreate(DateTimeMeasureUnitNative measureUnit, int measureUnitMultiplier) {
            if (GetDateTimeSkipRangesWithoutPoints()) {
                AxisScaleTypeMap map = owner.GroupKey.AxisData?.AxisScaleTypeMap;
                return map == null || !map.SkipGaps || currentMeasureUnit != measureUnit ||
                    currentMeasureUnitMultiplier != measureUnitMultiplier;
            }
            return isCalculated;
        }

        public bool NeedRecalculate() {
            // True when skip mode and the cache disagree, so while skip mode is on and calculation
            // keeps failing, each GetArgumentsWithoutGaps call retries it.
            return GetDateTimeSkipRangesWithoutPoints() != isCalculated;
        }

        public List<DoubleLimits> GetArgumentsWithoutGaps(DateTimeMeasureUnitNative measureUnit, int measureUnitMultiplier) {
            // May return null when skip mode is off or any series cannot supply matching
            // intervals.
            if (NeedRecalculate() || NeedRecreate(measureUnit, measureUnitMultiplier))
                Recalculate(measureUnit, measureUnitMultiplier);
            return argumentsWithoutGaps;
        }
        /// <summary>
        /// Leaves the measure unit fields untouched; the next GetArgumentsWithoutGaps call sees
        /// isCalculated false and rebuilds if skip mode is on.
        /// </summary>
        public void Invalidate() {
            isCalculated = false;
            argumentsWithoutGaps = null;
        }
    }
}
