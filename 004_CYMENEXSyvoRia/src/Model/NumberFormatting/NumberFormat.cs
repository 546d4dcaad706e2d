/*
 * Number formats that take their behaviour from another format. CultureDependentNumberFormat
 * forwards type, rounding and color queries to Actual. It forwards formatting, format text and
 * comparisons to a format chosen for each WorkbookDataContext. GenericNumberFormat is the General
 * format, and it hands numeric values to the NumberFormatGeneral element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.NumberFormatting;
namespace CYMENEX.SyvoRia.Model.NumberFormatting {
	#region CultureDependentNumberFormat
	public abstract class CultureDependentNumberFormat : INumberFormat, ICloneable<INumberFormat>, ISupportsCopyFrom<INumberFormat> {
		protected CultureDependentNumberFormat() {
		}
		protected abstract NumberFormat Actual { get; }
		/// <summary>
		/// Picks the format for a given context. The AreSame methods treat a null result as no
		/// match.
		/// </summary>
		protected abstract NumberFormat GetActualFormat(WorkbookDataContext context);
		#region INumberFormat Members
		public NumberFormatType Type { get { return Actual.Type; } }
		public bool IsTimeFormat { get { return Actual.InnerFormat.IsTimeFormat; } }
		public int SimpleFormatCount { get { return Actual.InnerFormat.SimpleFormatCount; } }
		SimpleNumberFormat INumberFormat.this[int index] { get { return Actual.InnerFormat[index]; } }
		public NumberFormatDesignator GetDesignators(WorkbookDataContext context) {
			return Actual.InnerFormat.GetDesignators(context);
		}
		public NumberFormatType GetType(VariantValue value, WorkbookDataContext context) {
			return Actual.GetType(value, context);
		}
		/// <summary>
		/// True only if the chosen format's inner format is a SimpleNumberFormat with the same
		/// element count and each element Equals its counterpart in order; a complex inner format
		/// never matches.
		/// </summary>
		public bool AreSame(SimpleNumberFormat value, WorkbookDataContext context) {
			NumberFormat format = GetActualFormat(context);
			if (format == null) return false;
			SimpleNumberFormat fmt = format.InnerFormat as SimpleNumberFormat;
			if (fmt == null || fmt.Count != value.Count) return false;
			for (int i = 0; i < fmt.Count; i++)
				if (!fmt[i].Equals(value[i])) return false;
			return true;
		}
		/// <summary>
		/// Compares section by section. The section counts must agree, then each section's element
		/// count and its elements in order; a simple inner format gives false.
		/// </summary>
		public bool AreSame(List<SimpleNumberFormat> value, WorkbookDataContext context) {
			NumberFormat format = GetActualFormat(context);
			if (format == null) return false;
			ComplexNumberFormat complex = format.InnerFormat as ComplexNumberFormat;
			if (complex == null) return false;
			if (value.Count != complex.Count) return false;
			for (int i = 0; i < value.Count; i++) {
				SimpleNumberFormat fmt = complex[i];
				SimpleNumberFormat val = value[i];
				if (val.Count != fmt.Count) return false;
				for (int j = 0; j < val.Count; j++)
					if (!val[j].Equals(fmt[j])) return false;
			}
			return true;
		}
		public void AppendFormat(StringBuilder builder, WorkbookDataContext context) {
			NumberFormat format = GetActualFormat(context);
			format.InnerFormat.AppendFormat(builder, context);
		}
		public NumberFormatResult Format(VariantValue value, NumberFormatContext context) {
			NumberFormat format = GetActualFormat(context);
			return format.InnerFormat.Format(value, context);
		}
		public VariantValue Round(VariantValue value, WorkbookDataContext context) {
			return Actual.Round(value, context);
		}
		public void IncreaseDecimal() {
		}
		public void DecreaseDecimal() {
		}
		public bool HasColorForPositiveOrNegative() {
			return Actual.HasColorForPositiveOrNegative();
		}
		public bool EnclosedInParenthesesForPositive() {
			return Actual.EnclosedInParenthesesForPositive();
		}
		/// <summary>
		/// A constant hash is consistent with the reference Equals below, since equal objects are
		/// the same object.
		/// </summary>
		public override int GetHashCode() {
			return 0;
		}
		public override bool Equals(object obj) {
			return ReferenceEquals(this, obj);
		}
		#endregion
		public void CopyFrom(INumberFormat value) {
		}
		/// <summary>
		/// Returns the same instance, so under the reference Equals a clone is equal to its source.
		/// </summary>
		public INumberFormat Clone() {
			return this;
		}
	}
	#endregion
	#region GenericNumberFormat
	/// <summary>
	/// General format as a single simple format. The type is General whatever the value, and
	/// numeric output comes from NumberFormatGeneral.Instance.
	/// </summary>
	public class GenericNumberFormat : SimpleNumberFormat {
		public static GenericNumberFormat Instance = new GenericNumberFormat();
		public GenericNumberFormat() {
		}
		public override NumberFormatType Type {
			get { return NumberFormatType.General; }
		}
		public override void AppendFormat(StringBuilder builder, WorkbookDataContext context) {
		}
		public override NumberFormatType GetType(VariantValue value, WorkbookDataContext context) {
			return NumberFormatType.General;
		}
		/// <summary>
		/// A new result is filled by the General element and returned with nothing else added.
		/// </summary>
		public override NumberFormatResult FormatNumeric(VariantValue value, NumberFormatContext context) {
			NumberFormatResult result = new NumberFormatResult();
			NumberFormatGeneral.Instance.Format(value, context, result);
			return result;
		}
		public override int GetHashCode() {
			return -1;
		}
		public override bool Equals(object obj) {
			return ReferenceEquals(this, obj);
		}
		public override void CopyFrom(INumberFormat value) {
		}
		public override SimpleNumberFormat Clone() {
			return this;
		}
	}
	#endregion
}
