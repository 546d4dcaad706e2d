/*
 * Toggles a checkbox run between checked and unchecked, locating it by a run index fixed at
 * construction rather than by the selection. UpdateUIStateCore enables the command when form
 * filling is allowed or the run's one-position range is editable. ForceExecute reads the current
 * checked state and writes its opposite as DefaultState, clearing State to Undefined, all inside
 * one document update.
 */
using System;

namespace CYMENEX.IxriVik.Commands;

public class ToggleCheckBoxStateCommand : RichEditCommand {
    /// <summary>
    /// Set once in the constructor; each check and execution acts on this run, not on the
    /// selection.
    /// </summary>
    readonly CYMENEX.IxriVik.Model.RunIndex runIndex;

    public ToggleCheckBoxStateCommand(IRichEditControl control, CYMENEX.IxriVik.Model.RunIndex runIndex)
        : base(control) 
    {
        this.runIndex = runIndex;
    }
    
    public override RichEditCommandId Id { get { return RichEditCommandId.None; } }
    
    #region UI
    public override CYMENEX.IxriVik.Localization.IxriVikStringId MenuCaptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_None; } }
    public override CYMENEX.IxriVik.Localization.IxriVikStringId DescriptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_None; } }
    public override string ImageName { get { return String.Empty; } }
    protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
        // CanEditRange is given a length of 1, the single position the checkbox run occupies.
        state.Enabled = DocumentModel.IsFillFormAllowed || ActivePieceTable.CanEditRange(ActivePieceTable.GetRunLogPosition(runIndex), 1);
        ApplyCommandRestrictionOnReadOnlyControl(state);
    }
    #endregion

    public override void ForceExecute(CYMENEX.Utils.Commands.ICommandUIState state) {
        // The try/finally keeps BeginUpdate and EndUpdate paired, even if the cast below throws.
        DocumentModel.BeginUpdate();
        try {
            // The cast throws InvalidCastException if the run at runIndex is not a CheckBoxRun.
            CYMENEX.IxriVik.Model.CheckBoxRun checkBoxRun = (CYMENEX.IxriVik.Model.CheckBoxRun)ActivePieceTable.Runs[runIndex];
            bool state2 = checkBoxRun.IsChecked(ActivePieceTable);
            // Example: a checked box gives state2 = true, so DefaultState becomes false.
            checkBoxRun.CheckBoxProperties.DefaultState = !state2;
            checkBoxRun.CheckBoxProperties.State = CYMENEX.IxriVik.API.Native.CheckBoxState.Undefined;
        }
        finally {
            DocumentModel.EndUpdate();
        }
    }
}
