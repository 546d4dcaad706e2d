/*
 * Raises custom draw events for the item indicators, item content blocks and connectors of a step
 * progress bar.
 */
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraEditors
{
    public interface IStepProgressBarCustomDraw
    {
        void RaiseCustomDrawItemIndicator(StepProgressBarItemIndicatorCustomDrawEventArgs args);
        void RaiseCustomDrawItemContentBlock(StepProgressBarItemContentBlockCustomDrawEventArgs args);
        void RaiseCustomDrawConnector(StepProgressBarConnectorCustomDrawEventArgs args);
    }
}
