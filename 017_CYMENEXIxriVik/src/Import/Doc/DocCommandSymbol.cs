/*
 * Handles the symbol character property, whose four-byte operand is a font index followed by a
 * character code. Read splits those bytes into the two fields. Execute marks the character as
 * special and stores the symbol and its font index. Write packs both fields back into the same
 * layout.
 */
using System;
using System.Text;
using CYMENEX.Office;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandSymbol : IDocCommand {
		const short opcode = 0x6A09;
		public short FontIndex { get; set; }
		public char Symbol { get; set; }
		public short Opcode { get { return opcode; } }
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public void Read(byte[] sprm) {
			FontIndex = BitConverter.ToInt16(sprm, 0);
			Symbol = ParseUnicodeChar(BitConverter.ToInt16(sprm, 2));
		}
		public void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			CharacterInfo charInfo = propertyContainer.CharacterInfo;
			charInfo.Special = true;
			charInfo.Symbol = Symbol;
			charInfo.SpecialCharactersFontIndex = FontIndex;
			charInfo.FormattingOptions.UseFontName = true;
			// Without theme fonts only the general font-name flag is set. With theme fonts the
			// ASCII, high-ANSI, complex-script and East Asian font-name flags are enabled as well.
			if (!propertyContainer.ThemeFontsAllowed)
				return;
			charInfo.SpecialCharactersFontIndex = FontIndex;
			charInfo.FormattingOptions.UseFontName = true;
			charInfo.FormattingOptions.UseFontNameAscii = true;
			charInfo.FormattingOptions.UseFontNameHighAnsi = true;
			charInfo.FormattingOptions.UseFontNameComplexScript = true;
			charInfo.FormattingOptions.UseFontNameEastAsia = true;
		}
		public void Write(System.IO.BinaryWriter writer) {
			byte[] operand = new byte[4];
			Array.Copy(BitConverter.GetBytes(FontIndex), 0, operand, 0, 2);
			Array.Copy(BitConverter.GetBytes(Symbol), 0, operand, 2, 2);
			byte[] data = DocCommandHelper.CreateSinglePropertyModifier(Opcode, operand);
			writer.Write(data);
		}
		protected static char ParseUnicodeChar(short parameterValue) {
			char unicodeChar = unchecked((char)(parameterValue & 0xffff));
			// Codes U+F020 to U+F0FF are shifted down by 0xF000, so 0xF041 becomes 0x41, the
			// letter A; other codes pass through unchanged.
			if (unicodeChar >= '\uf020' && unicodeChar <= '\uf0ff')
				unicodeChar -= '\xf000';
			return unicodeChar;
		}
	}
}
