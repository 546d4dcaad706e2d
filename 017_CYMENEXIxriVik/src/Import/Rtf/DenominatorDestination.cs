/*
 * Parses the denominator part of a fraction. CreateMathObject yields a Denominator on the current
 * piece table, margPr goes to the argument-property handler, and CreateMathKeywords fills the rest
 * of the table. Unlike the container destinations, it keeps the inherited CanAppendText.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Data;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Native;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region DenominatorDestination
	class DenominatorDestination : MathDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("margPr", OnArgumentProperty);
			CreateMathKeywords(table);
			return table;
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		public DenominatorDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new Denominator(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new DenominatorDestination(Importer);
		}
	}
	#endregion
}
