/*
 * Sets the section's first page number from the short Value. The int-valued 0x7044 command writes
 * the same property, so whichever executes later decides it.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandStartingPageNumber : DocCommandShortPropertyValueBase {
		const short opcode = unchecked((short)0x501c);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.SectionPageNumbering.FirstPageNumber = Value;
		}
	}
}
