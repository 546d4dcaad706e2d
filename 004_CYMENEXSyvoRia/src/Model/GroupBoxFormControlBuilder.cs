/*
 * Supplies the group box specifics to FormControlBuilder: a display name, an object type, a
 * GroupBoxFormControl factory, and extra property setup.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Model {
	public class GroupBoxFormControlBuilder : FormControlBuilder {
		protected override string Name { get { return "Group Box"; } }
		protected override ObjectType ObjectType { get { return ObjectType.GBox; } }
		protected override FormControlBase CreateFormControl(Worksheet sheet, FormControlProperties properties) {
			return new GroupBoxFormControl(sheet, properties);
		}
		/// <summary>
		/// After the shared base setup, locks the control's text and clears 3D shading.
		/// </summary>
		protected override void SetupProperties(Worksheet sheet, FormControlBase formControl) {
			base.SetupProperties(sheet, formControl);
			var control = formControl as GroupBoxFormControl;
			control.LockText = true;
			control.Use3DShading = false;
		}
	}
}
