/*
 * Two abstract box bases choose the font used to draw a mark character that each subclass
 * supplies: one base spans several positions and the other a single position. Both start from the
 * base rendering font. They then ask the document's font cache about that font and character, and
 * may replace the font with one the run computes from the default character formatting's font
 * name.
 */
using CYMENEX.IxriVik.Layout.CharacterMarkRendering;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Drawing;

namespace CYMENEX.IxriVik.Layout {
	#region CharacterMarkBox
	public abstract class CharacterMarkBox : MultiPositionBox {
		protected internal abstract char MarkCharacter { get; }
		public override FontInfo GetRenderingFontInfo(PieceTable pieceTable) {
			FontInfo result = base.GetRenderingFontInfo(pieceTable);
			DocumentModel documentModel = (DocumentModel)pieceTable.DocumentModel;
			// Only when this cache check returns false is the base font dropped and recalculated
			// through the run.
			if (!documentModel.FontCache.ShouldUseDefaultFontToDrawInvisibleCharacter(result, MarkCharacter)) {
				IRunVisual run = GetRun(pieceTable);
				result = run.CalculateFontInfo(documentModel.Cache.CharacterFormattingCache.DefaultItem.FontName);
			}
			return result;			
		}
	}
	#endregion
	#region SingleCharacterMarkBox
	public abstract class SingleCharacterMarkBox : SinglePositionBox {
		protected internal abstract char MarkCharacter { get; }
		public override FontInfo GetRenderingFontInfo(PieceTable pieceTable) {
			FontInfo result = base.GetRenderingFontInfo(pieceTable);
			DocumentModel documentModel = (DocumentModel)pieceTable.DocumentModel;
			if (!documentModel.FontCache.ShouldUseDefaultFontToDrawInvisibleCharacter(result, MarkCharacter)) {
				IRunVisual run = GetRun(pieceTable);
				result = run.CalculateFontInfo(documentModel.Cache.CharacterFormattingCache.DefaultItem.FontName);
			}
			return result;
		}
	}
	#endregion
}
