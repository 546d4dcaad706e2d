/*
 * Applies the page setup choices sent by the browser to the sheet's print settings. The request
 * carries a JSON object under pageSetupViewModel whose keys match the ones FetchPageSetupViewModel
 * sends out, so a fetch followed by an apply uses the same names both ways.
 * CustomExecuteImplementation lets the base class run first, copies each client value onto
 * CoreViewModel with a type conversion, and calls ApplyChanges only after every field is set.
 */
using System;
using System.Collections;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.Web.Internal;
using System.Reflection;
using CYMENEX.SyvoRia.Model;
using CYMENEX.XtraPrinting.Native;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    #region ApplyPageSetupSettingsWebCommand
    public class ApplyPageSetupSettingsWebCommand : PageSetupWebCommandBase {
        protected const string ViewModelParamName = "pageSetupViewModel";
        protected string RequestViewModel { get { return RequestParams[ViewModelParamName]; } }
        /// <summary>
        /// Each access parses RequestViewModel again and yields a new Hashtable, so every key read
        /// in CustomExecuteImplementation deserializes the whole request value anew; a key that is
        /// absent reads as null.
        /// </summary>
        protected Hashtable ClientViewModel { get { return HtmlConvertor.FromJSON<Hashtable>(RequestViewModel); } }
        public ApplyPageSetupSettingsWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
        /// <summary>
        /// Looks up a public property by name on the runtime type of CoreViewModel; for an unknown
        /// name GetProperty returns null and the getter and setter helpers below then throw
        /// NullReferenceException.
        /// </summary>
        protected PropertyInfo GetCorePropertyInfo(string name) { return CoreViewModel.GetType().GetProperty(name); }
        protected object GetCorePropertyValue(string name) { return GetCorePropertyInfo(name).GetValue(CoreViewModel, null); }
        protected void SetCorePropertyValue(string name, object value) { GetCorePropertyInfo(name).SetValue(CoreViewModel, value, null); }
        protected override void CustomExecuteImplementation() {
            base.CustomExecuteImplementation();
            // Portrait only when the client value prints as "1", matching the 1 or 0 the fetch
            // command sends; 0 or any other value gives landscape. A missing key throws here
            // because ToString is called on null.
            CoreViewModel.OrientationPortrait = ClientViewModel["rlOrientationPortrait"].ToString() == "1";
            // Convert turns a missing (null) entry into 0 or false instead of throwing, unlike the
            // ToString reads on other lines.
            CoreViewModel.Scale = Convert.ToInt32(ClientViewModel["seScale"]);
            CoreViewModel.FitToPage = Convert.ToBoolean(ClientViewModel["rbFitToPage"]);
            CoreViewModel.FitToWidth = Convert.ToInt32(ClientViewModel["seFitToWidth"]);
            CoreViewModel.FitToHeight = Convert.ToInt32(ClientViewModel["seFitToHeight"]);
            CoreViewModel.PaperType = ConvertPaperKind(ClientViewModel["cbPaperType"]);
            CoreViewModel.PrintQualityMode = ClientViewModel["cbPrintQualityMode"].ToString();
            CoreViewModel.FirstPageNumber = ClientViewModel["tbFirstPageNumber"].ToString();
            CoreViewModel.HeaderMargin = Convert.ToSingle(ClientViewModel["seHeaderMargin"]);
            CoreViewModel.FooterMargin = Convert.ToSingle(ClientViewModel["seFooterMargin"]);
            CoreViewModel.TopMargin = Convert.ToSingle(ClientViewModel["seTopMargin"]);
            CoreViewModel.BottomMargin = Convert.ToSingle(ClientViewModel["seBottomMargin"]);
            CoreViewModel.LeftMargin = Convert.ToSingle(ClientViewModel["seLeftMargin"]);
            CoreViewModel.RightMargin = Convert.ToSingle(ClientViewModel["seRightMargin"]);
            CoreViewModel.CenterHorizontally = Convert.ToBoolean(ClientViewModel["ckCenterHorizontally"]);
            CoreViewModel.CenterVertically = Convert.ToBoolean(ClientViewModel["ckCenterVertically"]);
            CoreViewModel.HeaderDisplayValue = ClientViewModel["cbHeader"].ToString();
            CoreViewModel.FooterDisplayValue = ClientViewModel["cbFooter"].ToString();
            CoreViewModel.DifferentOddEven = Convert.ToBoolean(ClientViewModel["ckDifferentOddEven"]);
            CoreViewModel.DifferentFirstPage = Convert.ToBoolean(ClientViewModel["ckDifferentFirstPage"]);
            CoreViewModel.ScaleWithDocument = Convert.ToBoolean(ClientViewModel["ckScaleWithDocument"]);
            CoreViewModel.AlignWithMargins = Convert.ToBoolean(ClientViewModel["ckAlignWithMargins"]);
            // The print area is the one text field allowed to be missing: null becomes an empty
            // string.
            CoreViewModel.PrintArea = ClientViewModel["tbPrintArea"] != null ? ClientViewModel["tbPrintArea"].ToString() : string.Empty;
            CoreViewModel.PrintGridlines = Convert.ToBoolean(ClientViewModel["ckPrintGridlines"]);
            CoreViewModel.BlackAndWhite = Convert.ToBoolean(ClientViewModel["ckBlackAndWhite"]);
            CoreViewModel.Draft = Convert.ToBoolean(ClientViewModel["ckDraft"]);
            CoreViewModel.PrintHeadings = Convert.ToBoolean(ClientViewModel["ckPrintHeadings"]);
            // Enum.Parse accepts a member name or its numeric value as text and throws
            // ArgumentException for anything else.
            CoreViewModel.CommentsPrintMode = (ModelCommentsPrintMode)Enum.Parse(typeof(ModelCommentsPrintMode), ClientViewModel["cbCommentsPrintMode"].ToString());
            CoreViewModel.ErrorsPrintMode = (ModelErrorsPrintMode)Enum.Parse(typeof(ModelErrorsPrintMode), ClientViewModel["cbErrorsPrintMode"].ToString());
            CoreViewModel.DownThenOver = ClientViewModel["rlDownThenOver"].ToString() == "1";
            // Must stay after the last assignment so the commit sees every field set above.
            CoreViewModel.ApplyChanges();
        }
        protected CYMENEX.Drawing.Printing.DXPaperKind ConvertPaperKind(object clientPaperKind) {
            // Parses the client value as a DXPaperKind name or number; a null value throws on
            // ToString.
            return (CYMENEX.Drawing.Printing.DXPaperKind)Enum.Parse(typeof(CYMENEX.Drawing.Printing.DXPaperKind), clientPaperKind.ToString());
        }
    }
    #endregion
}
