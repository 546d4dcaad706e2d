/*
 * Lays out a step progress bar item along a horizontal bar. The indicator sits on a horizontal
 * line shared by all items, with the first content block above it and the second below, and
 * connectors leave the indicator's left and right edges. Width is the GetMaxSize of the three
 * parts' widths, and height combines their heights with the indicator-to-block distance. Block and
 * connection locations read IndicatorBounds, so the indicator must be placed first.
 */
using System.Drawing;
using CYMENEX.Utils.Extensions;
using CYMENEX.XtraEditors.Helpers;

namespace CYMENEX.XtraEditors.ViewInfo {
    class StepProgressBarItemHorizontalLayoutStrategy : StepProgressBarItemLayoutStrategyBase {
        protected override Size CalcSizeCore(StepProgressBarItemViewInfo vi, Size firstBlockSize, Size secondBlockSize) {
            int width = StepProgressBarLayoutHelper.GetMaxSize(firstBlockSize.Width, vi.IndicatorSize.Width,
                secondBlockSize.Width);
            int height = StepProgressBarLayoutHelper.ApplyIndent(vi.OwnerControl.IndicatorToContentBlockDistance,
                firstBlockSize.Height, vi.IndicatorSize.Height, secondBlockSize.Height);
            return new Size(width, height);
        }
        protected sealed override Point CalcIndicatorLocation(StepProgressBarItemViewInfo vi) {
            // MinHalfs.Item1 is the distance from the item's top to the indicator's centre line.
            // For example, Bounds.Y 10, Item1 40 and indicator height 20 give Y 40, which puts the
            // centre at 50.
            int bestSizeBasedOnBlockSize = vi.Bounds.Y + vi.ControlViewInfo.CompactItemsSizeInfo.MinHalfs.Item1 - vi.IndicatorSize.Height / 2;
            return new Point(vi.Bounds.GetCenterRect(vi.IndicatorSize).X, bestSizeBasedOnBlockSize);
        }
        protected override Point CalcFirstContentBlockLocation(StepProgressBarItemViewInfo vi) {
            // The block ends DistanceToBlock above the indicator: indicator Top 40, distance 8 and
            // block height 30 give Y 2.
            return new Point(vi.Bounds.GetCenterRect(vi.FirstBlockInfo.BestSize).X, vi.IndicatorBounds.Top - vi.DistanceToBlock - vi.FirstBlockInfo.BestSize.Height);
        }
        protected override Point CalcSecondContentBlockLocation(StepProgressBarItemViewInfo vi) {
            return new Point(vi.Bounds.GetCenterRect(vi.SecondBlockInfo.BestSize).X, vi.IndicatorBounds.Bottom + vi.DistanceToBlock);
        }
        /// <summary>
        /// GetConnectorOffset is never 0, and subtracting a negative offset moves the point inside
        /// the indicator.
        /// </summary>
        public override Point CalcFirstConnectionPoint(StepProgressBarItemViewInfo vi) {
            return new Point(vi.IndicatorBounds.X - GetConnectorOffset(vi),
                vi.IndicatorBounds.Y + vi.IndicatorBounds.Height / 2);
        }
        public override Point CalcSecondConnectionPoint(StepProgressBarItemViewInfo vi) {
            return new Point(vi.IndicatorBounds.Right + GetConnectorOffset(vi),
                vi.IndicatorBounds.Y + vi.IndicatorBounds.Height / 2);
        }
        protected override int GetMinConnectorOffsetForNoneIndicator(StepProgressBarItemViewInfo vi) {
            // When no indicator is drawn, an offset of -Width/2 puts the first point at the
            // indicator's centre; width 20 gives -10, so X + 10.
            return -vi.IndicatorSize.Width / 2;
        }
        protected override int GetMaxConnectorOffset(StepProgressBarItemViewInfo vi) {
            // This is half the space left beside the indicator plus half the gap to the next item:
            // width 100, indicator 20 and indent 10 give 45.
            return (vi.Bounds.Size.Width - vi.IndicatorSize.Width + vi.OwnerControl.ViewInfo.IndentBetweenItems) / 2;
        }
    }
}
