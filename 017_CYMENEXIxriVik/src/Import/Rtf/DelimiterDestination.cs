/*
 * Parses an RTF delimiter group. CreateMathObject yields a Delimiter on the current piece table,
 * mdPr switches to DelimiterPropertiesDestination, me goes to the shared base-element handler, and
 * CreateInstance gives a fresh copy.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Data;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Native;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region DelimiterDestination
	class DelimiterDestination : MathDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("mdPr", OnDelimiterProperties);
			table.Add("me", OnBaseElement);
			return table;
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		/// <summary>
		/// Returns false, so this destination reports that it cannot take text itself.
		/// </summary>
		protected internal override bool CanAppendText { get { return false; } }
		public DelimiterDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new Delimiter(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new DelimiterDestination(Importer);
		}
		/// <summary>
		/// The keyword's parameter is ignored.
		/// </summary>
		static void OnDelimiterProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new DelimiterPropertiesDestination(importer);
		}
	}
	#endregion
}
