/*
 * Reads the RTF math border box group. It creates a BorderBox object, sends the base-element
 * keyword to the shared handler and switches to a separate properties destination for the border
 * box properties keyword.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region BorderBoxDestination
	internal class BorderBoxDestination : MathDestinationBase {
		/// <summary>
		/// The table is created once and shared by every instance of this type.
		/// </summary>
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("mborderBoxPr", new TranslateKeywordHandler(OnBorderBoxProperties));
			table.Add("me", new TranslateKeywordHandler(MathDestinationBase.OnBaseElement));
			return table;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected internal override bool CanAppendText { get { return false; } }
		public BorderBoxDestination(RtfImporter importer) : base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new BorderBox(base.PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new BorderBoxDestination(Importer);
		}
		static void OnBorderBoxProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			BorderBoxPropertiesDestination destination = new BorderBoxPropertiesDestination(importer);
			// The keywords that follow are handled by the border box properties destination until
			// the importer changes destinations again.
			importer.Destination = destination;
		}
	}
	#endregion
}
