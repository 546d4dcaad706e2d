/*
 * Supplies the scroll bar specifics to FormControlBuilder: a display name, an object type, a
 * ScrollBarFormControl factory, and extra property setup.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Model {
	public class ScrollbarFormControlBuilder : FormControlBuilder {
		protected override string Name { get { return "Scroll Bar"; } }
		protected override ObjectType ObjectType { get { return ObjectType.Scroll; } }
		protected override FormControlBase CreateFormControl(Worksheet sheet, FormControlProperties properties) {
			return new ScrollBarFormControl(sheet, properties);
		}
		/// <summary>
		/// After the base setup, sets the maximum to 100 and Page to 10, and makes the bar
		/// horizontal without recording history.
		/// </summary>
		protected override void SetupProperties(Worksheet sheet, FormControlBase formControl) {
			base.SetupProperties(sheet, formControl);
			var control = formControl as ScrollBarFormControl;
			control.MaxValue = 100;
			control.Page = 10;
			control.SetHorizontalWithoutHistory(true);
		}
	}
}
