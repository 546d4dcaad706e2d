/*
 * Defines hit-test results for a step progress bar, plus three internal layout contracts. The
 * bar-level strategy sizes the item area and places each item relative to the bounds of the item
 * before it. The item-level strategy computes an item's indicator, two content blocks and two
 * connection points. The sizes calculator produces size info for all items in either fixed or
 * compact form.
 */
using System.Drawing;

namespace CYMENEX.XtraEditors.ViewInfo
{
    public enum StepProgressBarHitTest {
        None,
        Item,
        Indicator,
        ContentBlock,
        Caption,
        Description,
        Image
    }

    internal interface IStepProgressBarItemLayoutStrategy  {
        Size CalcBestSize(StepProgressBarItemViewInfo vi);
        Size CalcMinSize(StepProgressBarItemViewInfo vi);
        Rectangle CalcIndicatorBounds(StepProgressBarItemViewInfo vi);
        Rectangle CalcFirstContentBlockBounds(StepProgressBarItemViewInfo vi);
        Rectangle CalcSecondContentBlockBounds(StepProgressBarItemViewInfo vi);
        Point CalcFirstConnectionPoint(StepProgressBarItemViewInfo vi);
        Point CalcSecondConnectionPoint(StepProgressBarItemViewInfo vi);
    }
  
    internal interface IStepProgressBarItemsSizeCalculator {
        StepProgressBarItemsSizeInfo CalculateFixedInfo(StepProgressBarViewInfo vi);
        StepProgressBarItemsSizeInfo CalculateCompactInfo(StepProgressBarViewInfo vi);
    }

    internal interface IStepProgressBarLayoutStrategy {
        Size CalcFixedItemMaxSize(StepProgressBarViewInfo vi);
        Size CalcCompactItemMaxSize(StepProgressBarViewInfo vi);
        Rectangle CalcItemsContentRect(StepProgressBarViewInfo vi);
        /// <summary>
        /// Positions the current item from the previous item's bounds and the current size, so
        /// items must be laid out in order.
        /// </summary>
        Point GetItemLocation(StepProgressBarViewInfo vi, Rectangle prevItemBounds, Size currentItemSize);
        Size CalcBestSize(StepProgressBarViewInfo stepProgressBarViewInfo);
        /// <summary>
        /// Measures the total run of items using the bounds of the last item.
        /// </summary>
        int GetItemsLength(StepProgressBarViewInfo vi, Rectangle lastItemBounds);
        int GetLength(Size size);
        /// <summary>
        /// Each item's progress connection point is derived from the previous point, chaining along
        /// the items.
        /// </summary>
        Point CalcProgressConnectionPoint(Point prevConnectionPoint, StepProgressBarItemViewInfo itemVi);
        Size GetConnectorShadowBitmapSize(StepProgressBarViewInfo stepProgressBarViewInfo);
        /// <summary>
        /// Connector bounds are computed between the previous and current connection points.
        /// </summary>
        Rectangle GetConnectorRect(StepProgressBarViewInfo vi, Point prevPoint, Point currentPoint);
        Point GetFirstConnectionLinePoint(Point prevPoint, Point currentPoint);
        Point GetSecondConnectionLinePoint(Point prevPoint, Point currentPoint);
    }
}
