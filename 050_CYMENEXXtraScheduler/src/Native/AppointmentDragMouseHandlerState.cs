/*
 * Runs an appointment drag through the WinForms drag-and-drop loop and reacts to the drag events
 * raised while that loop is active. StartDragCore blocks in DoDragDrop, then commits the resulting
 * effect through AppointmentChangeHelper, flushes queued storage actions and returns the mouse
 * handler to its default state. Between start and end, enter and over events apply changes via
 * OnDragCore, leave events undo them, and a right-button drop cancels them and opens a popup menu
 * instead. The externalDrop and RightMouseDrop flags carry information from the event handlers to
 * the commit and drop steps.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Keyboard;
using CYMENEX.XtraScheduler.Services.Implementation;
using CYMENEX.XtraScheduler.Services;
using CYMENEX.Portable.Input;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Services.Internal;
namespace CYMENEX.XtraScheduler.Native {
	#region AppointmentInternalDragAndDropMouseHandlerState
	public class AppointmentInternalDragAndDropMouseHandlerState : AppointmentInternalDragMouseHandlerStateBase {
		/// <summary>
		/// Bit of the drag key state that is set while the right mouse button is held;
		/// OnQueryContinueDrag tests it.
		/// </summary>
		const int KeyStateRightMouseButton = 2;
		#region Fields
		/// <summary>
		/// Set when a drop lands on an external control and handed to CommitDrag together with the
		/// final effect.
		/// </summary>
		bool externalDrop;
		#endregion
		public AppointmentInternalDragAndDropMouseHandlerState(SafeAppointment appointment, SchedulerMouseHandler mouseHandler, ISchedulerHitInfo hitInfo, ISchedulerHitInfo prevHitInfo)
			: base(appointment, mouseHandler, hitInfo, prevHitInfo) {
		}
		#region Properties
		/// <summary>
		/// Refreshed on every Continue query; when true at drop time, OnDragDrop shows the popup
		/// menu instead of applying the drop.
		/// </summary>
		protected internal bool RightMouseDrop { get; private set; }
		SchedulerControl WinControl { get { return (SchedulerControl)Control.Owner; } }
		#endregion
		#region StartDrag
		/// <summary>
		/// DoDragDrop does not return until the drag ends, so everything after it is end-of-drag
		/// work; with an attached drag-drop behavior this method returns without committing or
		/// switching state.
		/// </summary>
		public override void StartDragCore(SchedulerDragData data, ISchedulerHitInfo startHitInfo, IDataObject dataObject) {
			DragDropEffects res = DoDragDrop(data, dataObject);
			if (WinControl.IsAttachedDragDropBehavior)
				return;
			WinControl.DraggingAnimator.StopDragging();
			try {
				AppointmentChangeHelper.CommitDrag(res, externalDrop, dataObject);
				SchedulerDataStorage dataStorage = WinControl.DataStorage as SchedulerDataStorage;
				if (dataStorage != null)
					dataStorage.ActionQueue.ForceRunAllQueuedActions();
			}
			finally {
				// In finally so the handler leaves the drag state even when committing throws.
				MouseHandler.SwitchToDefaultState();
			}
		}
		#endregion 
		#region OnDragOver
		public override void OnDragOver(PortableDragEventArgs e) {
			ISchedulerHitInfo currentHitInfo = MouseHandler.CurrentHitInfo;
			OnDragCore(e, currentHitInfo);
		}
		#endregion
		#region OnDragEnter
		public override void OnDragEnter(PortableDragEventArgs e) {
			ISchedulerHitInfo currentHitInfo = MouseHandler.CurrentHitInfo;
			// Pairs with StopDragging in StartDragCore.
			WinControl.DraggingAnimator.StartDragging();
			OnDragCore(e, currentHitInfo);
		}
		/// <summary>
		/// Returns false, so this state does not handle entering another control.
		/// </summary>
		public override bool OnDragEnterToExternalControl(SchedulerDragData dragData) { return false; }
		#endregion
		#region OnDragOverExternalControl
		/// <summary>
		/// A count mismatch, for example 3 dragged appointments but 2 changed ones, returns false
		/// before anything is changed; otherwise the layout is refreshed whatever the result.
		/// </summary>
		public override bool OnDragOverExternalControl(SchedulerDragData dragData, AppointmentBaseCollection changedAppointments, bool copy, bool isDrop, IDataObject dataObject) {
			if (dragData == null)
				Exceptions.ThrowArgumentNullException("dragData");
			if (changedAppointments == null)
				Exceptions.ThrowArgumentNullException("changedAppointments");
			if (dragData.Appointments.Count != changedAppointments.Count)
				return false;
			bool res = AppointmentChangeHelper.DragOnExternalControl(dragData, changedAppointments, copy, isDrop, dataObject);
			Control.ApplyChangesCore(SchedulerControlChangeType.None, ChangeActions.InternalResizeAndScroll);
			return res;
		}
		#endregion
		#region OnDragDropExternalControl
		public override bool OnDragDropExternalControl(SchedulerDragData dragData, AppointmentBaseCollection changedAppointments, Point pt, bool copy, bool showPopupMenu, IDataObject dataObject) {
			// Set before the null check, so even a rejected drop counts as external.
			this.externalDrop = true;
			if (changedAppointments == null)
				return false;
			// With a popup menu requested, isDrop is false: changes are only previewed, then
			// copied to the menu info, cancelled and redrawn before the menu opens at the client
			// point converted from screen coordinates.
			bool res = OnDragOverExternalControl(dragData, changedAppointments, copy, !showPopupMenu, dataObject);
			if (showPopupMenu && res) {
				DragPopupMenuInfo.Data = dataObject;
				DragPopupMenuInfo.ChangedAppointments.AddRange(AppointmentChangeHelper.GetChangedAppointments());
				AppointmentChangeHelper.CancelChanges();
				Control.ApplyChangesCore(SchedulerControlChangeType.None, ChangeActions.InternalResizeAndScroll);
				Point winPt = WinControl.PointToClient(pt);
				WinControl.OnPopupMenu(winPt);
				return false;
			}
			return res;
		}
		#endregion
		#region OnDragDrop
		public override void OnDragDrop(PortableDragEventArgs e) {
			if (MouseHandler != null && MouseHandler.AutoScroller != null)
				MouseHandler.AutoScroller.Deactivate(); 
			// A right-button drop stores the data and pending changes for the menu, cancels them
			// and reports no effect, so nothing is committed.
			if (RightMouseDrop) {
				DragPopupMenuInfo.Data = e.Data.ToPlatform();
				DragPopupMenuInfo.ChangedAppointments.AddRange(AppointmentChangeHelper.GetChangedAppointments());
				AppointmentChangeHelper.CancelChanges();
				Control.ApplyChangesCore(SchedulerControlChangeType.None, ChangeActions.InternalResizeAndScroll);
				Point winPt = WinControl.PointToClient(new Point(e.X, e.Y));
				WinControl.OnPopupMenu(winPt);
				e.Effect = PortableDragDropEffects.None;
			} else
				if (SchedulerDragService.GetPresent(Control, e.Data.ToPlatform())) {
					ISchedulerHitInfo currentHitInfo = MouseHandler.CurrentHitInfo;
					DragEventArgs args = e.ToPlatform();
					DragAppointments(args, currentHitInfo);
					e.CopyFrom(args);
				} else {
					// Unrecognized data: changes are cancelled and the drop reports no effect.
					AppointmentChangeHelper.CancelChanges();
					Control.ApplyChangesCore(SchedulerControlChangeType.None, ChangeActions.DuringDragDrop);
					e.Effect = PortableDragDropEffects.None;
				}
		}
		#endregion
		#region OnDragLeave
		public override void OnDragLeave() {
			// Leaving the control reverts the previewed changes.
			AppointmentChangeHelper.UndoChanges();
			Control.ApplyChangesCore(SchedulerControlChangeType.None, ChangeActions.External);
		}
		#endregion
		#region OnDragLeaveExternalControl
		public override void OnDragLeaveExternalControl() {
			AppointmentChangeHelper.UndoChanges();
			Control.ApplyChangesCore(SchedulerControlChangeType.None, ChangeActions.InternalResizeAndScroll);
		}
		#endregion
		#region OnQueryContinueDrag
		public override void OnQueryContinueDrag(PortableQueryContinueDragEventArgs e) {
			if (e.EscapePressed)
				e.Action = PortableDragAction.Cancel;
			// KeyState is read only while continuing, so a cancel or drop query leaves the last
			// value; KeyState 2 sets RightMouseDrop, KeyState 1 clears it.
			if (e.Action == PortableDragAction.Continue) {
				this.RightMouseDrop = (e.KeyState & KeyStateRightMouseButton) != 0;
			}
		}
		#endregion
		#region CreateKeyboardHandler
		protected internal override CYMENEX.Utils.KeyboardHandler.KeyboardHandler CreateKeyboardHandler() {
			// Keys have no handler while dragging.
			return new CYMENEX.Utils.KeyboardHandler.EmptyKeyboardHandler();
		}
		#endregion
		/// <summary>
		/// Builds a data object when none is given; animation restrictions are set for the duration
		/// and removed in finally even if the drag throws.
		/// </summary>
		protected virtual DragDropEffects DoDragDrop(SchedulerDragData schedulerDragData, IDataObject data) {
			IDataObject dataObject = data ?? SchedulerDragService.CreateDataObject(Control, schedulerDragData);
			WinControl.AnimationManager.SetRestrictions();
			try {
				if (WinControl.IsAttachedDragDropBehavior)
					return DragDropEffects.All;
#pragma warning disable DX0024
				return WinControl.DoDragDrop(dataObject, DragDropEffects.All);
#pragma warning restore DX0024
			}
			finally {
				WinControl.AnimationManager.RemoveRestrictions(true);
			}
		}
		/// <summary>
		/// Forces the active view into synchronous Update mode for the drag; a missing view is
		/// skipped.
		/// </summary>
		protected override void PrepareControlForDrag() {
			base.PrepareControlForDrag();
			var platformControl = WinControl;
			var syncModeViewTarget = platformControl.ActiveView;
			if (syncModeViewTarget == null)
				return;
			syncModeViewTarget.ForceSyncMode(SchedulerAsyncMode.Update);
		}
		/// <summary>
		/// Undoes the forced sync mode set in PrepareControlForDrag.
		/// </summary>
		protected override void PrepareControlAfterDrag() {
			base.PrepareControlAfterDrag();
			var platformControl = WinControl;
			var syncModeViewTarget = platformControl.ActiveView;
			if(syncModeViewTarget == null)
				return;
			syncModeViewTarget.ResetForceSyncMode();
		}
	}
	#endregion
	#region AppointmentRemoteDesktopInternalDragAndDropMouseHandlerState
	/// <summary>
	/// Drag state that reverts pending changes before the system drag starts and after each drag
	/// enter, and may start for any hit test.
	/// </summary>
	public class AppointmentRemoteDesktopInternalDragAndDropMouseHandlerState : AppointmentInternalDragAndDropMouseHandlerState {
		public AppointmentRemoteDesktopInternalDragAndDropMouseHandlerState(SafeAppointment appointment, SchedulerMouseHandler mouseHandler, ISchedulerHitInfo hitInfo, ISchedulerHitInfo prevHitInfo)
			: base(appointment, mouseHandler, hitInfo, prevHitInfo) { }
		public override void OnDragEnter(PortableDragEventArgs e) {
			base.OnDragEnter(e);
			AppointmentChangeHelper.UndoChanges();
		}
		protected override bool CanStart(SchedulerHitTest schedulerHitTest) {
			return true;
		}
		protected override DragDropEffects DoDragDrop(SchedulerDragData data, IDataObject dataObject) {
			AppointmentChangeHelper.UndoChanges();
			return base.DoDragDrop(data, dataObject);
		}
	}
	#endregion
}
