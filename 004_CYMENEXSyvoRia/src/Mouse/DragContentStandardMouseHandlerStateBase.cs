/*
 * Base state for dragging spreadsheet content with the platform's drag-and-drop events. Subclasses
 * supply the drop effects and the data object. Drag-over updates the effect, a drop commits when
 * options allow it, and Escape or disabled dragging cancels. A finished or cancelled drag returns
 * the handler to its default state.
 */
namespace CYMENEX.SyvoRia.Mouse {
	#region DragContentStandardMouseHandlerStateBase
	public abstract class DragContentStandardMouseHandlerStateBase : CancellableDragMouseHandlerStateBase {
		protected DragContentStandardMouseHandlerStateBase(SpreadsheetMouseHandler mouseHandler)
			: base(mouseHandler, new Layout.SpreadsheetHitTestResult(mouseHandler.Control.InnerControl.DesignDocumentLayout)) {
		}
		protected internal abstract Portable.Input.PortableDragDropEffects CalculateDragDropEffects();
		protected internal abstract Portable.Input.IPortableDataObject GetDataObject(Portable.Input.PortableDragEventArgs e);
		#region Properties
		protected internal override bool HandleDragDropManually { get { return false; } }
		#endregion
		#region Events
		#region OnDragOver
		public override void OnDragOver(Portable.Input.PortableDragEventArgs e) {
			// The effect that ContinueDrag returns for the pointer position, allowed effects and
			// data is written back to the event, so it is the one the drag source sees.
			e.Effect = this.ContinueDrag(new System.Drawing.Point(e.X, e.Y), e.AllowedEffect, e.Data);
		}
		#endregion
		#region OnDragDrop
		public override void OnDragDrop(Portable.Input.PortableDragEventArgs e) {
			base.OnDragDrop(e);
			OnDragDropCore(e);
			// The handler leaves the drag state even when DropAllowed is false and nothing was
			// committed.
			MouseHandler.SwitchToDefaultState();
		}
		protected virtual void OnDragDropCore(Portable.Input.PortableDragEventArgs e) {
			if (Control.InnerControl.Options.InnerBehavior.DropAllowed)
				this.CommitDrag(new System.Drawing.Point(e.X, e.Y), GetDataObject(e));
		}
		#endregion
		#region OnQueryContinueDrag
		public override void OnQueryContinueDrag(Portable.Input.PortableQueryContinueDragEventArgs e) {
			bool NotDragAllowed = !Control.InnerControl.Options.InnerBehavior.DragAllowed;
			// Either Escape or dragging being turned off cancels the drag.
			if (e.EscapePressed | NotDragAllowed) {
				e.Action = Portable.Input.PortableDragAction.Cancel;
				MouseHandler.SwitchToDefaultState();
			}
		}
		#endregion
		#endregion
		#region Mouse Cursor and Visual Feedback
		protected internal override void SetMouseCursor(Portable.Input.IPortableCursor cursor) {
			// Does nothing, so cursor changes requested of this state are dropped.
			return;
		}
		protected internal override Portable.Input.IPortableCursor CalculateMouseCursor() {
			// The cursor follows the subclass's current drop effects.
			return Utils.SpreadsheetCursors.GetCursor(CalculateDragDropEffects());
		}
		protected internal override void ShowVisualFeedback() {
		}
		protected internal override void HideVisualFeedback() {
		}
		#endregion
	}
	#endregion
}
