/*
 * Pairs a collection operation with the list of refined series it affects; both are set once, and
 * the list is kept as passed, so later changes to it stay visible.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class RefinedSeriesUpdateInfo {
        readonly ChartCollectionOperation operation;
        readonly IList<RefinedSeries> refinedSeries;

        public ChartCollectionOperation Operation { get { return operation; } }
        public IList<RefinedSeries> RefinedSeries { get { return refinedSeries; } }

        public RefinedSeriesUpdateInfo(ChartCollectionOperation operation, IList<RefinedSeries> refinedSeries) {
            this.operation = operation;
            this.refinedSeries = refinedSeries;
        }
    }
}
