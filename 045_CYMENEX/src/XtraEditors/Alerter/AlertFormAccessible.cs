/*
 * Builds the accessibility tree for an alert form: the form object is a window whose children are
 * its caption, text, image and visible buttons, each present only when the alert has that content.
 * GetChildrenInfo counts those children and OnChildrenCountChanged creates them using matching
 * tests, so the two methods must change together. Element objects keep a reference to the form or
 * to their button and drop it on Dispose; their bounds then fall back to Rectangle.Empty. Button
 * objects take their name from the hint, the name or the type name, and press the button as their
 * default action.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.Accessibility;
using CYMENEX.Utils;
using CYMENEX.XtraBars.Alerter;
namespace CYMENEX.XtraEditors.Alerter {
	/// <summary>
	/// Accessible object for the alert form as a whole, built on the container base with the form
	/// as its control.
	/// </summary>
	public class AlertFormAccessible : ContainerBaseAccessible {
		public AlertFormAccessible(AlertFormCore alertForm):base(alertForm)  { }
		/// <summary>
		/// Hides any inherited AlertForm member and reads the base Control back as AlertFormCore.
		/// </summary>
		public new AlertFormCore AlertForm { get { return (AlertFormCore)Control; } }
		/// <summary>
		/// Null when the form is missing, so callers use null-conditional access or check it first.
		/// </summary>
		public AlertInfo AlertInfo { get { return AlertForm?.AlertInfo; } }
		/// <summary>
		/// Adds a Caption, Text or Image entry of 1 when that content exists and raises the Button
		/// entry once per visible button; a form with a caption, no text, no image and two of three
		/// buttons visible gets Caption 1 and Button raised twice.
		/// </summary>
		protected override ChildrenInfo GetChildrenInfo() {
			ChildrenInfo res= base.GetChildrenInfo();
			if(AlertForm?.AlertInfo != null) {
				if(!string.IsNullOrEmpty(AlertInfo.Caption)) {
					res["Caption"] = 1;
				}
				if(!string.IsNullOrEmpty(AlertInfo.Text)) {
					res["Text"] = 1;
				}
				if(AlertInfo.ImageOptions.HasImage) {
					res["Image"] = 1;
				}
				// Hidden buttons are skipped here just as OnChildrenCountChanged creates no child
				// for them.
				for(int i=0;i<AlertForm.Buttons.Count;i++) {
					if(AlertForm.Buttons[i].Visible)
						res["Button"]++;
				}
			}
			return res;
		}
		/// <summary>
		/// After the base handler, appends children in the order caption, text, image, then visible
		/// buttons in collection order.
		/// </summary>
		protected override void OnChildrenCountChanged() {
			base.OnChildrenCountChanged();
			if(AlertForm?.AlertInfo != null) {
				if(!string.IsNullOrEmpty(AlertInfo.Caption)) {
					AddChild(new AlertFormCaptionAccessible(AlertForm));
				}
				if(!string.IsNullOrEmpty(AlertInfo.Text)) {
					AddChild(new AlertFormTextAccessible(AlertForm));
				}
				if(AlertInfo.ImageOptions.HasImage) {
					AddChild(new AlertFormImageAccessible(AlertForm));
				}
				for(int i=0;i<AlertForm.Buttons.Count;i++) {
					AlertButton button = AlertForm.Buttons[i];
					if(button.Visible)
						AddChild(new AlertFormButtonAccessible(button));
				}
			}
		}
		/// <summary>
		/// Prefers Caption, then Text, then "Alert"; empty strings count as missing, so an alert
		/// with an empty caption and text "Saved" is named "Saved".
		/// </summary>
		protected override string GetName() {
			if(!string.IsNullOrEmpty(AlertInfo?.Caption))
				return AlertInfo.Caption;
			if(!string.IsNullOrEmpty(AlertInfo?.Text))
				return AlertInfo.Text;
			return "Alert";
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Window;
		}
	}
	/// <summary>
	/// Shared base for caption, text and image elements; GetOwnerControl returns the stored form,
	/// which is null after Dispose.
	/// </summary>
	public class BaseAlertFormElementAccessible : BaseAccessible {
		AlertFormCore alertForm;
		public BaseAlertFormElementAccessible(AlertFormCore alertForm) {
			this.alertForm = alertForm;
		}
		public AlertFormCore AlertForm { get { return alertForm; } }
		public override Control GetOwnerControl() {
			return AlertForm;
		}
		/// <summary>
		/// Clears the form reference before base disposal so later calls see null instead of the
		/// form.
		/// </summary>
		public override void Dispose() {
			alertForm = null;
			base.Dispose();
		}
	}
	public class AlertFormCaptionAccessible : BaseAlertFormElementAccessible {
		public AlertFormCaptionAccessible(AlertFormCore alertForm) : base(alertForm) { }
		/// <summary>
		/// Rectangle.Empty when the form or its ViewInfo is missing.
		/// </summary>
		public override Rectangle ClientBounds { get { return AlertForm?.ViewInfo?.CaptionRectangle ?? Rectangle.Empty ; } }
		protected override string GetName() {
			return AlertForm?.AlertInfo?.Caption;
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.StaticText;
		}
	}
	public class AlertFormTextAccessible : BaseAlertFormElementAccessible {
		public AlertFormTextAccessible(AlertFormCore alertForm) : base(alertForm) { }
		public override Rectangle ClientBounds { get { return AlertForm?.ViewInfo?.TextRectangle ?? Rectangle.Empty; } }
		protected override string GetName() {
			return AlertForm?.AlertInfo?.Text;
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.StaticText;
		}
	}
	public class AlertFormImageAccessible : BaseAlertFormElementAccessible {
		/// <summary>
		/// The name is the constant "Image" and stays so even after Dispose.
		/// </summary>
		public AlertFormImageAccessible(AlertFormCore alertForm) : base(alertForm) { }
		public override Rectangle ClientBounds { get { return AlertForm?.ViewInfo?.ImageRectangle ?? Rectangle.Empty; } }
		protected override string GetName() {
			return "Image";
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Graphic;
		}
	}
	/// <summary>
	/// Accessible wrapper for one alert button; a null button gives a null form through
	/// button?.Owner.
	/// </summary>
	public class AlertFormButtonAccessible : BaseAlertFormElementAccessible {
		AlertButton button;
		public AlertFormButtonAccessible(AlertButton button) : base(button?.Owner) {
			this.button = button;
		}
		public AlertButton Button { get { return button; } }
		public override Rectangle ClientBounds{ get{ return Button?.Bounds ?? Rectangle.Empty; } }
		/// <summary>
		/// Name order is Hint, then Name, then the middle of the type name, then "Custom". A type
		/// named AlertPinButton has 14 characters, passes the Length &gt; 11 test, and Substring(5,
		/// 14 - 11) yields "Pin"; AlertButton itself has 11 characters and falls through to
		/// "Custom".
		/// </summary>
		protected override string GetName() {
			if(Button == null) return null;
			if(!string.IsNullOrEmpty(Button.Hint)) return Button.Hint;
			if(!string.IsNullOrEmpty(Button.Name)) return Button.Name;
			string name = Button.GetType().Name;
			if(name.StartsWith("Alert") && name.EndsWith("Button") && name.Length>11) {
				return name.Substring(5,name.Length-11);
			}
			return "Custom";
		}
		/// <summary>
		/// Invisible takes precedence: a hidden button that is down reports Invisible without
		/// Pressed.
		/// </summary>
		protected override AccessibleStates GetState() {
			AccessibleStates state = base.GetState();
			if(Button == null) return state;
			if(!Button.Visible) {
				state |= AccessibleStates.Invisible;
			} else if(Button.Down){
				state |= AccessibleStates.Pressed;
			}
			return state;
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.PushButton;
		}
		protected override string GetDefaultAction() {
			return "Press";
		}
		/// <summary>
		/// Calls the button's OnClick, and does nothing once the button reference has been cleared.
		/// </summary>
		protected override void DoDefaultAction() {
			Button?.OnClick();
		}
		/// <summary>
		/// Clears the button first; base disposal then clears the form.
		/// </summary>
		public override void Dispose() {
			button = null;
			base.Dispose();
		}
	}
}
