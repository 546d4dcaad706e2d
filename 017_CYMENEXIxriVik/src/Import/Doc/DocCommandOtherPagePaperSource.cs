/*
 * Sets the section's other-page paper source from the command's short Value, copied without
 * conversion; it is a section-level change identified by opcode 0x5008.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandOtherPagePaperSource : DocCommandShortPropertyValueBase {
		const short opcode = unchecked((short)0x5008);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.SectionGeneralSettings.OtherPagePaperSource = Value;
		}
	}
}
