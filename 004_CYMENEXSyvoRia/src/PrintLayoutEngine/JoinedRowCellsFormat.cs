/*
 * Pairs a primary and a secondary row format for one row. Enumerating its providers walks both
 * formats column by column through JoinedRowFormatProviderEnumerator, which lets the secondary's
 * cell format override the primary's at columns both of them cover.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    using CYMENEX.Utils;

    #region JoinedRowCellsFormat
    public class JoinedRowCellsFormat : IRowCellsFormat {
        readonly IRowCellsFormat primaryFormat;
        readonly IRowCellsFormat secondaryFormat;

        public JoinedRowCellsFormat(IRowCellsFormat primaryFormat, IRowCellsFormat secondaryFormat) {
            Guard.ArgumentNotNull(primaryFormat, "primaryFormat");
            Guard.ArgumentNotNull(secondaryFormat, "secondaryFormat");
            this.primaryFormat = primaryFormat;
            this.secondaryFormat = secondaryFormat;
        }

        public IRowCellsFormat PrimaryFormat { get { return primaryFormat; } }
        public IRowCellsFormat SecondaryFormat { get { return secondaryFormat; } }

        /// <summary>
        /// Each call builds fresh enumerators from both formats.
        /// </summary>
        public IRowFormatProviderEnumerator GetFormatProviderEnumerator() {
            return new JoinedRowFormatProviderEnumerator(primaryFormat.GetFormatProviderEnumerator(), secondaryFormat.GetFormatProviderEnumerator());
        }
    }
    #endregion
}
