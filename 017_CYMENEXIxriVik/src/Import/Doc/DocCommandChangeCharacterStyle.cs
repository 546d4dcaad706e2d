/*
 * Applies a character style: the command's short Value becomes the style index in the character
 * formatting info when executed, and the command reports a character-level change.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandChangeCharacterStyle
	public class DocCommandChangeCharacterStyle : DocCommandShortPropertyValueBase {
		const short opcode = 0x4A30;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.CharacterInfo.FormattingInfo.StyleIndex = Value;
		}
	}
	#endregion
}
