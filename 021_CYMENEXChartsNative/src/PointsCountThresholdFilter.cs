/*
 * Reduces a surface series' points by clustering them onto a grid sized by the view's threshold
 * points count. Update compares the view's mode and threshold with the values it last stored,
 * toggles the filter or clears the cache when they change, and reports whether recomputation is
 * needed. Recalculate then uses those stored values to pick a calculator and caches its result for
 * GetCachedPoints.
 */
using System.Collections.Generic;
namespace CYMENEX.Charts.Native {
    public class PointsCountThresholdFilter : PointsFilter {
        /// <summary>
        /// Result of the last Recalculate; null after ClearCache.
        /// </summary>
        IList<RefinedPoint> filteredPoints;
        /// <summary>
        /// Mode snapshot taken by Update while enabled; Recalculate reads this and the stored
        /// threshold rather than the view.
        /// </summary>
        SurfaceDataSourceMode dataMode;
        int thresholdPointsCount;
        ISurfaceSeriesView SurfaceView { get { return RefinedSeries.SeriesView as ISurfaceSeriesView; } }
        public PointsCountThresholdFilter(RefinedSeries refinedSeries) : base(refinedSeries) { }
        bool IsEnabled() {
            // Disabled without a surface view, for a negative threshold, in Matrix mode, or in
            // Grid mode with a threshold of zero; Triangulation stays enabled at zero.
            if(SurfaceView == null
                || SurfaceView.ThresholdPointsCount < 0
                || (SurfaceView.DataMode == SurfaceDataSourceMode.Matrix)
                || (SurfaceView.DataMode == SurfaceDataSourceMode.Grid && SurfaceView.ThresholdPointsCount == 0))
                return false;
            return true;
        }
        GridPointsCalculatorBase CreateGridPointsCalculator() {
            GridClusterPointsFactory factory = new GridClusterPointsFactory(RefinedSeries, AxisDataX.AxisScaleTypeMap, AxisDataY.AxisScaleTypeMap);
            switch (dataMode) {
                case SurfaceDataSourceMode.Grid: return new StrictPointsCalculator(factory);
                case SurfaceDataSourceMode.Triangulation: return new SimpleGridPointsCalculator(factory);
                default: return null;
            }
        }
        void ProvideGridSizeToSurfaceView(GridPointsCalculatorBase gridCalculator) {
           if(gridCalculator is StrictPointsCalculator strictCalculator) {
                SurfaceView.DimensionX = strictCalculator.GridSizeX;
                SurfaceView.DimensionY = strictCalculator.GridSizeY;
            }
        }
        protected override IList<RefinedPoint> Recalculate(IList<RefinedPoint> initialPoints) {
            // Null or empty input is passed through and cached unchanged, without creating a
            // calculator.
            if(initialPoints == null || initialPoints.Count == 0) {
                filteredPoints = initialPoints;
                return filteredPoints;
            }
            GridPointsCalculatorBase gridPointsCalculator = CreateGridPointsCalculator();
            filteredPoints = gridPointsCalculator.Calculate(initialPoints, thresholdPointsCount);
            // The strict calculator's grid size leaves out rows and columns that received no
            // points, so it is read only after Calculate.
            ProvideGridSizeToSurfaceView(gridPointsCalculator);
            return filteredPoints;
        }
        protected override IList<RefinedPoint> GetCachedPoints() {
            return filteredPoints;
        }
        public override void ClearCache() {
            filteredPoints = null;
        }
        public override bool Update() {
            bool needEvaluateInitialArgument = false;
            if(Enable != IsEnabled()) {
                Enable = IsEnabled();
                needEvaluateInitialArgument = true;
                ClearCache();
            } else if(Enable && (dataMode != SurfaceView.DataMode || thresholdPointsCount != SurfaceView.ThresholdPointsCount)) {
                    needEvaluateInitialArgument = true;
                    ClearCache();
            }
            if(Enable) {
                dataMode = SurfaceView.DataMode;
                thresholdPointsCount = SurfaceView.ThresholdPointsCount;
            }
            return needEvaluateInitialArgument;
        }
        public override PointsFilterUpdateInfo Update(PointsFilterUpdateInfo updateInfo) {
            return null;
        }
    }
}
