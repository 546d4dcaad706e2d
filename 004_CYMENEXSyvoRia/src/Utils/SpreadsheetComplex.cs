/*
 * Holds a complex number together with its imaginary-unit suffix character. TryParse uses the
 * workbook context's parser and decimal symbol, and the value is rendered either as plain text or
 * as a workbook text value.
 */
namespace CYMENEX.SyvoRia.Utils {
	using System.Numerics;
	using CYMENEX.SyvoRia.Model;
	public struct SpreadsheetComplex {
		public Complex Value { get; set; }
		public char Suffix { get; set; }
		/// <summary>
		/// A negative imaginary part already carries its minus sign, so no "+" is inserted: real 3,
		/// imaginary -2 and suffix i give "3-2i". Both numbers use the current culture's default
		/// format.
		/// </summary>
		public override string ToString() {
			double imaginaryValue = Value.Imaginary;
			if (imaginaryValue < 0)
				return string.Concat(Value.Real.ToString(), imaginaryValue.ToString(), Suffix.ToString());
			return string.Concat(Value.Real.ToString(), "+", imaginaryValue.ToString(), Suffix.ToString());
		}
		public static bool TryParse(string value, WorkbookDataContext context, out SpreadsheetComplex result) {
			return context.ComplexNumberParser.TryParse(value, context.GetDecimalSymbol(), out result);
		}
		/// <summary>
		/// Formats through the context. A zero imaginary part yields only the real text. Imaginary
		/// parts of 1 and -1 print as the bare suffix, so 2 - 1j gives "2-j". A zero real part
		/// yields only the imaginary text, so 0 + 1i gives "i".
		/// </summary>
		public VariantValue ToVariantValue(WorkbookDataContext context) {
			Complex complex = this.Value;
			if (complex.Imaginary == 0)
				return ((VariantValue) complex.Real).ToText(context);
			string imaginaryText;
			if (complex.Imaginary == 1)
				imaginaryText = Suffix.ToString();
			else if (complex.Imaginary == -1)
				imaginaryText = "-" + Suffix;
			else
				imaginaryText = ((VariantValue) complex.Imaginary).ToText(context).InlineTextValue + Suffix;
			if (complex.Real == 0)
				return imaginaryText;
			VariantValue realText = (VariantValue) complex.Real;
			if (complex.Imaginary < 0)
				return realText.ToText(context).InlineTextValue + imaginaryText;
			return realText.ToText(context).InlineTextValue + "+" + imaginaryText;
		}
	}
}
