/*
 * Limits for table property forms, with separate maxima for widths in model units and widths in
 * percent.
 */
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.API.Native;


namespace CYMENEX.IxriVik.Forms {
    #region TablePropertiesFormDefaults
    public static class TablePropertiesFormDefaults {
        /// <summary>
        /// Table indent ranges over plus or minus 21600, narrower than the 31680 used for widths
        /// and heights.
        /// </summary>
        public const int MinTableIndentByDefault = -21600;
        public const int MaxTableIndentByDefault = 21600;
        public const int MinTableWidthByDefault = 0;
        public const int MaxTableWidthInModelUnitsByDefault = 31680; // 22 Inches
        /// <summary>
        /// A table may reach 600 percent, while columns and cells stop at 100 percent.
        /// </summary>
        public const int MaxTableWidthInPercentByDefault = 600; // %
        public const int MinRowHeightByDefault = 0;
        public const int MaxRowHeightByDefault = 31680;
        public const int MinColumnWidthByDefault = 0;
        public const int MaxColumnWidthInModelUnitsByDefault = 31680;
        public const int MaxColumnWidthInPercentByDefault = 100; // %
        public const int MinCellWidthByDefault = 0;
        public const int MaxCellWidthInModelUnitsByDefault = 31680;
        public const int MaxCellWidthInPercentByDefault = 100; // %
    }
    #endregion
}
