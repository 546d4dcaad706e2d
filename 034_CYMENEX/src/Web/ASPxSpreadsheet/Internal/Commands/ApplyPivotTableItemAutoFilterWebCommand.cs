/*
 * Applies an item-visibility filter sent by the client to the active pivot table. The command
 * builds a fresh filter view model from the pivot table through FilterCommand, then reads the
 * client's JSON for an "items" array and an optional "select" flag. It copies those values onto
 * the view model and applies the changes only if the view model validates.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Web.Internal;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.SyvoRia.Model.PivotTableFilters;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.Web.Internal;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    public class ApplyPivotTableItemAutoFilterWebCommand : ApplyPivotTableAutoFilterWebCommandBase {
        public ApplyPivotTableItemAutoFilterWebCommand(WebSpreadsheetCommandContext context) : base(context) {
        }
        protected override void CustomExecuteImplementation() {
            // FilterCommand must be a PivotTableFieldsFilterItemsCommandBase, because the cast
            // result is used without a null check.
            PivotTableFieldsFilterItemsViewModel viewModel = (FilterCommand as PivotTableFieldsFilterItemsCommandBase).CreateViewModel(ActivePivotTable);
            Hashtable deserializedViewModel = HtmlConvertor.FromJSON<Hashtable>(ViewModel);
            ArrayList deserializedItems = deserializedViewModel["items"] as ArrayList;
            // Items are matched to the client's array by position, so both must list the items in
            // the same order.
            ApplyClientStateToViewModel(viewModel.Items, deserializedItems);
            if (viewModel.SelectMultipleItemsVisible) {
                // The "select" entry is read only when the view model shows the multiple-items
                // option, and bool.Parse requires it to be "True" or "False".
                viewModel.SelectMultipleItems = bool.Parse(deserializedViewModel["select"].ToString());
            }
            // A view model that fails validation is dropped without applying any change.
            if (viewModel.Validate())
                viewModel.ApplyChanges();
        }
        protected void ApplyClientStateToViewModel(List<PivotItemFilterInfo> items, ArrayList clientViewModel) {
            // If either list is null or the counts differ, no item is touched and every item keeps
            // the visibility the view model gave it.
            if (items != null && clientViewModel != null && items.Count == clientViewModel.Count) {
                for (int i = 0; i < items.Count; i++) {
                    // Only the string "1" makes an item visible. For example, a client array of
                    // [1, 0, "1"] gives visible, hidden, visible.
                    items[i].IsVisible = clientViewModel[i].ToString() == "1";
                }
            }
        }
    }
}
