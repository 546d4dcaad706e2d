/*
 * Builds PreSubSuperscript math objects. \msPrePr opens SPrePropertiesDestination, \msub and \msup
 * open subscript and superscript part destinations, and \me opens the base element. The part
 * destinations are the same classes used by the plain and combined subscript and superscript
 * objects.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region SubPreDestination
	class SubPreDestination : MathDestinationBase {
		#region TranslationTables
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("msPrePr", new TranslateKeywordHandler(OnSPreProperties));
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
		/// through the keyword groups in its table.
		/// </summary>
		protected internal override bool CanAppendText { get { return false; } }
		public SubPreDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new PreSubSuperscript(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new SubPreDestination(Importer);
		}
		/// <summary>
		/// Properties replace the importer's destination directly, not through CreateDestination as
		/// the parts do.
		/// </summary>
		static void OnSPreProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new SPrePropertiesDestination(importer);
		}
		static void OnSub(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new SubscriptPartDestination(importer));
		}
		static void OnSup(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new SuperscriptPartDestination(importer));
		}
	}
	#endregion
	#region SPrePropertiesDestination
	public class SPrePropertiesDestination : MathPropertiesDestinationBase {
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
			return new SPrePropertiesDestination(Importer);
		}
		public SPrePropertiesDestination(RtfImporter importer)
			: base(importer) {
		}
	}
	#endregion
}
