/*
 * Provides the shared skeleton for item layout strategies. The public Calc...Bounds methods pair a
 * location from the subclass with a size read from the view info. CalcBestSize and CalcMinSize
 * feed either best or minimum content block sizes into the same CalcSizeCore. GetConnectorOffset
 * clamps the configured offset between limits each subclass supplies, and the subclasses use it to
 * place connection points.
 */
using System;
using System.Drawing;
using System.Linq;
using CYMENEX.Utils.Extensions;
using CYMENEX.XtraEditors.Helpers;

namespace CYMENEX.XtraEditors.ViewInfo {
    abstract class StepProgressBarItemLayoutStrategyBase : IStepProgressBarItemLayoutStrategy {
        public Rectangle CalcIndicatorBounds(StepProgressBarItemViewInfo vi) {
            Rectangle result = Rectangle.Empty;
            // The size comes from vi.IndicatorSize, so a best-size or min-size pass must have
            // computed it before bounds are placed.
            result.Size = vi.IndicatorSize;
            result.Location = CalcIndicatorLocation(vi);
            return result;
        }
        public Rectangle CalcFirstContentBlockBounds(StepProgressBarItemViewInfo vi) {
            return new Rectangle(CalcFirstContentBlockLocation(vi), vi.FirstBlockInfo.BestSize);
        }
        public Rectangle CalcSecondContentBlockBounds(StepProgressBarItemViewInfo vi) {
            return new Rectangle(CalcSecondContentBlockLocation(vi), vi.SecondBlockInfo.BestSize);
        }
        /// <summary>
        /// Clamps Options.ConnectorOffset from below at 0, or at the subclass's negative minimum
        /// when the indicator draw mode is None, then from above at GetMaxConnectorOffset. A result
        /// of 0 becomes -1. For example, offset -5 with a drawn indicator clamps to 0 and returns
        /// -1, one pixel inside the indicator. Offset -30 with IndicatorDrawMode.None and indicator
        /// width 20 gives -10.
        /// </summary>
        protected int GetConnectorOffset(StepProgressBarItemViewInfo vi) {
            int result = Math.Max(vi.Options.ConnectorOffset,
                vi.IndicatorDrawMode == IndicatorDrawMode.None ? GetMinConnectorOffsetForNoneIndicator(vi):0);
            result = Math.Min(result, GetMaxConnectorOffset(vi));
            if(result != 0) {
                return result;
            }
            return -1;
        }
        protected abstract Size CalcSizeCore(StepProgressBarItemViewInfo vi, Size firstBlockSize, Size secondBlockSize);
        protected abstract Point CalcIndicatorLocation(StepProgressBarItemViewInfo vi);
        protected abstract Point CalcFirstContentBlockLocation(StepProgressBarItemViewInfo vi);
        protected abstract Point CalcSecondContentBlockLocation(StepProgressBarItemViewInfo vi);
        public Size CalcBestSize(StepProgressBarItemViewInfo vi) {
            return CalcSizeCore(vi, vi.FirstBlockInfo.BestSize, vi.SecondBlockInfo.BestSize);
        }

        /// <summary>
        /// Uses the blocks' minimum sizes in place of their best sizes, with the same size rule as
        /// CalcBestSize.
        /// </summary>
        public Size CalcMinSize(StepProgressBarItemViewInfo vi) {
            return CalcSizeCore(vi, vi.FirstBlockInfo.CalcMinSize(false), vi.SecondBlockInfo.CalcMinSize(false));
        }

        public abstract Point CalcFirstConnectionPoint(StepProgressBarItemViewInfo vi);
        public abstract Point CalcSecondConnectionPoint(StepProgressBarItemViewInfo vi);
        protected abstract int GetMinConnectorOffsetForNoneIndicator(StepProgressBarItemViewInfo vi);
        protected abstract int GetMaxConnectorOffset(StepProgressBarItemViewInfo vi);
    }
}
