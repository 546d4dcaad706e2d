/*
 * Abstract base for commands that apply one TValue to the format of the active sheet's selection
 * and mirror the active cell's value in the UI state. ForceExecute runs the change between begin
 * and end notifications and inside BeginUpdate/EndUpdate on the document model. The core then
 * hands the selection range, a subclass-built modifier and the value to a
 * ChangeRangeFormatPropertyCommand.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Commands {
    public abstract class SpreadsheetChangeSelectedCellsFormattingCommand<TValue> : SpreadsheetCommand {
        protected SpreadsheetChangeSelectedCellsFormattingCommand(ISpreadsheetControl control) : base(control) { }
        protected SheetViewSelection Selection { get { return DocumentModel.ActiveSheet.Selection; } }
        /// <summary>
        /// The two finally blocks keep begin and end paired, so the end notification and EndUpdate
        /// still run if the core throws.
        /// </summary>
        public override void ForceExecute(ICommandUIState state) {
            CheckExecutedAtUIThread();
            NotifyBeginCommandExecution(state);
            try {
                ModifyDocumentModel(state);
            }
            finally {
                NotifyEndCommandExecution(state);
            }
        }
        void ModifyDocumentModel(ICommandUIState state) {
            DocumentModel documentModel = DocumentModel;
            documentModel.BeginUpdate();
            try {
                ModifyDocumentModelCore(state);
            }
            finally {
                documentModel.EndUpdate();
            }
        }
        protected internal virtual void ModifyDocumentModelCore(ICommandUIState state) {
            SheetViewSelection selection = Selection;
            IValueBasedCommandUIState<TValue> valueState = GetValueBaseState(state);
            // A state that is not value-based carries no value, so nothing is changed; subclasses
            // can override GetValueBaseState to supply one.
            if (valueState == null)
                return;
            TValue newValue = GetNewValue(valueState);
            IFormatModifier<TValue> modifier = CreateFormatPropertyModifier();
            ChangeRangeFormatPropertyCommand<TValue> cmd = new ChangeRangeFormatPropertyCommand<TValue>(selection.AsRange(), modifier, newValue, ErrorHandler);
            cmd.Execute();
        }
        protected internal abstract TValue GetActiveCellValue(ICell cell);
        protected override void UpdateUIStateCore(ICommandUIState state) {
            // The condition passed here needs an active sheet, no drawing selected and no in-place
            // editor open; for protection, it needs a Protection object whose FormatCellsLocked is
            // false.
            ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, ActiveSheet != null && !ActiveSheet.Selection.IsDrawingSelected && !InnerControl.IsAnyInplaceEditorActive);
            ApplyActiveSheetProtection(state, Protection != null && !Protection.FormatCellsLocked);
            // The active cell is read only when the command is visible and enabled; UpdateUIState
            // then runs for any such state, but Value is set only on value-based states.
            if (state.Visible && state.Enabled) {
                ICell cell = GetActiveCell();
                TValue activeCellValue = GetActiveCellValue(cell);
                UpdateUIState(state, activeCellValue);
                IValueBasedCommandUIState<TValue> valueState = state as IValueBasedCommandUIState<TValue>;
                if(valueState != null)
                    UpdateUIStateValue(valueState, activeCellValue);
            }
        }
        /// <summary>
        /// Looks the cell up through GetCellForFormatting on the selection's sheet;
        /// GetActiveCellValue in subclasses reads from this cell.
        /// </summary>
        protected ICell GetActiveCell() {
            CellPosition cellPosition = Selection.ActiveCell;
            return Selection.Sheet.GetCellForFormatting(cellPosition);
        }
        public override ICommandUIState CreateDefaultCommandUIState() {
            return new DefaultValueBasedCommandUIState<TValue>();
        }
        protected abstract IFormatModifier<TValue> CreateFormatPropertyModifier();
        protected internal virtual void UpdateUIState(ICommandUIState state, TValue activeCellValue) {
        }
        protected internal virtual void UpdateUIStateValue(IValueBasedCommandUIState<TValue> state, TValue activeCellValue) {
            state.Value = activeCellValue;
        }
        protected virtual IValueBasedCommandUIState<TValue> GetValueBaseState(ICommandUIState state) {
            return state as IValueBasedCommandUIState<TValue>;
        }
        /// <summary>
        /// By default the state's Value is applied as is; overrides can change it before it reaches
        /// the range command.
        /// </summary>
        protected internal virtual TValue GetNewValue(IValueBasedCommandUIState<TValue> state) {
            return state.Value;
        }
    }
}
