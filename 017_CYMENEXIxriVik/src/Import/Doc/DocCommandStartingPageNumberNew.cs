/*
 * Sets the section's first page number from a four-byte int Value. It is the wider counterpart of
 * the short-valued 0x501C command and writes the same property.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandStartingPageNumberNew : DocCommandIntPropertyValueBase {
		const short opcode = unchecked((short)0x7044);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.SectionPageNumbering.FirstPageNumber = Value;
		}
	}
}
