/*
 * Implements the number tab of the Format Cells dialog for web callbacks. The base class builds a
 * view model once per command from the merged format of the current selection.
 * FormatCellsWebCommand first writes the requested category and its parameters into that view
 * model. It then either applies the resulting format string to the selection or returns sample
 * text. FetchFormatCellsViewModelWebCommand applies nothing and returns the current format plus
 * per-category dialog data under short keys.
 */
using System;
using System.Collections;
using System.Globalization;
using CYMENEX.Web.Office.Internal;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public abstract class FormatCellsWebCommandBase : CustomCommandExecuteImplementationBase {
		private FormatCellsNumberFormatWebViewModel viewModel;
		/// <summary>
		/// Created on first access and reused, so every step of one command reads and writes the
		/// same view model.
		/// </summary>
		protected FormatCellsNumberFormatWebViewModel ViewModel {
			get {
				if (viewModel == null) {
					viewModel = CreateViewModel();
				}
				return viewModel;
			}
		}
		public FormatCellsWebCommandBase(WebSpreadsheetCommandContext commandContext) : base(commandContext) { }
		protected FormatCellsNumberFormatWebViewModel CreateViewModel() {
			return new FormatCellsNumberFormatWebViewModel(new FormatCellsModel(InnerControl.Owner, GetFormatCellsFormProperties(), FormatCellsFormInitialTabPage.NumberTab));
		}
		/// <summary>
		/// Execute must run before MergedCellFormat is read, because the command computes the
		/// format shared across the selection. Automatic fill colors are then converted against the
		/// document model, and the active cell is recorded so the dialog can show its value.
		/// </summary>
		FormatCellsFormProperties GetFormatCellsFormProperties() {
			MergeCellFormatCommand command = new MergeCellFormatCommand(InnerControl.Owner);
			command.Execute();
			DocumentModel model = command.DocumentModel;
			MergedCellFormat mergedCellFormat = command.MergedCellFormat;
			mergedCellFormat.Fill.ConvertAutomaticColors(InnerControl.Owner.InnerDocumentServer.DocumentModel);
			mergedCellFormat.ActiveCellPosition = ActiveSheet.Selection.ActiveCell;
			return new FormatCellsFormProperties(mergedCellFormat, model);
		}
	}
	public class FormatCellsWebCommand : FormatCellsWebCommandBase {
		const string cellFormatParameterName = "CellFormat";
		const string extraParamsParameterName = "Params";
		const string applyFormatParameterName = "ApplyFormat";
		public FormatCellsWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
		protected FormatNumberCategory NumberCategory {
			get {
				// A missing or empty parameter falls back to category value 0.
				int numberCategory = 0;
				if (!string.IsNullOrEmpty(RequestParams[cellFormatParameterName])) {
					numberCategory = int.Parse(RequestParams[cellFormatParameterName]);
				}
				return (FormatNumberCategory)numberCategory;
			}
		}
		protected string ExtraParams {
			get {
				return RequestParams[extraParamsParameterName];
			}
		}
		protected bool ApplyFormat {
			get {
				// A missing parameter means false; any other text must be "true" or "false"
				// (case-insensitive), or bool.Parse throws.
				return !string.IsNullOrEmpty(RequestParams[applyFormatParameterName]) && bool.Parse(RequestParams[applyFormatParameterName]);
			}
		}
		protected string CustomResultProcessingFunction {
			get {
				return SpreadSheetCustomResultProcessingFunctionHelper.GetCustomResultProcessingFunctionNameFromParams(RequestParams);
			}
		}
		protected override void CustomExecuteImplementation() {
			// The request's category and options must be written into the view model first, so
			// that the format string built below reflects them.
			InitCurrentFormat();
			if (ApplyFormat) {
				ApplyCellFormatWebCommand command = new ApplyCellFormatWebCommand(InnerControl.Owner);
				command.SetFormatString(ViewModel.NumberFormatViewModel.NumberFormat.GetFormatString(ViewModel.NumberFormatViewModel.DataContext));
				command.Execute();
			}
		}
		/// <summary>
		/// ExtraParams is split on ';' with empty entries removed, so an empty segment shifts the
		/// later indexes. For example, "2;;1" gives only ["2","1"]. Number expects
		/// "decimals;thousandSeparator;negativeIndex", e.g. "2;true;1". Currency expects
		/// "decimals;currency;negativeIndex". Accounting expects "decimals;currency". Date and Time
		/// expect "typeIndex;cultureName". Custom uses the whole string as the format code.
		/// </summary>
		public void InitCurrentFormat() {
			ViewModel.NumberFormatViewModel.NumberCategory = NumberCategory;
			if (NumberCategory == FormatNumberCategory.Number) {
				string[] data = ExtraParams.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				ViewModel.NumberFormatViewModel.DecimalPlaces = int.Parse(data[0]);
				ViewModel.NumberFormatViewModel.UseThousandSeparator = bool.Parse(data[1]);
				ViewModel.NumberFormatViewModel.SelectedNumberIndex = Int32.Parse(data[2]);
				return;
			}
			if (NumberCategory == FormatNumberCategory.Currency) {
				string[] data = ExtraParams.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				ViewModel.NumberFormatViewModel.DecimalPlaces = int.Parse(data[0]);
				ViewModel.NumberFormatViewModel.SelectedNumberIndex = Int32.Parse(data[2]);
				ViewModel.NumberFormatViewModel.Currency = getSelectedCurrency(data[1]);
				return;
			}
			if (NumberCategory == FormatNumberCategory.Accounting) {
				string[] data = ExtraParams.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				ViewModel.NumberFormatViewModel.DecimalPlaces = int.Parse(data[0]);
				ViewModel.NumberFormatViewModel.Currency = getSelectedCurrency(data[1]);
				return;
			}
			if (NumberCategory == FormatNumberCategory.Date || NumberCategory == FormatNumberCategory.Time) {
				string[] data = ExtraParams.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				ViewModel.SetSelectedTypeIndex(int.Parse(data[0]));
				ViewModel.NumberFormatViewModel.Locale = new CultureInfo(data[1]);
				return;
			}
			if (NumberCategory == FormatNumberCategory.Custom) {
				ViewModel.NumberFormatViewModel.CustomFormatCode = ExtraParams;
				return;
			}
			// For any other category, whichever control the category makes visible decides how
			// ExtraParams is read: a decimal count, a type index, or otherwise a number format to
			// parse. Text is the exception and sets nothing.
			if (ViewModel.NumberFormatViewModel.NumberDecimalControlVisible) {
				ViewModel.NumberFormatViewModel.DecimalPlaces = int.Parse(ExtraParams);
				return;
			}
			if (ViewModel.NumberFormatViewModel.NumberTypeControlVisible) {
				ViewModel.SetSelectedTypeIndex(int.Parse(ExtraParams));
				return;
			}
			if (ViewModel.NumberFormatViewModel.NumberCategory != FormatNumberCategory.Text) {
				ViewModel.NumberFormatViewModel.NumberFormat = ViewModel.NumberFormatViewModel.DataContext.ParseNumberFormat(ExtraParams);
			}
		}
		public override DocumentHandlerResponse GetResult(SpreadsheetRenderHelper renderHelper) {
			// When the format was applied, the base response is returned; otherwise the client
			// receives samples for the active category.
			if (ApplyFormat)
				return base.GetResult(renderHelper);
			return GetSamples();
		}
		public DocumentHandlerResponse GetSamples() {
			Hashtable result = new Hashtable() { { "samples", ViewModel.GetActiveCategorySample() } };
			SpreadSheetCustomResultProcessingFunctionHelper.SetCustomResultProcessingFunction(result, this.CustomResultProcessingFunction);
			return new JSONDocumentHandlerResponse(result);
		}
		/// <summary>
		/// A linear search comparing each entry's value with the string from the request. If
		/// nothing matches, the view model's current currency is returned unchanged.
		/// </summary>
		public INumberFormatCurrency getSelectedCurrency(string selectedCurrency) {
			foreach (var el in ViewModel.NumberFormatViewModel.Currencies) {
				if (el.Value.Equals(selectedCurrency))
					return el.Key;
			}
			return ViewModel.NumberFormatViewModel.Currency;
		}
	}
	/// <summary>
	/// Only reads the dialog state: execution is empty, and GetResult builds the response from the
	/// view model.
	/// </summary>
	public class FetchFormatCellsViewModelWebCommand : FormatCellsWebCommandBase {
		public FetchFormatCellsViewModelWebCommand(WebSpreadsheetCommandContext commandContext) : base(commandContext) { }
		protected string CustomResultProcessingFunction {
			get {
				return SpreadSheetCustomResultProcessingFunctionHelper.GetCustomResultProcessingFunctionNameFromParams(RequestParams);
			}
		}
		protected override void CustomExecuteImplementation() { }
		public override DocumentHandlerResponse GetResult(SpreadsheetRenderHelper renderHelper) {
			var result = new Hashtable() { ["formatCellsViewModel"] = GetResponseResult() };
			SpreadSheetCustomResultProcessingFunctionHelper.SetCustomResultProcessingFunction(result, this.CustomResultProcessingFunction);
			return new JSONDocumentHandlerResponse(result);
		}
		protected Hashtable GetResponseResult() {
			var result = new Hashtable();
			var currentFormat = GetCurrentFormat();
			if (currentFormat != null)
				result["CF"] = currentFormat;
			result["C"] = GetCategoriesData();
			return result;
		}
		protected Hashtable GetCurrentFormat() {
			var result = new Hashtable();
			var categoryIndex = (int)ViewModel.NumberFormatViewModel.NumberCategory;
			// The category index is zero-padded to two digits, e.g. 4 becomes "04".
			result["CI"] = categoryIndex.ToString("00");
			if (ViewModel.NumberFormatViewModel.NumberTypeControlVisible)
				result["TI"] = ViewModel.NumberFormatViewModel.SelectedTypeIndex.ToString("00");
			if (ViewModel.NumberFormatViewModel.NumberDecimalControlVisible)
				result["DP"] = ViewModel.NumberFormatViewModel.DecimalPlaces;
			return result;
		}
		protected Hashtable GetCategoriesData() {
			var result = new Hashtable();
			int index = 0;
			// Every enum value except None is visited. Each gets a fresh view model, so setting
			// one category does not change what the next one reports. Result keys count only the
			// visited categories ("00", "01", ...) and need not match the enum values.
			foreach (FormatNumberCategory categoryType in Enum.GetValues(typeof(FormatNumberCategory))) {
				if (categoryType == FormatNumberCategory.None) continue;
				var viewModel = CreateViewModel();
				viewModel.NumberFormatViewModel.NumberCategory = categoryType;
				var available = new Hashtable();
				// Exactly one of "FT", "CT" or "S" is set: type captions when the type list is
				// shown, otherwise custom captions when the custom list is shown, otherwise a
				// single sample.
				if (viewModel.NumberFormatViewModel.NumberTypeControlVisible)
					available["FT"] = viewModel.GetNumberTypesFormatCaptions();
				else if (viewModel.NumberFormatViewModel.NumberCustomControlVisible)
					available["CT"] = viewModel.GetNumberTypesFormatCaptions();
				else
					available["S"] = viewModel.GetSample();
				if (viewModel.NumberFormatViewModel.NumberDecimalControlVisible)
					available["SD"] = viewModel.GetNumberFormatSample();
				available["T"] = viewModel.NumberFormatViewModel.NumberCategoryCaptions[categoryType];
				var categoryDescription = viewModel.GetCategoryDescription();
				if (!string.IsNullOrEmpty(categoryDescription))
					available["D"] = categoryDescription;
				if (viewModel.NumberFormatViewModel.NumberDescriptionVisible)
					available["ND"] = viewModel.NumberFormatViewModel.NumberDescription;
				if (viewModel.NumberFormatViewModel.SymbolListVisible)
					available["SL"] = viewModel.NumberFormatViewModel.Currency.ToString();
				if (viewModel.NumberFormatViewModel.NumberDecimalControlVisible)
					available["DP"] = true;
				// Negative-number format captions and the selected index are sent together, only
				// when that list is shown.
				if (viewModel.NumberFormatViewModel.NegativeNumbersVisible) {
					available["NNF"] = viewModel.GetNumberFormatCaptions();
					available["NNI"] = viewModel.NumberFormatViewModel.SelectedNumberIndex;
				}
				if (viewModel.NumberFormatViewModel.NumberTypeControlLocaleVisible)
					available["L"] = viewModel.NumberFormatViewModel.Locale.Name;
				if (viewModel.NumberFormatViewModel.UseThousandSeparatorVisible)
					available["TS"] = viewModel.NumberFormatViewModel.UseThousandSeparator;
				// The custom format code and its selected index are sent together, only when the
				// custom list is shown.
				if (viewModel.NumberFormatViewModel.NumberCustomControlVisible) {
					available["NCF"] = viewModel.NumberFormatViewModel.CustomFormatCode;
					available["NCI"] = viewModel.NumberFormatViewModel.SelectedCustomIndex;
				}
				result[index.ToString("00")] = available;
				index++;
			}
			return result;
		}
	}
}
