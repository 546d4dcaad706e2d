/*
 * Copies the four-byte integer operand unchanged into the current run's insert revision date
 * value, without converting it to a date here.
 */
using System.IO;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandInsertRevisionDate
	public class DocCommandInsertRevisionDate : DocCommandIntPropertyValueBase {
		const short opcode = (short)0x6805;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.CharacterInfo.RevisionsInfo.InsertRevisionDTTMValue = Value;
		}
	}
	#endregion
}
