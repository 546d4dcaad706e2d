/*
 * Exposes a worksheet label through the public API; each member checks validity first, caption
 * text goes through the shape text's characters, and LockText is forwarded to the model control.
 */
using CYMENEX.Spreadsheet;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeLabelFormControl
	class NativeLabelFormControl : NativeFormControl, LabelFormControl {
		internal NativeLabelFormControl(CYMENEX.SyvoRia.Model.LabelFormControl modelFormControl, NativeWorksheet worksheet)
			: base(modelFormControl, worksheet) {
		}
		internal new CYMENEX.SyvoRia.Model.LabelFormControl ModelFormControl { get { return (CYMENEX.SyvoRia.Model.LabelFormControl)base.ModelFormControl; } }
		public override FormControlType FormControlType { get { return FormControlType.Label; } }
		/// <summary>
		/// Returning true makes the base class create the shape text that PlainText reads and
		/// writes.
		/// </summary>
		protected override bool AllowCreateShapeText { get { return true; } }

		#region LabelFormControl members
		public string PlainText {
			get {
				CheckValid();
				return ShapeText.Characters().Text;
			}
			set {
				CheckValid();
				ShapeText.Characters().Text = value;
			}
		}
		public bool LockText {
			get {
				CheckValid();
				return ModelFormControl.LockText;
			}
			set {
				CheckValid();
				ModelFormControl.LockText = value;
			}
		}
		#endregion
	}
	#endregion
}
