/*
 * Copies the boolean Value into the character info's Special flag; this is a character-level
 * command with opcode 0x0855 and no other state.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandSpecial : DocCommandBoolPropertyValueBase {
		const short opcode = unchecked((short)0x0855);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.CharacterInfo.Special = Value;
		}
	}
}
