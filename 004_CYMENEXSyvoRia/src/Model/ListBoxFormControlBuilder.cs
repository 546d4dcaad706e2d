/*
 * Supplies the list box specifics to FormControlBuilder: a display name, an object type, a
 * ListBoxFormControl factory, and extra property setup.
 */
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Model {
	public class ListBoxFormControlBuilder : FormControlBuilder {
		protected override string Name { get { return "List Box"; } }
		protected override ObjectType ObjectType { get { return ObjectType.List; } }
		protected override FormControlBase CreateFormControl(Worksheet sheet, FormControlProperties properties) {
			return new ListBoxFormControl(sheet, properties);
		}
		/// <summary>
		/// Runs the shared base setup first, then clears 3D shading on top of whatever the base
		/// applied.
		/// </summary>
		protected override void SetupProperties(Worksheet sheet, FormControlBase formControl) {
			base.SetupProperties(sheet, formControl);
			var control = formControl as ListBoxFormControl;
			control.Use3DShading = false;
		}
	}
}
