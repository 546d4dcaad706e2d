/*
 * Parses the numerator part of a fraction. CreateMathObject yields a Numenator on the current
 * piece table, margPr goes to the argument-property handler, CreateMathKeywords fills the rest of
 * the table, and CreateInstance returns a fresh copy.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Data;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Native;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region NumenatorDestination
	class NumenatorDestination : MathDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("margPr", OnArgumentProperty);
			CreateMathKeywords(table);
			return table;
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		public NumenatorDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new Numenator(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new NumenatorDestination(Importer);
		}
	}
	#endregion
}
