/*
 * Holds one undo point: a RangesSnapshot of an X/Y axis pair taken at construction, plus the
 * PaneAxesManager that performs the undo.
 */
using CYMENEX;

namespace CYMENEX.Charts.Native
{
    public class ZoomItem
    {
        private readonly PaneAxesManager paneAxesManager;
        private readonly RangesSnapshot rangeSnapshot;

        internal PaneAxesManager PaneAxesManager { get { return paneAxesManager; } }

        public ZoomItem(IAxisData axisX, IAxisData axisY, PaneAxesManager paneAxesData)
        {
            this.paneAxesManager = paneAxesData;
            this.rangeSnapshot = new RangesSnapshot(axisX, axisY);
        }

        /// <summary>
        /// Writes the captured X and Y states back onto the visual ranges of the snapshot's axes.
        /// </summary>
        public void RestoreCachedValues()
        {
            rangeSnapshot.XRange.ApplyState(rangeSnapshot.AxisX.VisualRange);
            rangeSnapshot.YRange.ApplyState(rangeSnapshot.AxisY.VisualRange);
        }
    }
}
