/*
 * Parses the name part of a function. CreateMathObject yields a FunctionName on the current piece
 * table, margPr goes to the argument-property handler, and CreateMathKeywords fills the rest of
 * the table. CanAppendText keeps its inherited value.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Data;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Native;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region FunctionNameDestination
	class FunctionNameDestination : MathDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("margPr", OnArgumentProperty);
			CreateMathKeywords(table);
			return table;
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		public FunctionNameDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new FunctionName(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new FunctionNameDestination(Importer);
		}
	}
	#endregion
}
