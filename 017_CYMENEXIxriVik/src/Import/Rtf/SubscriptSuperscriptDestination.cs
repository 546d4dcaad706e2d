/*
 * Builds SubSuperscript math objects, which have a base, a lowered part and a raised part.
 * \msSubSupPr opens SubscriptSuperscriptPropertiesDestination. \msub and \msup reuse
 * SubscriptPartDestination and SuperscriptPartDestination, and \me goes to the base element.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region SubscriptSuperscriptDestination
	class SubscriptSuperscriptDestination : MathDestinationBase {
		#region TranslationTables
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			// The handler called OnSPreProperties here is this class's own and opens
			// SubscriptSuperscriptPropertiesDestination, not SPrePropertiesDestination.
			table.Add("msSubSupPr", new TranslateKeywordHandler(OnSPreProperties));
			table.Add("msub", new TranslateKeywordHandler(OnSub));
			table.Add("msup", new TranslateKeywordHandler(OnSup));
			table.Add("me", new TranslateKeywordHandler(OnBaseElement));
			return table;
		}
		#endregion
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		/// <summary>
		/// Returns false, marking this group as one that takes no text of its own; content comes
		/// through the keyword groups.
		/// </summary>
		protected internal override bool CanAppendText { get { return false; } }
		public SubscriptSuperscriptDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new SubSuperscript(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new SubscriptSuperscriptDestination(Importer);
		}
		static void OnSPreProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new SubscriptSuperscriptPropertiesDestination(importer);
		}
		/// <summary>
		/// Parts go through CreateDestination, while properties replace the importer's destination
		/// directly.
		/// </summary>
		static void OnSub(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new SubscriptPartDestination(importer));
		}
		static void OnSup(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new SuperscriptPartDestination(importer));
		}
	}
	#endregion
	#region SubscriptSuperscriptPropertiesDestination
	public class SubscriptSuperscriptPropertiesDestination : MathPropertiesDestinationBase {
		#region TranslationTables
		/// <summary>
		/// Only the shared math parameter keywords are registered, and none specific to this
		/// object.
		/// </summary>
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable opHT = new KeywordTranslatorTable();
			CreateMathParamsKeywords(opHT);
			return opHT;
		}
		#endregion
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override DestinationBase CreateClone() {
			return new SubscriptSuperscriptPropertiesDestination(Importer);
		}
		public SubscriptSuperscriptPropertiesDestination(RtfImporter importer)
			: base(importer) {
		}
	}
	#endregion
}
