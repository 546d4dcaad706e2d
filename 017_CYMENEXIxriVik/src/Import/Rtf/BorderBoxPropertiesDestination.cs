// Handles the RTF group that holds a border box's math properties. A static keyword table maps
// each hide and strike control word to a handler. Each handler replaces the importer's current
// destination with a single-property destination, which then reads its value from the text that
// follows. The table also holds "u" and the shared math parameter keywords.
using var = CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region BorderBoxPropertiesDestination
	public class BorderBoxPropertiesDestination : MathPropertiesDestinationBase {
		#region Static Members
		/// <summary>
		/// The table is built once and shared by all instances through KeywordHT, so each handler
		/// is static and receives the importer as an argument.
		/// </summary>
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable {
			{ "mhideBot", OnHideBot },
			{ "mhideLeft", OnHideLeft },
			{ "mhideRight", OnHideRight },
			{ "mhideTop", OnHideTop },
			{ "mstrikeH", OnStrikeH },
			{ "mstrikeV", OnStrikeV },
			{ "mstrikeTLBR", OnStrikeTLBR },
			{ "mstrikeBLTR", OnStrikeBLTR },
			{ "u", OnUnicodeKeyword },
		};
			// Adds the common math parameter keywords to the same table, after the local entries.
			MathPropertiesDestinationBase.CreateMathParamsKeywords(result);
			return result;
		}
		#endregion
		public BorderBoxPropertiesDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override KeywordTranslatorTable KeywordHT { get { return BorderBoxPropertiesDestination.keywordHT; } }
		protected override DestinationBase CreateClone() {
			return new BorderBoxPropertiesDestination(Importer);
		}
		#region Handlers
		/// <summary>
		/// Handlers ignore the keyword's parameter. The new destination's constructor captures the
		/// current math tag's object, so that object must already be set when the keyword is read.
		/// </summary>
		static void OnHideBot(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new BorderBoxHideBottomPropertyDestination(importer);
		}
		static void OnHideLeft(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new BorderBoxHideLeftPropertyDestination(importer);
		}
		static void OnHideRight(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new BorderBoxHideRightPropertyDestination(importer);
		}
		static void OnHideTop(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new BorderBoxHideTopPropertyDestination(importer);
		}
		static void OnStrikeH(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new BorderBoxStrikeHPropertyDestination(importer);
		}
		static void OnStrikeV(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new BorderBoxStrikeVPropertyDestination(importer);
		}
		static void OnStrikeTLBR(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new BorderBoxStrikeTLBRPropertyDestination(importer);
		}
		static void OnStrikeBLTR(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new BorderBoxStrikeBLTRPropertyDestination(importer);
		}
		#endregion
	}
	#endregion
}
