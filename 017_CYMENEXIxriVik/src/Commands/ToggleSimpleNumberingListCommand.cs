/*
 * Builds the numbered-list toggle commands in right-to-left and left-to-right variants. Both
 * derive from ToggleSimpleNumberingListCommandBase, which creates one InsertSimpleListCommand and
 * exposes it as the numbering command, and supplies captions, Id, image and key tip. Each variant
 * runs the base UI update and then hides itself when the direction of the paragraph at the
 * selection start is not its own.
 */
using System.ComponentModel;

namespace CYMENEX.IxriVik.Commands;

/// <summary>
/// Replaces only the Id and image; captions, key tip and the numbering command come from
/// ToggleSimpleNumberingListCommandBase.
/// </summary>
public class RtlToggleSimpleNumberingListCommand : ToggleSimpleNumberingListCommandBase {
    public RtlToggleSimpleNumberingListCommand(IRichEditControl control)
        : base(control) {
    }
    [DescriptionAttribute("")]
    public override RichEditCommandId Id { get { return RichEditCommandId.RtlToggleNumberingListItem; } }
    [DescriptionAttribute("")]
    public override string ImageName { get { return "ListNumbers_RightToLeft"; } }

    public override void UpdateUIState(CYMENEX.Utils.Commands.ICommandUIState state) {
        base.UpdateUIState(state);
        // Only the paragraph at Selection.Start is tested, so a selection that spans paragraphs of
        // both directions follows its first paragraph.
        if (!DocumentModel.ActivePieceTable.FindParagraph(DocumentModel.Selection.Start).RightToLeft)
            state.Visible = false;
    }
}
/// <summary>
/// Overrides neither Id nor ImageName, so it uses ToggleNumberingListItem and "ListNumbers" from
/// the base class.
/// </summary>
public class ToggleSimpleNumberingListCommand : ToggleSimpleNumberingListCommandBase {
    public ToggleSimpleNumberingListCommand(IRichEditControl control)
        : base(control) {
    }

    public override void UpdateUIState(CYMENEX.Utils.Commands.ICommandUIState state) {
        base.UpdateUIState(state);
        // Hidden on right-to-left paragraphs, where the Rtl variant stays visible instead.
        if (DocumentModel.ActivePieceTable.FindParagraph(DocumentModel.Selection.Start).RightToLeft)
            state.Visible = false;
    }
}
public class ToggleSimpleNumberingListCommandBase : ToggleListCommandBase {
    /// <summary>
    /// Built once per command object and reused on every read of InsertNumerationCommand.
    /// </summary>
    readonly InsertSimpleListCommand insertNumerationCommand;

    public ToggleSimpleNumberingListCommandBase(IRichEditControl control)
        : base(control) {
        this.insertNumerationCommand = new InsertSimpleListCommand(control);
    }

    [DescriptionAttribute("Returns the ID of the ToggleSimpleNumberingListCommandBase.")]
    public override RichEditCommandId Id { get { return RichEditCommandId.ToggleNumberingListItem; } }
    [DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to ToggleSimpleNumberingListCommandBase.")]
    public override CYMENEX.IxriVik.Localization.IxriVikStringId MenuCaptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_InsertSimpleList; } }
    [DescriptionAttribute("Gets a string resource identifier of a command description.")]
    public override CYMENEX.IxriVik.Localization.IxriVikStringId DescriptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_InsertSimpleListDescription; } }
    [DescriptionAttribute("Gets the name of the resource image corresponding to ToggleSimpleNumberingListCommandBase.")]
    public override string ImageName { get { return "ListNumbers"; } }

    /// <summary>
    /// Returns the field rather than a new object, so repeated reads give the same
    /// InsertSimpleListCommand.
    /// </summary>
    protected override NumberingListCommandBase InsertNumerationCommand { get { return insertNumerationCommand; } }

    /// <summary>
    /// Neither variant overrides KeyTip, so both use "N".
    /// </summary>
    public override string KeyTip { get { return "N"; } }
}
