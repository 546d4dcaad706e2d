/*
 * Translates the section's chapter-number separator between a byte code and a character. A static
 * table maps codes 0 to 4 to characters for reads. The setter converts back through a switch.
 * Execute applies the mapped character to the section's page numbering.
 */
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandChapterSeparator : DocCommandBytePropertyValueBase {
		const short opcode = 0x3000;
		static readonly Dictionary<byte, char> chapterSeparators;
		static DocCommandChapterSeparator() {
			chapterSeparators = new Dictionary<byte, char>(5);
			chapterSeparators.Add(0, '\x001f');
			chapterSeparators.Add(1, '.');
			chapterSeparators.Add(2, ':');
			chapterSeparators.Add(3, '—');
			chapterSeparators.Add(4, '–');
		}
		public char ChapterSeparator {
			// A code above 4 is not in the table, so this getter throws KeyNotFoundException for
			// it.
			get { return chapterSeparators[Value]; }
			set { Value = CalcChapterSeparatorCode(value); }
		}
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			char chapterSeparator;
			// Unknown codes leave the separator unchanged instead of throwing.
			if (chapterSeparators.TryGetValue(Value, out chapterSeparator))
				propertyContainer.SectionInfo.SectionPageNumbering.ChapterSeparator = chapterSeparator;
		}
		/// <summary>
		/// Any character outside the four listed ones maps to code 0.
		/// </summary>
		byte CalcChapterSeparatorCode(char chapterSeparator) {
			switch (chapterSeparator) {
			case '.':
				return 1;
			case ':':
				return 2;
			case '—':
				return 3;
			case '–':
				return 4;
			default:
				return 0;
			}
		}
	}
}
