/*
 * Base for number format elements. Format and FormatEmpty both route to the subclass's FormatCore,
 * with FormatEmpty passing VariantValue.Empty. The hash code is the element's designator, so
 * elements with the same designator share a hash.
 */
using System.Text;
using CYMENEX.Office;
namespace CYMENEX.SyvoRia.Model.NumberFormatting {
	#region NumberFormatElementBase
	public abstract class NumberFormatElementBase : INumberFormatElement, ICloneable<INumberFormatElement> {
		protected NumberFormatElementBase() {
		}
		#region INumberFormatElement Members
		public abstract NumberFormatDesignator Designator { get; }
		/// <summary>
		/// Not virtual, so any element reached through this class reports false.
		/// </summary>
		public bool IsDigit { get { return false; } }
		public void Format(VariantValue value, NumberFormatContext context, NumberFormatResult result) {
			FormatCore(value, context, result);
		}
		public void FormatEmpty(NumberFormatContext context, NumberFormatResult result) {
			FormatCore(VariantValue.Empty, context, result);
		}
		public abstract void AppendFormat(StringBuilder builder, WorkbookDataContext context);
		protected abstract void FormatCore(VariantValue value, NumberFormatContext context, NumberFormatResult result);
		public override int GetHashCode() {
			return (int)Designator;
		}
		public abstract INumberFormatElement Clone();
		#endregion
	}
	#endregion
}
