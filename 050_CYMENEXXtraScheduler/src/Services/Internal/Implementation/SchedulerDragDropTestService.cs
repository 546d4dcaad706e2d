/*
 * Drives an appointment drag in code through the scheduler's real mouse handler. StartDrag must
 * run first: it attaches drag-drop behavior, starts an internal drag from the appointment's centre
 * and records that point. DoDrag then sends drag-over events at offsets from that point, and
 * CommitDrag applies the move and restores the default state.
 */
using System.Linq;
using System.Drawing;
using CYMENEX.Portable.Input;
using CYMENEX.Utils.Extensions;
using CYMENEX.XtraScheduler.Native;
using System.Windows.Forms;
using DragDropEffects = CYMENEX.Portable.Input.PortableDragDropEffects;

namespace CYMENEX.XtraScheduler.Services.Internal.Implementation
{
	class SchedulerDragDropTestService : IDragDropTestService
	{
		public SchedulerDragDropTestService(SchedulerControl scheduler)
		{
			Scheduler = scheduler;
		}
		SchedulerControl Scheduler { get; }

		Point StartLocation { get; set; }

		public void StartDrag(Appointment appointment)
		{
			Scheduler.AttachDragDropBehavior();
			// First throws if the active view has no view info for this appointment; the match is
			// by reference.
			Point location = RectUtils.CalcMiddleCenterPoint(Scheduler.ActiveView.ViewInfo.CopyAllAppointmentViewInfos()
				.First(x => (object)x.Appointment == (object)appointment).GetVisualBounds());
			Scheduler.MouseHandler.CurrentHitInfo = Scheduler.MouseHandler.CalculateHitInfo(location);
			StartLocation = location;
			Drawing.SchedulerHitInfo hitInfo = Scheduler.ActiveView.ViewInfo.CalcHitInfo(location, false);
			Scheduler.MouseHandler.SwitchToInternalDragState(location, appointment, hitInfo, hitInfo);
		}

		public void DoDrag(Point location)
		{
			// The offset is relative to the start point, so DoDrag(new Point(0, 40)) targets 40
			// pixels below the appointment's centre, converted to screen coordinates.
			location = Scheduler.PointToScreen(StartLocation.WithOffset(location));
			PortableDragEventArgs e = new PortableDragEventArgs(null, 0,
				location.X, location.Y, DragDropEffects.All, DragDropEffects.Move);
			Scheduler.MouseHandler.OnDragOver(e);
		}

		public void CommitDrag()
		{
			Scheduler.DraggingAnimator.StopDragging();
			try
			{
				Scheduler.AppointmentChangeHelper.CommitDrag(System.Windows.Forms.DragDropEffects.Move, false, null);
				SchedulerDataStorage schedulerStorage = Scheduler.DataStorage as SchedulerDataStorage;
				// Runs the actions the storage queued during the commit, so the change is applied
				// before this method returns.
				if (schedulerStorage != null)
					schedulerStorage.ActionQueue.ForceRunAllQueuedActions();
			}
			finally
			{
				Scheduler.MouseHandler.SwitchToDefaultState();
				Scheduler.DetachDragDropBehavior();
			}
		}
	}
}
