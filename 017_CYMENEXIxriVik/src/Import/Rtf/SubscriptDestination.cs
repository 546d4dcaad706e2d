/*
 * Builds Subscript math objects from RTF. The subscript group routes \msSubPr to
 * SubscriptPropertiesDestination, \me to the base element and \msub to SubscriptPartDestination.
 * That part destination creates a SubscriptPart and accepts argument properties plus the general
 * math keywords, so the lowered part can hold further math objects.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region SubscriptDestination
	class SubscriptDestination : MathDestinationBase {
		#region TranslationTables
		/// <summary>
		/// Built once into the static keywordHT and shared by every instance.
		/// </summary>
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("msSubPr", new TranslateKeywordHandler(OnSubscriptProperties));
			table.Add("msub", new TranslateKeywordHandler(OnSubscriptPart));
			table.Add("me", new TranslateKeywordHandler(OnBaseElement));
			return table;
		}
		#endregion
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		/// <summary>
		/// Returns false, marking the subscript group as one that takes no text of its own; text
		/// arrives in its \me and \msub groups.
		/// </summary>
		protected internal override bool CanAppendText { get { return false; } }
		public SubscriptDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new Subscript(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new SubscriptDestination(Importer);
		}
		static void OnSubscriptProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new SubscriptPropertiesDestination(importer);
		}
		/// <summary>
		/// Goes through CreateDestination with the new part destination, unlike the properties
		/// handler, which assigns the importer's destination directly.
		/// </summary>
		static void OnSubscriptPart(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new SubscriptPartDestination(importer));
		}
	}
	#endregion
	#region SubscriptPropertiesDestination
	public class SubscriptPropertiesDestination : MathPropertiesDestinationBase {
		#region TranslationTables
		/// <summary>
		/// Only the shared math parameter keywords are registered.
		/// </summary>
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable opHT = new KeywordTranslatorTable();
			CreateMathParamsKeywords(opHT);
			return opHT;
		}
		#endregion
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		public SubscriptPropertiesDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override DestinationBase CreateClone() {
			return new SubscriptPropertiesDestination(Importer);
		}
	}
	#endregion
	#region SubscriptPartDestination
	class SubscriptPartDestination : MathDestinationBase {
		#region TranslationTables
		/// <summary>
		/// \margPr opens argument properties, and CreateMathKeywords adds the general math
		/// keywords, so a subscript part may contain the math objects those keywords open.
		/// </summary>
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("margPr", new TranslateKeywordHandler(OnArgumentProperty));
			CreateMathKeywords(table);
			return table;
		}
		#endregion
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		public SubscriptPartDestination(RtfImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// Each part group creates its own SubscriptPart.
		/// </summary>
		protected override MathObject CreateMathObject() {
			return new SubscriptPart(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new SubscriptPartDestination(Importer);
		}
	}
	#endregion
}
