/*
 * Supplies the option button specifics to FormControlBuilder: a display name, an object type, an
 * OptionButtonFormControl factory, and extra property setup.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Model {
	public class RadioButtonFormControlBuilder : FormControlBuilder {
		protected override string Name { get { return "Option Button"; } }
		protected override ObjectType ObjectType { get { return ObjectType.Radio; } }
		protected override FormControlBase CreateFormControl(Worksheet sheet, FormControlProperties properties) {
			return new OptionButtonFormControl(sheet, properties);
		}
		/// <summary>
		/// After the shared base setup, locks the text and clears 3D shading. It then sets the text
		/// body anchor to center through the base-typed TextProperties.
		/// </summary>
		protected override void SetupProperties(Worksheet sheet, FormControlBase formControl) {
			base.SetupProperties(sheet, formControl);
			var control = formControl as OptionButtonFormControl;
			control.LockText = true;
			control.Use3DShading = false;
			var bodyProperties = formControl.TextProperties.BodyProperties;
			bodyProperties.Anchor = CYMENEX.Office.DrawingML.DrawingTextAnchoringType.Center;
		}
	}
}
