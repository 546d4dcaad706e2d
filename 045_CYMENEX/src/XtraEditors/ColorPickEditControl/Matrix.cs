/*
 * Holds a fixed-size grid of colors in which each cell remembers whether it has been set, so an
 * unset cell can be told apart from one set to Color.Empty. The constructor gives every cell its
 * own MatrixItem. The indexer writes through SetValue, which marks the cell as set, and Clear
 * resets every cell through ForEachItem. InsertColor shifts one row right by a cell and puts the
 * new color first. FromArray and Assign copy colors in from a two-dimensional array or from
 * another matrix, and ToList flattens the grid row by row, optionally skipping unset cells.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using CYMENEX.Skins;
using System.Collections.ObjectModel;
using System.ComponentModel;
namespace CYMENEX.XtraEditors.ColorPickEditControl {
    public class Matrix {
        private Matrix.MatrixItem[,] matrix;
        private int rowCount;
        private int columnCount;
        public Matrix(int columnCount, int rowCount) {
            this.columnCount = columnCount;
            this.rowCount = rowCount;
            // Rows come first in the array, but the constructor takes the column count first, so
            // new Matrix(8, 2) gives 2 rows of 8 columns.
            this.matrix = new Matrix.MatrixItem[RowCount, ColumnCount];
            int i;
            for(i = 0; i < RowCount; ++i) {
                int j;
                // Every cell gets an item here, so no slot is ever null; the indexer getter,
                // IsEmpty and ForEachItem all depend on this.
                for(j = 0; j < ColumnCount; ++j) this.matrix[i, j] = new Matrix.MatrixItem();
            }
        }
        public int ColumnCount { get { return this.columnCount; } }
        public int RowCount { get { return this.rowCount; } }
        /// <summary>
        /// Counts every cell, set or not.
        /// </summary>
        public int Size { get { return this.ColumnCount * this.RowCount; } }
        public Color this[int i, int j] {
            get {
                // An unset cell reads as the default Color, which equals Color.Empty; use
                // IsInitialized or ToList(true) to tell it apart from a set cell.
                return this.matrix[i, j].Value;
            }
            set {
                // Only upper bounds are checked here; a negative index reaches the array access,
                // which throws IndexOutOfRangeException itself.
                if(i >= this.RowCount) throw new IndexOutOfRangeException("i");
                if(j >= this.ColumnCount) throw new IndexOutOfRangeException("j");
                this.matrix[i, j].SetValue(value);
            }
        }
        /// <summary>
        /// A cell set to Color.Empty still counts as set, and a matrix with no rows or columns is
        /// empty.
        /// </summary>
        public bool IsEmpty {
            get {
                int i;
                for(i = 0; i < this.RowCount; ++i) {
                    int j;
                    for(j = 0; j < this.ColumnCount; ++j) {
                        if(this.matrix[i, j].Initialized) return false;
                    }
                }
                return true;
            }
        }
        public void Clear() {
            // Reset clears both the flag and the color, so IsEmpty is true afterwards.
            ForEachItem(delegate (Matrix.MatrixItem item) { item.Reset(); });
        }
        protected bool IsInitialized(int i, int j) {
            if(i >= this.RowCount) throw new IndexOutOfRangeException("i");
            if(j >= this.ColumnCount) throw new IndexOutOfRangeException("j");
            return matrix[i, j].Initialized;
        }
        /// <summary>
        /// Example with 3 columns: row [A, B, C] becomes [value, A, B], and C drops off; row [A,
        /// unset, C] gives buffer [value, A, unset], and since unset buffer slots are skipped, the
        /// result is [value, A, C].
        /// </summary>
        public void InsertColor(Color value, int row) {
            // With no columns there is nothing to shift, and the row index is never checked.
            if(ColumnCount == 0) return;
            // The shift works through a separate buffer, so each old color is read before any cell
            // of the row is overwritten.
            Matrix.MatrixItem[] notInitValueElements = new Matrix.MatrixItem[ColumnCount];
            int i;
            for(i = 0; i < ColumnCount; ++i)
                notInitValueElements[i] = new Matrix.MatrixItem();
            // Slot i takes the old color at i-1; the old color in the last column is never read.
            for(i = 1; i < ColumnCount; ++i) {
                if(IsInitialized(row, i - 1))
                    notInitValueElements[i].SetValue(this[row, (i - 1)]);
            }
            notInitValueElements[0].SetValue(value);
            for(i = 0; i < ColumnCount; ++i) {
                if(notInitValueElements[i].Initialized)
                    this[row, i] = notInitValueElements[i].Value;
            }
        }
        public void InsertColor(Color value) {
            InsertColor(value, 0);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ForEachItem(Action<Matrix.MatrixItem> callback) {
            ForEachItem(callback, false);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ForEachItem(Action<Matrix.MatrixItem> callback, bool filterEmptyItems) {
            for(int i = 0; i < this.RowCount; i++) {
                for(int j = 0; j < this.ColumnCount; j++) {
                    Matrix.MatrixItem item = this.matrix[i, j];
                    if(!item.Initialized && filterEmptyItems) continue;
                    callback(item);
                }
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static Matrix FromArray(Color[,] source) {
            // GetUpperBound(n)+1 is the length of dimension n, so a Color[2, 8] source gives 2
            // rows and 8 columns, and every cell ends up set.
            int columnCount = source.GetUpperBound(1) + 1;
            int rowCount = source.GetUpperBound(0) + 1;
            Matrix palette = new Matrix(columnCount, rowCount);
            for(int i = 0; i < palette.RowCount; ++i) {
                for(int j = 0; j < palette.ColumnCount; ++j) {
                    palette[i, j] = source[i, j];
                }
            }
            return palette;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void Assign(Matrix source) {
            // A size mismatch does nothing at all; cells unset in the source keep this matrix's
            // current colors.
            if(source.RowCount != RowCount || source.ColumnCount != ColumnCount) return;
            int i;
            for(i = 0; i < RowCount; i++) {
                int j;
                for(j = 0; j < ColumnCount; j++) {
                    if(source.IsInitialized(i, j)) {
                        this[i, j] = source[i, j];
                    }
                }
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ReadOnlyCollection<Color> ToList(bool filterEmptyItems = false) {
            List<Color> result = new List<Color>();
            this.ForEachItem(delegate (MatrixItem item) {
                result.Add(item.Value);
            }, filterEmptyItems);
            return new ReadOnlyCollection<Color>(result);
        }
        public override string ToString() {
            return string.Format("{0}, {1}", RowCount, ColumnCount);
        }
        /// <summary>
        /// Pairs a color with a set flag; SetValue and Reset are the only writers.
        /// </summary>
        public class MatrixItem {
            private Color value;
            private bool initialized;
            public void SetValue(Color value) {
                this.initialized = true;
                this.value = value;
            }
            public void Reset() {
                this.initialized = false;
                this.value = Color.Empty;
            }
            public override string ToString() {
                return string.Format("Value: {0}, IsInitialized: {1}", this.Value.ToString(), this.Initialized.ToString());
            }
            public Color Value {
                get {
                    return this.value;
                }
            }
            public bool Initialized {
                get {
                    return this.initialized;
                }
            }
        }
    }
}
