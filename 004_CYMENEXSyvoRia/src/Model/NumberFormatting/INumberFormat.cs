/*
 * Contracts for number formats and their elements: a format holds indexed simple formats, reports
 * its designators and type, writes its format text into a StringBuilder, formats and rounds
 * values, and steps decimals up or down; an element formats one value or the empty case.
 */
using System;
using System.Text;
using CYMENEX.Office;
namespace CYMENEX.SyvoRia.Model.NumberFormatting {
	#region INumberFormat
	public interface INumberFormat : ICloneable<INumberFormat>, ISupportsCopyFrom<INumberFormat> {
		NumberFormatType Type { get; }
		bool IsTimeFormat { get; }
		int SimpleFormatCount { get; }
		/// <summary>
		/// Indexed access to the simple formats, counted by SimpleFormatCount.
		/// </summary>
		SimpleNumberFormat this[int index] { get;  }
		NumberFormatDesignator GetDesignators(WorkbookDataContext context);
		NumberFormatType GetType(VariantValue value, WorkbookDataContext context);
		void AppendFormat(StringBuilder builder, WorkbookDataContext context);
		NumberFormatResult Format(VariantValue value, NumberFormatContext context);
		VariantValue Round(VariantValue value, WorkbookDataContext context);
		void IncreaseDecimal();
		void DecreaseDecimal();
		bool HasColorForPositiveOrNegative();
		bool EnclosedInParenthesesForPositive();
	}
	#endregion
	#region INumberFormatElement
	public interface INumberFormatElement : ICloneable<INumberFormatElement> {
		bool IsDigit { get; }
		NumberFormatDesignator Designator { get; }
		void AppendFormat(StringBuilder builder, WorkbookDataContext context);
		/// <summary>
		/// Writes into a result the caller passes, where INumberFormat.Format returns a new one.
		/// </summary>
		void Format(VariantValue value, NumberFormatContext context, NumberFormatResult result);
		void FormatEmpty(NumberFormatContext context, NumberFormatResult result);
	}
	#endregion
}
