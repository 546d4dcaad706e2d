/*
 * Copies the boolean Value into the character info's EmbeddedObject flag; this is a
 * character-level command with opcode 0x0856 and no other state.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandEmbeddedObject : DocCommandBoolPropertyValueBase {
		const short opcode = unchecked((short)0x0856);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.CharacterInfo.EmbeddedObject = Value;
		}
	}
}
