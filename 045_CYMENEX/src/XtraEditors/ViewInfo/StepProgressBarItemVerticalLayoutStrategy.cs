/*
 * Lays out a step progress bar item along a vertical bar. The indicator sits on a shared vertical
 * line, with the first content block to its left and the second to its right, and connectors leave
 * its top and bottom edges. Width combines the three widths with the indicator-to-block distance,
 * and height is the GetMaxSize of the three heights. Block and connection locations read
 * IndicatorBounds, so the indicator is placed first.
 */
using System.Drawing;
using CYMENEX.Utils.Extensions;
using CYMENEX.XtraEditors.Helpers;

namespace CYMENEX.XtraEditors.ViewInfo {
    class StepProgressBarItemVerticalLayoutStrategy : StepProgressBarItemLayoutStrategyBase {
        protected override Size CalcSizeCore(StepProgressBarItemViewInfo vi, Size firstBlockSize, Size secondBlockSize) {
            int width = StepProgressBarLayoutHelper.ApplyIndent(vi.OwnerControl.IndicatorToContentBlockDistance,
                firstBlockSize.Width, vi.IndicatorSize.Width, secondBlockSize.Width);
            int height = StepProgressBarLayoutHelper.GetMaxSize(firstBlockSize.Height, vi.IndicatorSize.Height,
                secondBlockSize.Height);
            return new Size(width, height);
        }
        protected sealed override Point CalcIndicatorLocation(StepProgressBarItemViewInfo vi) {
            // This strategy reads MaxHalfs, where the horizontal one reads MinHalfs. Item1 is the
            // offset from the item's left edge to the indicator's centre line: Bounds.X 5, Item1
            // 60 and indicator width 24 give X 53.
            int bestSizeBasedOnBlockSize = vi.Bounds.X + vi.ControlViewInfo.CompactItemsSizeInfo.MaxHalfs.Item1 - vi.IndicatorSize.Width / 2;
            return new Point(bestSizeBasedOnBlockSize, vi.Bounds.GetCenterRect(vi.IndicatorSize).Y);
        }
        protected override Point CalcFirstContentBlockLocation(StepProgressBarItemViewInfo vi) {
            // The block ends DistanceToBlock left of the indicator: Left 53, distance 8 and block
            // width 40 give X 5.
            return new Point(vi.IndicatorBounds.Left - vi.DistanceToBlock - vi.FirstBlockInfo.BestSize.Width, vi.Bounds.GetCenterRect(vi.FirstBlockInfo.BestSize).Y);
        }
        protected override Point CalcSecondContentBlockLocation(StepProgressBarItemViewInfo vi) {
            return new Point(vi.IndicatorBounds.Right + vi.DistanceToBlock, vi.Bounds.GetCenterRect(vi.SecondBlockInfo.BestSize).Y);
        }
        /// <summary>
        /// Subtracting a negative offset from Y moves the point down into the indicator.
        /// </summary>
        public override Point CalcFirstConnectionPoint(StepProgressBarItemViewInfo vi) {
            return new Point(vi.IndicatorBounds.X + vi.IndicatorBounds.Width / 2,
                vi.IndicatorBounds.Y - GetConnectorOffset(vi));
        }
        public override Point CalcSecondConnectionPoint(StepProgressBarItemViewInfo vi) {
            return new Point(vi.IndicatorBounds.X + vi.IndicatorBounds.Width / 2,
                vi.IndicatorBounds.Bottom + GetConnectorOffset(vi));
        }
        protected override int GetMinConnectorOffsetForNoneIndicator(StepProgressBarItemViewInfo vi) {
            // Lets the connector reach the indicator's vertical centre when no indicator is drawn.
            return -vi.IndicatorSize.Height / 2;
        }
        protected override int GetMaxConnectorOffset(StepProgressBarItemViewInfo vi) {
            // Height 80, indicator 24 and indent 12 give 34, which is half the free height plus
            // half the gap to the next item.
            return (vi.Bounds.Size.Height - vi.IndicatorSize.Height + vi.OwnerControl.ViewInfo.IndentBetweenItems) / 2;
        }
    }
}
