/*
 * Builds Superscript math objects: \msSupPr opens PartSuperscriptPropertiesDestination, \me opens
 * the base element and \msup opens a SuperscriptPartDestination. That part destination is also
 * used by the pre-script and combined sub/superscript objects. It creates a SuperscriptPart and
 * accepts argument properties and the general math keywords, so the raised part can hold nested
 * math.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region SuperscriptDestination
	class SuperscriptDestination : MathDestinationBase {
		#region TranslationTables
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			// Built once into the static keywordHT and shared by every instance.
			table.Add("msSupPr", new TranslateKeywordHandler(OnSuperscriptProperties));
			table.Add("msup", new TranslateKeywordHandler(OnSuperscriptPart));
			table.Add("me", new TranslateKeywordHandler(OnBaseElement));
			return table;
		}
		#endregion
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		/// <summary>
		/// Returns false, marking the superscript group as one that takes no text of its own; text
		/// arrives in its \me and \msup groups.
		/// </summary>
		protected internal override bool CanAppendText { get { return false; } }
		public SuperscriptDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new Superscript(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new SuperscriptDestination(Importer);
		}
		/// <summary>
		/// Properties replace the importer's destination directly.
		/// </summary>
		static void OnSuperscriptProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new PartSuperscriptPropertiesDestination(importer);
		}
		/// <summary>
		/// The part goes through CreateDestination together with its new destination, unlike the
		/// properties.
		/// </summary>
		static void OnSuperscriptPart(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new SuperscriptPartDestination(importer));
		}
	}
	#endregion
	#region PartSuperscriptPropertiesDestination
	public class PartSuperscriptPropertiesDestination : MathPropertiesDestinationBase {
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
		public PartSuperscriptPropertiesDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override DestinationBase CreateClone() {
			return new PartSuperscriptPropertiesDestination(Importer);
		}
	}
	#endregion
	#region SuperscriptPartDestination
	class SuperscriptPartDestination : MathDestinationBase {
		#region TranslationTables
		/// <summary>
		/// \margPr opens argument properties, and CreateMathKeywords adds the general math
		/// keywords, so a raised part can itself contain math objects.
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
		public SuperscriptPartDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override MathObject CreateMathObject() {
			// Each part group creates its own SuperscriptPart.
			return new SuperscriptPart(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new SuperscriptPartDestination(Importer);
		}
	}
	#endregion
}
