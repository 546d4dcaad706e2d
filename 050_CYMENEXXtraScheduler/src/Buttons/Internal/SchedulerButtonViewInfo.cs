/*
 * Hit-testable view info tied to one scheduler button. It routes a click first to the control's
 * button-click event and, when that is not raised, to the button's default command.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ButtonPanel;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Buttons.Internal
{
    internal class SchedulerButtonViewInfo : SelectableIntervalViewInfo
    {
        readonly BaseButton button;

        public SchedulerButtonViewInfo(BaseButton button)
        {
            this.button = button;
        }

        protected internal BaseButton Button => button;

        public override SchedulerHitTest HitTestType => SchedulerHitTest.SchedulerButton;

        public void ProcessClick(SchedulerControl schedulerControl)
        {
            var eventRaised = schedulerControl.RaiseSchedulerButtonClick(this);
            if (eventRaised)
            {
                return;
            }

            var defaultButton = Button as DefaultSchedulerButton;

            // Buttons that are not DefaultSchedulerButton do nothing here when the event was not
            // raised.
            defaultButton?.ExecuteCommand(schedulerControl.InnerControl);
        }
    }
}
