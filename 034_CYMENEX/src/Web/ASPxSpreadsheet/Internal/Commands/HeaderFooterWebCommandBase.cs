/*
 * Header and footer editing for the page setup dialog, as a shared base, a fetch command and an
 * apply command. The base reads a JSON HeaderFooterSettings request value, writes its four flags
 * onto the page setup model and then builds one HeaderFooterViewModel from that model, cached per
 * command object. The fetch command returns that model's texts grouped by page kind as JSON. The
 * apply command copies texts back from a second JSON value, headerFooterViewModel, and commits
 * them only when validation passes.
 */
using System;
using CYMENEX.Web.Internal;
using System.Collections;
using CYMENEX.SyvoRia.Forms;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    #region HeaderFooterWebCommandBase
    public class HeaderFooterWebCommandBase : PageSetupWebCommandBase {
        protected const string HeaderFooterSettingsParamName = "HeaderFooterSettings";
        HeaderFooterViewModel headerFooterViewModel;
        protected string RequestHeaderFooterSettings { get { return RequestParams[HeaderFooterSettingsParamName]; } }
        /// <summary>
        /// Parsed again on every access; CreateHeaderFooterViewModel reads it four times.
        /// </summary>
        protected Hashtable HeaderFooterSettings { get { return HtmlConvertor.FromJSON<Hashtable>(RequestHeaderFooterSettings); } }
        protected HeaderFooterViewModel HeaderFooterViewModel {
            get {               
                // The first read runs CreateHeaderFooterViewModel, so any access depends on the
                // HeaderFooterSettings request value.
                if(headerFooterViewModel == null)
                    headerFooterViewModel = CreateHeaderFooterViewModel();
                return headerFooterViewModel;
            }
        }
        protected PageSetupViewModel PageSetupViewModel { get { return CoreViewModel; } }
        public HeaderFooterWebCommandBase(WebSpreadsheetCommandContext context) : base(context) { }
        protected HeaderFooterViewModel CreateHeaderFooterViewModel() {
            // The four flags are written to the page setup model before the header and footer
            // model is built from it on the last line, so that model is made from the client's
            // flags. Missing keys become false through Convert.ToBoolean.
            PageSetupViewModel.DifferentOddEven = Convert.ToBoolean(HeaderFooterSettings["DifferentOddEven"]);
            PageSetupViewModel.DifferentFirstPage = Convert.ToBoolean(HeaderFooterSettings["DifferentFirstPage"]);
            PageSetupViewModel.ScaleWithDocument = Convert.ToBoolean(HeaderFooterSettings["ScaleWithDocument"]);
            PageSetupViewModel.AlignWithMargins = Convert.ToBoolean(HeaderFooterSettings["AlignWithMargins"]);
            return new HeaderFooterViewModel(PageSetupViewModel);
        }
    }
    #endregion

    #region FetchHeaderFooterViewModelWebCommand
    public class FetchHeaderFooterViewModelWebCommand : HeaderFooterWebCommandBase {
        protected string CustomResultProcessingFunction { get { return SpreadSheetCustomResultProcessingFunctionHelper.GetCustomResultProcessingFunctionNameFromParams(RequestParams); } }
        public FetchHeaderFooterViewModelWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
        public override DocumentHandlerResponse GetResult(SpreadsheetRenderHelper renderHelper) {
            Hashtable settingsHash = new Hashtable()
            {
                {"headerFooterViewModel", GetHeaderFooterViewModelHashTable()}
            };
            SpreadSheetCustomResultProcessingFunctionHelper.SetCustomResultProcessingFunction(settingsHash, CustomResultProcessingFunction);
            return new JSONDocumentHandlerResponse(settingsHash);
        }
        /// <summary>
        /// AllPages and OddPage both carry the odd-page texts; on apply, one of the two is read
        /// back into the Odd properties, depending on the flags.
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
    }
    #endregion

    #region ApplyHeaderFooterViewModelWebCommand
    public class ApplyHeaderFooterViewModelWebCommand : HeaderFooterWebCommandBase {
        protected const string ViewModelParamName = "headerFooterViewModel";
        protected string RequestViewModel { get { return RequestParams[ViewModelParamName]; } }
        protected Hashtable ClientViewModel { get { return HtmlConvertor.FromJSON<Hashtable>(RequestViewModel); } }
        public ApplyHeaderFooterViewModelWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
        protected override void CustomExecuteImplementation() {            
            // The two flags pick which client tabs are read. With neither set, AllPages goes into
            // Odd. With only first page set, FirstPage goes into First and AllPages into Odd. With
            // only odd/even set, OddPage and EvenPage are read. With both set, all three page tabs
            // are read. Tabs that are not picked are ignored even if the client sent them.
            if(!HeaderFooterViewModel.DifferentOddEven && !HeaderFooterViewModel.DifferentFirstPage)
                SetHeaderFooter("Odd", "AllPages");            
            else if(!HeaderFooterViewModel.DifferentOddEven && HeaderFooterViewModel.DifferentFirstPage) {
                SetHeaderFooter("First", "FirstPage");
                SetHeaderFooter("Odd", "AllPages");
            } else if(HeaderFooterViewModel.DifferentOddEven && !HeaderFooterViewModel.DifferentFirstPage) {
                SetHeaderFooter("Odd", "OddPage");
                SetHeaderFooter("Even", "EvenPage");
            } else {
                SetHeaderFooter("First", "FirstPage");
                SetHeaderFooter("Odd", "OddPage");
                SetHeaderFooter("Even", "EvenPage");
            }
            // Nothing is committed when Validate fails, and this method reports no error then. On
            // success the header and footer model commits first, its values are pushed into the
            // page setup model, and that model commits last.
            if(HeaderFooterViewModel.Validate()) {
                HeaderFooterViewModel.ApplyChanges();
                PageSetupViewModel.UpdateHeaderFooter(HeaderFooterViewModel);
                PageSetupViewModel.ApplyChanges();
            }
        }
        /// <summary>
        /// Builds each property name as page kind plus client key, so "Odd" with "LeftHeader" gives
        /// OddLeftHeader, and sets it by reflection. A missing tab makes the as cast null and the
        /// foreach throws; an unknown key makes GetProperty return null and SetValue throw.
        /// </summary>
        protected void SetHeaderFooter(string pageKind, string clientTabName) {
            // ClientViewModel is parsed once per call here, because the foreach expression is
            // evaluated only once.
            foreach(DictionaryEntry item in ClientViewModel[clientTabName] as Hashtable) {
                string propertyName = pageKind + item.Key.ToString();
                typeof(HeaderFooterViewModel).GetProperty(propertyName).SetValue(HeaderFooterViewModel, item.Value, null);
            }
        }
    }
    #endregion
}
