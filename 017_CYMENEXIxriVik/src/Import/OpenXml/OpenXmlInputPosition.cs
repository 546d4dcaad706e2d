/*
 * Adds per-paragraph state to the import position: formatting for the paragraph mark's characters,
 * paragraph formatting, tabs, and the paragraph and paragraph-mark style indexes. The three
 * formatting objects are created once per position, bound to its piece table and document model.
 * They are exposed as read-only references that callers change in place, while the two style
 * indexes are plain settable integers.
 */
#region Using Directives

using CYMENEX.IxriVik.Model;
#endregion

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region OpenXmlInputPosition
	public class OpenXmlInputPosition : ImportInputPositionBase {
		readonly CharacterFormattingBase paragraphMarkCharacterFormatting;
		readonly ParagraphFormattingBase paragraphFormatting;
		readonly TabFormattingInfo paragraphTabs;
		int paragraphStyleIndex;
		int paragraphMarkCharacterStyleIndex;
		public OpenXmlInputPosition(PieceTable pieceTable)
			: base(pieceTable) {
			this.paragraphMarkCharacterFormatting = new CharacterFormattingBase(pieceTable, pieceTable.DocumentModel, 0, 0);
			this.paragraphFormatting = new ParagraphFormattingBase(pieceTable, pieceTable.DocumentModel, 0, 0);
			this.paragraphTabs = new TabFormattingInfo();
		}
		public CharacterFormattingBase ParagraphMarkCharacterFormatting { get { return paragraphMarkCharacterFormatting; } }
		public ParagraphFormattingBase ParagraphFormatting { get { return paragraphFormatting; } }
		public TabFormattingInfo ParagraphTabs { get { return paragraphTabs; } }
		public int ParagraphMarkCharacterStyleIndex { get { return paragraphMarkCharacterStyleIndex; } set { paragraphMarkCharacterStyleIndex = value; } }
		public int ParagraphStyleIndex { get { return paragraphStyleIndex; } set { paragraphStyleIndex = value; } }
	}
	#endregion
}
