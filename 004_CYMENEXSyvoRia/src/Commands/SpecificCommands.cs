/*
 * Runs formula recalculation and switches the workbook's calculation mode, each command wrapping
 * one call on the document model's calculation chain or calculation options. All the commands
 * share the base-class flow: ExecuteCore does the work and UpdateUIStateCore enables the command
 * only when no in-place cell editor is active, plus its own checks. The four recalculation
 * commands also redraw the owning control once execution ends, and the two mode commands report a
 * checked state taken from the stored calculation mode. Three commands read the circular-reference
 * flag before doing their work and decide on the warning from that earlier value.
 */
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Printing;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Controls;
using CYMENEX.SyvoRia.FormulasDialog;
using CYMENEX.Utils.Commands;
using CYMENEX.Sparkline;
using CYMENEX.Sparkline.Editors;
using CYMENEX.Office.Internal;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Services;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Internal.Utils;

namespace CYMENEX.SyvoRia.Commands {
    #region CalculateFullCommand
    /// <summary>
    /// Forces a full recalculation through the calculation chain; its caption and description ids
    /// are both MenuCmd_None, so it carries no menu text of its own.
    /// </summary>
    public class CalculateFullCommand : SpreadsheetMenuItemSimpleCommand {
        public CalculateFullCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormulasCalculateFull; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_None; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_None; } }
        protected internal override void ExecuteCore() {
            DocumentModel.CalculationChain.ForceFullCalculation();
        }
        protected override void NotifyEndCommandExecution(ICommandUIState state) {
            base.NotifyEndCommandExecution(state);
            // Redraw runs after the base notification so the control repaints with the values the
            // recalculation produced, instead of showing old results until some later repaint.
            InnerControl.Owner.Redraw();
        }
        protected override void UpdateUIStateCore(ICommandUIState state) {
            // Disabled while an in-place editor is active, when there is no active sheet, or when
            // the active sheet is read-only; the null check comes first, so ReadOnly is never read
            // on a missing sheet.
            ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, !InnerControl.IsAnyInplaceEditorActive && ActiveSheet != null && !ActiveSheet.ReadOnly);
        }
    }
    #endregion
    #region CalculateFullRebuildCommand
    /// <summary>
    /// Works like CalculateFullCommand but calls ForceFullCalculationRebuild on the chain; its UI
    /// rules and the redraw after execution are the same.
    /// </summary>
    public class CalculateFullRebuildCommand : SpreadsheetMenuItemSimpleCommand {
        public CalculateFullRebuildCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormulasCalculateFullRebuild; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_None; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_None; } }
        protected internal override void ExecuteCore() {
            DocumentModel.CalculationChain.ForceFullCalculationRebuild();
        }
        protected override void NotifyEndCommandExecution(ICommandUIState state) {
            base.NotifyEndCommandExecution(state);
            InnerControl.Owner.Redraw();
        }
        protected override void UpdateUIStateCore(ICommandUIState state) {
            ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, !InnerControl.IsAnyInplaceEditorActive && ActiveSheet != null && !ActiveSheet.ReadOnly);
        }
    }
    #endregion
    #region CalculateNowCommand
    public class CalculateNowCommand : SpreadsheetMenuItemSimpleCommand {
        public CalculateNowCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormulasCalculateNow; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_CalculateNow; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_CalculateNowDescription; } }
        public override string ImageName { get { return "CalculateNow"; } }
        protected internal override void ExecuteCore() {
            // The flag is captured before CalculateWorkbook runs, so the warning decision rests on
            // what the model reported before this calculation, not after it.
            bool hasCircularReferences = this.DocumentModel.HasCircularReferences;
            DocumentModel.CalculationChain.CalculateWorkbook();
            if (!hasCircularReferences)
                this.InnerControl.ShowCircularReferencesWarning();
        }
        protected override void NotifyEndCommandExecution(ICommandUIState state) {
            base.NotifyEndCommandExecution(state);
            InnerControl.Owner.Redraw();
        }
        protected override void UpdateUIStateCore(ICommandUIState state) {
            // Unlike the other recalculation commands, this also blocks while a document operation
            // is active, and it reads the sheet from GetActiveSheetCore with no null check.
            ApplyCommandRestrictionOnEditableControl(
                state,
                DocumentCapability.Default,
                !InnerControl.IsAnyInplaceEditorActive && !DocumentModel.IsOperationActive && !DocumentModel.GetActiveSheetCore().ReadOnly);
        }
    }
    #endregion
    #region CalculateSheetCommand
    public class CalculateSheetCommand : SpreadsheetMenuItemSimpleCommand {
        public CalculateSheetCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormulasCalculateSheet; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_CalculateSheet; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_CalculateSheetDescription; } }
        public override string ImageName { get { return "CalculateSheet"; } }
        protected internal override void ExecuteCore() {
            // Same order as CalculateNowCommand: the circular-reference flag is read before the
            // calculation runs.
            bool hasCircularReferences = DocumentModel.HasCircularReferences;
            // Only the active sheet is handed to the chain, unlike CalculateNowCommand, which
            // calculates the whole workbook.
            DocumentModel.CalculationChain.CalculateWorksheet(ActiveSheet);
            if (!hasCircularReferences)
                this.InnerControl.ShowCircularReferencesWarning();
        }
        protected override void NotifyEndCommandExecution(ICommandUIState state) {
            base.NotifyEndCommandExecution(state);
            InnerControl.Owner.Redraw();
        }
        protected override void UpdateUIStateCore(ICommandUIState state) {
            ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, !InnerControl.IsAnyInplaceEditorActive && ActiveSheet != null && !ActiveSheet.ReadOnly);
        }
    }
    #endregion
    #region CalculationModeAutomaticCommand
    public class CalculationModeAutomaticCommand : SpreadsheetMenuItemSimpleCommand {
        public CalculationModeAutomaticCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormulasCalculationModeAutomatic; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_CalculationModeAutomatic; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_CalculationModeAutomaticDescription; } }
        protected internal override void ExecuteCore() {
            bool hasCircularReferences = DocumentModel.HasCircularReferences;
            // The stored option is set first, and ActualCalculationMode is read only afterwards;
            // the workbook is calculated only if that value is not Manual, so if it still reports
            // Manual the new mode is saved but nothing is recalculated.
            DocumentModel.Properties.CalculationOptions.CalculationMode = ModelCalculationMode.Automatic;
            if (DocumentModel.ActualCalculationMode != ModelCalculationMode.Manual)
                DocumentModel.CalculationChain.CalculateWorkbook();
            // The warning step still runs when no calculation happened, since it depends only on
            // the flag read at the start.
            if (!hasCircularReferences)
                this.InnerControl.ShowCircularReferencesWarning();
        }
        protected override void UpdateUIStateCore(ICommandUIState state) {
            ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, !InnerControl.IsAnyInplaceEditorActive);
            // Checked mirrors the stored option rather than ActualCalculationMode; because the
            // mode is a single value, this command and the manual one are never checked at the
            // same time.
            state.Checked = DocumentModel.Properties.CalculationOptions.CalculationMode == CYMENEX.SyvoRia.Model.ModelCalculationMode.Automatic;
        }
    }
    #endregion
    #region CalculationModeManualCommand
    public class CalculationModeManualCommand : SpreadsheetMenuItemSimpleCommand {
        public CalculationModeManualCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormulasCalculationModeManual; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_CalculationModeManual; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_CalculationModeManualDescription; } }
        protected internal override void ExecuteCore() {
            // Only the stored option changes: no recalculation, redraw or circular-reference check
            // happens here.
            DocumentModel.Properties.CalculationOptions.CalculationMode = ModelCalculationMode.Manual;
        }
        protected override void UpdateUIStateCore(ICommandUIState state) {
            // Mode switching ignores the active sheet's read-only state; only an active in-place
            // editor disables it.
            ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, !InnerControl.IsAnyInplaceEditorActive);
            state.Checked = DocumentModel.Properties.CalculationOptions.CalculationMode == CYMENEX.SyvoRia.Model.ModelCalculationMode.Manual;
        }
    }
    #endregion
}
