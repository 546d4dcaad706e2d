/*
 * Supplies the spinner specifics to FormControlBuilder: a display name, an object type, a
 * SpinButtonFormControl factory, and extra property setup.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Model {
	public class SpinnerFormControlBuilder : FormControlBuilder {
		protected override string Name { get { return "Spinner"; } }
		protected override ObjectType ObjectType { get { return ObjectType.Spin; } }
		protected override FormControlBase CreateFormControl(Worksheet sheet, FormControlProperties properties) {
			return new SpinButtonFormControl(sheet, properties);
		}
		/// <summary>
		/// After the shared base setup, anchors the spinner to two cells and sets its maximum value
		/// to 30000.
		/// </summary>
		protected override void SetupProperties(Worksheet sheet, FormControlBase formControl) {
			base.SetupProperties(sheet, formControl);
			var control = formControl as SpinButtonFormControl;
			control.AnchorType = AnchorType.TwoCell;
			control.MaxValue = 30000;
		}
	}
}
