/*
 * Gathers a paragraph style's character, paragraph and tab formatting, its numbering list and list
 * level, a font name index and the owning document model into read-only fields for the Doc export
 * code. An instance is built from the separate values or from a ParagraphStyle; the fields are set
 * only in the constructor and are read through getter-only properties.
 */
#region Using Directives


using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Export.Doc {
	#region DocParagraphStyleInfo
	public class DocParagraphStyleInfo {
		/// <summary>
		/// Each Info and Options pair is read from the same properties container of the style in
		/// the style-based constructor.
		/// </summary>
		readonly CharacterFormattingInfo characterFormattingInfo;
		readonly CharacterFormattingOptions characterFormattingOptions;
		readonly ParagraphFormattingInfo paragraphFormattingInfo;
		readonly ParagraphFormattingOptions paragraphFormattingOptions;
		readonly TabFormattingInfo tabFormattingInfo;
		readonly NumberingListIndex numberingListIndex;
		readonly int listLevelIndex;
		/// <summary>
		/// The style does not supply this index, so the caller always passes it in.
		/// </summary>
		readonly int fontNameIndex;
		readonly DocumentModel documentModel;
		/// <summary>
		/// Stores each argument as given, with no null or range checks, so any null reaches the
		/// matching property unchanged.
		/// </summary>
		public DocParagraphStyleInfo(CharacterFormattingInfo characterFormattingInfo, CharacterFormattingOptions characterFormattingOptions, ParagraphFormattingInfo paragraphFormattingInfo, ParagraphFormattingOptions paragraphFormattingOptions, TabFormattingInfo tabFormattingInfo, NumberingListIndex numberingListIndex, int listLevelIndex, int fontNameIndex, DocumentModel documentModel) {
			this.characterFormattingInfo = characterFormattingInfo;
			this.characterFormattingOptions = characterFormattingOptions;
			this.paragraphFormattingInfo = paragraphFormattingInfo;
			this.paragraphFormattingOptions = paragraphFormattingOptions;
			this.tabFormattingInfo = tabFormattingInfo;
			this.numberingListIndex = numberingListIndex;
			this.listLevelIndex = listLevelIndex;
			this.fontNameIndex = fontNameIndex;
			this.documentModel = documentModel;
		}
		/// <summary>
		/// Reads the formatting pairs, tabs, numbering list and list level from the style, and
		/// forwards the separately supplied font name index to the main constructor.
		/// </summary>
		public DocParagraphStyleInfo(ParagraphStyle style, int fontNameIndex)
			: this(style.CharacterProperties.Info.Info, style.CharacterProperties.Info.Options, style.ParagraphProperties.Info.Info, style.ParagraphProperties.Info.Options, style.Tabs.Info, style.GetNumberingListIndex(), style.GetListLevelIndex(), fontNameIndex, style.DocumentModel) {
		}
		#region Properties
		public CharacterFormattingInfo CharacterFormattingInfo { get { return characterFormattingInfo; } }
		public CharacterFormattingOptions CharacterFormattingOptions { get { return characterFormattingOptions; } }
		public ParagraphFormattingInfo ParagraphFormattingInfo { get { return paragraphFormattingInfo; } }
		public ParagraphFormattingOptions ParagraphFormattingOptions { get { return paragraphFormattingOptions; } }
		public TabFormattingInfo TabFormattingInfo { get { return tabFormattingInfo; } }
		public NumberingListIndex NumberingListIndex { get { return numberingListIndex; } }
		public int ListLevelIndex { get { return listLevelIndex; } }
		public int FontNameIndex { get { return fontNameIndex; } }
		public DocumentModel DocumentModel { get { return documentModel; } }
		#endregion
	}
	#endregion
}
