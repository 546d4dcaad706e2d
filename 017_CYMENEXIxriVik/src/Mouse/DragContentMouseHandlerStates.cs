/*
 * Drag states driven by the platform's drag-and-drop events rather than by manual handling. The
 * base class answers drag-over with ContinueDrag and commits a drop only when the behavior options
 * allow it. It returns to the default state after a drop, on escape, or when dragging is
 * disallowed. The concrete state starts the system drag with copy or move effects. It also tracks
 * whether the pointer is over this control, so a drop on an external target ends the state too.
 */
using System;

using DXDrawing = System.Drawing;
using CYMENEX.Portable.Input;

namespace CYMENEX.IxriVik.Mouse {
	public abstract class DragContentStandardMouseHandlerStateBase : DragContentMouseHandlerStateBase {
		protected internal abstract IPortableDataObject GetDataObject(PortableDragEventArgs e);
		protected DragContentStandardMouseHandlerStateBase(RichEditMouseHandler mouseHandler) : base(mouseHandler) { }
		protected internal override bool HandleDragDropManually { get { return false; } }
		public override void OnDragOver(PortableDragEventArgs e) {
			e.Effect = ContinueDrag(new DXDrawing.Point(e.X, e.Y), e.AllowedEffect, e.Data);
		}
		public override void OnDragDrop(PortableDragEventArgs e) {
			base.OnDragDrop(e);
			OnDragDropCore(e);
			MouseHandler.SwitchToDefaultState();
		}
		protected virtual void OnDragDropCore(PortableDragEventArgs e) {
			if(Control.InnerControl.Options.Behavior.DropAllowed)
				CommitDrag(new DXDrawing.Point(e.X, e.Y), GetDataObject(e));
		}
		public override void OnQueryContinueDrag(PortableQueryContinueDragEventArgs e) {
			bool dragNotAllowed = !Control.InnerControl.Options.Behavior.DragAllowed;
			if(e.EscapePressed || dragNotAllowed) {
				e.Action = PortableDragAction.Cancel;
				MouseHandler.SwitchToDefaultState();
			}
		}
		/// <summary>
		/// Empty override, so cursor changes have no effect in this state.
		/// </summary>
		protected internal override void SetMouseCursor(Portable.Input.IPortableCursor cursor) {
		}
	}
	public class DragContentStandardMouseHandlerState : DragContentStandardMouseHandlerStateBase {
		/// <summary>
		/// Starts true: until a drag-enter reaches this control, the drop target counts as
		/// external.
		/// </summary>
		bool dragToExternalTarget = true;
		public DragContentStandardMouseHandlerState(RichEditMouseHandler mouseHandler) : base(mouseHandler) { }
		public override void Start() {
			base.Start();
			Calculator.OnInternalDragStart();
			Control.DoDragDrop(DataObject, PortableDragDropEffects.Copy | PortableDragDropEffects.Move);
		}
		public override void OnDragEnter(PortableDragEventArgs e) {
			dragToExternalTarget = false;
			e.Effect = ContinueDrag(new DXDrawing.Point(e.X, e.Y), e.AllowedEffect, e.Data);
		}
		public override void OnDragLeave() {
			// Leaving marks the target external again. The state stays until the drag ends, so a
			// drag that comes back can still be dropped here.
			dragToExternalTarget = true;
			base.OnDragLeave();
		}
		public override void OnQueryContinueDrag(PortableQueryContinueDragEventArgs e) {
			base.OnQueryContinueDrag(e);
			// A drop while the pointer is outside this control ends the state here.
			if(e.Action == PortableDragAction.Drop && dragToExternalTarget)
				MouseHandler.SwitchToDefaultState();
		}
		/// <summary>
		/// Returns null instead of reading the event's data.
		/// </summary>
		protected internal override IPortableDataObject GetDataObject(PortableDragEventArgs e) { return null; }
	}
}
