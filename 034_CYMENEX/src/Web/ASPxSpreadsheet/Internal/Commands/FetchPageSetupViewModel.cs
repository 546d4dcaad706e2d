/*
 * Answers a page setup request by serializing the sheet's current page setup model into JSON for
 * the browser. GetResult wraps one hashtable under pageSetupViewModel and adds the callback name
 * taken from the request. That hashtable holds the control values, the combo lists, the print mode
 * lists and a nested header and footer breakdown per page kind. Header and footer display strings
 * pass through GetSecureHeaderFooterValue, which replaces the provider's FilePath text before it
 * reaches the client. The keys are the ones ApplyPageSetupSettingsWebCommand reads back.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Web.Office.Commands;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Web.Office.Internal;
using System.Collections;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    #region FetchPageSetupViewModel
    public class FetchPageSetupViewModel : PageSetupWebCommandBase {
        /// <summary>
        /// Built lazily from CoreViewModel by the HeaderFooterViewModel property and reused for
        /// every header and footer value read while one response is built.
        /// </summary>
        HeaderFooterViewModel headerFooterViewModel;
        public FetchPageSetupViewModel(WebSpreadsheetCommandContext context) : base(context) { }
        protected string CustomResultProcessingFunction { get { return SpreadSheetCustomResultProcessingFunctionHelper.GetCustomResultProcessingFunctionNameFromParams(RequestParams); } }
        protected HeaderFooterViewModel HeaderFooterViewModel {
            get {
                if (headerFooterViewModel == null) headerFooterViewModel = CreateHeaderFooterViewModel();
                return headerFooterViewModel;
            }
        }
        protected HeaderFooterViewModel CreateHeaderFooterViewModel() {
            return new HeaderFooterViewModel(CoreViewModel);
        }
        public override DocumentHandlerResponse GetResult(SpreadsheetRenderHelper renderHelper) {
            Hashtable settingsHash = new Hashtable()
            {
                {"pageSetupViewModel", GetPageSetupViewModelHashTable()}
            };
            // The callback name read from RequestParams is handed to the helper together with the
            // reply hash before that hash is wrapped as JSON.
            SpreadSheetCustomResultProcessingFunctionHelper.SetCustomResultProcessingFunction(settingsHash, CustomResultProcessingFunction);
            return new JSONDocumentHandlerResponse(settingsHash);
        }                         
        protected Hashtable GetPageSetupViewModelHashTable() {
            // Orientation goes out as 1 or 0, the form the apply command compares against "1";
            // rbAdjustTo is always the opposite of rbFitToPage, and only rbFitToPage is read back
            // on apply.
            return new Hashtable()
            {
                {"DataSource", GetDataSourceHashTable()},
                {"PrintMode", GetPrintModeHashTable()},
                {"rlOrientationPortrait", CoreViewModel.OrientationPortrait ? 1 : 0},
                {"seScale", CoreViewModel.Scale},
                {"rbFitToPage", CoreViewModel.FitToPage},
                {"rbAdjustTo", !CoreViewModel.FitToPage},
                {"seFitToWidth", CoreViewModel.FitToWidth},
                {"seFitToHeight", CoreViewModel.FitToHeight},
                {"cbPaperType", CoreViewModel.PaperType},
                {"cbPrintQualityMode", CoreViewModel.PrintQualityMode},
                {"tbFirstPageNumber", CoreViewModel.FirstPageNumber},
                {"seHeaderMargin", CoreViewModel.HeaderMargin},
                {"seFooterMargin", CoreViewModel.FooterMargin},
                {"seTopMargin", CoreViewModel.TopMargin},
                {"seBottomMargin", CoreViewModel.BottomMargin},
                {"seLeftMargin", CoreViewModel.LeftMargin},
                {"seRightMargin", CoreViewModel.RightMargin},
                {"ckCenterHorizontally", CoreViewModel.CenterHorizontally},
                {"ckCenterVertically", CoreViewModel.CenterVertically},
                {"meOddHeader", CoreViewModel.OddHeader},
                {"meOddFooter", CoreViewModel.OddFooter},
                {"meEvenHeader", CoreViewModel.EvenHeader},
                {"meEvenFooter", CoreViewModel.EvenFooter},
                {"meFirstHeader", CoreViewModel.FirstHeader},
                {"meFirstFooter", CoreViewModel.FirstFooter},
                {"cbHeader", GetSecureHeaderFooterValue(CoreViewModel.HeaderDisplayValue)},
                {"cbFooter", GetSecureHeaderFooterValue(CoreViewModel.FooterDisplayValue)},
                {"displayHeader", GetHFPreviewValue(CoreViewModel.OddHeader)},
                {"displayFooter", GetHFPreviewValue(CoreViewModel.OddFooter)},
                {"ckDifferentOddEven", CoreViewModel.DifferentOddEven},
                {"ckDifferentFirstPage", CoreViewModel.DifferentFirstPage},
                {"ckScaleWithDocument", CoreViewModel.ScaleWithDocument},
                {"ckAlignWithMargins", CoreViewModel.AlignWithMargins},
                {"tbPrintArea", CoreViewModel.PrintArea},
                {"ckPrintGridlines", CoreViewModel.PrintGridlines},
                {"ckBlackAndWhite", CoreViewModel.BlackAndWhite},
                {"ckDraft", CoreViewModel.Draft},
                {"ckPrintHeadings", CoreViewModel.PrintHeadings},
                {"cbCommentsPrintMode", CoreViewModel.CommentsPrintMode}, 
                {"cbErrorsPrintMode", CoreViewModel.ErrorsPrintMode},
                {"rlDownThenOver", CoreViewModel.DownThenOver ? 1 : 0},
                {"headerFooterViewModel", GetHeaderFooterViewModelHashTable()}
            };
        }
        /// <summary>
        /// Splits the raw header or footer string with HeaderFooterBuilder and joins its parts as
        /// "left;center;right" before masking; parts A, B and C give "A;B;C", and an empty center
        /// gives "A;;C".
        /// </summary>
        protected string GetHFPreviewValue(string actualValue) {
            HeaderFooterBuilder builder = new HeaderFooterBuilder(actualValue, true, (IHeaderFooterFormatTagProvider)CoreViewModel.Provider);
            return GetSecureHeaderFooterValue(string.Format("{0};{1};{2}", builder.Left, builder.Center, builder.Right));
        }
        /// <summary>
        /// Choices for the header and footer combos, each entry masked the same way as the selected
        /// value.
        /// </summary>
        protected Hashtable GetDataSourceHashTable() {
            return new Hashtable() {
                {"cbHeader", GetSecureHeaderFooterList(CoreViewModel.HeaderDisplayValues)},
                {"cbFooter", GetSecureHeaderFooterList(CoreViewModel.FooterDisplayValues)}
            };
        }
        /// <summary>
        /// Lists for the comments and errors print mode combos, passed straight from the model.
        /// </summary>
        protected Hashtable GetPrintModeHashTable() {
            return new Hashtable() {
                {"cbCommentsPrintMode", CoreViewModel.CommentsPrintModeList},
                {"cbErrorsPrintMode", CoreViewModel.ErrorsPrintModeList}
            };
        }
        /// <summary>
        /// AllPages and OddPage are filled from the same odd-page properties, so the client sees
        /// identical values on both tabs; EvenPage and FirstPage use their own properties.
        /// </summary>
        protected Hashtable GetHeaderFooterViewModelHashTable() {
            return new Hashtable() {
                {"AllPages", new Hashtable() {
                    {"LeftHeader", HeaderFooterViewModel.OddLeftHeader},
                    {"CenterHeader", HeaderFooterViewModel.OddCenterHeader},
                    {"RightHeader", HeaderFooterViewModel.OddRightHeader},
                    {"LeftFooter", HeaderFooterViewModel.OddLeftFooter}, 
                    {"CenterFooter", HeaderFooterViewModel.OddCenterFooter},
                    {"RightFooter", HeaderFooterViewModel.OddRightFooter}
                }},
                {"OddPage", new Hashtable() {
                    {"LeftHeader", HeaderFooterViewModel.OddLeftHeader},
                    {"CenterHeader", HeaderFooterViewModel.OddCenterHeader},
                    {"RightHeader", HeaderFooterViewModel.OddRightHeader},
                    {"LeftFooter", HeaderFooterViewModel.OddLeftFooter}, 
                    {"CenterFooter", HeaderFooterViewModel.OddCenterFooter},
                    {"RightFooter", HeaderFooterViewModel.OddRightFooter},
                }},
                {"EvenPage", new Hashtable() {
                    {"LeftHeader", HeaderFooterViewModel.EvenLeftHeader},
                    {"CenterHeader", HeaderFooterViewModel.EvenCenterHeader},
                    {"RightHeader", HeaderFooterViewModel.EvenRightHeader},
                    {"LeftFooter", HeaderFooterViewModel.EvenLeftFooter}, 
                    {"CenterFooter", HeaderFooterViewModel.EvenCenterFooter},
                    {"RightFooter", HeaderFooterViewModel.EvenRightFooter}
                }},  
                {"FirstPage", new Hashtable() {
                    {"LeftHeader", HeaderFooterViewModel.FirstLeftHeader},
                    {"CenterHeader", HeaderFooterViewModel.FirstCenterHeader},
                    {"RightHeader", HeaderFooterViewModel.FirstRightHeader},
                    {"LeftFooter", HeaderFooterViewModel.FirstLeftFooter}, 
                    {"CenterFooter", HeaderFooterViewModel.FirstCenterFooter},
                    {"RightFooter", HeaderFooterViewModel.FirstRightFooter}
                }}
            };
        }
        /// <summary>
        /// Masks each entry and keeps the order and count of the input; a null list throws when
        /// enumerated.
        /// </summary>
        protected List<string> GetSecureHeaderFooterList(List<string> headerFooterList) {
            List<string> secureValueList = new List<string>();
            foreach (string headerFooterValue in headerFooterList)
                secureValueList.Add(GetSecureHeaderFooterValue(headerFooterValue));
            return secureValueList;
        }
        /// <summary>
        /// Replaces every occurrence of the provider's FilePath with "~\"; FilePath "C:\Docs\"
        /// turns "C:\Docs\Book1.xlsx" into "~\Book1.xlsx". With no FilePath the value is returned
        /// as is, and a null value with a FilePath set throws on Replace.
        /// </summary>
        protected string GetSecureHeaderFooterValue(string headerFooterValue) {
            if (string.IsNullOrEmpty(CoreViewModel.Provider.FilePath))
                return headerFooterValue;
            return headerFooterValue.Replace(CoreViewModel.Provider.FilePath, "~\\");
        }
    }
    #endregion
}
