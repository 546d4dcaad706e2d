/*
 * Declares the pivot table date auto-filter web command. It overrides nothing, so all of its
 * behavior comes from ApplyPivotTableAutoFilterWebCommandBase.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Web.Internal;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.SyvoRia.Model.PivotTableFilters;


namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    public class ApplyPivotTableDateAutoFilterWebCommand : ApplyPivotTableAutoFilterWebCommandBase {
        /// <summary>
        /// Passes the context to the base and keeps no state of its own.
        /// </summary>
        public ApplyPivotTableDateAutoFilterWebCommand(WebSpreadsheetCommandContext context)
            : base(context) {
        }
    }
}
