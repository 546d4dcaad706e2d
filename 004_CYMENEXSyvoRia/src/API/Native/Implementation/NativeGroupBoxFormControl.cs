/*
 * Exposes a worksheet group box through the public API, checking validity and then forwarding each
 * property to the typed model control, with caption text read and written through the shape text's
 * characters.
 */
using CYMENEX.Spreadsheet;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeGroupBoxFormControl
	class NativeGroupBoxFormControl : NativeFormControl, GroupBoxFormControl {
		internal NativeGroupBoxFormControl(CYMENEX.SyvoRia.Model.GroupBoxFormControl modelFormControl, NativeWorksheet worksheet)
			: base(modelFormControl, worksheet) {
		}
		internal new CYMENEX.SyvoRia.Model.GroupBoxFormControl ModelFormControl { get { return (CYMENEX.SyvoRia.Model.GroupBoxFormControl)base.ModelFormControl; } }
		public override FormControlType FormControlType { get { return FormControlType.GroupBox; } }
		/// <summary>
		/// Returning true lets the base class create the shape text that PlainText depends on.
		/// </summary>
		protected override bool AllowCreateShapeText { get { return true; } }
		#region GroupBoxFormControl members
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
		/// <summary>
		/// Maps the public Shading3D name onto the model's Use3DShading flag.
		/// </summary>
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
