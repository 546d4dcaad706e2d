/*
 * Sets the right indent of paragraphs to a value fixed at construction, working like the left and
 * first-line indent commands but producing a ParagraphRightIndentModifier.
 */
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils.Commands;
namespace CYMENEX.IxriVik.Commands {
	#region ChangeParagraphRightIndentCommand
	public class ChangeParagraphRightIndentCommand : ChangeParagraphFormattingCommandBase<int> {
		readonly int newIndent;
		public ChangeParagraphRightIndentCommand(IRichEditControl control, int newIndent) : base(control) {
			this.newIndent = newIndent;
		}
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.Msg_InternalError; } }
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.Msg_InternalError; } }
		/// <summary>
		/// Ignores the positions and state, so the stored indent is applied unchanged to the range
		/// the base class chooses.
		/// </summary>
		protected internal override ParagraphPropertyModifier<int> CreateModifier(DocumentModelPosition start, DocumentModelPosition end, ICommandUIState state) {
			return new ParagraphRightIndentModifier(newIndent);
		}
	}
	#endregion
}
