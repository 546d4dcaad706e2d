/*
 * Builds the list of values shown in an autofilter drop-down for the active cell's column and
 * sends it to the client as JSON. GetFilterColumnValues takes the sheet's autofilter info, or
 * builds one from the active cell. It then picks the filter column under the active cell, fills a
 * SimpleFilterViewModel, and converts the model's root into ClientTreeViewNode objects.
 */
using System.Collections;
using System.Collections.Generic;
using System.Web;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.Web.ASPxSpreadsheet.Internal.Commands;
using CYMENEX.Web.ASPxSpreadsheet.Services;
using CYMENEX.Web.Internal;
using CYMENEX.Web.Office.Internal;
using CYMENEX.SyvoRia.Configuration;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.Printing;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal.Commands
{
    public class GetTableColumnValuesNCWebCommand : NCWebCommandBase
    {
        protected override string CustomResultProcessingFunction { get { return "onTableColumnValuesReceived"; } }
        public GetTableColumnValuesNCWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
        public override DocumentHandlerResponse GetResult(SpreadsheetRenderHelper renderHelper)
        {
            Hashtable result = new Hashtable();
            // The root node itself is dropped, and the client receives its children as the top
            // level of the tree.
            result["filterValues"] = HtmlConvertor.ToJSON(GetFilterColumnValues().Children);
            return PrepareResponse(result);
        }
        protected AutoFilterStaticInfo GetAutoFilterInfo(DocumentModel documentModel)
        {
            AutoFilterStaticInfo info = documentModel.ActiveSheet.AutoFilterStaticInfo;
            // When the sheet holds no autofilter info, a new one is built around the active cell,
            // so this method returns info for any sheet.
            if (info == null)
                info = new AutoFilterStaticInfo(documentModel, documentModel.ActiveSheet.Selection.ActiveCell);
            return info;
        }

        protected AutoFilterColumn GetFilterColumn(AutoFilterBase autoFilter, CellRange range, CYMENEX.SyvoRia.Internal.InnerSpreadsheetControl innerControl)
        {
            // This is the active cell's offset within the filter range. For example, a range that
            // starts in column C (index 2) with the active cell in column E (index 4) gives filter
            // column 2, which is the third one.
            int columnIndex = innerControl.DocumentModel.ActiveSheet.Selection.ActiveCell.Column - range.TopLeft.Column;
            return autoFilter.FilterColumns[columnIndex];
        }

        protected ClientTreeViewNode GetFilterColumnValues()
        {
            SimpleFilterViewModel model = new SimpleFilterViewModel(this.RenderHelper.WorkSession.WebSpreadsheetControl);
            AutoFilterStaticInfo autoFilterInfo = GetAutoFilterInfo(this.InnerControl.DocumentModel);
            CellRange autoFilterRange = autoFilterInfo.DataRange;
            AutoFilterBase autoFilter = autoFilterInfo.Filter;
            // When there is no filter, the model is not set up, and the returned root is whatever
            // the newly created model holds.
            if (autoFilter != null)
            {
                AutoFilterColumn filterColumn = GetFilterColumn(autoFilter, autoFilterRange, InnerControl);
                model.SetupViewModel(autoFilter, filterColumn, autoFilterRange, filterColumn.GetColumnRange(autoFilterRange));
            }
            return new ClientTreeViewNode(model.Root);
        }
    }
    /// <summary>
    /// Client-side shape of a filter value node, built by copying the tree recursively. A node
    /// counts as checked only when it and every descendant are checked, so a checked parent with
    /// one unchecked child is sent as unchecked.
    /// </summary>
    public class ClientTreeViewNode
    {
        public string Text { get; private set; }
        public int Id { get; private set; }
        public bool Expanded { get; private set; }
        public bool Checked { get; private set; }
        public List<ClientTreeViewNode> Children { get; set; }

        public ClientTreeViewNode(FilterValueNode filterValueNode)
        {
            this.Id = filterValueNode.Id;
            // The text is HTML-encoded because the client displays it.
            this.Text = HttpUtility.HtmlEncode(filterValueNode.Text);
            // Relies on the enum's member order: nodes whose grouping is declared before
            // MonthDayHour start expanded, and the rest start collapsed.
            this.Expanded = filterValueNode.DateTimeGrouping < DateTimeGroupingType.MonthDayHour;
            this.Children = new List<ClientTreeViewNode>();
            bool isChecked = filterValueNode.IsChecked;
            foreach (FilterValueNode child in filterValueNode.Children)
            {
                ClientTreeViewNode clientTreeViewNode = new ClientTreeViewNode(child);
                isChecked = isChecked && clientTreeViewNode.Checked;
                this.Children.Add(clientTreeViewNode);
            }
            this.Checked = isChecked;
        }
    }
}
