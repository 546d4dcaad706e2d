/*
 * Applies a column width dragged in the browser. The request supplies a column index and a width
 * in layout units. The width is converted to characters, has gaps removed by the column width
 * calculation service, is limited to 0 to 255, and is passed to a ResizeColumnCommand through its
 * value-based UI state.
 */
namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    using System;
    using System.Linq;
    using CYMENEX.Utils.Commands;
    using CYMENEX.SyvoRia.Commands;
    using CYMENEX.SyvoRia.Internal;
    using CYMENEX.SyvoRia.Model;
    using CYMENEX.SyvoRia.Commands.Internal;
    using CYMENEX.SyvoRia;
    public class ResizeColumnWebCommand: StandardCommandExecuteImplementationBase {
        protected const string ColumnIndexParamName = "ColumnIndex";
        protected const string WidthParamName = "ColumnWidth";
        public ResizeColumnWebCommand(WebSpreadsheetCommandContext context) : base(context) {
        }
        /// <summary>
        /// Convert.ToInt32 returns 0 for a null string, so a missing parameter targets column 0.
        /// </summary>
        protected int ColumnIndex { get { return Convert.ToInt32(RequestParams[ColumnIndexParamName]); } }
        /// <summary>
        /// Any width of zero or less becomes 0. For example, -12 yields 0 and 64 stays 64.
        /// </summary>
        protected int Width {
            get {
                int width = Convert.ToInt32(RequestParams[WidthParamName]);
                if(width <= 0) return 0;
                return width;
            }
        }
        /// <summary>
        /// The layout width is converted to characters for the active sheet, and then the service's
        /// RemoveGaps adjusts that value.
        /// </summary>
        protected float WidthInCharacters {
            get {
                IColumnWidthCalculationService service = Model.GetService<IColumnWidthCalculationService>();
                float widthInCharacters = service.ConvertLayoutsToCharacters(ActiveSheet, Width);
                return service.RemoveGaps(ActiveSheet, widthInCharacters);
            }
        }
        /// <summary>
        /// Resizing needs the sheet's protection to allow column resizing (the true argument) as
        /// well as the column resize option.
        /// </summary>
        protected override bool CommandExecuteAllowed() {
            return base.CommandExecuteAllowed() && ProtectionResolver.IsResizingAvailable(this.ActiveSheet, true) && InnerControl.Options.InnerBehavior.Column.ResizeAllowed;
        }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return new ResizeColumnCommand(InnerControl.Owner);
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand command) {
            ResizeColumnCommandArgument arg = new ResizeColumnCommandArgument();
            arg.ColumnIndex = ColumnIndex;
            // The character width is clamped before it goes into the argument.
            arg.WidthInCharacters = CorrectWidth(WidthInCharacters);
            // The cast assumes that ResizeColumnCommand's default UI state carries a
            // ResizeColumnCommandArgument.
            IValueBasedCommandUIState<ResizeColumnCommandArgument> state = (IValueBasedCommandUIState<ResizeColumnCommandArgument>)command.CreateDefaultCommandUIState();
            state.EditValue = arg;
            return state;
        }
        /// <summary>
        /// Limits the width to the range 0 to 255 characters. For example, 300.5 becomes 255 and -1
        /// becomes 0.
        /// </summary>
        protected float CorrectWidth(float widthInCharacters) {
            return Math.Max(0, Math.Min(255f, widthInCharacters));
        }
    }
}
