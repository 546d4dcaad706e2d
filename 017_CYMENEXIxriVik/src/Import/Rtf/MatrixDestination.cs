/*
 * Handles a matrix group in RTF math. CreateMathObject supplies a MatrixObject for the group, and
 * \mmPr switches the importer to MatrixPropertiesDestination for the matrix's settings. Each row
 * under \mmr is opened as a MatrixRowDestination through the shared CreateDestination helper, and
 * \me is routed to the base element handler. The keyword table is static and shared by all
 * instances.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region MatrixDestination
	internal class MatrixDestination : MathDestinationBase {
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("mmPr", OnMatrixProperties);
			result.Add("me", OnBaseElement);
			result.Add("mmr", OnMatrixRow);
			return result;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected internal override bool CanAppendText { get { return false; } }
		public MatrixDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new MatrixObject(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new MatrixDestination(Importer);
		}
		static void OnMatrixProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new MatrixPropertiesDestination(importer);
		}
		static void OnMatrixRow(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new MatrixRowDestination(importer));
		}
	}
	#endregion
}
