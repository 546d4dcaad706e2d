/*
 * Imports only document-level properties from RTF. The importer swaps in a parser state manager
 * whose default destination uses a reduced keyword table. That table handles the charset and
 * code-page keywords, info, userprops, template and generator, while par, pard, sectd and sect set
 * AbortImport. All text and character input reaching that destination is discarded, and keywords
 * outside the table are reported as unhandled.
 */
using CYMENEX.IxriVik.Model;


namespace CYMENEX.IxriVik.Import.Rtf {
	#region RtfDocumentPropertiesOnlyImporter
    public class RtfDocumentPropertiesOnlyImporter : RtfImporter {
		#region Nested Classes
		#region RtfDocumentPropertiesOnlyParserStateManager
		public class RtfDocumentPropertiesOnlyParserStateManager : RtfParserStateManager {
			public RtfDocumentPropertiesOnlyParserStateManager(RtfImporter rtfImporter)
				: base(rtfImporter) {
			}
			protected internal override DestinationBase CreateDefaultDestination() {
				return new DefaultDocumentPropertiesOnlyDestination(Importer, Importer.PieceTable);
			}
		}
		#endregion
		#region DefaultDocumentPropertiesOnlyDestination
		public class DefaultDocumentPropertiesOnlyDestination : DefaultDestination {
			static readonly KeywordTranslatorTable keywordHT = CreateKeywordTable();
			static KeywordTranslatorTable CreateKeywordTable() {
				KeywordTranslatorTable result = new KeywordTranslatorTable();
				result.Add("ansi", new TranslateKeywordHandler(OnAnsiKeyword));
				result.Add("mac", new TranslateKeywordHandler(OnMacKeyword));
				result.Add("pc", new TranslateKeywordHandler(OnPcKeyword));
				result.Add("pca", new TranslateKeywordHandler(OnPcaKeyword));
				result.Add("ansicpg", new TranslateKeywordHandler(OnAnsiCodePageKeyword));
				result.Add("info", new TranslateKeywordHandler(OnInfoKeyword));
				result.Add("userprops", new TranslateKeywordHandler(OnUserPropKeyword));
				result.Add("template", new TranslateKeywordHandler(InfoDestination.OnTemplateKeyword));
				result.Add("generator", new TranslateKeywordHandler(InfoDestination.OnGeneratorKeyword));
				// The paragraph and section keywords are routed to OnAbortKeyword, which only sets
				// the importer's AbortImport flag.
				result.Add("par", new TranslateKeywordHandler(OnAbortKeyword));
				result.Add("pard", new TranslateKeywordHandler(OnAbortKeyword));
				result.Add("sectd", new TranslateKeywordHandler(OnAbortKeyword));
				result.Add("sect", new TranslateKeywordHandler(OnAbortKeyword));
				return result;
			}
			static void OnAbortKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
				importer.AbortImport = true;
			}
			#region Constructors
			public DefaultDocumentPropertiesOnlyDestination(RtfImporter importer, PieceTable targetPieceTable)
				: base(importer, targetPieceTable) {
			}
			#endregion
			protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
			protected override DestinationBase CreateClone() {
				return new DefaultDocumentPropertiesOnlyDestination(Importer, PieceTable);
			}
			/// <summary>
			/// Looks up only this class's table and does not fall back to the base implementation,
			/// so any keyword outside this table returns false.
			/// </summary>
			protected override bool ProcessKeywordCore(string keyword, int parameterValue, bool hasParameter) {
				TranslateKeywordHandler handler = null;
				if (KeywordHT != null)
					KeywordHT.TryGetValue(keyword, out handler);
				if (handler != null) {
					handler(Importer, parameterValue, hasParameter);
					return true;
				}
				else
					return false;
			}
			/// <summary>
			/// These empty overrides drop body text, single characters, hex characters and binary
			/// data.
			/// </summary>
			protected override void ProcessTextCore(string text) {
			}
			protected override void ProcessCharCore(char ch) {
			}
			protected override void ProcessSpecialHexCharCore(char ch) {
			}
			protected override void ProcessBinCharCore(char ch) {
			}
		}
		#endregion
		#endregion
		#region Constructors
		public RtfDocumentPropertiesOnlyImporter(DocumentModel documentModel, RtfDocumentImporterOptions options)
			: base(documentModel, options) {
		}
		#endregion
		/// <summary>
		/// Returning the nested manager makes its CreateDefaultDestination, and so the restricted
		/// destination, the one used at the outermost group.
		/// </summary>
		protected override RtfParserStateManager CreateParserStateManager() {
			return new RtfDocumentPropertiesOnlyParserStateManager(this);
		}
	}
	#endregion
}
