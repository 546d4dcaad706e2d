/*
 * A read-only snapshot of a paragraph's formatting for the public API. The constructor copies each
 * value out of the model's formatting info once and resolves the background color against the
 * document model. It also converts model enumerations to API enumerations by numeric cast, so the
 * members of both must keep matching numeric values. Each property afterwards returns its stored
 * field, so later edits to the paragraph are not reflected. The list level, numbering list index
 * and optional style come from the caller rather than from the formatting info.
 */
using System.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Commands.Numbering;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeReadOnlyParagraphProperties
	internal class NativeReadOnlyParagraphProperties : ReadOnlyParagraphProperties, ReadOnlyParagraphPropertiesBase {
		readonly ParagraphAlignment alignment;
		readonly bool rightToLeft;
		readonly Color backColor;
		readonly int firstLineIndent;
		readonly ParagraphFirstLineIndent firstLineIndentType;
		readonly int leftIndent;
		readonly int outlineLevel;
		readonly int rightIndent;
		readonly int spacingAfter;
		readonly int spacingBefore;
		readonly int listLevel;
		readonly float lineSpacing;
		readonly ParagraphLineSpacing lineSpacingType;
		readonly bool widowOrphanControl;
		readonly bool keepLineTogether;
		readonly bool keepWithNext;
		readonly int numberingListIndex;
		readonly NativeReadOnlyParagraphStyle paragraphStyle;
		/// <summary>
		/// paragraphStyle defaults to null, and in that case ParagraphStyle returns null.
		/// </summary>
		internal NativeReadOnlyParagraphProperties(DocumentModel documentModel, ParagraphFormattingInfo paragraphProperties, int listLevel, int numberingListIndex, NativeReadOnlyParagraphStyle paragraphStyle = null) {
			alignment = (ParagraphAlignment)paragraphProperties.Alignment;
			rightToLeft = paragraphProperties.RightToLeft;
			// The background color is the only value that needs the document model to resolve; the
			// rest are plain copies.
			backColor = paragraphProperties.GetBackColor(documentModel);
			firstLineIndent = paragraphProperties.FirstLineIndent;
			leftIndent = paragraphProperties.LeftIndent;
			outlineLevel = paragraphProperties.OutlineLevel;
			rightIndent = paragraphProperties.RightIndent;
			spacingAfter = paragraphProperties.SpacingAfter;
			spacingBefore = paragraphProperties.SpacingBefore;
			// These enum casts do not check that the value names a member, so a model value with
			// no matching API member is stored as an unnamed enum value rather than rejected.
			firstLineIndentType = (ParagraphFirstLineIndent)paragraphProperties.FirstLineIndentType;
			widowOrphanControl = paragraphProperties.WidowOrphanControl;
			keepLineTogether = paragraphProperties.KeepLinesTogether;
			keepWithNext = paragraphProperties.KeepWithNext;
			lineSpacing = paragraphProperties.LineSpacing;
			lineSpacingType = (ParagraphLineSpacing)paragraphProperties.LineSpacingType;
			this.listLevel = listLevel;
			this.numberingListIndex = numberingListIndex;
			this.paragraphStyle = paragraphStyle;
		}
		#region ReadOnlyParagraphProperties Members
		public ParagraphAlignment Alignment { get { return alignment; } }
		public bool RightToLeft { get { return rightToLeft; } }
		public Color BackColor { get { return backColor; } }
		public int FirstLineIndent { get { return firstLineIndent; } }
		public ParagraphFirstLineIndent FirstLineIndentType { get { return firstLineIndentType; } }
		public int ListLevel { get { return listLevel; } }
		public bool WidowOrphanControl { get { return widowOrphanControl; } }
		public bool KeepLinesTogether { get { return keepLineTogether; } }
		public bool KeepWithNext { get { return keepWithNext; } }
		public int LeftIndent { get { return leftIndent; } }
		public float LineSpacing { get { return lineSpacing; } }
		public ParagraphLineSpacing LineSpacingType { get { return lineSpacingType; } }
		public int OutlineLevel { get { return outlineLevel; } }
		public int RightIndent { get { return rightIndent; } }
		public int SpacingAfter { get { return spacingAfter; } }
		public int SpacingBefore { get { return spacingBefore; } }
		public int NumberingListIndex { get { return numberingListIndex; } }
		public ReadOnlyParagraphStyle ParagraphStyle { get { return paragraphStyle; } }
		#endregion
	}
	#endregion
}
