/*
 * Stores the short operand as the author index of the current run's delete revision; the command
 * touches only run revision data, not formatting.
 */
using System.IO;
using CYMENEX.IxriVik.Import.Doc;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandDeleteRevisionAuthorIndex
	public class DocCommandDeleteRevisionAuthorIndex : DocCommandShortPropertyValueBase {
		const short opcode = (short)0x4863;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.CharacterInfo.RevisionsInfo.DeleteRevisionAuthorIndex = Value;
		}
	}
	#endregion
}
