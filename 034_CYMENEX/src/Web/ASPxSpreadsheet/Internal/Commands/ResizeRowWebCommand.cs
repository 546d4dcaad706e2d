/*
 * Applies a row height dragged in the browser. The request's row index and height in layout units
 * are turned into model units, limited to at most 8190 twips, and passed to a ResizeRowCommand as
 * the edit value of its UI state.
 */
namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    using System;
    using System.Linq;
    using CYMENEX.Utils.Commands;
    using CYMENEX.SyvoRia.Commands;
    using CYMENEX.SyvoRia.Internal;
    using CYMENEX.SyvoRia.Commands.Internal;
    using CYMENEX.SyvoRia;
    public class ResizeRowWebCommand: StandardCommandExecuteImplementationBase {
        protected const string RowIndexParamName = "RowIndex";
        protected const string HeightParamName = "RowHeight";
        public ResizeRowWebCommand(WebSpreadsheetCommandContext context) : base(context) {
        }
        /// <summary>
        /// A missing "RowIndex" parameter reads as 0, because Convert.ToInt32 returns 0 for a null
        /// string.
        /// </summary>
        protected int RowIndex { get { return Convert.ToInt32(RequestParams[RowIndexParamName]); } }
        /// <summary>
        /// Negative and zero heights both become 0.
        /// </summary>
        protected int Height {
            get {
                int height = Convert.ToInt32(RequestParams[HeightParamName]);
                if(height <= 0) return 0;
                return height;
            }
        }
        /// <summary>
        /// The layout height is converted to the document's model units with the model's layout
        /// unit converter.
        /// </summary>
        protected int ModelHeight { get { return Model.ToDocumentLayoutUnitConverter.ToModelUnits(Height); } }
        protected override bool CommandExecuteAllowed() {
            // The false argument asks the protection check about row resizing, as opposed to the
            // true used for columns.
            return base.CommandExecuteAllowed() && ProtectionResolver.IsResizingAvailable(this.ActiveSheet, false) && InnerControl.Options.InnerBehavior.Row.ResizeAllowed;
        }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return new ResizeRowCommand(InnerControl.Owner);
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            ResizeRowCommandArgument arg = new ResizeRowCommandArgument();
            arg.RowIndex = RowIndex;
            arg.Height = CorrectHeight(ModelHeight);
            // The cast assumes the default UI state of ResizeRowCommand is value-based over
            // ResizeRowCommandArgument.
            IValueBasedCommandUIState<ResizeRowCommandArgument> state = (IValueBasedCommandUIState<ResizeRowCommandArgument>)spreadsheetCommand.CreateDefaultCommandUIState();
            state.EditValue = arg;
            return state;
        }
        /// <summary>
        /// The upper bound is 8190 twips in model units, and the lower bound is 0. A height above
        /// the bound is replaced by the bound.
        /// </summary>
        protected float CorrectHeight(int height) {
            int row8190Height = InnerControl.DocumentModel.UnitConverter.TwipsToModelUnits(8190);
            return Math.Max(0, Math.Min(row8190Height, height));
        }
    }
}
