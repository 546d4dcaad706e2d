/*
 * Hit-test view info for a single context item; it reports ContextItem as its hit type.
 */
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Native
{
    public class SchedulerContextItemViewInfo : SelectableIntervalViewInfo
    {
        public override SchedulerHitTest HitTestType => SchedulerHitTest.ContextItem;

        /// <summary>
        /// The item's tooltip flag and text are read once, here in the constructor.
        /// </summary>
        public SchedulerContextItemViewInfo(ContextItemViewInfo contextButtonViewInfo)
        {
            ContextItem button = contextButtonViewInfo.Item;
            ShouldShowToolTip = button.ShowToolTips;
            ToolTipText = button.ToolTip;
        }
    }
}
