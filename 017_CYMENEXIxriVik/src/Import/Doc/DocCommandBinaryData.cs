/*
 * Copies the command's boolean Value into CharacterInfo.BinaryData when executed; it is a
 * character-level change identified by opcode 0x0806.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandBinaryData : DocCommandBoolPropertyValueBase {
		const short opcode = unchecked((short)0x0806);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.CharacterInfo.BinaryData = Value;
		}
	}
}
