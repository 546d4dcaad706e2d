/*
 * Turns a sequence of existing rows into row cell formats limited to the columns from left through
 * right, skipping any row whose built format is empty. RowIndex reports the sheet row of the
 * current format. Once the rows run out, RowIndex and Current are reset to -1 and null.
 */
using System.Collections;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout {
    public class ExistingRowCellsFormatEnumerator : IRowCellsFormatEnumerator {
        readonly IEnumerator<Row> existingRows;
        readonly RowCellsFormatBuildersFactory builder;
        readonly int left;
        readonly int right;
        RowCellsFormat current;
        int rowIndex;

        public ExistingRowCellsFormatEnumerator(IEnumerator<Row> existingRows, int left, int right) {
            Guard.ArgumentNotNull(existingRows, "rows");
            this.existingRows = existingRows;
            this.left = left;
            this.right = right;
            this.builder = new RowCellsFormatBuildersFactory();
            Reset();
        }

        public IRowCellsFormat Current {
            get { return current; }
        }

        public int RowIndex {
            get { return rowIndex; }
        }

        object IEnumerator.Current {
            get { return current; }
        }

        public void Dispose() {
        }

        public bool MoveNext() {
            while (existingRows.MoveNext()) {
                Row row = existingRows.Current;
                // A new format is built for each row; a row that yields no ranges in the column
                // window is passed over rather than returned.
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
        /// Clears only the reported state; the wrapped row enumerator is not rewound.
        /// </summary>
        public void Reset(){
            rowIndex = -1;
            current = null;
        }
    }
}
