/*
 * Parses an RTF math box group. CreateMathObject yields a BoxObject on the current piece table,
 * the keyword table sends mboxPr to a box properties destination and me to the shared base-element
 * handler, and CreateInstance gives a fresh copy of this destination.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Data;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Native;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region BoxDestination
	class BoxDestination : MathDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("mboxPr", OnBoxProperties);
			table.Add("me", OnBaseElement);
			return table;
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		/// <summary>
		/// Returns false, so this destination reports that it cannot take text itself.
		/// </summary>
		protected internal override bool CanAppendText { get { return false; } }
		public BoxDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new BoxObject(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new BoxDestination(Importer);
		}
		/// <summary>
		/// The keyword's parameter is ignored; only the importer's destination is replaced.
		/// </summary>
		static void OnBoxProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new BoxPropertiesDestination(importer);
		}
	}
	#endregion
}
