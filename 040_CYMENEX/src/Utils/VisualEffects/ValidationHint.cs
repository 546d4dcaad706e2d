/*
 * Validation hint adorner that attaches to a WinForms control and tracks its validation.
 * Registering a target subscribes to the control's Validating and Validated events, and
 * unregistering removes them and clears the tracked result. In Default or Auto state those events
 * set the private invalid flag, while an explicit Valid, Invalid or Indeterminate state overrides
 * it in the Invalid property.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using CYMENEX.Utils.Base;
using CYMENEX.Utils.VisualEffects;

namespace CYMENEX.Utils.VisualEffects {
	public class ValidationHint : AdornerElement {
		/// <summary>
		/// Automatic validation result: Default until the control validates, then True or False.
		/// </summary>
		DefaultBoolean invalid;
		public ValidationHint() : base() {
			this.invalid = DefaultBoolean.Default;
		}
		#region Appearances
		[Description("Provides access to appearance settings for the current validation hint."), Category("Appearance"),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new ValidationHintAppearances Appearances { get { return base.Appearances as ValidationHintAppearances; } }
		void ResetAppearances() { Appearances.Reset(); }
		bool ShouldSerializeAppearances() { return !IsDisposing && Appearances.ShouldSerialize(); }
		#endregion #Appearances
		#region Properties
		[Description("Provides access to base validation hint properties."), Category("Properties"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new ValidationHintDefaultProperties Properties { get { return base.Properties as ValidationHintDefaultProperties; } }
		#endregion #Properties
		protected override void UnregisterTargetElementCore(object oldValue) {
			base.UnregisterTargetElementCore(oldValue);
			ReleaseValidation(oldValue);
		}
		protected override void RegisterTargetElementCore(object oldValue) {
			base.RegisterTargetElementCore(oldValue);
			CaptureValidation(oldValue);
		}
		protected virtual void CaptureValidation(object target) {
			Control control = target as Control;
			if(control == null) return;
			// Non-control targets get no subscription; CheckTargetElementCore already limits
			// targets to controls or null.
			control.Validating += NotifyValidating;
			control.Validated += NotifyValidated;
		}
		protected virtual void ReleaseValidation(object target) {
			Control control = target as Control;
			if(control == null) return;
			control.Validating -= NotifyValidating;
			control.Validated -= NotifyValidated;
			this.invalid = DefaultBoolean.Default;
		}
		protected virtual bool IsAuto {
			get { return this.Properties.ActualState == ValidationHintState.Default || this.Properties.ActualState == ValidationHintState.Auto; }
		}
		/// <summary>
		/// Validating always marks the hint invalid and posts Update with BeginInvoke, which needs
		/// a created handle; the posted call runs after the event chain, so if validation is not
		/// cancelled Validated has already set the flag to False. Example: a cancelled Validating
		/// skips Validated, leaving Invalid as True when Update runs.
		/// </summary>
		protected virtual void NotifyValidating(object sender, CancelEventArgs e) {
			if(!IsAuto)
				return;
			Control control = sender as Control;
			if(control == null || !control.IsHandleCreated)
				return;
			this.invalid = DefaultBoolean.True;
			control.BeginInvoke( new MethodInvoker(() => Update() ) ); ;
			
		}
		protected virtual void NotifyValidated(object sender, EventArgs e) {
			if(!IsAuto)
				return;
			// No Update is posted here; the one queued by NotifyValidating repaints with this
			// value.
			this.invalid = DefaultBoolean.False;
		}
		protected override AdornerElementViewInfo CreateViewInfo() {
			return new ValidationHintViewInfo(this);
		}
		protected override AdornerElementPainter CreatePainter() {
			return new ValidationHintPainter();
		}
		protected override AdornerElementDefaultProperties CreateProperties() {
			return new ValidationHintDefaultProperties(null);
		}
		protected override AdornerElement CloneCore() {
			ValidationHint element = new ValidationHint();
			element.Assign(this);
			return element;
		}
		protected override bool CheckTargetElementCore(object value) {
			return value == null || value is Control;
		}
		protected override bool TrimByParentCore { get { return true; } }
		protected internal DefaultBoolean Invalid {
			get {
				// Explicit states win; Default and Auto fall through to the tracked flag.
				switch(Properties.ActualState) {
					case ValidationHintState.Indeterminate: return DefaultBoolean.Default;
					case ValidationHintState.Invalid: return DefaultBoolean.True;
					case ValidationHintState.Valid: return DefaultBoolean.False;
					default: return invalid;
				}
			}
		}
		protected override AdornerAppearanceCollection CreateAppearances() {
			return new ValidationHintAppearances();
		}
	}
}
