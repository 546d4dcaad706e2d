/*
 * Copies the four-byte integer operand unchanged into the current run's delete revision date
 * value, without converting it to a date here.
 */
using System.IO;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandDeleteRevisionDate
	public class DocCommandDeleteRevisionDate : DocCommandIntPropertyValueBase {
		const short opcode = unchecked((short)0x6864);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.CharacterInfo.RevisionsInfo.DeleteRevisionDTTMValue = Value;
		}
	}
	#endregion
}
