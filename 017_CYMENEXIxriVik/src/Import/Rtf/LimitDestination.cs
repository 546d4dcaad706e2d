/*
 * Reads the limit expression of a lower or upper limit structure into a Limit math object. It
 * accepts an argument properties group and every shared math keyword, so nested structures are
 * allowed.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	class LimitDestination : MathDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			// Registered ahead of the shared math keywords; it opens argument properties without
			// adding a math object.
			result.Add("margPr", OnArgumentProperty);
			CreateMathKeywords(result);
			return result;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		public LimitDestination(RtfImporter importer) : base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new Limit(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new LimitDestination(Importer);
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
	}
}
