/*
 * Receives the text of a shape's text box during RTF import and writes it into the text box's
 * piece table. Its keyword table combines the common character, revision, paragraph, symbol, tab,
 * numbering and table keywords, plus stylesheet handling.
 */
#region Using Directives

using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.Rtf;

#endregion

namespace CYMENEX.IxriVik.Import.Rtf {
	#region ShapeTextDestination (Keywords.cs)
	public class ShapeTextDestination : DestinationPieceTable {
		#region Fields
		/// <summary>
		/// Built once and shared by every instance and clone.
		/// </summary>
		static readonly KeywordTranslatorTable keywordHT = CreateKeywordTable();
		#endregion
		private static KeywordTranslatorTable CreateKeywordTable() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			AddCommonCharacterKeywords(result);
			AddCommonRevisionKeywords(result);
			AddCommonParagraphKeywords(result);
			AddCommonSymbolsAndObjectsKeywords(result);
			AddCommonTabKeywords(result);
			AddCommonNumberingListsKeywords(result);
			AppendTableKeywords(result);
			result.Add("stylesheet", OnStyleSheetKeyword);
			return result;
		}
		/// <summary>
		/// Hands parsing over to a style sheet destination and marks the document model as carrying
		/// styles.
		/// </summary>
		static void OnStyleSheetKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new StyleSheetDestination(importer);
			importer.DocumentModel.RtfDocumentModelType = RtfDocumentModelType.WithStyle;
		}
		#region Properties

		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		#endregion
		public ShapeTextDestination(RtfImporter importer, ShapeTextBoxContentType textBoxContentType)
			: base(importer, textBoxContentType.PieceTable) {
		}
		protected override DestinationBase CreateClone() {
			return new ShapeTextDestination(Importer, (ShapeTextBoxContentType)PieceTable.ContentType);
		}
	}
	#endregion
}
