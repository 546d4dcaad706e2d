/*
 * Copies the name, size, bold, italic, underline and strikeout of a DXFont onto character
 * formatting. The CharacterProperties overload brackets the work in BeginUpdate/EndUpdate and
 * passes its Info object to the CharacterFormattingBase overload, which does the field-by-field
 * assignment. The forceAssignSameValues flag chooses between writing every property and writing
 * only those that differ.
 */
using System;

using CYMENEX.Drawing;


namespace CYMENEX.IxriVik.Model {
	public static class CharacterPropertiesFontAssignmentHelper {
		/// <summary>
		/// The finally block makes sure every BeginUpdate is paired with EndUpdate, even when one
		/// of the assignments throws.
		/// </summary>
		public static void AssignFont(DocumentModel documentModel, CharacterProperties characterProperties, DXFont font, bool forceAssignSameValues = true) {
			characterProperties.BeginUpdate();
			try {
				AssignFont(documentModel, characterProperties.Info, font, forceAssignSameValues);
			}
			finally {
				characterProperties.EndUpdate();
			}
		}
		public static void AssignFont(DocumentModel documentModel, CharacterFormattingBase characterProperties, DXFont font, bool forceAssignSameValues = true) {
			// With forceAssignSameValues false, each property is written only when the font's
			// value differs, so properties that already match are left untouched.
			if (forceAssignSameValues || characterProperties.FontName != font.Name)
				characterProperties.FontName = font.Name;
			// Doubles before rounding, so half-point sizes are kept. For example, 10.5pt becomes 21,
			// while 11.5pt gives 23.
			int doubleFontSize = (int)Math.Round(font.Size * 2);
			if (forceAssignSameValues || characterProperties.DoubleFontSize != doubleFontSize)
				characterProperties.DoubleFontSize = doubleFontSize;
			if (forceAssignSameValues || characterProperties.FontBold != font.Bold)
				characterProperties.FontBold = font.Bold;
			if (forceAssignSameValues || characterProperties.FontItalic != font.Italic)
				characterProperties.FontItalic = font.Italic;
			// The font's boolean maps only to Single or None. For example, an existing Double
			// underline with font.Underline true gives Single; it differs, so it is overwritten.
			UnderlineType underline = font.Underline ? UnderlineType.Single : UnderlineType.None;
			if (forceAssignSameValues || characterProperties.FontUnderlineType != underline)
				characterProperties.FontUnderlineType = underline;
			// Works the same way as underline: a true font.Strikeout becomes Single, which
			// replaces any other existing strikeout style.
			StrikeoutType strikeout = font.Strikeout ? StrikeoutType.Single : StrikeoutType.None;
			if (forceAssignSameValues || characterProperties.FontStrikeoutType != strikeout)
				characterProperties.FontStrikeoutType = strikeout;
		}
	}
}
