/*
 * Gives page setup forms their default value limits and the tab page to show first.
 */
using System.Drawing.Printing;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Forms {
    #region PageSetupFormDefaults
    /// <summary>
    /// Every maximum is 31680. Only top and bottom margins allow negatives, down to -31680, and
    /// paper width and height must be at least 144.
    /// </summary>
    public static class PageSetupFormDefaults {
        public const int MinTopAndBottomMarginByDefault = -31680;
        public const int MaxTopAndBottomMarginByDefault = 31680;
        public const int MinLeftAndRightMarginByDefault = 0;
        public const int MaxLeftAndRightMarginByDefault = 31680;
        public const int MinPaperWidthAndHeightByDefault = 144;
        public const int MaxPaperWidthAndHeightByDefault = 31680;
        public const int MinHeaderAndFooterOffsetByDefault = 0;
        public const int MaxHeaderAndFooterOffsetByDefault = 31680;        
    }
    #endregion

    #region PageSetupFormInitialTabPage
    /// <summary>
    /// Default aliases Margins, so both equal 0, and Enum.GetName for 0 may return either name.
    /// </summary>
    public enum PageSetupFormInitialTabPage {        
        Default = Margins,
        Margins = 0,
        Paper = 1,
        Layout = 2       
    }
    #endregion
}
