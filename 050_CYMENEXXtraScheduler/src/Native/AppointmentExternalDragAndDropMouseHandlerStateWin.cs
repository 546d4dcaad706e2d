/*
 * Windows Forms version of the external drag-and-drop mouse state. For the length of a drag it
 * forces the scheduler's active view into synchronous mode, and after the drag it clears that
 * forced mode. Each hook runs the base step first and stops there when no view is active.
 */
using System.Windows.Forms;


namespace CYMENEX.XtraScheduler.Native
{
    public class AppointmentExternalDragAndDropMouseHandlerStateWin : AppointmentExternalDragAndDropMouseHandlerState {
        public AppointmentExternalDragAndDropMouseHandlerStateWin(DragEventArgs dragEventArgs, SchedulerMouseHandler mouseHandler, ISchedulerHitInfo hitInfo)
            : base(dragEventArgs, mouseHandler, hitInfo) {
        }
        /// <summary>
        /// Casts the base control's owner to the Windows Forms scheduler; an owner of any other
        /// type throws InvalidCastException.
        /// </summary>
        SchedulerControl WinControl { get { return (SchedulerControl)Control.Owner; } }
        protected override void PrepareControlForDrag() {
            base.PrepareControlForDrag();
            Internal.IViewAsyncSupport view = WinControl.ActiveView;
            if (view == null)
                return;
            view.ForceSyncMode(SchedulerAsyncMode.Sync);
        }
        protected override void PrepareControlAfterDrag() {
            base.PrepareControlAfterDrag();
            Internal.IViewAsyncSupport view = WinControl.ActiveView;
            if (view == null)
                return;
            view.ResetForceSyncMode();
        }
    }
}
