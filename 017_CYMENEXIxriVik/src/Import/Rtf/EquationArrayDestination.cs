/*
 * Parses an RTF equation-array group. CreateMathObject yields an EquationArray on the current
 * piece table, meqArrPr switches to EquationArrayPropertiesDestination, me goes to the shared
 * base-element handler, and CreateInstance returns a fresh copy.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Data;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Native;
namespace CYMENEX.IxriVik.Import.Rtf {
	class EquationArrayDestination : MathDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("meqArrPr", OnEquationArrayProperties);
			table.Add("me", OnBaseElement);
			return table;
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		/// <summary>
		/// Returns false, so this destination reports that it cannot take text itself.
		/// </summary>
		protected internal override bool CanAppendText { get { return false; } }
		public EquationArrayDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new EquationArray(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new EquationArrayDestination(Importer);
		}
		/// <summary>
		/// The keyword's parameter is ignored.
		/// </summary>
		static void OnEquationArrayProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new EquationArrayPropertiesDestination(importer);
		}
	}
}
