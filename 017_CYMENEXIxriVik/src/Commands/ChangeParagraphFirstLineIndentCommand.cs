/*
 * Sets the first-line indent of paragraphs to a value fixed when the command is built; the
 * paragraph-formatting base class asks CreateModifier for a modifier, and this class supplies one
 * carrying that value along with its caption and description resource ids.
 */
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils.Commands;
namespace CYMENEX.IxriVik.Commands {
	#region ChangeParagraphFirstLineIndentCommand
	public class ChangeParagraphFirstLineIndentCommand : ChangeParagraphFormattingCommandBase<int> {
		readonly int newIndent;
		public ChangeParagraphFirstLineIndentCommand(IRichEditControl control, int newIndent)
			: base(control) {
			this.newIndent = newIndent;
		}
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ChangeParagraphFirstLineIndent; } }
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ChangeParagraphFirstLineIndentDescription; } }
		/// <summary>
		/// The start, end and state arguments are ignored, so the same indent goes to whatever
		/// range the base applies the modifier to.
		/// </summary>
		protected internal override ParagraphPropertyModifier<int> CreateModifier(DocumentModelPosition start, DocumentModelPosition end, ICommandUIState state) {
			return new ParagraphFirstLineIndentModifier(newIndent);
		}
	}
	#endregion
}
