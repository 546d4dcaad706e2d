/*
 * Commits a value typed in the browser's in-place cell editor and reports data-validation outcomes
 * back to the client. The owner class stands in for a dialog: it records the validation message
 * and style and answers from the ConfirmResult the client sent. A request without an answer
 * therefore returns a "validationConfirm" payload, and the client can resend with the user's
 * choice. Execution first makes the editor's owner sheet active and then commits to the cell on
 * that sheet.
 */
#region Using Directives


using System;
using System.Collections;
using System.Linq;
using CYMENEX.Portable;
using CYMENEX.Web.ASPxSpreadsheet;
using CYMENEX.Web.ASPxSpreadsheet.Internal.JSONTypes;
using CYMENEX.Web.ASPxSpreadsheet.Localization;
using CYMENEX.Web.Internal.JSONTypes;
using CYMENEX.Web.Internal.SpreadsheetSheets;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Native;

#endregion

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {

    /// <summary>
    /// Base class for commands aimed at one cell, given by the "colIndex" and "rowIndex" request
    /// parameters; execution is refused when that cell's content is protected.
    /// </summary>
    public abstract class CellChangingWebCommandBase : CustomCommandExecuteImplementationBase {
        public CellChangingWebCommandBase(WebSpreadsheetCommandContext context) : base(context) { }
        protected const string CellPositionColumnParamName = "colIndex";
        protected const string CellPositionRowParamName = "rowIndex";
        protected override bool CommandExecuteAllowed() {
            return base.CommandExecuteAllowed() && CanEditCurrentCell(this.ActiveSheet);
        }
        /// <summary>
        /// Parsed again on every read; a missing or non-numeric index makes int.Parse throw.
        /// </summary>
        protected CellPosition CellPosition {
            get {
                string columnStr = RequestParams[CellPositionColumnParamName];
                string rowStr = RequestParams[CellPositionRowParamName];
                return new CellPosition(int.Parse(columnStr), int.Parse(rowStr));
            }
        }
        protected virtual bool CanEditCurrentCell(Worksheet currentSheet) {
            return ProtectionResolver.CanEditCellContent(currentSheet, this.CellPosition);
        }
    }
    public class UpdateCellWebCommand : CellChangingWebCommandBase {
        protected const string NewValueParamName = "NewValue";
        protected const string ConfirmResultParamName = "ConfirmResult";
        protected const string FormulaSheetOwnerParamName = "formulaSheetOwner";

        public UpdateCellWebCommand(WebSpreadsheetCommandContext context)
            : base(context) {
        }
        /// <summary>
        /// Both are set in CustomExecuteImplementation and read by GetResponseJSONHashTable, so the
        /// response must be built after execution.
        /// </summary>
        protected CellInplaceEditorCommitControllerOwner CommitterControllerOwner { get; private set; }
        protected CellInplaceEditorCommitResult CommitResult { get; private set; }
        protected string NewCellValue { get { return System.Web.HttpUtility.HtmlDecode(RequestParams[NewValueParamName]); } }
        protected string ConfirmResult { get { return System.Web.HttpUtility.HtmlDecode(RequestParams[ConfirmResultParamName]); } }
        /// <summary>
        /// Returns -1 when the parameter is absent, which RestoreEditorOwnerSheet and
        /// CanEditCurrentCell treat as no owner sheet. A value that is present but malformed
        /// throws.
        /// </summary>
        protected int OwnerSheetId { 
            get { 
                if (RequestParams[FormulaSheetOwnerParamName] != null) {
                    return int.Parse(RequestParams[FormulaSheetOwnerParamName]);
                }
                return -1;
            } 
        }
        /// <summary>
        /// Carries the validation rule's message with "error" set to "0". GetErrorConfirmParams
        /// carries the commit result's message with "1" instead. Messages are HTML-encoded before
        /// they go to the client.
        /// </summary>
        protected Hashtable GetValidationConfirmParams() {
            return new Hashtable() {
                { "cell", new JSONCellPosition(CellPosition.Column, CellPosition.Row)},
                { "msg", System.Web.HttpUtility.HtmlEncode(CommitterControllerOwner.ConfirmMessage) },
                { "value", NewCellValue},
                { "type", (int)CommitterControllerOwner.ErrorStyle},
                { "error", "0"}                
            };
        }
        protected Hashtable GetErrorConfirmParams() {
            return new Hashtable() {
                { "cell", new JSONCellPosition(CellPosition.Column, CellPosition.Row)},
                { "msg", System.Web.HttpUtility.HtmlEncode(CommitResult.Message) },
                { "value", NewCellValue},
                { "type", (int)CommitterControllerOwner.ErrorStyle},
                { "error", "1"}                
            };
        }
        /// <summary>
        /// The owner sheet is restored before the Cell is built on ActiveSheet, so the value lands
        /// on the sheet where editing began.
        /// </summary>
        protected override void CustomExecuteImplementation() {
            RestoreEditorOwnerSheet();
            CommitterControllerOwner = new CellInplaceEditorCommitControllerOwner(ConfirmResult, this.InnerControl, this.RenderHelper.WorkSession);
            Cell cell = new Cell(this.CellPosition, ActiveSheet);
            CellInplaceEditorCommitController committer = new CellInplaceEditorCommitController(CommitterControllerOwner, cell);
            CommitResult = committer.Commit(NewCellValue);
        }
        public override Hashtable GetResponseJSONHashTable() {
            var hashTable = new Hashtable();
            // Entered when the commit failed or the rule's style is Stop. A validation confirm
            // message takes precedence over the commit result's message, and when neither is set
            // the table stays empty. For example, a failed commit with no confirm message but a
            // result message returns the "error" "1" payload.
            if (!CommitResult.Success || CommitterControllerOwner.ErrorStyle == DataValidationErrorStyle.Stop) {
                if (!String.IsNullOrEmpty(CommitterControllerOwner.ConfirmMessage)) {
                    hashTable["validationConfirm"] = GetValidationConfirmParams();
                    return hashTable;
                }
            }
            if (!CommitResult.Success || CommitterControllerOwner.ErrorStyle == DataValidationErrorStyle.Stop) {
                if (!String.IsNullOrEmpty(CommitResult.Message)) {
                    hashTable["validationConfirm"] = GetErrorConfirmParams();
                    return hashTable;
                }
            }
            return hashTable;
        }

        protected void RestoreEditorOwnerSheet() {
            var editorOwnerSheetId = OwnerSheetId;
            if (editorOwnerSheetId >= 0) {
                // Only visible sheets are searched. An unknown or hidden id, or an owner that is
                // already active, leaves the active sheet unchanged; otherwise the switch also
                // sets SheetInfoUpdateRequired.
                var ownerSheet = Model.GetVisibleWorksheets().Where(i => i.SheetId == editorOwnerSheetId).FirstOrDefault();
                if (ownerSheet != null && Model.ActiveSheet.SheetId != ownerSheet.SheetId) {
                    Model.ActiveSheet = ownerSheet;
                    this.RenderHelper.SheetInfoUpdateRequired = true;
                }
            }
        }
        /// <summary>
        /// Checks protection against the owner sheet when one is given, the same sheet
        /// RestoreEditorOwnerSheet commits to; it does not change the active sheet.
        /// </summary>
        protected override bool CanEditCurrentCell(Worksheet currentSheet) {
            var editorOwnerSheetId = OwnerSheetId;
            if (editorOwnerSheetId >= 0) {
                var ownerSheet = Model.GetVisibleWorksheets().Where(i => i.SheetId == editorOwnerSheetId).FirstOrDefault();
                if (ownerSheet != null && currentSheet.SheetId != ownerSheet.SheetId) {
                    currentSheet = ownerSheet;
                }
            }
            return base.CanEditCurrentCell(currentSheet);
        }
    }
    /// <summary>
    /// Owner for the commit controller in web requests; it answers validation prompts from request
    /// data instead of showing a dialog.
    /// </summary>
    public class CellInplaceEditorCommitControllerOwner : ICellInplaceEditorCommitControllerOwner {
        public CellInplaceEditorCommitControllerOwner(string confirmResult, InnerSpreadsheetControl innerControl, SpreadsheetWorkSession workSession) {
            this.ConfirmResult = confirmResult;
            this.InnerControl = innerControl;
            this.WorkSession = workSession;
        }
        public string ConfirmResult { get; private set; }
        public string ConfirmMessage { get; private set; }
        public DataValidationErrorStyle ErrorStyle { get; private set; }
        InnerSpreadsheetControl InnerControl;
        SpreadsheetWorkSession WorkSession;
        WebSpreadsheetControl GetInnerControlOwner() {
            return (WebSpreadsheetControl)InnerControl.Owner;
        }
        public void RaiseCellValueChanged(SpreadsheetCellEventArgs args) {
            InnerControl.RaiseCellValueChanged(args);
        }
        /// <summary>
        /// Records the message and style for the response, then answers from the client's earlier
        /// choice: exactly "OK" gives OK and exactly "Yes" gives Yes. With neither, a Stop rule
        /// yields Cancel and any other style yields None.
        /// </summary>
        public PortableDialogResult ShowDataValidationDialog(string text, string message, string title, DataValidationErrorStyle errorStyle) {
            this.ConfirmMessage = message;
            this.ErrorStyle = errorStyle;
            if (ConfirmResult == "OK") return PortableDialogResult.OK;
            if (ConfirmResult == "Yes") return PortableDialogResult.Yes;
            if (errorStyle == DataValidationErrorStyle.Stop) return PortableDialogResult.Cancel;
            return PortableDialogResult.None;
        }
    }
}
