/*
 * Sets the left indent of paragraphs to a value fixed at construction, handing it to the
 * paragraph-formatting base class as a ParagraphLeftIndentModifier.
 */
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils.Commands;
namespace CYMENEX.IxriVik.Commands {
	#region ChangeParagraphLeftIndentCommand
	public class ChangeParagraphLeftIndentCommand : ChangeParagraphFormattingCommandBase<int> {
		readonly int newIndent;
		public ChangeParagraphLeftIndentCommand(IRichEditControl control, int newIndent) : base(control) {
			this.newIndent = newIndent;
		}
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ChangeParagraphLeftIndent; } }
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ChangeParagraphLeftIndentDescription; } }
		/// <summary>
		/// The range and UI state are not consulted; every call returns a new modifier with the
		/// same stored indent.
		/// </summary>
		protected internal override ParagraphPropertyModifier<int> CreateModifier(DocumentModelPosition start, DocumentModelPosition end, ICommandUIState state) {
			return new ParagraphLeftIndentModifier(newIndent);
		}
	}
	#endregion
}
