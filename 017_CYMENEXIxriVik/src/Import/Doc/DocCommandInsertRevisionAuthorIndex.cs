/*
 * Stores the short operand as the author index of the current run's insert revision; the command
 * touches only run revision data, not formatting.
 */
using System.IO;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandInsertRevisionAuthorIndex
	public class DocCommandInsertRevisionAuthorIndex : DocCommandShortPropertyValueBase {
		const short opcode = 0x4804;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.CharacterInfo.RevisionsInfo.InsertRevisionAuthorIndex = Value;
		}
	}
	#endregion
}
