/*
 * Walks the given rows in their own order and builds each row's cell formats, clipped to columns
 * left..right, with RowCellsFormatBuildersFactory. MoveNext stops only on rows whose result holds
 * at least one range, so rows with nothing to format are skipped. Current and RowIndex describe
 * the row it stopped on, and are null and -1 before the first MoveNext and after the last.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    using System.Collections.Generic;
    using CYMENEX.Utils;
    using CYMENEX.SyvoRia.Model;

    public class ExistingRowCellsFormatEnumerator : IRowCellsFormatEnumerator {
        private readonly IEnumerator<Row> existingRows;
        private readonly RowCellsFormatBuildersFactory builder;
        private readonly int left, right;
        private RowCellsFormat current;
        private int rowIndex;

        public ExistingRowCellsFormatEnumerator(IEnumerator<Row> existingRows, int left, int right) {
            Guard.ArgumentNotNull(existingRows, "rows");
            this.existingRows = existingRows;
            this.left = left;
            this.right = right;
            this.builder = new RowCellsFormatBuildersFactory();
            Reset();
        }

        #region IRowCellsFormatEnumerator Members
        public IRowCellsFormat Current { get { return current; } }
        public int RowIndex { get { return rowIndex; } }
        object System.Collections.IEnumerator.Current { get { return current; } }

        public void Dispose() {
        }
        public bool MoveNext() {
            while (existingRows.MoveNext()) {
                Row row = existingRows.Current;
                current = builder.Build(row, left, right);
                if (current.Count > 0) {
                    rowIndex = row.RowIndex;
                    return true;
                }
            }
            rowIndex = -1;
            current = null;
            return false;
        }
        /// <summary>
        /// Clears only this enumerator's state; the row enumerator passed in is not rewound.
        /// </summary>
        public void Reset() {
            rowIndex = -1;
            current = null;
        }
        #endregion
    }
}
