/*
 * Provides a text editor with buttons inside its edit box, where each button can be pressed by
 * mouse, shortcut key or keyboard navigation. On mouse down, a left-button hit on a pressable
 * button is stored in ViewInfo.PressedInfo and raises the pressed event. The following mouse up
 * raises a click only if it lands on the same hit object. Keys go first to a
 * ButtonEditButtonsNavigator when navigation is allowed, then to button shortcuts, then to the
 * TextEdit base. The public events and button state live on the RepositoryItemButtonEdit in
 * Properties, and press, state and focus changes are also reported to accessibility clients.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Data;

using CYMENEX.XtraEditors.Accessibility;
using System.ComponentModel.Design;
using System.Drawing;
using CYMENEX.Accessibility;
using CYMENEX.Utils.Design;
using CYMENEX.Drawing;
using CYMENEX.Utils.Helpers;
using CYMENEX.XtraEditors.Behaviors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.KeyboardNavigation;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors {
	/// <summary>
	/// A text editor that allows you to display buttons in the edit box.
	/// </summary>
	[ToolboxBitmap(typeof(ToolboxIcons.ToolboxIconsRootNS), "ButtonEdit.bmp"),
		#region SmartTag info
 Designer("CYMENEX.XtraEditors.Design.ButtonEditDesigner, CYMENEX.XtraEditors.Design", typeof(System.ComponentModel.Design.IDesigner)),
 ToolboxTabName("DX.24.1: Common Controls"),
 System.ComponentModel.DescriptionAttribute("A text editor that allows you to display buttons in the edit box."),
 SmartTagAction(typeof(ButtonEditActions), "Buttons", "Buttons", SmartTagActionType.CloseAfterExecute)
		#endregion SmartTag info
	]
	public class ButtonEdit : TextEdit {
		#region static
		/// <summary>
		/// Runs once per type, before the first instance is built, so both behavior sources are
		/// registered for every ButtonEdit.
		/// </summary>
		static ButtonEdit() {
			OpenFileBehaviorSourceForButtonEdit.Register();
			OpenFolderBehaviorSourceForButtonEdit.Register();
		}
		#endregion static
		public ButtonEdit() {
			// Built through a virtual factory so that a derived editor can supply its own
			// navigator.
			this.buttonsNavigator = CreateButtonsNavigator();
		}
		ButtonEditButtonsNavigator buttonsNavigator;
		[Browsable(false)]
		public override string EditorTypeName { get { return "ButtonEdit"; } }
		[DXCategory(CategoryName.Properties), SmartTagSearchNestedProperties, DesignerSerializationVisibility(DesignerSerializationVisibility.Content), System.ComponentModel.DescriptionAttribute("Gets an object containing properties, methods and events specific to the ButtonEdit control.")]
		public new RepositoryItemButtonEdit Properties { get { return base.Properties as RepositoryItemButtonEdit; } }
		protected internal new ButtonEditViewInfo ViewInfo { get { return base.ViewInfo as ButtonEditViewInfo; } }
		protected internal ButtonEditButtonsNavigator ButtonsNavigator {
			get { return buttonsNavigator; }
		}
		[System.ComponentModel.DescriptionAttribute("Gets a value indicating whether a container needs to set focus to the editor when it works as an inplace control."), Browsable(false)]
		public override bool IsNeedFocus {
			get { 
				// Only an editor whose text box is shown in Standard style asks its container for
				// focus.
				return this.Properties.TextEditStyle == TextEditStyles.Standard;
			}
		}
		protected virtual ButtonEditButtonsNavigator CreateButtonsNavigator() {
			return new ButtonEditButtonsNavigator(this);
		}
		protected internal virtual bool AllowButtonsNavigation() { 
			// The editor's own AllowButtonNavigation setting is resolved against the global
			// AllowButtons flag, which is passed as the fallback to ToBoolean.
			bool globalValue = WindowsFormsSettings.KeyboardNavigationExtensions.HasFlag(KeyboardNavigationExtensions.AllowButtons),
				result = this.Properties.AllowButtonNavigation.ToBoolean(globalValue);
			return result;
		}
		/// <summary>
		/// Left empty on purpose: OnMouseDown calls the base version itself, at its end, after
		/// button handling.
		/// </summary>
		protected override void ExecInnerEditMouseDown(MouseEventArgs e) {
		}
		protected internal override void OnPropertiesChanged() {
			base.OnPropertiesChanged();
			UpdateInactiveInnerEditorProperties();
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			// Wrapped args let the navigator and the base mark the event Handled, and the checks
			// below read that flag.
			var args = DXMouseEventArgs.GetMouseArgs(e);
			if(AllowButtonsNavigation()) {
				ButtonsNavigator.HandleMouseDown(args);
			}
			base.OnMouseDown(args);
			if(args.Handled) return;
			if(Parent == null) return;
			UpdateViewInfoState();
			if(e.Button == MouseButtons.Left) {
				EditHitInfo hitInfo = ViewInfo.CalcHitInfo(new Point(e.X, e.Y));
				// A press needs the left button, a hit on a button and no cancelled validation.
				// The stored PressedInfo is what OnMouseUp later compares against.
				if(hitInfo.HitTest == EditHitTest.Button && AllowButtonPress) {
					if(ViewInfo.CanPress(hitInfo)) {
						ViewInfo.PressedInfo = hitInfo;
						RefreshVisualLayout();
						OnPressButton(hitInfo.HitObject as EditorButtonObjectInfoArgs);
						args.Handled = true;
					}
				}
			}
			base.ExecInnerEditMouseDown(args);
		}
		protected override void ClearHotPressedOnLostFocus() {
			// Without a window handle the cursor cannot be mapped to client coordinates, so the
			// hit test uses Point.Empty.
			var point = IsHandleCreated ? PointToClient(Control.MousePosition) : Point.Empty;
			var hitInfo = ViewInfo.CalcHitInfo(point);
			ClearHotPressedCore(hitInfo, true);
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			UpdateViewInfoState();
			if(e.Button == MouseButtons.Left) {
				EditHitInfo hitInfo = ViewInfo.CalcHitInfo(new Point(e.X, e.Y));
				// PressedInfo is read before ClearHotPressed runs, so the comparison below uses
				// the state recorded at mouse down.
				EditHitInfo pressedInfo = ViewInfo.PressedInfo;
				ClearHotPressed(hitInfo);
				if(pressedInfo != null && pressedInfo.HitTest == EditHitTest.Button) {
					NotifyButtonStateChanged((pressedInfo.HitObject as EditorButtonObjectInfoArgs).Button);
				}
				if(AllowButtonPress) {
					// A click fires only when the release lands on the same object as the press.
					// For example, pressing button 1 and releasing over button 2 gives no click.
					if(!hitInfo.IsEmpty && ViewInfo.CompareHitInfo(hitInfo, pressedInfo)) {
						if(hitInfo.HitTest == EditHitTest.Button)
							OnClickButton(hitInfo.HitObject as EditorButtonObjectInfoArgs);
					}
				}
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public static DefaultBoolean MaskBoxHandlesButtonShortcuts { get; set; }
		/// <summary>
		/// While validation is cancelled, buttons can neither be pressed nor clicked.
		/// </summary>
		internal protected bool AllowButtonPress { get { return !GetValidationCanceled(); } }
		protected override bool ProcessDialogKey(Keys keyData) {
			if(AllowButtonsNavigation()) {
				if(ButtonsNavigator.ProcessDialogKey(keyData))
					return true;
			}
			return base.ProcessDialogKey(keyData);
		}
		protected override void OnEditorKeyDown(KeyEventArgs e) {
			if(AllowButtonsNavigation()) {
				if(ButtonsNavigator.HandleKeyDown(e.KeyData)) {
					e.Handled = true;
					return;
				}
			}
			if(!e.Handled && this.EditorContainsFocus) {
				if(Enabled) {
					// The loop does not stop at the first match, so every visible, enabled button
					// whose shortcut equals the key is clicked.
					for(int i = 0; i < this.Properties.Buttons.Count; i++) {
						EditorButton button = this.Properties.Buttons[i];
						EditorButtonObjectInfoArgs args = ViewInfo.ButtonInfoByButton(button);
						if(args != null) {
							if(button.Visible && Properties.IsButtonEnabled(button)) {
								if(button.Shortcut.IsExist && button.Shortcut.Key == e.KeyData) {
									// The key press is suppressed only when the static setting is
									// explicitly False; True or Default let it through to the text
									// box.
									e.SuppressKeyPress = MaskBoxHandlesButtonShortcuts == DefaultBoolean.False;
									e.Handled = true;
									OnClickButton(args);
								}
							}
						}
					}
				}
			}
			base.OnEditorKeyDown(e);
		}
		protected override void OnKeyPress(KeyPressEventArgs e) {
			// While the navigator is active, typed characters are swallowed so they do not reach
			// the text.
			if(ButtonsNavigator.IsActivated)
				e.Handled = true;
			base.OnKeyPress(e);
		}
		protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e) {
			if(AllowButtonsNavigation()) {
				// Keys the navigator handles as dialog keys are marked non-input so they reach
				// ProcessDialogKey. Keys it handles on key down are marked input so they reach
				// OnEditorKeyDown.
				if(ButtonsNavigator.ShouldProcessDialogKey(e.KeyData)) {
					e.IsInputKey = false;
					return;
				}
				if(ButtonsNavigator.ShouldHandleKeyDown(e.KeyData)) {
					e.IsInputKey = true;
					return;
				}
			}
			base.OnPreviewKeyDown(e);
		}
		protected override bool IsInputKey(Keys keyData) {
			if(AllowButtonsNavigation() && ButtonsNavigator.ShouldHandleKeyDown(keyData))
				return true;
			return base.IsInputKey(keyData);
		}
		public override bool IsNeededKey(KeyEventArgs e) {
			if(AllowButtonsNavigation()) {
				if(ButtonsNavigator.ShouldHandleKeyDown(e.KeyData))
					return true;
				// While the navigator is active, Left and Right are reported as not needed by the
				// editor.
				if(ButtonsNavigator.IsActivated) {
					if(e.KeyData == Keys.Left || e.KeyData == Keys.Right)
						return false;
				}
			}
			return base.IsNeededKey(e);
		}
		protected override bool IsTextEditControllerFocused {
			get {
				// The text controller does not count as focused while focus sits on the buttons.
				return base.IsTextEditControllerFocused && !ButtonsNavigator.IsActivated;
			}
		}
		/// <summary>
		/// While this counter is above zero, FocusInnerEditor does nothing. Focusing the control
		/// itself therefore does not hand focus straight back to the inner text box.
		/// </summary>
		int lockUnfocusInnerEditor = 0;
		internal void UnfocusInnerEditor() {
			if(!AdvancedMode) {
				try {
					// The try/finally restores the counter even if setting focus throws.
					lockUnfocusInnerEditor++;
					IContainerControl container = GetContainerControl();
					if(container == null) Focus();
					else container.ActiveControl = this;
				} finally {
					lockUnfocusInnerEditor--;
				}
			} else {
				// In advanced mode no focus is moved; only the working strategy's lost-focus
				// handling runs.
				WorkingStrategy.OnLostFocus(EventArgs.Empty);
			}
		}
		internal void FocusInnerEditor() { FocusInnerEditor(EventArgs.Empty); }
		protected override void FocusInnerEditor(EventArgs e) {
			if(lockUnfocusInnerEditor == 0)
				base.FocusInnerEditor(e);
		}
		protected override void OnMaskBox_GotFocus(object sender, EventArgs e) {
			// Focus entering the text box ends button navigation.
			ButtonsNavigator.Deactivate();
			base.OnMaskBox_GotFocus(sender, e);
		}
		protected override void OnGotFocus(EventArgs e) {
			// With the text box hidden, the buttons are the only focus target, so navigation
			// starts as soon as the editor gets focus.
			if(this.Properties.TextEditStyle == TextEditStyles.HideTextEditor) {
				if(AllowButtonsNavigation())
					ButtonsNavigator.Activate();
			}
			base.OnGotFocus(e);
		}
		protected override void OnLostFocus(EventArgs e) {
			// The navigator is deactivated only when focus has left the control and all of its
			// children.
			if(!ContainsFocus) {
				ButtonsNavigator.Deactivate();
			}
			base.OnLostFocus(e);
		}
		protected void NotifyAccessibilityClients(AccessibleEvents events, EditorButton button) {
			if(!ShouldNotifyAccessibilityClients) return;
			// Finds the accessible object that wraps this exact button. If none is found, no
			// notification is sent.
			var buttonAccessible = DXAccessible.FindAccessible((accessible) => (accessible as CYMENEX.Accessibility.ButtonEditAccessible.ButtonAccessible)?.Button == button);
			if(buttonAccessible != null) {
				DXAccessibility.NotifyClients(events, DXAccessibility.GetAutomationElementForNotify(buttonAccessible, -1, -1), this, -1, buttonAccessible.ObjectId);
			}
		}
		protected internal void OnButtonFocusChanged() {
			if(ButtonsNavigator.FocusedButton != null) {
				NotifyAccessibilityClients(AccessibleEvents.Focus, ButtonsNavigator.FocusedButton);
				return;
			}
			// With no focused button, the other overload is called with -1 and int.MinValue.
			NotifyAccessibilityClients(AccessibleEvents.Focus, -1, int.MinValue);
		}
		protected virtual void NotifyButtonStateChanged(EditorButton button) {
			NotifyAccessibilityClients(AccessibleEvents.StateChange, button);
		}
		protected internal virtual void OnPressButton(EditorButtonObjectInfoArgs buttonInfo) {
			// Raises the event on Properties first, then reports the state change for the same
			// button.
			Properties.RaiseButtonPressed(new ButtonPressedEventArgs(buttonInfo.Button));
			NotifyButtonStateChanged(buttonInfo.Button);
		}
		protected virtual void OnClickButtonCore(EditorButton button) {
			Properties.RaiseButtonClick(new ButtonPressedEventArgs(button));
		}
		protected internal virtual void OnClickButton(EditorButtonObjectInfoArgs buttonInfo) {
			OnClickButtonCore(buttonInfo.Button);
		}
		public void PerformClick(EditorButton button) {
			// Goes straight to the core click, bypassing the hit test, the AllowButtonPress check
			// and the visible or enabled tests.
			OnClickButtonCore(button);
		}
		#region events
		[DXCategory(CategoryName.Events), System.ComponentModel.DescriptionAttribute("Occurs when a button editor’s button is clicked.")]
		public event ButtonPressedEventHandler ButtonClick {
			// Handlers are stored on Properties, so they are raised by the repository item's
			// RaiseButtonClick.
			add { Properties.ButtonClick += value; }
			remove { Properties.ButtonClick -= value; }
		}
		[DXCategory(CategoryName.Events), System.ComponentModel.DescriptionAttribute("Occurs when pressing an editor button.")]
		public event ButtonPressedEventHandler ButtonPressed {
			add { Properties.ButtonPressed += value; }
			remove { Properties.ButtonPressed -= value; }
		}
		#endregion events
	}
}
