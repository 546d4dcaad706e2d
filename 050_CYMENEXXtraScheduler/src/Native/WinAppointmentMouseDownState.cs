/*
 * Windows Forms variant of the appointment mouse-down state that stops the built-in drag from
 * starting when the owning SchedulerControl has an attached drag-drop behavior.
 */
using CYMENEX.Utils;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Data;
using CYMENEX.Portable.Input;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler;
using CYMENEX.Utils.Commands;

namespace CYMENEX.XtraScheduler.Native {
	public class WinAppointmentMouseDownState : AppointmentMouseDownState {
		public WinAppointmentMouseDownState(SchedulerMouseHandler mouseHandler, Appointment appointment, Point mousePosition, CYMENEX.Portable.Input.PortableMouseButtons mouseButtons, ISchedulerHitInfo hitInfo)
			: base(mouseHandler, appointment, mousePosition, mouseButtons, hitInfo) {
		}
		/// <summary>
		/// Yields null when the handler, its control or the owner is missing, or the owner is not a
		/// SchedulerControl.
		/// </summary>
		public SchedulerControl WinControl { get { return MouseHandler?.Control?.Owner as SchedulerControl; } }
		protected internal override bool CanStartDrag(Point currentMousePosition) {
			if (WinControl != null && WinControl.IsAttachedDragDropBehavior) {
				return false;
			}
			return base.CanStartDrag(currentMousePosition);
		}
	}
}
