/*
 * Toggles the locked protection flag on the selected cells. The command checks its UI state from
 * the active cell's effective locked value and asks for the opposite value on execution. It also
 * serves as its own format modifier, writing the new value into each cell's protection settings.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Commands
{
    #region FormatCellLockedCommand
    public class FormatCellLockedCommand : SpreadsheetChangeSelectedCellsFormattingCommand<bool>, IFormatModifier<bool>
    {
        public FormatCellLockedCommand(ISpreadsheetControl control)
            : base(control)
        {
        }
        #region Properties
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatCellLocked; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_ToggleCellLocked; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_ToggleCellLockedDescription; } }
        #endregion
        protected internal override void UpdateUIState(ICommandUIState state, bool activeCellValue)
        {
            // The checked state mirrors the active cell only, even when the selection mixes locked
            // and unlocked cells.
            state.Checked = activeCellValue;
        }
        protected internal override bool GetNewValue(IValueBasedCommandUIState<bool> state)
        {
            // Inverts the current checked state, so running the command twice restores the
            // original flag.
            return !state.Checked;
        }
        protected internal override bool GetActiveCellValue(ICell cell)
        {
            // Reads ActualProtection, the effective value, while Modify writes Protection.Locked.
            return cell.ActualProtection.Locked;
        }
        protected override IFormatModifier<bool> CreateFormatPropertyModifier()
        {
            // Returning this routes the batch update through the explicit Modify below.
            return this;
        }
        void IFormatModifier<bool>.Modify(IFormatBaseBatchUpdateable accessor, bool value)
        {
            accessor.Protection.Locked = value;
        }
    }
    #endregion
}
