/*
 * Supplies the label specifics to FormControlBuilder: a display name, an object type, a
 * LabelFormControl factory, and extra property setup.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Model {
	public class LabelFormControlBuilder : FormControlBuilder {
		protected override string Name { get { return "Label"; } }
		protected override ObjectType ObjectType { get { return ObjectType.Label; } }
		protected override FormControlBase CreateFormControl(Worksheet sheet, FormControlProperties properties) {
			return new LabelFormControl(sheet, properties);
		}
		/// <summary>
		/// After the shared base setup, anchors the label to two cells, locks its text, and sets
		/// the anchor of the text body to center.
		/// </summary>
		protected override void SetupProperties(Worksheet sheet, FormControlBase formControl) {
			base.SetupProperties(sheet, formControl);
			var control = formControl as LabelFormControl;
			control.AnchorType = AnchorType.TwoCell;
			control.LockText = true;
			var bodyProperties = formControl.TextProperties.BodyProperties;
			bodyProperties.Anchor = CYMENEX.Office.DrawingML.DrawingTextAnchoringType.Center;
		}
	}
}
