/*
 * Copies the Color resolved by the Ico base class into the run's background color and sets the
 * highlight color index flag in the run's formatting options.
 */
using System.IO;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandBackColorIco
	public class DocCommandBackColorIco : DocCommandIcoPropertyValueBase {
		const short opcode = 0x2a0c;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.CharacterInfo.FormattingInfo.BackColor = Color;
			propertyContainer.CharacterInfo.FormattingOptions.UseHighlightColorIndex = true;
		}
	}
	#endregion
}
