/*
 * A Text-type format section. Numbers are formatted by the general element, ignoring this
 * section's elements. Text values are built by formatting each element in order into one result,
 * so literal elements are written around the text.
 */
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model.NumberFormatting {
	#region TextNumberFormat
	public class TextNumberFormat : SimpleNumberFormat {
		protected TextNumberFormat() { }
		public TextNumberFormat(IEnumerable<INumberFormatElement> elements, NumberFormatDisplayLocaleId locale) : base(elements, locale) { }
		public override NumberFormatType Type { get { return NumberFormatType.Text; } }
		public override NumberFormatType GetType(VariantValue value, WorkbookDataContext context) {
			return NumberFormatType.Text;
		}
		public override NumberFormatResult FormatNumeric(VariantValue value, NumberFormatContext context) {
			NumberFormatResult result = new NumberFormatResult();
			NumberFormatGeneral.Instance.Format(value, context, result);
			return result;
		}
		public override NumberFormatResult FormatText(VariantValue value, NumberFormatContext context) {
			NumberFormatResult result = new NumberFormatResult();
			foreach (INumberFormatElement element in this)
				element.Format(value, context, result);
			return result;
		}
		public override SimpleNumberFormat Clone() {
			TextNumberFormat result = new TextNumberFormat();
			// The copy holds the same element objects; they are not cloned.
			result.AddRange(this);
			return result;
		}
	}
	#endregion
}
