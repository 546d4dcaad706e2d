/*
 * Stateful button panel that takes its right-to-left layout from the constructor and uses
 * SchedulerBaseButtonsPanelViewInfo, so its buttons get scheduler-specific layout infos.
 */
using CYMENEX.XtraEditors.ButtonPanel;

namespace CYMENEX.XtraScheduler.Buttons.Internal
{
    internal class SchedulerBaseButtonsPanelWithState : BaseButtonsPanelWithState
    {
        public SchedulerBaseButtonsPanelWithState(IButtonsPanelOwner owner, bool rightToLeft)
            : base(owner)
        {
            RightToLeft = rightToLeft;
        }

        protected override IButtonsPanelViewInfo CreateViewInfo()
        {
            return new SchedulerBaseButtonsPanelViewInfo(this);
        }
    }
}
