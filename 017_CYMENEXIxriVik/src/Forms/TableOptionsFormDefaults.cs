/*
 * Limits for table option forms: each side margin ranges from 0 to 31680, and cell spacing ranges
 * from 0 to 7920.
 */
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.API.Native;

namespace CYMENEX.IxriVik.Forms {
    #region TableOptionsFormDefaults
    public static class TableOptionsFormDefaults {
        public const int MaxTopMarginByDefault = 31680;
        public const int MinTopMarginByDefault = 0;
        public const int MaxRightMarginByDefault = 31680;
        public const int MinRightMarginByDefault = 0;
        public const int MaxBottomMarginByDefault = 31680;
        public const int MinBottomMarginByDefault = 0;
        public const int MaxLeftMarginByDefault = 31680;
        public const int MinLeftMarginByDefault = 0;
        public const int MaxCellSpacingByDefault = 7920;
        public const int MinCellSpacingByDefault = 0;
        /// <summary>
        /// MinCellSpacing is a separate constant from MinCellSpacingByDefault, at 20 against 0, so
        /// the two are not interchangeable.
        /// </summary>
        public const int MinCellSpacing = 20;
    }
    #endregion
}
