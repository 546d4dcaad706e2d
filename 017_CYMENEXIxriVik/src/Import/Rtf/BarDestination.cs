/*
 * Reads the RTF math bar group. BarDestination creates a BarObject, sends the base-element keyword
 * to the shared handler and switches the importer to a BarPropertiesDestination for the properties
 * keyword. The properties table adds the position keyword and the Unicode keyword to the common
 * math parameter keywords.
 */
using CYMENEX.IxriVik.Model;


namespace CYMENEX.IxriVik.Import.Rtf {
	#region BarDestination
	/// <summary>
	/// The keyword table is built once for the type and shared by all instances.
	/// </summary>
	internal class BarDestination : MathDestinationBase {
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("mbarPr", new TranslateKeywordHandler(OnAccountProperties));
			table.Add("me", new TranslateKeywordHandler(MathDestinationBase.OnBaseElement));
			return table;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected internal override bool CanAppendText { get { return false; } }
		public BarDestination(RtfImporter importer) : base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new BarObject(base.PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new BarDestination(Importer);
		}
		static void OnAccountProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			BarPropertiesDestination destination = new BarPropertiesDestination(importer);
			// Changing importer.Destination sends the keywords that follow to the bar properties
			// table.
			importer.Destination = destination;
		}
	}
	#endregion
	#region BarPropertiesDestination
	public class BarPropertiesDestination : MathPropertiesDestinationBase {
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("mpos", new TranslateKeywordHandler(OnPos));
			table.Add("u", new TranslateKeywordHandler(DestinationBase.OnUnicodeKeyword));
			// The common math parameter keywords are added after the bar-specific entries in the
			// same table.
			CreateMathParamsKeywords(table);
			return table;
		}
		public BarPropertiesDestination(RtfImporter importer) : base(importer) {
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override DestinationBase CreateClone() {
			// The clone is a fresh instance because this class holds no per-instance state.
			return new BarPropertiesDestination(this.Importer);
		}
	}
	#endregion
}
