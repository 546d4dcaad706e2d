/*
 * Sets the section's line-numbering step from the short Value without conversion; it is a
 * section-level command with opcode 0x5015 and holds no other state.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandStep
	public class DocCommandStep : DocCommandShortPropertyValueBase {
		const short opcode = 0x5015;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.SectionLineNumbering.Step = Value;
		}
	}
	#endregion
}
