/*
 * Two scheduler commands that move keyboard focus forward or back by sending Tab or Shift+Tab to
 * the owning SchedulerControl's dialog-key handling, as if the user pressed the key. Both always
 * report themselves enabled and visible, and neither has a menu caption or description string.
 */
using System.Windows.Forms;













namespace CYMENEX.XtraScheduler.Commands {
    public class MoveFocusNextCommand : SchedulerCommand {
        public MoveFocusNextCommand(ISchedulerCommandTarget target)
            : base(target) {
        }
        public override SchedulerMenuItemId MenuId { get { return (SchedulerMenuItemId)(-1); } }
        public override SchedulerCommandId Id { get { return SchedulerCommandId.MoveFocusNext; } }
        public override Localization.SchedulerStringId MenuCaptionStringId { get { return Localization.SchedulerStringId.Unknown; } }
        public override Localization.SchedulerStringId DescriptionStringId { get { return Localization.SchedulerStringId.Unknown; } }

        /// <summary>
        /// Resolved with as, so it is null when the command target's owner is not a
        /// SchedulerControl.
        /// </summary>
        SchedulerControl Scheduler { get { return InnerControl.Owner as SchedulerControl; } }
        public override void ForceExecute(Utils.Commands.ICommandUIState state) {
            // Sends Tab through the scheduler's own dialog-key processing, so focus advances
            // exactly as a Tab press inside the control would.
            Scheduler.ProcessDialogKeyInternal(Keys.Tab);
        }


        /// <summary>
        /// The state does not depend on any context; the command is offered as enabled and visible.
        /// </summary>
        protected override void UpdateUIStateCore(Utils.Commands.ICommandUIState state) {
            state.Enabled = true;
            state.Visible = true;
        }
    }
    public class MoveFocusPrevCommand : SchedulerCommand {
        public MoveFocusPrevCommand(ISchedulerCommandTarget target)
            : base(target) {
        }
        public override SchedulerMenuItemId MenuId { get { return (SchedulerMenuItemId)(-1); } }
        public override SchedulerCommandId Id { get { return SchedulerCommandId.MoveFocusPrev; } }
        public override Localization.SchedulerStringId MenuCaptionStringId { get { return Localization.SchedulerStringId.Unknown; } }
        public override Localization.SchedulerStringId DescriptionStringId { get { return Localization.SchedulerStringId.Unknown; } }

        SchedulerControl Scheduler { get { return InnerControl.Owner as SchedulerControl; } }
        public override void ForceExecute(Utils.Commands.ICommandUIState state) {
            // Shift+Tab takes the same route in reverse and moves focus to the previous tab stop.
            Scheduler.ProcessDialogKeyInternal(Keys.Shift | Keys.Tab);
            FindFocusedControl(Form.ActiveForm);
        }


        /// <summary>
        /// Descends through nested containers by ActiveControl until it reaches a control that is
        /// not a container. It returns the argument itself when that is not a container, and null
        /// when the argument is null or a container has no active control.
        /// </summary>
        static Control FindFocusedControl(Control control) {
            IContainerControl container = control as IContainerControl;
            while(container != null) {
                control = container.ActiveControl;
                container = control as IContainerControl;
            }
            return control;
        }


        protected override void UpdateUIStateCore(Utils.Commands.ICommandUIState state) {
            state.Enabled = true;
            state.Visible = true;
        }
    }
}
