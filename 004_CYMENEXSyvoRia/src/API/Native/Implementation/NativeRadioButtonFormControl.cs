/*
 * Exposes a worksheet option button as the public radio button. Each member checks validity and
 * then maps onto the model: the checked state through CheckedState, caption text through the shape
 * text's characters, and the linked cell through expression conversion.
 */
using CYMENEX.Spreadsheet;
using OptionButtonFormControl = CYMENEX.SyvoRia.Model.OptionButtonFormControl;
using CheckedState = CYMENEX.SyvoRia.Model.CheckedState;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeRadioButtonFormControl
	class NativeRadioButtonFormControl : NativeFormControl, RadioButtonFormControl {
		internal NativeRadioButtonFormControl(OptionButtonFormControl modelFormControl, NativeWorksheet worksheet)
			: base(modelFormControl, worksheet) {
		}
		internal new CYMENEX.SyvoRia.Model.OptionButtonFormControl ModelFormControl { get { return (CYMENEX.SyvoRia.Model.OptionButtonFormControl)base.ModelFormControl; } }
		public override FormControlType FormControlType { get { return FormControlType.RadioButton; } }
		protected override bool AllowCreateShapeText { get { return true; } }
		/// <summary>
		/// Both overrides return true, so the base class may create shape text and fill and outline
		/// for this control; PlainText relies on the shape text.
		/// </summary>
		protected override bool AllowCreateFillAndOutline { get { return true; } }
		#region RadioButtonFormControl members
		public bool IsChecked {
			get {
				CheckValid();
				// Only CheckedState.Checked reads as true; every other model state reads as false.
				return ModelFormControl.Checked == CheckedState.Checked;
			}
			set {
				CheckValid();
				// Writing false always stores Unchecked.
				ModelFormControl.Checked = value ? CheckedState.Checked : CheckedState.Unchecked;
			}
		}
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
		public CYMENEX.Spreadsheet.CellRange LinkedCell {
			get {
				CheckValid();
				return ExpressionToRange(ModelFormControl.CellLink);
			}
			set {
				CheckValid();
				ModelFormControl.CellLink = RangeToExpression(value);
			}
		}
		public bool Shading3D {
			get {
				CheckValid();
				return ModelFormControl.Use3DShading;
			}
			set {
				CheckValid();
				ModelFormControl.Use3DShading = value;
			}
		}
		#endregion
	}
	#endregion
}
