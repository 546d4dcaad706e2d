/*
 * Contract for computing the smallest absolute value and the min/max values over refined series,
 * given a filtering range and indicators.
 */
using System.Collections.Generic;
using CYMENEX.Charts.Native;

namespace CYMENEX.Charts.ChartData {
    public interface IMinMaxValuesCalculator {
        double GetMinAbsValue(ICollection<RefinedSeries> seriesCollection);
        MinMaxValues GetMinMaxValues(ICollection<RefinedSeries> seriesCollection, IMinMaxValues rangeForFiltering, List<IAffectsAxisRange> indicators);
    }
}
