/*
 * Stores the chapter header style for section page numbering from a one-byte Value.
 * ChapterHeaderStyle exposes that byte as an int, and setting it keeps only the low eight bits, so
 * 257 is stored as 1.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandChapterHeaderStyle : DocCommandBytePropertyValueBase {
		const short opcode = 0x3001;
		public int ChapterHeaderStyle { get { return Value; } set { Value = (byte)value; } }
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.SectionPageNumbering.ChapterHeaderStyle = Value;
		}
	}
}
