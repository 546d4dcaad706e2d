/*
 * Copies the boolean Value into the character info's Ole2Object flag; this is a character-level
 * command with opcode 0x080A and no other state.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandOle2Object : DocCommandBoolPropertyValueBase {
		const short opcode = unchecked((short)0x080A);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.CharacterInfo.Ole2Object = Value;
		}
	}
}
