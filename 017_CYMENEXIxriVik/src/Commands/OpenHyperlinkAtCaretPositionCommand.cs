/*
 * Opens the hyperlink at the caret. The run lookup below yields a field hyperlink source,
 * execution hands HyperlinkSource to the inner control's click handler, and the command is enabled
 * only with an empty selection.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
    public class OpenHyperlinkAtCaretPositionCommand : RichEditHyperlinkCommandBase {
        public OpenHyperlinkAtCaretPositionCommand(IRichEditControl control) : base(control) {
        }
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_OpenHyperlinkAtCaretPosition; } }
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_OpenHyperlinkAtCaretPositionDescription; } }
        protected internal override void ExecuteCore() {
            InnerControl.OnHyperlinkClick(HyperlinkSource, false);
        }
        protected override FieldHyperlinkSource GetFieldHyperlinkSourceByRunIndex(PieceTable pieceTable, RunIndex runIndex) {
            // No source for a field-code start run, a run outside a hyperlink field, or a field in
            // code view.
            if(pieceTable.Runs[runIndex] is FieldCodeStartRun)
                return null;
            Field field = pieceTable.GetHyperlinkField(runIndex);
            if(field == null || field.IsCodeView)
                return null;
            return new FieldHyperlinkSource(field);
        }
        protected override void UpdateUIStateCore(ICommandUIState state) {
            base.UpdateUIStateCore(state);
            // ANDed with the base state, so any selection disables the command.
            state.Enabled &= Control.Document.Selection.Length == 0;
        }
    }
}
