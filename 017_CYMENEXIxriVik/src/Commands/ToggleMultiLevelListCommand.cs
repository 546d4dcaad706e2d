/*
 * Splits the multilevel list toggle into right-to-left and left-to-right variants over one shared
 * base. Each variant keeps the base UI state and then hides itself when the direction of the
 * paragraph at the selection start does not match its own, so these overrides never leave both
 * visible.
 */
using System.ComponentModel;

namespace CYMENEX.IxriVik.Commands;

#region RTLToggleMultiLevelListCommand
/// <summary>
/// Changes only the Id and image; captions and execution come from the shared base.
/// </summary>
public class RtlToggleMultiLevelListCommand : ToggleMultiLevelListCommandBase {
    public RtlToggleMultiLevelListCommand(IRichEditControl control) 
        : base(control) {
    }
    [DescriptionAttribute("")]
    public override RichEditCommandId Id { get { return RichEditCommandId.RtlToggleMultilevelListItem; } }
    [DescriptionAttribute("")]
    public override string ImageName { get { return "ListMultilevel_RightToLeft"; } }

    public override void UpdateUIState(CYMENEX.Utils.Commands.ICommandUIState state) {
        base.UpdateUIState(state);
        // The base state is computed first, so this check can only hide the command; it never
        // shows one the base hid.
        if (!DocumentModel.ActivePieceTable.FindParagraph(DocumentModel.Selection.Start).RightToLeft)
            state.Visible = false;
    }
}
#endregion
#region ToggleMultiLevelListCommand
public class ToggleMultiLevelListCommand : ToggleMultiLevelListCommandBase {
    public ToggleMultiLevelListCommand(IRichEditControl control)
        : base(control) {
    }
    public override void UpdateUIState(CYMENEX.Utils.Commands.ICommandUIState state) {
        base.UpdateUIState(state);
        // The inverse test of the right-to-left variant: it is hidden on right-to-left paragraphs.
        if (DocumentModel.ActivePieceTable.FindParagraph(DocumentModel.Selection.Start).RightToLeft)
            state.Visible = false;
    }
}
#endregion
