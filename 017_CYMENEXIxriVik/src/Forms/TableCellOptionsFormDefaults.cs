/*
 * Margin limits for table cell option forms: each of the four sides ranges from 0 to 31680.
 */
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.API.Native;

namespace CYMENEX.IxriVik.Forms {
    #region TableCellOptionsFormDefaults
    public static class TableCellOptionsFormDefaults {
        /// <summary>
        /// These values match the margin limits in TableOptionsFormDefaults side for side.
        /// </summary>
        public const int MaxTopMarginByDefault = 31680;
        public const int MinTopMarginByDefault = 0;
        public const int MaxRightMarginByDefault = 31680;
        public const int MinRightMarginByDefault = 0;
        public const int MaxBottomMarginByDefault = 31680;
        public const int MinBottomMarginByDefault = 0;
        public const int MaxLeftMarginByDefault = 31680;
        public const int MinLeftMarginByDefault = 0;
    }
    #endregion
}
