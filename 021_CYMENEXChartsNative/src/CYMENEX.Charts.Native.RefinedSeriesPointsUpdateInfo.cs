/*
 * Describes a change to a refined series's points. The operation, series and affected points are
 * set once at construction, while a SeriesActionType accumulates flags through AddActionType.
 */
namespace CYMENEX.Charts.Native {
    public class RefinedSeriesPointsUpdateInfo {
        readonly ChartCollectionOperation operation;
        readonly RefinedSeries refinedSeries;
        readonly RefinedPoint[] affectedPoints;
        /// <summary>
        /// Starts at Empty and only grows: AddActionType ORs flags in, so adding a flag twice has
        /// no further effect and no flag can be cleared.
        /// </summary>
        SeriesActionType updateType = SeriesActionType.Empty;

        public ChartCollectionOperation Operation { get { return operation; } }
        public RefinedSeries RefinedSeries { get { return refinedSeries; } }
        public RefinedPoint[] AffectedPoints { get { return affectedPoints; } }
        public SeriesActionType UpdateType { get => updateType; }

        public RefinedSeriesPointsUpdateInfo(ChartCollectionOperation operation, RefinedSeries refinedSeries, RefinedPoint[] affectedPoints) {
            this.operation = operation;
            this.refinedSeries = refinedSeries;
            // The array reference is stored, not copied, so later changes to the caller's array
            // show through AffectedPoints.
            this.affectedPoints = affectedPoints;
        }

        public void AddActionType(SeriesActionType updateType) {
            this.updateType |= updateType;
        }
    }
}
