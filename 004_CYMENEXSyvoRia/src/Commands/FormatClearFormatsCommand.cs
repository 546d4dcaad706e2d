/*
 * Clears cell formatting for the whole selection in a single call instead of going through the
 * base per-range loop, then reapplies the default table style to the sheet's active tables. The
 * command is enabled only under the base conditions and when sheet protection permits formatting
 * cells.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Commands {
    #region FormatClearFormatsCommand
    public class FormatClearFormatsCommand : ClearSelectedCellsCommand {
        public FormatClearFormatsCommand(ISpreadsheetControl control)
            : base(control) {
        }
        #region ICommand implementation
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatClearFormats; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatClearFormats; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatClearFormatsDescription; } }
        public override string ImageName { get { return "ClearFormats"; } }
        protected internal override void ExecuteCore() {
            DocumentModel.BeginUpdateFromUI();
            try {
                CellRangeBase selection = ActiveSheet.Selection.AsRange();
                ActiveSheet.ClearFormats(selection, ErrorHandler);
                // Runs inside the same update batch as ClearFormats, so EndUpdateFromUI ends both
                // changes together.
                ActiveSheet.ApplyStyleToActiveTableBases(TableStyleName.DefaultStyleName.Name, false);
            } finally {
                DocumentModel.EndUpdateFromUI();
            }
        }
        #endregion
        /// <summary>
        /// Left empty because the ExecuteCore override above replaces the base loop and does not
        /// call it.
        /// </summary>
        protected internal override void ModifyRange( CYMENEX.SyvoRia.Model.CellRange range) {
        }
        protected override void UpdateUIStateCore(ICommandUIState state) {
            base.UpdateUIStateCore(state);
            ApplyActiveSheetProtection(state, Protection != null && !Protection.FormatCellsLocked);
        }
        /// <summary>
        /// A missing or read-only sheet disables the command outright; otherwise the protection
        /// option decides.
        /// </summary>
        protected internal override void ApplyActiveSheetProtection(ICommandUIState state, bool option) {
            if (ActiveSheet == null || ActiveSheet.ReadOnly)
                state.Enabled = false;
            else
                base.ApplyActiveSheetProtection(state, option);
        }
    }
    #endregion
}
