/*
 * Records the int Value as the container's data stream offset and marks the character as special,
 * so both settings change together whenever this command runs.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandPictureOffset : DocCommandIntPropertyValueBase {
		const short opcode = unchecked((short)0x6a03);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.DataStreamOffset = Value;
			propertyContainer.CharacterInfo.Special = true;
		}
	}
}
