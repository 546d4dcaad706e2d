/*
 * Keys that name the parts of a spreadsheet response, plus the request processing mode.
 * ResponseStringKeys, ResponseHistoryStringKeys and SelectionKeys are byte enums whose values
 * follow declaration order. ResponseQueryStringKeys holds string keys.
 */
using System.Drawing.Imaging;
using CYMENEX.Data.Native;
using CYMENEX.Web.ASPxSpreadsheet;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.Web.ASPxSpreadsheet.Internal.Rendering;
using CYMENEX.Web.Internal;
using CYMENEX.Web.Office.Internal;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Internal.Handlers;
using CYMENEX.SyvoRia.Model;
using Response = CYMENEX.AspNetCore.Spreadsheet.Internal.Commands.WebSpreadsheetCommandResponse;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    /// <summary>
    /// Values count up from 0 in declaration order, so ActiveSheetId is 0 and CommandId is 23.
    /// Inserting or reordering members renumbers every member after that point.
    /// </summary>
    enum ResponseStringKeys : byte {
        ActiveSheetId,
        BorderStyle,
        PaperKind,
        PageMargins,
        PageOrientation,
        Calculation,
        Modified,
        HasSourceToSave,
        NewSheetLoading,
        ClearClientCache,
        RibbonUpdate,
        History,
        CellSizes,
        LastFilledCell,
        ExpiredTiles,
        ScrollAnchor,
        HeaderOffset,
        PrintOptions,
        Selection,
        PivotTable,
        ShowDialog,
        PivotTableFields,
        PivotTableAutofilters,
        CommandId
    }
    /// <summary>
    /// CanUndo is 0 and CanRedo is 1.
    /// </summary>
    enum ResponseHistoryStringKeys : byte {
        CanUndo,
        CanRedo
    }
    /// <summary>
    /// Auto is 0, Merge is 1 and Separate is 2.
    /// </summary>
    public enum RequestProcessingMode { Auto, Merge, Separate }
    /// <summary>
    /// Each constant's value, not its name, is the key text; for example, ActiveSheetIndex is
    /// "sheetIndex".
    /// </summary>
    static class ResponseQueryStringKeys {
        public const string NewWorkSessionGuid = "newSessionGuid";
        public const string NewTiles = "newTiles";
        public const string VisibleRange = "visibleRange";
        public const string ActiveSheetIndex = "sheetIndex";
        public const string ChartInfo = "charts";
        public const string DocumentSheetTabInfo = "tabControlInfo";
        public const string IsDocumentReadOnly = "readOnly";
        public const string ProtectionProperties = "pp";
        public const string DocumentLocked = "workbookLocked";
        public const string IsGridLinesHidden = "gridLinesHidden";
        public const string IsHeadersHidden = "hideHeaders";
        public const string FrozenCell = "frozenCell";
        public const string TableInfos = "tableInfos";
        public const string AutoFilters = "autoFilters";
        public const string sheetFilterState = "sheetFilterState";
        public const string ListValidations = "listValidations";
        public const string Validations = "validations";
        public const string InputMessages = "inputMessages";
        public const string Validation = "validation";
        public const string InvalidDataCircles = "invalidDataCircles";
        public const string ValidationConfirm = "validationConfirm";
        public const string LastMessage = "lastMessage";
        public const string FrozenPaneSettings = "fp";
        public const string RemoveSheetConfirmation = "removeSheetConfirm";
        public const string ClientRequestId = "ri";
        public const string ViewMode = "viewMode";
        public const string Settings = "co";
    }
    /// <summary>
    /// ActiveColumnIndex is 0 and DrawingBoxIndex is 16. The byte base type allows at most 256
    /// distinct values.
    /// </summary>
    enum SelectionKeys : byte {
        ActiveColumnIndex,
        ActiveRowIndex,
        LeftColumnIndex,
        TopRowIndex,
        RightColumnIndex,
        BottomRowIndex,
        AllSelected,
        EntireColumnsSelected,
        EntireLeftColumnIndex,
        EntireRightColumnIndex,
        EntireRowsSelected,
        EntireTopRowIndex,
        EntireBottomRowIndex,
        CommentBoxSelected,
        CommentBoxIndex,
        DrawingBoxIndexSelected,
        DrawingBoxIndex
    }
}
