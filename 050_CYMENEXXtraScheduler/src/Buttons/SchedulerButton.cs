/*
 * Base panel button for the scheduler. Each instance creates its own view info on construction,
 * and ButtonsBuilder later sets the panel it belongs to.
 */
using CYMENEX.XtraEditors.ButtonPanel;
using CYMENEX.XtraScheduler.Buttons.Internal;

namespace CYMENEX.XtraScheduler.Buttons
{
    public class SchedulerButton : BaseButton
    {
        public SchedulerButton()
        {
            ButtonInfo = CreateButtonInfo();
        }

        internal SchedulerButtonViewInfo ButtonInfo { get; set; }

        internal IButtonsPanel ButtonsPanel { get; set; }

        SchedulerButtonViewInfo CreateButtonInfo()
        {
            return new SchedulerButtonViewInfo(this);
        }
    }
}
