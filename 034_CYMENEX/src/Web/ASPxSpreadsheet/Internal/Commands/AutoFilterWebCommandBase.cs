/*
 * Shared base for web commands that act on the active sheet's auto filter: it turns the
 * filterCommandId request value into an inner spreadsheet command, created lazily, and finds the
 * filter column under the active cell. Its own CustomExecuteImplementation does nothing.
 */
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    #region AutoFilterWebCommandBase
        public class AutoFilterWebCommandBase : CustomCommandExecuteImplementationBase {
            protected const string FilterCommandIdParamName = "filterCommandId";
            SpreadsheetCommand filterCommand;
            public AutoFilterWebCommandBase(WebSpreadsheetCommandContext context) : base(context) { }
            protected string FilterCommandId { get { return RequestParams[FilterCommandIdParamName]; } }
            protected SpreadsheetCommand FilterCommand {
                get {
                    // Created on first use and then reused for the life of this command object.
                    if(filterCommand == null)
                        filterCommand = CreateCommand();
                    return filterCommand;
                }
            }
            protected AutoFilterColumn GetAutoFilterColumn() {
                DataSortOrFilterAccessor accessor = new DataSortOrFilterAccessor(Model);
                CellRange range = accessor.GetSortOrFilterRange();
                AutoFilterBase filter = accessor.Filter;
                // Returns null when the range has no filter or the filter is still at its default
                // state.
                if(filter != null && filter.IsNonDefault)
                    return GetFilterColumn(filter, range);
                return null;
            }
        protected SpreadsheetCommand CreateCommand() {
            int id;
            // A missing or non-numeric id leaves id at 0, since TryParse fails without throwing.
            int.TryParse(FilterCommandId, out id);
            SpreadsheetCommandId spreadsheetCommandId = new SpreadsheetCommandId(id);
            return InnerControl.CreateCommand(spreadsheetCommandId);
        }
        protected AutoFilterColumn GetFilterColumn(AutoFilterBase autoFilter, CellRange range) {
            // The index is relative to the filter range: an active cell in column 5 with the range
            // starting at column 3 gives FilterColumns[2].
            int columnIndex = ActiveSheet.Selection.ActiveCell.Column - range.TopLeft.Column;
            return autoFilter.FilterColumns[columnIndex];
        }
        protected override void CustomExecuteImplementation () { }
    }
    #endregion
}
