/*
 * Right-to-left counterpart of the indent-increase command. It reports its own command ID and
 * image name and keeps the base class's UI state. It hides itself unless the paragraph at the
 * selection start is right-to-left.
 */
namespace CYMENEX.IxriVik.Commands {
    using System.ComponentModel;
    using CYMENEX.Utils.Commands;
    using CYMENEX.IxriVik.Model;
    #region RtlIncrementIndentCommand (class)
    public class RtlIncrementIndentCommand : IncrementIndentCommandBase {
        [Description("Description: Increases by one level the indent of paragraphs the text cursor is currently in.Shortcuts: Right Shift+Ctrl+M")]
        public override RichEditCommandId Id { get { return RichEditCommandId.RtlIncreaseIndent; } }
        [Description("Images: RtlIncreaseIndent")]
        public override string ImageName { get { return "IndentIncrease_RightToLeft"; } }

        public RtlIncrementIndentCommand(IRichEditControl control)
            : base(control) {
        }
        public override void UpdateUIState(ICommandUIState state) {
            base.UpdateUIState(state);
            // This is the reverse of the test in IncrementIndentCommand, so at most one of the two
            // indent commands is visible for a given paragraph.
            if (!DocumentModel.ActivePieceTable.FindParagraph(DocumentModel.Selection.Start).RightToLeft)
                state.Visible = false;
        }
    }
    #endregion
}
