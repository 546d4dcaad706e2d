/*
 * Holds the semicolon-separated sections of a number format, each a SimpleNumberFormat stored as a
 * list element. For every value it sends formatting, rounding and type queries to one chosen
 * section. GetActualProviderIndex picks that section. Non-numeric values go to a fourth section or
 * to a trailing text section. Numeric values go through the overridable
 * GetActualProviderIndexCore, after any trailing text section is dropped from the count. A
 * negative index means no section applies: -1 shows the value as plain text and -2 gives an error
 * result. ConditionalNumberFormat chooses by its two stored conditions instead of by sign, and
 * writes those conditions into the format string.
 */
using System.Collections.Generic;
using CYMENEX.Office;
namespace CYMENEX.SyvoRia.Model.NumberFormatting {
	#region ComplexNumberFormat
	public class ComplexNumberFormat : List<SimpleNumberFormat>, INumberFormat, ICloneable<INumberFormat>, ISupportsCopyFrom<INumberFormat> {
		#region Properties
		/// <summary>
		/// Reads the first section, so an empty list throws here.
		/// </summary>
		public NumberFormatType Type { get { return this[0].Type; } }
		/// <summary>
		/// Also true for an empty list, because TrueForAll over no elements returns true.
		/// </summary>
		public bool IsTimeFormat { get { return TrueForAll(x => x.IsTimeFormat); } }
		public int SimpleFormatCount { get { return Count; } }
		SimpleNumberFormat INumberFormat.this[int index] { get { return this[index]; } }
		#endregion
		public NumberFormatDesignator GetDesignators(WorkbookDataContext context) {
			NumberFormatDesignator result = NumberFormatDesignator.Default;
			// ORs together the designator flags of every section, so a flag used in any section
			// shows in the result.
			ForEach(x => result |= x.GetDesignators(context));
			return result;
		}
		public NumberFormatType GetType(VariantValue value, WorkbookDataContext context) {
			// Both -1 and -2 map to General here, while Format treats them differently.
			int index = GetActualProviderIndex(value, context);
			if (index < 0)
				return NumberFormatType.General;
			return this[index].GetType(value, context);
		}
		public void AppendFormat(System.Text.StringBuilder builder, WorkbookDataContext context) {
			for (int i = 0; i < Count; i++) {
				AppendSimpleFormat(i, builder, context);
				// A separator follows every section and the last one is removed afterwards. For
				// example, sections A and B give 'A;B;' and then 'A;B'.
				builder.Append(';');
			}
			if (builder.Length > 0)
				builder.Remove(builder.Length - 1, 1);
		}
		/// <summary>
		/// Virtual hook that lets the conditional subclass write its condition before a section.
		/// </summary>
		protected virtual void AppendSimpleFormat(int index, System.Text.StringBuilder builder, WorkbookDataContext context) {
			this[index].AppendFormat(builder, context);
		}
		public NumberFormatResult Format(VariantValue value, NumberFormatContext context) {
			int index = GetActualProviderIndex(value, context);
			// Only the conditional subclass returns -2, meaning no section matched. -1 means there
			// is no usable section, so the value is shown as its own text.
			if (index == -2)
				return new NumberFormatResult() { IsError = true};
			else if (index == -1)
				return new NumberFormatResult(value.ToText(context).InlineTextValue);
			return this[index].Format(value, context);
		}
		public VariantValue Round(VariantValue value, WorkbookDataContext context) {
			int index = GetActualProviderIndex(value, context);
			// A value with no matching section is returned unrounded.
			return (index < 0) ? value : this[index].Round(value, context);
		}
		/// <summary>
		/// With 'P;N;Z;T', a text value picks index 3. A numeric value sees a count of 3 because
		/// the text section is dropped, so 0 picks index 2 and -5 picks index 1.
		/// </summary>
		int GetActualProviderIndex(VariantValue value, WorkbookDataContext context) {
			int count = Count;
			if (count == 0)
				return -1;
			if (!value.IsNumeric) {
				// With exactly four sections, non-numeric values always use the fourth, whatever
				// its type.
				if (count == 4)
					return 3;
				// For any other section count, only a trailing Text section takes non-numeric
				// values; otherwise -1 shows the value as plain text.
				return this[count - 1].Type == NumberFormatType.Text ? count - 1 : -1;
			}
			// A trailing text section is not counted as a numeric section.
			if (this[count - 1].Type == NumberFormatType.Text)
				count--;
			return GetActualProviderIndexCore(value, context, count);
		}
		protected virtual int GetActualProviderIndexCore(VariantValue value, WorkbookDataContext context, int count) {
			// count is the number of numeric sections. With one section, index 0 serves every
			// number. With zero, which happens when the only section is text, index 0 also serves
			// every number and that text section formats it.
			if (count <= 1)
				return 0;
			// Zero gets the third section only if one exists. With two sections zero goes to the
			// first, because 0 >= 0.
			if (count > 2 && value.NumericValue == 0)
				return 2;
			return value.NumericValue >= 0 ? 0 : 1;
		}
		/// <summary>
		/// Adjusts the first three sections; a fourth section is left unchanged.
		/// </summary>
		public void IncreaseDecimal() {
			if (Count > 0)
				this[0].IncreaseDecimal();
			if (Count > 1)
				this[1].IncreaseDecimal();
			if (Count > 2) {
				NumericNumberFormatSimple nnfs = this[2] as NumericNumberFormatSimple;
				// A whole-number, non-fraction third section gains decimals only if it contains a
				// digit placeholder, so a section made only of literal elements is left alone.
				if (nnfs != null && !(nnfs is NumericNumberFormatFraction) && nnfs.DecimalCount <= 0) {
					foreach (INumberFormatElement element in nnfs)
						if (element == NumberFormatDigitZero.Instance || element == NumberFormatDigitEmpty.Instance) {
							nnfs.IncreaseDecimal();
							break;
						}
				}
				else
					this[2].IncreaseDecimal();
			}
		}
		/// <summary>
		/// Unlike IncreaseDecimal, this always adjusts the third section when it exists.
		/// </summary>
		public void DecreaseDecimal() {
			if (Count > 0)
				this[0].DecreaseDecimal();
			if (Count > 1)
				this[1].DecreaseDecimal();
			if (Count > 2)
				this[2].DecreaseDecimal();
		}
		/// <summary>
		/// True only with two or three numeric sections, after a trailing text section is excluded,
		/// and only if the first or second section starts with a color.
		/// </summary>
		public bool HasColorForPositiveOrNegative() {
			if (Count < 2)
				return false;
			int count = Count;
			SimpleNumberFormat formatLast = this[count - 1];
			if (formatLast.Type == NumberFormatType.Text)
				count--;
			if (count == 2 || count == 3)
				return HasColor(this[0]) || HasColor(this[1]);
			return false;
		}
		bool HasColor(SimpleNumberFormat part) {
			if (part.Count < 1)
				return false;
			return part[0] is NumberFormatColor;
		}
		public bool EnclosedInParenthesesForPositive() {
			if (Count < 1)
				return false;
			SimpleNumberFormat part = this[0];
			return part.EnclosedInParenthesesForPositive();
		}
		#region Hashing and equality
		public override int GetHashCode() {
			// Mixes in the runtime type, so a conditional format with the same sections usually
			// hashes differently.
			return CYMENEX.Office.Utils.HashCodeCalculator.CalcHashCode32((System.Collections.IEnumerable)this) ^ GetType().GetHashCode();
		}
		public override bool Equals(object obj) {
			if (obj == null || GetType() != obj.GetType())
				return false;
			// Reference check: the same instance is equal without comparing its sections.
			if (this != obj) {
				ComplexNumberFormat other = obj as ComplexNumberFormat;
				if (other == null || Count != other.Count)
					return false;
				// Sections are compared in order, so the same sections in a different order are
				// unequal.
				for (int i = 0; i < Count; i++)
					if (!this[i].Equals(other[i]))
						return false;
			}
			return true;
		}
		#endregion
		public virtual void CopyFrom(INumberFormat value) {
			ComplexNumberFormat source = value as ComplexNumberFormat;
			// Clears first so the target ends with exactly the source's sections. Each section
			// comes from its own Clone instead of being shared.
			Clear();
			for (int i = 0; i < source.Count; i++)
				Add(source[i].Clone());
		}
		public virtual INumberFormat Clone() {
			ComplexNumberFormat cnf = new ComplexNumberFormat();
			// Because CopyFrom is virtual, the subclass overrides Clone to create its own type
			// before copying.
			cnf.CopyFrom(this);
			return cnf;
		}
	}
	#endregion
	#region ConditionalNumberFormat
	/// <summary>
	/// Chooses sections with two stored conditions rather than by sign, and writes each condition
	/// ahead of its section.
	/// </summary>
	public class ConditionalNumberFormat : ComplexNumberFormat {
		NumberFormatExprCondition firstCondition;
		NumberFormatExprCondition secondCondition;
		/// <summary>
		/// Used only by Clone, which fills the fields through CopyFrom.
		/// </summary>
		ConditionalNumberFormat() { }
		public ConditionalNumberFormat(NumberFormatExprCondition firstCondition, NumberFormatExprCondition secondCondition) {
			this.firstCondition = firstCondition;
			this.secondCondition = secondCondition;
		}
		protected override void AppendSimpleFormat(int index, System.Text.StringBuilder builder, WorkbookDataContext context) {
			// Only the first two sections carry conditions, and a null condition writes nothing.
			if (index == 0) {
				if (firstCondition != null)
					firstCondition.AppendFormat(builder, context);
			}
			else if (index == 1)
				if (secondCondition != null)
					secondCondition.AppendFormat(builder, context);
			base.AppendSimpleFormat(index, builder, context);
		}
		/// <summary>
		/// Checks run in order. Section 0 takes values that match the first condition, or positive
		/// values if it is null. Section 1 takes values that match the second condition. If the
		/// second condition is null, section 1 takes all remaining values when there are two
		/// sections, and negative values when there are more. Anything left goes to section 2 if
		/// one exists, otherwise to -2. Example: conditions &gt;100 and &lt;0 with two sections and
		/// value 50 give -2, an error result.
		/// </summary>
		protected override int GetActualProviderIndexCore(VariantValue value, WorkbookDataContext context, int count) {
			if (firstCondition != null) {
				if (firstCondition.Includes(value, context))
					return 0;
			}
			else
				if (value.NumericValue > 0)
				return 0;
			if (secondCondition != null) {
				if (secondCondition.Includes(value, context))
					return 1;
				else if (count == 2)
					return -2;
			}
			else {
				if (count == 2)
					return 1;
				else
					if (count > 2)
					if (value.NumericValue < 0)
						return 1;
			}
			if (Count > 2)
				return 2;
			return -2;
		}
		#region Hash/Equals
		public override int GetHashCode() {
			// Combines the base hash with both conditions; a null condition counts as 0.
			return CYMENEX.Office.Utils.HashCodeCalculator.CalcHashCode32(
				base.GetHashCode(),
				firstCondition != null ? firstCondition.GetHashCode() : 0,
				secondCondition != null ? secondCondition.GetHashCode() : 0,
				GetType().GetHashCode());
		}
		public override bool Equals(object obj) {
			if (this != obj) {
				if (!base.Equals(obj))
					return false;
				ConditionalNumberFormat other = obj as ConditionalNumberFormat;
				// Runs after the base check has matched runtime type and sections; the conditions
				// are compared with the != operator.
				if (other == null || firstCondition != other.firstCondition || secondCondition != other.secondCondition)
					return false;
			}
			return true;
		}
		#endregion
		public override void CopyFrom(INumberFormat value) {
			base.CopyFrom(value);
			ConditionalNumberFormat source = value as ConditionalNumberFormat;
			// The condition objects are shared with the source, not cloned.
			firstCondition = source.firstCondition;
			secondCondition = source.secondCondition;
		}
		public override INumberFormat Clone() {
			ConditionalNumberFormat cnf = new ConditionalNumberFormat();
			cnf.CopyFrom(this);
			return cnf;
		}
	}
	#endregion
}
