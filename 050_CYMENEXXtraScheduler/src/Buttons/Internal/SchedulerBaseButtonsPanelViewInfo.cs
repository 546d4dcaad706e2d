/*
 * Button-panel view info that makes each button's layout info a SchedulerBaseButtonInfo, created
 * with false as its second argument.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ButtonPanel;

namespace CYMENEX.XtraScheduler.Buttons.Internal
{
    internal class SchedulerBaseButtonsPanelViewInfo : BaseButtonsPanelViewInfo
    {
        public SchedulerBaseButtonsPanelViewInfo(IButtonsPanel panel)
            : base(panel)
        {
        }

        protected override BaseButtonInfo CreateButtonInfo(IBaseButton button)
        {
            return new SchedulerBaseButtonInfo(button, false);
        }
    }
}
