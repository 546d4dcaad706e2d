/*
 * Server-side web commands behind the spreadsheet's client requests: data validation dialogs, list
 * drop-downs, input prompts, range resizing, comments and localized strings. Each command reads
 * its inputs from RequestParams and acts on the active sheet or document model in
 * CustomExecuteImplementation. Where the client expects data back, GetResult builds a Hashtable
 * that is returned as a JSON response. Query-style commands leave CustomExecuteImplementation
 * empty and do all their work in GetResult, while editing commands change the model there and do
 * not override GetResult. Data responses also get the custom result-processing function name read
 * from the same request.
 */
using CYMENEX.Office.Internal;
using CYMENEX.Web.Office;
using CYMENEX.Web.Office.Internal;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Export;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.CopyOperation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Web.Internal;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.SyvoRia.Localization;
using ModelComment = CYMENEX.SyvoRia.Model.Comment;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    using CYMENEX.Web.Office.Internal;
    using CYMENEX.SyvoRia.Forms;
    using CYMENEX.Web.ASPxSpreadsheet.Localization;

    /// <summary>
    /// Supplies the data validation dialog state: it computes command parameters for the current
    /// selection, builds a view model from them, and flattens it into a Hashtable under
    /// ViewModelParamName.
    /// </summary>
    public class FetchDataValidationViewModelWebCommand : DataValidationViewModelCommand {
        public FetchDataValidationViewModelWebCommand(WebSpreadsheetCommandContext context)
            : base(context) {
        }

        /// <summary>
        /// A client function name taken from the request parameters; GetResult attaches it to the
        /// response so the reply is routed to that function.
        /// </summary>
        protected string CustomResultProcessingFunction {
            get { return SpreadSheetCustomResultProcessingFunctionHelper.GetCustomResultProcessingFunctionNameFromParams(this.RequestParams); }
        }
        /// <summary>
        /// Type and Operator are sent as their numeric enum values in string form, so an operator
        /// whose underlying value is 1 goes out as "1". ErrorStyle is stored as the enum itself,
        /// and every other field is copied unchanged.
        /// </summary>
        protected Hashtable GetViewModelFromServer(DataValidationCommandParameters parameters) {
            var viewModel = this.PrepareViewModel(parameters);
            viewModel.PrepareDateTimeFormulas();
            Hashtable result = new Hashtable();
            if(viewModel != null) {
                result["Type"] = ((int)viewModel.Type).ToString();
                result["Operator"] = ((int)viewModel.Operator).ToString();
                result["IgnoreBlank"] = viewModel.IgnoreBlank;
                result["InCellDropDown"] = viewModel.InCellDropDown;
                result["Formula1"] = viewModel.Formula1;
                result["Formula2"] = viewModel.Formula2;
                result["ShowMessage"] = viewModel.ShowMessage;
                result["MessageTitle"] = viewModel.MessageTitle;
                result["Message"] = viewModel.Message;
                result["ShowErrorMessage"] = viewModel.ShowErrorMessage;
                result["ErrorTitle"] = viewModel.ErrorTitle;
                result["ErrorMessage"] = viewModel.ErrorMessage;
                result["ErrorStyle"] = viewModel.ErrorStyle;
                // The range is added only when present and is sent as an LTRB list, the same shape
                // RangeResizeWebCommand turns back into a CellRange with ConvertLTRBToCellRange.
                if(viewModel.DataValidationRange != null) {
                    result["DataValidationRange"] = ValidationHelper.GetLTRBListFromCellRange(viewModel.DataValidationRange);
                }
            }
            return result;
        }
        /// <summary>
        /// With exactly one intersecting validation, that rule's settings prefill the dialog. With
        /// zero or several intersections there is no single rule to show, so a default model for
        /// the active range is used instead.
        /// </summary>
        protected DataValidationViewModel PrepareViewModel(DataValidationCommandParameters parameters) {
            DataValidationViewModel viewModel;
            if(parameters.IntersectionCount == 1)
                viewModel = SpreadsheetDataValidationCommand.CreateViewModel(parameters.ActiveDataValidation, parameters.ActiveRange);
            else
                viewModel = SpreadsheetDataValidationCommand.CreateDefaultViewModel(parameters.ActiveRange);
            return viewModel;
        }

        /// <summary>
        /// No model change is made; the whole response is produced in GetResult.
        /// </summary>
        protected override void CustomExecuteImplementation() {
        }

        protected Hashtable GetResponseResult() {
            // Parameters are recalculated from the current selection each time the response is
            // built, so the answer reflects the selection at request time.
            DataValidationCommandParameters commandParameters = SpreadsheetDataValidationCommand.CalculateCommandParameters();
            return this.GetViewModelFromServer(commandParameters);
        }

        /// <summary>
        /// The view model is nested under ViewModelParamName, the same key
        /// ApplyDataValidationWebCommand reads from the request when the dialog posts its values
        /// back.
        /// </summary>
        public override DocumentHandlerResponse GetResult(SpreadsheetRenderHelper renderHelper) {
            Hashtable ret = new Hashtable() {
                { ViewModelParamName, GetResponseResult() }
            };
            SpreadSheetCustomResultProcessingFunctionHelper.SetCustomResultProcessingFunction(ret, CustomResultProcessingFunction);
            return new JSONDocumentHandlerResponse(ret);
        }

    }


    /// <summary>
    /// Applies the data validation settings posted by the dialog. The view model arrives as JSON
    /// under ViewModelParamName, optionally together with the id of the sheet the dialog belongs
    /// to.
    /// </summary>
    public class ApplyDataValidationWebCommand : DataValidationViewModelCommand {
        protected const string OwnerSheetIdParamName = "OwnerSheetId";

        protected string ViewModel {
            get { return RequestParams[ViewModelParamName]; }
        }
        protected int OwnerSheetId {
            // A missing OwnerSheetId yields -1, which RestoreEditorOwnerSheet treats as keeping
            // the current active sheet. A present but non-numeric value makes int.Parse throw
            // FormatException.
            get { return RequestParams[OwnerSheetIdParamName] != null ? int.Parse(RequestParams[OwnerSheetIdParamName]) : -1; }
        }

        public ApplyDataValidationWebCommand(WebSpreadsheetCommandContext context)
            : base(context) {
        }

        /// <summary>
        /// Starts from a default view model for the active range, so the range comes from the
        /// server-side selection while every dialog field is overwritten from the client JSON. Each
        /// bool key must be present: unboxing a missing value throws NullReferenceException, and a
        /// value of the wrong type throws InvalidCastException.
        /// </summary>
        protected DataValidationViewModel GetViewModelFromClient() {
            DataValidationCommandParameters parameters = SpreadsheetDataValidationCommand.CalculateCommandParameters();
            DataValidationViewModel viewModel = SpreadsheetDataValidationCommand.CreateDefaultViewModel(parameters.ActiveRange);
            Hashtable data = HtmlConvertor.FromJSON<Hashtable>(this.ViewModel);
            viewModel.Type = ToEnum<DataValidationType>(data["Type"]);
            viewModel.Operator = ToEnum<DataValidationOperator>(data["Operator"]);
            viewModel.IgnoreBlank = (bool)data["IgnoreBlank"];
            viewModel.InCellDropDown = (bool)data["InCellDropDown"];
            viewModel.Formula1 = (string)data["Formula1"];
            viewModel.Formula2 = (string)data["Formula2"];
            viewModel.ShowMessage = (bool)data["ShowMessage"];
            viewModel.MessageTitle = (string)data["MessageTitle"];
            viewModel.Message = (string)data["Message"];
            viewModel.ShowErrorMessage = (bool)data["ShowErrorMessage"];
            viewModel.ErrorTitle = (string)data["ErrorTitle"];
            viewModel.ErrorMessage = (string)data["ErrorMessage"];
            viewModel.ErrorStyle = ToEnum<DataValidationErrorStyle>(data["ErrorStyle"]);
            return viewModel;
        }

        /// <summary>
        /// Enum.Parse accepts either a member name or a numeric string, so the "1" produced by
        /// FetchDataValidationViewModelWebCommand parses back to the member whose value is 1. A
        /// null input throws from ToString.
        /// </summary>
        protected T ToEnum<T>(object obj) {
            return (T)Enum.Parse(typeof(T), obj.ToString());
        }

        /// <summary>
        /// The owner sheet is made active before any view model is built. Changes reach the model
        /// only when the client values pass Validate; otherwise the command returns without editing
        /// anything.
        /// </summary>
        protected override void CustomExecuteImplementation() {
            this.RestoreEditorOwnerSheet();
            if(GetViewModelFromClient().Validate()) {
                SpreadsheetDataValidationCommand.ApplyChanges(GetViewModelFromClient());
            }
        }

        /// <summary>
        /// Switches only to a visible worksheet with a matching SheetId. An unknown or hidden id,
        /// or a sheet that is already active, leaves the model as it is; an actual switch also sets
        /// SheetInfoUpdateRequired on the render helper.
        /// </summary>
        protected void RestoreEditorOwnerSheet() {
            int editorOwnerSheetId = this.OwnerSheetId;
            if(editorOwnerSheetId >= 0) {
                Worksheet ownerSheet = this.Model.GetVisibleWorksheets().Where(i => i.SheetId == editorOwnerSheetId).FirstOrDefault();
                if(ownerSheet != null && this.Model.ActiveSheet.SheetId != ownerSheet.SheetId) {
                    Model.ActiveSheet = ownerSheet;
                    RenderHelper.SheetInfoUpdateRequired = true;
                }
            }
        }
    }


    /// <summary>
    /// Returns the drop-down choices for the active cell under the key "allowedValues".
    /// </summary>
    public class FetchListAllowedValuesWebCommand : CustomCommandExecuteImplementationBase {
        const string AllowedValuesParamName = "allowedValues";
        public FetchListAllowedValuesWebCommand(WebSpreadsheetCommandContext context)
            : base(context) {
        }
        /// <summary>
        /// Column and row are read from the active cell of the current selection each time, so the
        /// lookup follows whichever cell is active when the request is handled.
        /// </summary>
        public int ColumnIndex {
            get { return this.ActiveSheet.Selection.ActiveCell.Column; }
        }
        public int RowIndex {
            get { return this.ActiveSheet.Selection.ActiveCell.Row; }
        }
        protected string CustomResultProcessingFunction {
            get { return SpreadSheetCustomResultProcessingFunctionHelper.GetCustomResultProcessingFunctionNameFromParams(this.RequestParams); }
        }
        /// <summary>
        /// Only the first list-type validation that contains the cell counts, in the order
        /// DataValidations enumerates them; rules with a suppressed drop-down are skipped. If none
        /// matches, the list built here is returned empty rather than null.
        /// </summary>
        public List<string> GetAllowedValues() {
            List<string> result = new List<string>();
            foreach(DataValidation validation in this.ActiveSheet.DataValidations) {
                if(validation.Type == DataValidationType.List && !validation.SuppressDropDown && validation.CellRange.ContainsCell(ColumnIndex, RowIndex)) {
                    DataValidationInplaceValueStorage allowedValues = DataValidationAllowedValueCalculator.CalculateAllowedValues(validation.Expression1, this.ActiveSheet);
                    return GetStringValuesFromStorage(allowedValues);
                }
            }
            return result;
        }
        public override DocumentHandlerResponse GetResult(SpreadsheetRenderHelper renderHelper) {
            Hashtable ret = new Hashtable() {
                { AllowedValuesParamName, GetAllowedValues() }
            };
            SpreadSheetCustomResultProcessingFunctionHelper.SetCustomResultProcessingFunction(ret, CustomResultProcessingFunction);
            return new JSONDocumentHandlerResponse(ret);
        }

        /// <summary>
        /// For text values, the storage's own TextAllowedValues list is returned. Otherwise each
        /// stored value contributes its DisplayText in storage order, and empty storage yields an
        /// empty list.
        /// </summary>
        protected List<string> GetStringValuesFromStorage(DataValidationInplaceValueStorage valueStorage) {
            List<string> result = new List<string>();
            if(valueStorage.IsTextValue)
                result = valueStorage.TextAllowedValues;
            else if(!valueStorage.IsEmpty) {
                foreach(DataValidationInplaceValue value in valueStorage.DataValidationInplaceAllowedValues) {
                    result.Add(value.DisplayText);
                }
            }
            return result;
        }

        protected override void CustomExecuteImplementation() {
        }
    }


    /// <summary>
    /// Returns the input prompt title and text of the first validation on the active cell that has
    /// ShowInputMessage set and a non-empty Prompt.
    /// </summary>
    public class FetchMessageForCellWebCommand : CustomCommandExecuteImplementationBase {
        const string Title = "title";
        const string Text = "text";
        public FetchMessageForCellWebCommand(WebSpreadsheetCommandContext context)
            : base(context) {
        }

        public int ColumnIndex {
            get { return this.ActiveSheet.Selection.ActiveCell.Column; }
        }

        public int RowIndex {
            get { return this.ActiveSheet.Selection.ActiveCell.Row; }
        }
        protected string CustomResultProcessingFunction {
            get { return SpreadSheetCustomResultProcessingFunctionHelper.GetCustomResultProcessingFunctionNameFromParams(this.RequestParams); }
        }

        /// <summary>
        /// Both strings are HTML-encoded before being sent. With no matching validation the title
        /// and text keys are left out, and only the processing function is set on the response.
        /// </summary>
        public override DocumentHandlerResponse GetResult(SpreadsheetRenderHelper renderHelper) {
            Hashtable ret = new Hashtable();
            DataValidation message = GetMessageValidationForCell();
            if(message != null) {
                ret[Title] = System.Web.HttpUtility.HtmlEncode(message.PromptTitle);
                ret[Text] = System.Web.HttpUtility.HtmlEncode(message.Prompt);
            }
            SpreadSheetCustomResultProcessingFunctionHelper.SetCustomResultProcessingFunction(ret, CustomResultProcessingFunction);
            return new JSONDocumentHandlerResponse(ret);
        }

        /// <summary>
        /// A rule with an empty Prompt is passed over even if it has a title, so a later rule
        /// covering the same cell can still supply the message.
        /// </summary>
        protected DataValidation GetMessageValidationForCell() {
            foreach(DataValidation validation in this.ActiveSheet.DataValidations) {
                if(validation.ShowInputMessage && !string.IsNullOrEmpty(validation.Prompt) && validation.CellRange.ContainsCell(ColumnIndex, RowIndex)) {
                    return validation;
                }
            }
            return null;
        }

        protected override void CustomExecuteImplementation() {
        }
    }

    /// <summary>
    /// Resizes the current active range to a target range that the client sends as an LTRB JSON
    /// list under "Target".
    /// </summary>
    public class RangeResizeWebCommand : CustomCommandExecuteImplementationBase {
        protected const string TargetRangeParamName = "Target";
        protected CellRange targetRange;
        public RangeResizeWebCommand(WebSpreadsheetCommandContext context)
            : base(context) {
        }
        /// <summary>
        /// Parsed on first access and cached in targetRange, so the several reads in
        /// CustomExecuteImplementation parse the request JSON only once.
        /// </summary>
        CellRange TargetRange {
            get {
                if(targetRange == null) {
                    ArrayList targetRangeInfo = CYMENEX.Web.Internal.HtmlConvertor.FromJSON<ArrayList>(RequestParams[TargetRangeParamName]);
                    targetRange = SpreadsheetRenderHelper.ConvertLTRBToCellRange(targetRangeInfo, ActiveSheet);
                }
                return targetRange;
            }
        }
        /// <summary>
        /// Returns without changes when the sheet is read-only, when the target equals the current
        /// range, or when TryEditRangeContent refuses the target.
        /// </summary>
        protected override void CustomExecuteImplementation() {
            CellRange sourceRange = ActiveSheet.Selection.ActiveRange;
            if(ActiveSheet.ReadOnly || TargetRange.Equals(sourceRange))
                return;
            CellRange targetRange = TargetRange;
            if(!InnerControl.TryEditRangeContent(targetRange))
                return;
            // Before the operation runs, the target becomes the selection and the source is
            // registered with CopiedRangeProvider; that copied range is cleared again after the
            // operation.
            this.ActiveSheet.Selection.SetSelection(targetRange);
            Model.CopiedRangeProvider.SetRange(sourceRange, false, 0);
            RangeResizeOperation operation = new RangeResizeOperation(this.ActiveSheet, sourceRange, TargetRange, InnerControl.ErrorHandler);
            // All changes happen between BeginUpdateFromUI and EndUpdateFromUI, and the finally
            // block ends the update even if the operation or ApplyChanges throws.
            Model.BeginUpdateFromUI();
            try {
                // On success the target stays selected, and on failure the selection goes back to
                // the source range. In either case SelectionChangedOnCallback is set and the model
                // is redrawn with its selection layout reset.
                if(operation.Execute())
                    this.ActiveSheet.Selection.SetSelection(TargetRange);
                else
                    this.ActiveSheet.Selection.SetSelection(sourceRange);
                this.RenderHelper.SelectionChangedOnCallback = true;
                Model.ClearCopiedRange();
                Model.ApplyChanges(DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetSelectionLayout);
            } finally {
                Model.EndUpdateFromUI();
            }
        }
    }

    /// <summary>
    /// Replaces the plain text of the comment at a client-supplied index on the active sheet.
    /// </summary>
    public class CommentEditWebCommand : CustomCommandExecuteImplementationBase {
        protected const string CommentIndexParamName = "Index";
        protected const string CommentValueParamName = "Value";
        public CommentEditWebCommand(WebSpreadsheetCommandContext context)
            : base(context) {
        }
        protected int Index { get { return int.Parse(RequestParams[CommentIndexParamName]); } }
        protected string Value { get { return RequestParams[CommentValueParamName]; } }
        /// <summary>
        /// The edit happens only when the protection resolver allows editing objects on the sheet
        /// and the index is below Comments.Count. Index is parsed from the request on every read,
        /// so a non-numeric value throws FormatException.
        /// </summary>
        protected override void CustomExecuteImplementation() {
            if(this.ProtectionResolver.CanEditObjects(this.ActiveSheet) &&
               this.ActiveSheet.Comments.Count > Index) {
                ModelComment comment = this.ActiveSheet.Comments[Index];
                if(comment != null)
                    comment.SetPlainText(Value);
            }
        }
    }

    /// <summary>
    /// Moves and resizes a comment box using offsets and a size sent by the client, and can also
    /// update its text.
    /// </summary>
    public class CommentMoveAndResizeWebCommand : CustomCommandExecuteImplementationBase {
        protected const string OffsetTopParamName = "offsetTop";
        protected const string OffsetLeftParamName = "offsetLeft";
        protected const string WidthParamName = "boxWidth";
        protected const string HeightParamName = "boxHeight";
        protected const string CommentIndexParamName = "commentBoxIndex";
        protected const string CommentValueParamName = "Value";
        public CommentMoveAndResizeWebCommand(WebSpreadsheetCommandContext context)
            : base(context) {
        }
        protected int OffsetTop { get { return int.Parse(RequestParams[OffsetTopParamName]); } }
        protected int OffsetLeft { get { return int.Parse(RequestParams[OffsetLeftParamName]); } }
        protected int Width { get { return int.Parse(RequestParams[WidthParamName]); } }
        protected int Height { get { return int.Parse(RequestParams[HeightParamName]); } }
        protected int Index { get { return int.Parse(RequestParams[CommentIndexParamName]); } }
        protected string Value { get { return RequestParams[CommentValueParamName]; } }
        /// <summary>
        /// Move, resize and text change run inside one BeginUpdate/EndUpdate pair on the model. A
        /// Value equal to the literal string "undefined" keeps the current comment text.
        /// </summary>
        protected override void CustomExecuteImplementation() {
            if(this.ProtectionResolver.CanEditObjects(this.ActiveSheet) &&
               this.ActiveSheet.Comments.Count > Index) {
                ModelComment comment = this.ActiveSheet.Comments[Index];
                if(comment != null) {
                    this.Model.BeginUpdate();
                    this.ActiveSheet.MoveComment(Index, OffsetTop, OffsetLeft);
                    this.ActiveSheet.ResizeComment(Index, Width, Height);
                    if(!string.Equals(Value, "undefined"))
                        comment.SetPlainText(Value);
                    this.Model.EndUpdate();
                }
            }
        }
    }

    /// <summary>
    /// Runs the standard ReviewInsertComment command and swaps the model's CurrentAuthor around its
    /// execution.
    /// </summary>
    public class CommentInsertWebCommand : StandardCommandExecuteImplementationBase {
        protected string CurrentUser { get { return string.Empty; } }
        protected string Author { get; set; }
        public CommentInsertWebCommand(WebSpreadsheetCommandContext context)
            : base(context) {
        }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return InnerControl.CreateCommand(SpreadsheetCommandId.ReviewInsertComment);
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            return new DefaultCommandUIState();
        }
        
        /// <summary>
        /// The author is saved before anything changes so OnAfterCommandExecuted can restore it.
        /// The model author is replaced only when CurrentUser yields a non-empty name.
        /// </summary>
        protected override void OnBeforeCommandExecuted() {
            base.OnBeforeCommandExecuted();
            this.SaveAuthor();
            string user = this.CurrentUser;
            if (!string.IsNullOrEmpty(user))
                this.Model.CurrentAuthor = user;
        }

        protected override void OnAfterCommandExecuted() {
            base.OnAfterCommandExecuted();
            this.RestoreAuthor();
        }

        protected void SaveAuthor() {
            Author = this.Model.CurrentAuthor;
        }

        protected void RestoreAuthor() {
            this.Model.CurrentAuthor = Author;
        }
    }

    /// <summary>
    /// CustomExecuteImplementation is empty, so executing this command leaves the model unchanged.
    /// </summary>
    public class ReadingViewWebCommand : CustomCommandExecuteImplementationBase {
        public ReadingViewWebCommand(WebSpreadsheetCommandContext context)
            : base(context) {
        }
        protected override void CustomExecuteImplementation() {
        }
    }

    /// <summary>
    /// As with the reading view command, execution leaves the model unchanged.
    /// </summary>
    public class EditingViewWebCommand : CustomCommandExecuteImplementationBase {
        public EditingViewWebCommand(WebSpreadsheetCommandContext context)
            : base(context) {
        }
        protected override void CustomExecuteImplementation() {
        }
    }


    /// <summary>
    /// Looks up a localized string by the enum member name sent in the request. Both command
    /// factory overrides return null, so no SpreadsheetCommand or UI state is created, and all work
    /// happens in GetResult.
    /// </summary>
    public class GetLocalizedStringConstantWebCommand : WebSpreadsheetCommandBase {
        const string keySyvoRiaStringId = "SyvoRiaStringId";
        const string keySyvoRiaString = "SyvoRiaString";
        const string keyStringLocation = "LocatedInWeb";
        public GetLocalizedStringConstantWebCommand(WebSpreadsheetCommandContext context)
            : base(context) {
        }
        protected string StringID {
            get { return this.RequestParams[keySyvoRiaStringId]; }
        }
        protected string CustomResultProcessingFunction {
            get { return SpreadSheetCustomResultProcessingFunctionHelper.GetCustomResultProcessingFunctionNameFromParams(this.RequestParams); }
        }
        protected override void CustomExecuteImplementation() {
        }
        protected override SyvoRia.Commands.SpreadsheetCommand CreateSpreadsheetCommand() {
            return null;
        }

        protected override CYMENEX.Utils.Commands.ICommandUIState CreateCommandState(SyvoRia.Commands.SpreadsheetCommand spreadsheetCommand) {
            return null;
        }

        /// <summary>
        /// Web string ids are tried first and flagged with LocatedInWeb = 1. Any other value is
        /// parsed as an SyvoRiaStringId, and a name matching neither throws
        /// ArgumentException.
        /// </summary>
        public override DocumentHandlerResponse GetResult(SpreadsheetRenderHelper renderHelper) {
            Hashtable ret = new Hashtable();
            ASPxSpreadsheetStringId id;
            if(Enum.TryParse(StringID, out id)) {
                ret[keySyvoRiaStringId] = StringID;
                ret[keySyvoRiaString] = ASPxSpreadsheetLocalizer.GetString(id);
                ret[keyStringLocation] = 1;
            }
            else {
                // The requested name is echoed back under the SyvoRiaStringId key in both
                // branches; LocatedInWeb is never set on this branch.
                SyvoRiaStringId xtraId = (SyvoRiaStringId)Enum.Parse(typeof(SyvoRiaStringId), StringID);
                ret[keySyvoRiaStringId] = StringID;
                ret[keySyvoRiaString] = SyvoRiaLocalizer.GetString(xtraId);
            }
            SpreadSheetCustomResultProcessingFunctionHelper.SetCustomResultProcessingFunction(ret, CustomResultProcessingFunction);
            return new JSONDocumentHandlerResponse(ret);
        }
    }
}
