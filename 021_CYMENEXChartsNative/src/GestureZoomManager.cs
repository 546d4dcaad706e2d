/*
 * Drives a zoom gesture from fixed starting bounds: the constructor reads the primary X and Y
 * visual ranges once, and each Zoom call converts those stored bounds back to internal values and
 * hands them, with the gesture center and percentages, to the pane's PaneAxesManager.
 */
using CYMENEX;
using CYMENEX.Utils;

namespace CYMENEX.Charts.Native
{
    public class GestureZoomManager
    {
        private readonly double refinedMinX;
        private readonly double refinedMaxX;
        private readonly double refinedMinY;
        private readonly double refinedMaxY;
        private readonly PaneAxesContainer axisContainer;

        #region static
        public static GestureZoomManager Initialize(PaneAxesContainer axisContainer)
        {
            return new GestureZoomManager(axisContainer);
        }
        #endregion

        /// <summary>
        /// Stores the bounds in refined form via each axis's AxisScaleTypeMap; the fields are
        /// readonly, so later changes to VisualRange never alter them.
        /// </summary>
        private GestureZoomManager(PaneAxesContainer axisContainer)
        {
            this.axisContainer = axisContainer;
            refinedMinX = axisContainer.PrimaryAxisX.AxisScaleTypeMap.InternalToRefined(axisContainer.PrimaryAxisX.VisualRange.Min);
            refinedMaxX = axisContainer.PrimaryAxisX.AxisScaleTypeMap.InternalToRefined(axisContainer.PrimaryAxisX.VisualRange.Max);
            refinedMinY = axisContainer.PrimaryAxisY.AxisScaleTypeMap.InternalToRefined(axisContainer.PrimaryAxisY.VisualRange.Min);
            refinedMaxY = axisContainer.PrimaryAxisY.AxisScaleTypeMap.InternalToRefined(axisContainer.PrimaryAxisY.VisualRange.Max);
        }

        /// <summary>
        /// Every call passes the same construction-time bounds; only center and the percentages
        /// vary, and both the zooming and navigation kinds are Gesture.
        /// </summary>
        public void Zoom(DXPoint center, double xZoomPercent, double yZoomPercent,
            bool dependentValueRange)
        {
            double minX = axisContainer.PrimaryAxisX.AxisScaleTypeMap.RefinedToInternal(refinedMinX);
            double maxX = axisContainer.PrimaryAxisX.AxisScaleTypeMap.RefinedToInternal(refinedMaxX);
            double minY = axisContainer.PrimaryAxisY.AxisScaleTypeMap.RefinedToInternal(refinedMinY);
            double maxY = axisContainer.PrimaryAxisY.AxisScaleTypeMap.RefinedToInternal(refinedMaxY);

            PaneAxesManager paneAxesData = axisContainer.GetManager();
            paneAxesData.ZoomGesture(center, minX, maxX, minY, maxY, xZoomPercent, yZoomPercent, ZoomingKind.Gesture, NavigationType.Gesture, dependentValueRange);
        }
    }
}
