/*
 * Indent-increase command for left-to-right text: it keeps the base class's UI state but hides
 * itself in right-to-left paragraphs.
 */
namespace CYMENEX.IxriVik.Commands {
    using CYMENEX.Utils.Commands;
    using CYMENEX.IxriVik.Localization;
    using CYMENEX.IxriVik.Model;

    #region IncrementIndentCommand (class)
    public class IncrementIndentCommand : IncrementIndentCommandBase {
        public IncrementIndentCommand(IRichEditControl control)
            : base(control) {
        }
        public override void UpdateUIState(ICommandUIState state) {
            base.UpdateUIState(state);
            // Only the paragraph holding Selection.Start is tested, so a mixed selection follows
            // its first paragraph.
            if (DocumentModel.ActivePieceTable.FindParagraph(DocumentModel.Selection.Start).RightToLeft)
                state.Visible = false;
        }
    }
    #endregion
}
