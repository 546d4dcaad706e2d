/*
 * Moves the active sheet's selection between the model and name/value pairs, and renders it into
 * byte-keyed response hashtables. LoadClientSelection applies incoming pairs to the sheet without
 * leaving the document marked as modified. SerializeSelectionToContext writes the same keys from
 * the current selection, so its output can be fed back to LoadClientSelection.
 * RenderSelectionToHash uses SelectionUtils to tell entire-column and entire-row selections apart
 * from plain ranges.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using CYMENEX.Web.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Layout;
namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public static class SelectionHelper {
        /// <summary>
        /// The active cell keys are shared by the range branch and the select-all branch of both
        /// loading and serializing.
        /// </summary>
        public const string QueryStringKey_ActiveCellColIndex = "activeCellColIndex";
        public const string QueryStringKey_ActiveCellRowIndex = "activeCellRowIndex";
        const string QueryStringKey_SelectLeftColIndex = "selectLeftColIndex";
        const string QueryStringKey_SelectTopRowIndex = "selectTopRowIndex";
        const string QueryStringKey_SelectRightColIndex = "selectRightColIndex";
        const string QueryStringKey_SelectBottomRowIndex = "selectBottomRowIndex";
        const string QueryStringKey_EntireColsSelected = "entireColsSelected";
        const string QueryStringKey_EntireRowsSelected = "entireRowsSelected";
        const string QueryStringKey_DrawingBoxIndex = "drawingBoxIndex";
        const string QueryStringKey_CommentBoxIndex = "commentBoxIndex";
        const string QueryStringKey_AllSelected = "allSelected";
        const string QueryStringKey_MultiSelection = "multiSelection";
        const string QueryStringKey_Ranges = "ranges";
        /// <summary>
        /// Parsing behavior on malformed or missing text is whatever
        /// SpreadsheetRenderHelper.ParseInt does.
        /// </summary>
        static int ParseInt(string str) { return SpreadsheetRenderHelper.ParseInt(str); }
        /// <summary>
        /// A selection counts as present only when the sample key holds text that parses to zero or
        /// more; an empty value, or one that parses below zero, means no range selection.
        /// </summary>
        static bool HasClientSelection(NameValueCollection nameValueCollection, string selectionKeySample) {
            return !string.IsNullOrEmpty(nameValueCollection[selectionKeySample]) && ParseInt(nameValueCollection[selectionKeySample]) >= 0;
        }
        public static void LoadClientSelection(Worksheet ActiveSheet, NameValueCollection nameValueCollection) {
            DocumentModel documentModel = ActiveSheet.Workbook;
            // The flag is saved first because the selection calls below may set Modified; it is
            // restored at the end of the method.
            bool mod = documentModel.Modified;
            // The branches are exclusive and checked in this order: range, drawing, comment,
            // select-all. Only the left column key decides whether the range branch runs; the
            // other range and active-cell keys are then parsed without their own presence checks.
            if (HasClientSelection(nameValueCollection, QueryStringKey_SelectLeftColIndex)) {
                int leftColIndex = ParseInt(nameValueCollection[QueryStringKey_SelectLeftColIndex]);
                int topRowIndex = ParseInt(nameValueCollection[QueryStringKey_SelectTopRowIndex]);
                // Right and bottom are clamped to the last valid index, but left and top are not.
                // For example, if MaxColumnCount is 100, a right index of 150 becomes 99.
                int rightColIndex = Math.Min(ParseInt(nameValueCollection[QueryStringKey_SelectRightColIndex]), ActiveSheet.MaxColumnCount - 1);
                int bottomRowIndex = Math.Min(ParseInt(nameValueCollection[QueryStringKey_SelectBottomRowIndex]), ActiveSheet.MaxRowCount - 1);
                int activeCellColIndex = ParseInt(nameValueCollection[QueryStringKey_ActiveCellColIndex]);
                int activeCellRowIndex = ParseInt(nameValueCollection[QueryStringKey_ActiveCellRowIndex]);
                CellPosition topLeft = new CellPosition(leftColIndex, topRowIndex);
                CellPosition bottomRight = new CellPosition(rightColIndex, bottomRowIndex);
                CellPosition activeCell = new CellPosition(activeCellColIndex, activeCellRowIndex);
                CellRange range = new CellRange(ActiveSheet, topLeft, bottomRight);
                // These are presence flags: any non-empty value counts as true, including the text
                // "false".
                bool colsSelected = !string.IsNullOrEmpty(nameValueCollection[QueryStringKey_EntireColsSelected]);
                bool rowsSelected = !string.IsNullOrEmpty(nameValueCollection[QueryStringKey_EntireRowsSelected]);
                bool multiSelection = !string.IsNullOrEmpty(nameValueCollection[QueryStringKey_MultiSelection]);
                // When both entire-column and entire-row flags are set, the row interval below
                // overwrites the column interval.
                if (colsSelected)
                    range = CellIntervalRange.CreateColumnInterval(ActiveSheet, leftColIndex, PositionType.Absolute, rightColIndex, PositionType.Absolute);
                if (rowsSelected)
                    range = CellIntervalRange.CreateRowInterval(ActiveSheet, topRowIndex, PositionType.Absolute, bottomRowIndex, PositionType.Absolute);
                // Multi-selection ignores the computed range and active cell and takes every range
                // from the JSON list under ranges. Otherwise the single range is applied, and the
                // last argument is true only when neither entire columns nor entire rows were
                // flagged.
                if (multiSelection) {
                    var ranges = SpreadsheetRenderHelper.GetRangesFromLTRB(HtmlConvertor.FromJSON<ArrayList>(nameValueCollection[QueryStringKey_Ranges]), ActiveSheet);
                    ActiveSheet.Selection.SetSelectedRanges(ranges, false);
                }
                else
                    ActiveSheet.Selection.SetSelection(range, activeCell, (!colsSelected) && (!rowsSelected));
            }
            else if (!string.IsNullOrEmpty(nameValueCollection[QueryStringKey_DrawingBoxIndex])) {
                int drawingBoxIndex = ParseInt(nameValueCollection[QueryStringKey_DrawingBoxIndex]);
                ActiveSheet.Selection.SetSelectedDrawingIndex(drawingBoxIndex);
            }
            else if (!string.IsNullOrEmpty(nameValueCollection[QueryStringKey_CommentBoxIndex])) {
                int commentBoxIndex = ParseInt(nameValueCollection[QueryStringKey_CommentBoxIndex]);
                ActiveSheet.Selection.SelectComment(commentBoxIndex);
            }
            else if (!string.IsNullOrEmpty(nameValueCollection[QueryStringKey_AllSelected])) {
                // Select-all still restores the active cell sent with it.
                int activeCellColIndex = ParseInt(nameValueCollection[QueryStringKey_ActiveCellColIndex]);
                int activeCellRowIndex = ParseInt(nameValueCollection[QueryStringKey_ActiveCellRowIndex]);
                CellPosition activeCell = new CellPosition(activeCellColIndex, activeCellRowIndex);
                ActiveSheet.Selection.SelectAll(activeCell, true);
            }
            // Only a false flag is restored; if the document was already modified, the flag is
            // left as it is.
            if (!mod)
                documentModel.Modified = mod;
        }
        /// <summary>
        /// Same result as RenderSelectionToHash: a fresh table for each call.
        /// </summary>
        public static Hashtable RenderSelectionToJSON(Worksheet ActiveSheet) {
            return RenderSelectionToHash(ActiveSheet);
        }
        public static Hashtable RenderSelectionToHash(Worksheet ActiveSheet) {
            Hashtable hash = new Hashtable();
            RenderSelectionToHash(ActiveSheet, hash);
            return hash;
        }
        /// <summary>
        /// Select-all writes only its flag and skips the active cell and object keys. Otherwise
        /// exactly one of the column, row or range key groups is written. Entire columns win when a
        /// range is both full-height and full-width.
        /// </summary>
        public static void RenderSelectionToHash(Worksheet ActiveSheet, Hashtable hash) {
            if (ActiveSheet.Selection.IsAllSelected) {
                hash[(byte)ResponseStringActiveCellKeys.SelectedAllKey] = 1;
            }
            else {
                SelectionUtils selectionHelper = new SelectionUtils(ActiveSheet.Selection);
                if (selectionHelper.HasEntireColumnSelected) {
                    hash[(byte)ResponseStringActiveCellKeys.ColumSelectedKey] = 1;
                    hash[(byte)ResponseStringActiveCellKeys.LeftEntireColSelectedKey] = selectionHelper.LeftEntireColSelected;
                    hash[(byte)ResponseStringActiveCellKeys.RightEntireColSelectedKey] = selectionHelper.RightEntireColSelected;
                }
                else if (selectionHelper.HasEntireRowSelected) {
                    hash[(byte)ResponseStringActiveCellKeys.RowSelectedKey] = 1;
                    hash[(byte)ResponseStringActiveCellKeys.TopEntireRowSelectedKey] = selectionHelper.TopEntireRowSelected;
                    hash[(byte)ResponseStringActiveCellKeys.BottomEntireRowSelectedKey] = selectionHelper.BottomEntireRowSelected;
                }
                else {
                    // Plain range: the active range's corner columns and rows.
                    hash[(byte)ResponseStringActiveCellKeys.SelectionLeftKey] = ActiveSheet.Selection.ActiveRange.TopLeft.Column;
                    hash[(byte)ResponseStringActiveCellKeys.SelectionTopKey] = ActiveSheet.Selection.ActiveRange.TopLeft.Row;
                    hash[(byte)ResponseStringActiveCellKeys.SelectionRightKey] = ActiveSheet.Selection.ActiveRange.BottomRight.Column;
                    hash[(byte)ResponseStringActiveCellKeys.SelectionBottomKey] = ActiveSheet.Selection.ActiveRange.BottomRight.Row;
                }
                hash[(byte)ResponseStringActiveCellKeys.ActiveCellLeftKey] = ActiveSheet.Selection.ActiveCell.Column;
                hash[(byte)ResponseStringActiveCellKeys.ActiveCellTopKey] = ActiveSheet.Selection.ActiveCell.Row;
                // A comment selection takes priority over a drawing selection, and only the first
                // selected drawing index is sent.
                if (ActiveSheet.Selection.IsCommentSelected) {
                    hash[(byte)ResponseStringActiveCellKeys.CommentSelectedKey] = 1;
                    hash[(byte)ResponseStringActiveCellKeys.SelectedCommentIndexKey] = ActiveSheet.Selection.SelectedCommentIndex;
                }
                else if (ActiveSheet.Selection.IsDrawingSelected) {
                    hash[(byte)ResponseStringActiveCellKeys.DrawingSelectedKey] = 1;
                    hash[(byte)ResponseStringActiveCellKeys.SelectedDrawingIndexKey] = ActiveSheet.Selection.SelectedDrawingIndexes[0];
                }
            }
        }
        /// <summary>
        /// Builds the name/value form that LoadClientSelection reads. Drawing and chart selections
        /// both go under drawingBoxIndex, and the collection stays empty when there is no drawing
        /// index. A comment selection falls through to the range branch.
        /// </summary>
        public static NameValueCollection SerializeSelectionToContext(Worksheet ActiveSheet) {
            SheetViewSelection selection = ActiveSheet.Selection;
            NameValueCollection res = new NameValueCollection();
            if (selection.IsAllSelected) {
                res.Add(QueryStringKey_AllSelected, "true");
                res.Add(QueryStringKey_ActiveCellColIndex, selection.ActiveCell.Column.ToString());
                res.Add(QueryStringKey_ActiveCellRowIndex, selection.ActiveCell.Row.ToString());
            }
            else if (selection.IsDrawingSelected || selection.IsChartSelected) {
                List<int> drawingIndexes = selection.SelectedDrawingIndexes;
                if (drawingIndexes != null && drawingIndexes.Count > 0)
                    res.Add(QueryStringKey_DrawingBoxIndex, drawingIndexes[0].ToString());
            }
            else {
                res.Add(QueryStringKey_ActiveCellColIndex, selection.ActiveCell.Column.ToString());
                res.Add(QueryStringKey_ActiveCellRowIndex, selection.ActiveCell.Row.ToString());
                // The range keys carry the active range even when entire columns or rows are
                // flagged; the loader rebuilds the interval from these same indices.
                res.Add(QueryStringKey_SelectBottomRowIndex, selection.ActiveRange.BottomRowIndex.ToString());
                res.Add(QueryStringKey_SelectLeftColIndex, selection.ActiveRange.LeftColumnIndex.ToString());
                res.Add(QueryStringKey_SelectRightColIndex, selection.ActiveRange.RightColumnIndex.ToString());
                res.Add(QueryStringKey_SelectTopRowIndex, selection.ActiveRange.TopRowIndex.ToString());
                SelectionUtils selectionHelper = new SelectionUtils(selection);
                if (selectionHelper.HasEntireColumnSelected)
                    res.Add(QueryStringKey_EntireColsSelected, "true");
                if (selectionHelper.HasEntireRowSelected)
                    res.Add(QueryStringKey_EntireRowsSelected, "true");
                // Every selected range is serialized under ranges.
                if (selection.IsMultiSelection) {
                    // Each range adds its LTRB values to one flat list, which the loader turns
                    // back into ranges with GetRangesFromLTRB.
                    res.Add(QueryStringKey_MultiSelection, "true");
                    ArrayList ltrbList = new ArrayList();
                    foreach (var selectedRange in selection.SelectedRanges)
                        ltrbList.AddRange(ValidationHelper.GetLTRBListFromCellRange(selectedRange));
                    res.Add(QueryStringKey_Ranges, HtmlConvertor.ToJSON(ltrbList));
                }
            }
            return res;
        }
    }
}
