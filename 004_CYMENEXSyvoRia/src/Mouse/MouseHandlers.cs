/*
 * Base classes for mouse states that run an interactive operation Escape can cancel. Start
 * installs the state as the control's keyboard handler service, sets the cursor, runs StartCore
 * and begins feedback. Finish ends feedback and reinstalls the saved service. Mouse moves hit-test
 * again and redraw feedback. Mouse up hides feedback, commits and returns to the default state.
 * The drag subclass creates a data object at start and routes moves, wheel and commit through
 * ContinueDrag and CommitDrag; a popup menu abandons the drag.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.Portable.Input;
using CYMENEX.Services;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Layout.Engine;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Mouse {
	#region CancellableMouseHandlerStateBase (abstract class)
	public abstract class CancellableMouseHandlerStateBase : SpreadsheetMouseHandlerState, IKeyboardHandlerService {
		#region Fields
		SpreadsheetHitTestResult currentHitTestResult;
		IKeyboardHandlerService previousKeyboardService;
		#endregion
		protected CancellableMouseHandlerStateBase(SpreadsheetMouseHandler mouseHandler, SpreadsheetHitTestResult hitTestResult)
			: base(mouseHandler) {
			// Rejects a null hit test, so CurrentHitTestResult starts out non-null.
			Guard.ArgumentNotNull(hitTestResult, "hitTestResult");
			this.currentHitTestResult = hitTestResult;
		}
		#region Properties
		public override bool AutoScrollEnabled { get { return true; } }
		public override bool CanShowToolTip { get { return true; } }
		public override bool StopClickTimerOnStart { get { return false; } }
		public virtual SpreadsheetHitTestResult CurrentHitTestResult {
			get { return currentHitTestResult; }
			set { currentHitTestResult = value; }
		}
		/// <summary>
		/// Subclasses that return false make Escape do nothing.
		/// </summary>
		protected virtual bool AllowCancel { get { return true; } }
		#endregion
		#region Start
		public override void Start() {
			base.Start();
			// The current service is saved before it is replaced, so Finish can put it back. While
			// this state is active, key events arrive through the IKeyboardHandlerService members
			// below.
			this.previousKeyboardService = Control.InnerControl.GetService<IKeyboardHandlerService>();
			Control.RemoveService(typeof(IKeyboardHandlerService));
			Control.AddService(typeof(IKeyboardHandlerService), this);
			SetMouseCursor(CalculateMouseCursor());
			// StartCore runs after the cursor is set and before feedback begins, so subclass
			// setup, such as the drag data object, exists before BeginVisualFeedback.
			StartCore();
			BeginVisualFeedback();
		}
		protected internal virtual void StartCore() {
		}
		#endregion
		#region Finish
		public override void Finish() {
			EndVisualFeedback();
			// Undoes the swap made in Start by reinstalling the saved service before base cleanup.
			Control.RemoveService(typeof(IKeyboardHandlerService));
			Control.AddService(typeof(IKeyboardHandlerService), previousKeyboardService);
			base.Finish();
		}
		#endregion
		#region IKeyboardHandlerService implementation
		public void OnKeyDown(PortableKeyEventArgs e) {
			PortableKeys keyData = e.KeyCode;
			// Cancelling hides feedback without committing and switches to the default state. It
			// then sends that state a synthetic move, so the state reacts to the pointer's current
			// position.
			if (AllowCancel && keyData.Equals(PortableKeys.Escape)) {
				HideVisualFeedback();
				MouseHandler.SwitchToDefaultState();
				MouseHandler.State.OnMouseMove(MouseHandler.CreateFakeMouseMoveEventArgs());
			}
		}
		public void OnKeyPress(PortableKeyPressEventArgs e) {
		}
		public void OnKeyUp(PortableKeyEventArgs e) {
		}
		#endregion
		protected internal virtual SpreadsheetHitTestResult CalculateHitTest(Point point) {
			return Control.InnerControl.ActiveView.HitTest(point, HitTestDetailsLevel);
		}
		protected internal abstract DocumentLayoutDetailsLevel HitTestDetailsLevel { get; }
		protected internal abstract IPortableCursor CalculateMouseCursor();
		#region OnMouseMove
		public override void OnMouseMove(PortableMouseEventArgs e) {
			SpreadsheetHitTestResult hitTestResult = CalculateHitTest(new Point(e.X, e.Y));
			// On a miss the last hit test is kept and the existing feedback stays drawn.
			if (hitTestResult == null)
				return;
			currentHitTestResult = hitTestResult;
			// Subclass properties are updated from the new hit test before the feedback is
			// redrawn.
			UpdateObjectProperties();

			HideVisualFeedback();
			ShowVisualFeedback();
		}
		#endregion
		protected internal abstract void CommitChanges(Point point);
		protected internal virtual void UpdateObjectProperties() {
		}
		protected internal abstract void ShowVisualFeedback();
		protected internal abstract void HideVisualFeedback();
		#region OnMouseUp
		public override void OnMouseUp(PortableMouseEventArgs e) {
			ApplyChanges(e);
		}
		protected internal void ApplyChanges(PortableMouseEventArgs e) {
			// Feedback is hidden before the commit, and the default state is entered only after
			// the commit finishes.
			HideVisualFeedback();
			CommitChanges(new Point(e.X, e.Y));
			MouseHandler.SwitchToDefaultState();
		}
		#endregion
		protected internal virtual void BeginVisualFeedback() {
		}
		protected internal virtual void EndVisualFeedback() {
		}
	}
	#endregion
	#region CancellableDragMouseHandlerStateBase (abstract class)
	public abstract class CancellableDragMouseHandlerStateBase : CancellableMouseHandlerStateBase {
		#region Fields
		PortableDataObject dataObject;
		#endregion
		protected CancellableDragMouseHandlerStateBase(SpreadsheetMouseHandler mouseHandler, SpreadsheetHitTestResult hitTestResult)
			: base(mouseHandler, hitTestResult) {
		}
		#region Properties
		/// <summary>
		/// When false, mouse moves do not continue the drag here.
		/// </summary>
		protected internal virtual bool HandleDragDropManually { get { return true; } }
		protected internal PortableDataObject DataObject { get { return dataObject; } }
		#endregion
		#region Start
		protected internal override void StartCore() {
			dataObject = CreateDataObject();
		}
		#endregion
		protected internal abstract PortableDataObject CreateDataObject();
		protected internal override void CommitChanges(Point point) {
			// A mouse-up commit passes no data object, while manual moves pass the one created in
			// StartCore.
			CommitDrag(point, null);
		}
		#region OnMouseMove
		public override void OnMouseMove(PortableMouseEventArgs e) {
			if (HandleDragDropManually)
				ContinueDrag(new Point(e.X, e.Y), PortableDragDropEffects.Copy | PortableDragDropEffects.Move, DataObject);
		}
		#endregion
		#region OnMouseWheel
		public override void OnMouseWheel(PortableMouseEventArgs e) {
			base.OnMouseWheel(e);
			// After base wheel handling, the drag is continued at the wheel position with a null
			// data object.
			ContinueDrag(new Point(e.X, e.Y), PortableDragDropEffects.Copy | PortableDragDropEffects.Move, null);
		}
		#endregion
		protected internal abstract bool CommitDrag(Point point, IPortableDataObject dataObject);
		protected internal abstract PortableDragDropEffects ContinueDrag(Point point, PortableDragDropEffects allowedEffects, IPortableDataObject dataObject);
		#region OnPopupMenu
		public override bool OnPopupMenu(PortableMouseEventArgs e) {
			// Leaves the drag without committing and returns false.
			MouseHandler.SwitchToDefaultState();
			return false;
		}
		#endregion
	}
	#endregion
}
