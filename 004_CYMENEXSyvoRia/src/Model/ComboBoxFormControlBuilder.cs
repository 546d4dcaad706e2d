/*
 * Supplies the drop-down specifics to FormControlBuilder: a display name, an object type, a
 * factory for ComboBoxFormControl, and extra property setup.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Model {
	public class ComboBoxFormControlBuilder : FormControlBuilder {
		protected override string Name { get { return "Drop Down"; } }
		protected override ObjectType ObjectType { get { return ObjectType.Drop; } }
		protected override FormControlBase CreateFormControl(Worksheet sheet, FormControlProperties properties) {
			return new ComboBoxFormControl(sheet, properties);
		}
		/// <summary>
		/// Runs the shared base setup first, then clears 3D shading on top of whatever the base
		/// applied.
		/// </summary>
		protected override void SetupProperties(Worksheet sheet, FormControlBase formControl) {
			base.SetupProperties(sheet, formControl);
			var control = formControl as ComboBoxFormControl;
			control.Use3DShading = false;
		}
	}
}
