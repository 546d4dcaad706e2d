/*
 * Chooses how an `XtraForm` appears when shown, with a factory mapping each `FormShowMode` to a
 * strategy. The default strategy does nothing and never allows either step. The
 * after-initialization strategy hides the form by zeroing its opacity in `Initialize` and puts
 * back the saved opacity in `Restore`. Each step is allowed once and never in design mode, so
 * callers check `AllowInitialize` and `AllowRestore` first, and `Initialize` must run before
 * `Restore`.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using CYMENEX.Skins.XtraForm;
using CYMENEX.Skins;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;

namespace CYMENEX.XtraEditors {
		#region #FormShowStrategies
		[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class FormShowStrategyBase {
		private XtraForm form;
		public FormShowStrategyBase(XtraForm form) {
			this.form = form;
		}
		public XtraForm Form {
			get { return form; }
		}
		public abstract void Initialize();
		public abstract void Restore();
		public abstract bool AllowInitialize { get; }
		public abstract bool AllowRestore { get; }
		public static FormShowStrategyBase Create(XtraForm form, FormShowMode showMode) {
			switch(showMode) {
				case FormShowMode.Default:
					return new DefaultFormShowStrategy(form);
				case FormShowMode.AfterInitialization:
					return new AfterInitializationFormShowStrategy(form);
				default:
					// Any other mode throws `ArgumentException` with no message.
					throw new ArgumentException(null, "showMode");
			}
		}
	}
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class DefaultFormShowStrategy : FormShowStrategyBase {
		public DefaultFormShowStrategy(XtraForm form) : base(form) { }
		public override void Initialize() { }
		public override void Restore() { }
		public override bool AllowInitialize { get { return false; } }
		public override bool AllowRestore { get { return false; } }
	}
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class AfterInitializationFormShowStrategy : FormShowStrategyBase {
		private double opacity;
		private bool initialized, restored;
		public AfterInitializationFormShowStrategy(XtraForm form)
			: base(form) {
			initialized = restored = false;
		}
		public override void Initialize() {
			// The opacity is saved before being zeroed; if `Restore` ran without `Initialize`, the
			// field would still be `0d` and the form would stay invisible.
			opacity = Form.Opacity;
			Form.Opacity = 0d;
			initialized = true;
		}
		public override void Restore() {
			// Refreshing first repaints the form while it is still fully transparent.
			Form.Refresh();
			Form.Opacity = Opacity;
			// Lets the shadow re-sync with the restored opacity.
			if(Form.FormShadow != null)
				Form.FormShadow.CheckOpacity(true);
			restored = true;
		}
		public override bool AllowInitialize { get { return !Form.DesignModeCore && !initialized; } }
		/// <summary>
		/// Restoring is also refused once the form is disposed.
		/// </summary>
		public override bool AllowRestore { get { return !Form.DesignModeCore && !Form.IsDisposed && !restored; } }
		public double Opacity { get { return opacity; } }
	}
	#endregion #FormShowStrategies
}
