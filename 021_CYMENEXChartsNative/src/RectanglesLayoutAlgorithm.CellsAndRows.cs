/*
 * Models a horizontal band (Row) split into Cells ordered left to right, each cell counting how
 * many times it has been filled. A row starts as one cell spanning its bounds, and
 * SeparateByVertical splits a cell at an x coordinate. FindCell locates the cell for x by binary
 * search, which relies on the left-to-right order that splitting keeps.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;
namespace CYMENEX.Charts.Native {
    public class Cell : IComparable {
        public DXRectangle Bounds { get { return this.bounds; } }
        public bool IsEmpty { get { return infillCount == 0; } }
        DXRectangle bounds;
        int infillCount;
        public int InfillCount { get { return infillCount; } }

        public Cell(DXRectangle bounds)
            : this(bounds, 0) {
        }

        public Cell(DXRectangle bounds, int infillCount) {
            this.bounds = bounds;
            this.infillCount = infillCount;

        }

        /// <summary>
        /// Orders cells by Left only; the BinarySearch in FindCell depends on this ordering.
        /// </summary>
        public int CompareTo(object obj) {
            Cell otherCell = obj as Cell;
            if(otherCell == null)
                return 1;
            return Bounds.Left.CompareTo(otherCell.Bounds.Left);
        }

        public void Infill() {
            this.infillCount++;
        }

        public void Clear() {
            // The count is floored at zero, so extra Clear calls leave it at zero.
            this.infillCount--;
            if(this.infillCount < 0)
                this.infillCount = 0;
        }
    }

    public class Row : IComparable {
        readonly DXRectangle bounds;
        public DXRectangle Bounds { get { return this.bounds; } }
        public List<Cell> Items { get { return this.items; } }
        readonly List<Cell> items;

        public Row(DXRectangle bounds) {
            this.bounds = bounds;
            this.items = new List<Cell>();
            this.items.Add(new Cell(bounds));
        }

        public Row(DXRectangle bounds, List<Cell> items) {
            this.bounds = bounds;
            this.items = items;
        }

        public int CompareTo(object obj) {
            Row otherRow = obj as Row;
            if(otherRow == null)
                return 1;
            return Bounds.Top.CompareTo(otherRow.Bounds.Top);
        }

        public void SeparateByVertical(int separator, int columnIndex) {
            Cell item = Items[columnIndex];
            // Nothing happens unless the separator lies strictly inside the cell. A cell at 0 with
            // width 100 split at 40 becomes 0–40 and 40–100, both keeping the infill count, with
            // the left part inserted before the right.
            if(separator <= item.Bounds.Left || separator >= item.Bounds.Right)
                return;
            Items[columnIndex] = new Cell(new DXRectangle(separator, item.Bounds.Top, item.Bounds.Right - separator, item.Bounds.Height), item.InfillCount);
            Items.Insert(columnIndex, new Cell(new DXRectangle(item.Bounds.Left, item.Bounds.Top, separator - item.Bounds.Left, item.Bounds.Height), item.InfillCount));
        }

        public Cell FindCell(int x, out int columnIndex) {
            columnIndex = this.items.BinarySearch(new Cell(new DXRectangle(x, 0, 1, 1)));
            if(columnIndex >= 0)
                return this.items[columnIndex];
            // On a miss, ~columnIndex is the insertion point, so one less is the cell starting
            // left of x. With Lefts 0, 40 and 70 and x = 50, the search yields ~2 and index 1. An
            // x left of every cell gives -1 and null, and an x past the last cell still returns
            // it, because Right is not checked.
            columnIndex = ~columnIndex - 1;
            if(columnIndex < 0 || columnIndex > this.items.Count - 1)
                return null;
            return this.items[columnIndex];
        }
    }

}
