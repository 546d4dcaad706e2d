/*
 * An RTL text box flagged as punctuation, which stops RtlComplexTextBox from merging it in. Copies
 * keep the flag.
 */
namespace CYMENEX.IxriVik.Layout {
	using CYMENEX.IxriVik.Export;
	using CYMENEX.IxriVik.Internal;
	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.Unicode;

	public class RtlPunctuationTextBox : RtlTextBox {
		public override bool IsPunctuation { get { return true; } }
		public override Box CreateBox() {
			return new RtlPunctuationTextBox();
		}
	}
}
