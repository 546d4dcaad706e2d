/*
 * Sets the section's ContinueNumbering to the inverse of the boolean Value: a true operand stores
 * false, and a false operand stores true.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandUseStartingPageNumber : DocCommandBoolPropertyValueBase {
		const short opcode = unchecked((short)0x3011);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.SectionPageNumbering.ContinueNumbering = !Value;
		}
	}
}
