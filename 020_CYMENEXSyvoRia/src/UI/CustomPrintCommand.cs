/*
 * Two page setup menu items, one for margin presets and one for scaling options, each override
 * CreateCommandExplicitly to turn the command id it receives into a matching command bound to
 * Control. Both pass the control, id and sheet name straight to the shared base class and add no
 * state of their own.
 */
namespace CYMENEX.SyvoRia.UI {
    #region PageSetupSetMarginsMenuItem
    public class PageSetupSetMarginsMenuItem : PageSetupCheckedBasedMenuItem {
        public PageSetupSetMarginsMenuItem(SpreadsheetControl control, Commands.SpreadsheetCommandId commandId, string sheetName)
            : base(control, commandId, sheetName) {
        }
        /// <summary>
        /// Maps exactly three margin ids (normal, wide, narrow) to their commands; the first
        /// matching comparison returns, so the order of the checks does not matter.
        /// </summary>
        protected override Commands.SpreadsheetCommand CreateCommandExplicitly(Commands.SpreadsheetCommandId commandId) {
            if (commandId == Commands.SpreadsheetCommandId.PageSetupMarginsNormal)
                return new Commands.Internal.PageSetupMarginsNormalCommand(Control);
            else if (commandId == Commands.SpreadsheetCommandId.PageSetupMarginsWide)
                return new Commands.Internal.PageSetupMarginsWideCommand(Control);
            else if (commandId == Commands.SpreadsheetCommandId.PageSetupMarginsNarrow)
                return new Commands.Internal.PageSetupMarginsNarrowCommand(Control);

            // Any other id, including a scaling id, yields null here.
            return null;
        }
    }
    #endregion

    #region PageSetupSetScalingMenuItem
    public class PageSetupSetScalingMenuItem : PageSetupCheckedBasedMenuItem {
        public PageSetupSetScalingMenuItem(SpreadsheetControl control, Commands.SpreadsheetCommandId commandId, string sheetName)
            : base(control, commandId, sheetName) {
        }
        /// <summary>
        /// These separate if statements act like an else-if chain because each match returns at
        /// once; four scaling ids are recognised.
        /// </summary>
        protected override Commands.SpreadsheetCommand CreateCommandExplicitly(Commands.SpreadsheetCommandId commandId) {
            if (commandId == Commands.SpreadsheetCommandId.PageSetupNoScaling)
                return new Commands.Internal.PageSetupNoScalingCommand(Control);
            if (commandId == Commands.SpreadsheetCommandId.PageSetupFitSheetOnePage)
                return new Commands.Internal.PageSetupFitSheetOnePageCommand(Control);
            if (commandId == Commands.SpreadsheetCommandId.PageSetupFitAllColumnsOnePage)
                return new Commands.Internal.PageSetupFitAllColumnsOnePageCommand(Control);
            if (commandId == Commands.SpreadsheetCommandId.PageSetupFitAllRowsOnePage)
                return new Commands.Internal.PageSetupFitAllRowsOnePageCommand(Control);
            // As in the margins item, any unrecognised id gives null.
            return null;
        }
    }
    #endregion
}
