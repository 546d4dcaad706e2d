/*
 * Panes wraps the list of Pane objects for a worksheet view, with their overall pixel bounds,
 * overall cell range and the pane that scrolls, and finds the pane that holds a position flag, a
 * cell or a point. Exact lookups return the first match in list order. FindNear maps any cell to a
 * pane by comparing it with pane edges, and it relies on the order of the list. Each Pane adds to
 * PaneBase the drawing and comment boxes laid out in it and inclusive range tests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Drawing.Design;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout.View {
    #region Panes
    public class Panes : IEnumerable<Pane> {
        readonly List<Pane> panes;
        readonly Rectangle bounds;
        readonly CellRange range;
        readonly Pane scrollablePane;

        public Panes(List<Pane> mergedPanes, Pane scrollablePane, Rectangle bounds, CellRange range) {
            this.panes = mergedPanes;
            this.scrollablePane = scrollablePane;
            this.bounds = bounds;
            this.range = range;
        }

        public Rectangle Bounds { get { return bounds; } }
        public CellRange Range { get { return range; } }
        public Pane ScrollablePane { get { return scrollablePane; } }

        public void ForEach(Action<Pane> action) {
            panes.ForEach(action);
        }
        public Pane Find(PanePosition position) {
            // A pane matches when every flag bit in position is set in its Position, so a single
            // flag matches any pane that includes it, and a zero value matches the first pane.
            return panes.Find(x => (x.Position & position) == position);
        }
        public Pane Find(CellPosition position) {
            return Find(position.Column, position.Row);
        }
        public Pane Find(int column, int row) {
            return panes.Find(x => x.Range.ContainsCell(column, row));
        }
        public Pane Find(Point point) {
            return panes.Find(x => x.Bounds.Contains(point));
        }
        public Pane FindNear(CellPosition position) {
            return FindNear(position.Column, position.Row);
        }
        /// <summary>
        /// Unlike Find, this can return a pane for a cell outside every range, because it chooses
        /// by edges only; any count other than 0, 1, 2 or 4 gives null.
        /// </summary>
        public Pane FindNear(int column, int row) {
            int count = panes.Count;
            if (count == 0) return null;
            if (count == 1) return panes[0];

            if (count == 2) {
                Pane first = panes[0];
                Pane second = panes[1];
                // A smaller top row index on the first pane means the two panes are stacked, so
                // the row decides; otherwise they sit side by side and the column decides.
                // Example: first pane rows 0 to 4, second from row 5, row 12 gives the second
                // pane.
                if (first.Range.TopRowIndex < second.Range.TopRowIndex)
                    return row <= first.Range.BottomRowIndex ? first : second;
                return column <= first.Range.RightColumnIndex ? first : second;
            }
            else if (count == 4) {
                // Four panes are read as top-left, top-right, bottom-left, bottom-right and tested
                // in that order; each test checks just two of the pane's edges, so a cell beyond
                // the outer edges still matches a corner pane.
                Pane top_left = panes[0];
                if (column <= top_left.Range.RightColumnIndex && row <= top_left.Range.BottomRowIndex)
                    return top_left;

                Pane top_right = panes[1];
                if (column >= top_right.Range.LeftColumnIndex && row <= top_right.Range.BottomRowIndex)
                    return top_right;

                Pane bottom_left = panes[2];
                if (column <= bottom_left.Range.RightColumnIndex && row >= bottom_left.Range.TopRowIndex)
                    return bottom_left;

                Pane bottom_right = panes[3];
                if (column >= bottom_right.Range.LeftColumnIndex && row >= bottom_right.Range.TopRowIndex)
                    return bottom_right;
            }
            return null;
        }
        public int IndexOf(Pane pane) {
            return panes.IndexOf(pane);
        }

        #region IEnumerable<Pane> Members
        public IEnumerator<Pane> GetEnumerator() {
            return panes.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
        #endregion
    }
    #endregion

    #region Pane
    public class Pane : PaneBase, IDocumentLayoutPane {
        public List<DrawingBox> DrawingBoxes { get; } = new List<DrawingBox>();
        public List<CommentBox> CommentBoxes { get; } = new List<CommentBox>();

        public Pane(Rectangle bounds, CellRange range, LayoutPosition topLeft, LayoutPosition bottomRight, PanePosition position)
            : base(bounds, range, topLeft, bottomRight, position) {
        }

        Page IDocumentLayoutPane.Page { get { return null; } }
        Pane IDocumentLayoutPane.Pane { get { return this; } }
        CellRange IDocumentLayoutPane.ActualRange { get { return Range; } }

        /// <summary>
        /// Inclusive overlap test that fails only when the cell rectangle lies wholly left, right,
        /// above or below the pane range; pane columns 2 to 5 and a query from column 5 to 8 still
        /// intersect.
        /// </summary>
        public bool Intersects(CellPosition topLeft, CellPosition bottomRight) {
            if (topLeft.Column > Range.RightColumnIndex) return false;
            if (topLeft.Row > Range.BottomRowIndex) return false;
            if (bottomRight.Column < Range.LeftColumnIndex) return false;
            if (bottomRight.Row < Range.TopRowIndex) return false;
            return true;
        }

        public bool Contains(CellPosition position) {
            int column = position.Column;
            if (column > Range.RightColumnIndex)
                return false;
            if (column < Range.LeftColumnIndex)
                return false;

            int row = position.Row;
            if (row > Range.BottomRowIndex)
                return false;
            if (row < Range.TopRowIndex)
                return false;
            return true;
        }

        /// <summary>
        /// Each box is disposed but stays in DrawingBoxes.
        /// </summary>
        public void DisposeInnerDrawingBoxes() {
            foreach (DrawingBox box in DrawingBoxes)
                box.Dispose();
        }
    }
    #endregion
}
