/*
 * Holds the result of a tile (non-paged) worksheet layout: headers, group items, scroll state,
 * panes and the visible cell range, all assigned from outside, and answers cell, pane and pixel
 * queries against them. The ISheetLayout and IDocumentLayout members send pane lookups to Panes
 * and bounds questions to GetAbsoluteBounds, so Panes must be assigned before any of them run.
 * GetAbsoluteBounds clips a cell range to the overall pane range, turns it into pixels for each
 * pane and merges the pieces into one rectangle.
 */
using System;
using System.Drawing;
using System.Linq;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Layout.Engine;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Printing;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.TileLayout.View {
    public class WorksheetLayout : TileLayout, ISheetLayout, IDocumentLayout {
        GroupItemsPage groups;
        HeaderPage headers;
        IScrollInfo scrollInfo;
        Panes panes;
        CellRange viewRange;

        public WorksheetLayout(Worksheet worksheet)
            : base(worksheet) {
        }

        public GroupItemsPage Groups {
            get { return groups; }
            set { groups = value; }
        }
        public HeaderPage Headers {
            get { return headers; }
            set { headers = value; }
        }
        public IScrollInfo ScrollInfo {
            get { return scrollInfo; }
            set { scrollInfo = value; }
        }
        public Panes Panes {
            get { return panes; }
            set { panes = value; }
        }
        public CellRange ViewRange {
            get { return viewRange; }
            set { viewRange = value; }
        }

        #region ISheetLayout Members
        InternalSheetBase ISheetLayout.Sheet { get { return Worksheet; } }
        Pane ISheetLayout.GetPane(Point point) {
            return panes.Find(point);
        }
        int ISheetLayout.IndexOf(Pane pane) {
            return panes.IndexOf(pane);
        }
        #endregion

        #region IDocumentLayout Members
        bool IDocumentLayout.IsTile { get { return true; } }

        bool IDocumentLayout.IsValid { get; set; }

        SheetBase IDocumentLayout.Sheet { get { return ((ISheetLayout)this).Sheet; } }
        /// <summary>
        /// A tile layout has no page list, and IsTile reports true, so reading Pages always throws.
        /// </summary>
        ChunkedList<Page> IDocumentLayout.Pages { get { throw new InvalidOperationException(); } }
        IDocumentLayoutPane IDocumentLayout.ScrollablePane { get { return panes.ScrollablePane; } }

        /// <summary>
        /// Each Visit overload passes this layout as ISheetLayout, so the visitor's sheet-layout
        /// overload runs; the pane overloads first unwrap the argument to its concrete Pane.
        /// </summary>
        void IDocumentLayout.Visit(IDocumentLayoutVisitor visitor) {
            visitor.Visit((ISheetLayout)this);
        }
        void IDocumentLayout.Visit<T>(IDocumentLayoutVisitor<T> visitor, T obj) {
            visitor.Visit((ISheetLayout)this, obj);
        }
        T IDocumentLayout.Visit<T>(IDocumentLayoutVisitorT<T> visitor) {
            return visitor.Visit((ISheetLayout)this);
        }
        T IDocumentLayout.Visit<T, U>(IDocumentLayoutVisitorTU<T, U> visitor, U obj) {
            return visitor.Visit((ISheetLayout)this, obj);
        }
        void IDocumentLayout.Visit(IDocumentLayoutVisitorPane visitor, IDocumentLayoutPane pane) {
            visitor.Visit((ISheetLayout)this, pane.Pane);
        }
        void IDocumentLayout.Visit<T>(IDocumentLayoutVisitorPane<T> visitor, IDocumentLayoutPane pane, T obj) {
            visitor.Visit((ISheetLayout)this, pane.Pane, obj);
        }
        T IDocumentLayout.Visit<T>(IDocumentLayoutVisitorPaneT<T> visitor, IDocumentLayoutPane pane) {
            return visitor.Visit((ISheetLayout)this, pane.Pane);
        }
        T IDocumentLayout.Visit<T, U>(IDocumentLayoutVisitorPane<T, U> visitor, IDocumentLayoutPane pane, U obj) {
            return visitor.Visit((ISheetLayout)this, pane.Pane, obj);
        }

        CommentBox IDocumentLayout.FindCommentBox(CellPosition reference) {
            // FindNear is used, so a reference outside every pane range still searches one nearby
            // pane. Only that pane's comment boxes are checked, and null means there is no pane or
            // no box whose Reference equals the position.
            Pane pane = Panes.FindNear(reference);
            if (pane == null) return null;
            foreach (CommentBox box in pane.CommentBoxes)
                if (box.Reference.EqualsPosition(reference))
                    return box;
            return null;
        }
        DrawingBox IDocumentLayout.FindDrawingBox(int drawingIndex) {
            // Enumerable.Reverse walks the panes from last to first, so when several panes hold a
            // box with the same drawing index, the box in the later pane is returned.
            foreach (Pane pane in Panes.Reverse()) {
                foreach (DrawingBox box in pane.DrawingBoxes)
                    if (box.DrawingIndex == drawingIndex)
                        return box;
            }
            return null;
        }
        Rectangle IDocumentLayout.CalculateBounds(IDocumentLayoutPane pane, CellPosition topLeft, CellPosition bottomRight) {
            // The rectangle for a single pane is grown by one pixel in width and height; an empty
            // result is returned without growing.
            Rectangle bounds = GetAbsoluteBounds(topLeft, bottomRight, pane.Pane);
            if (bounds.IsEmpty) return bounds;
            bounds.Width += 1;
            bounds.Height += 1;
            return bounds;
        }
        void IDocumentLayout.Dispose() {
            ((ISheetLayout)this).Dispose();
        }
        CellPosition IDocumentLayout.GetBottomRight() {
            if (Panes.Range == null) return CellPosition.InvalidValue;
            return Panes.Range.BottomRight;
        }
        Rectangle IDocumentLayout.GetCellBounds(CellRange range) {
            return GetAbsoluteBounds(range.TopLeft, range.BottomRight);
        }
        Rectangle IDocumentLayout.GetCellBounds(Rectangle range) {
            // The rectangle's fields are read as cell indices, and Right and Bottom are X+Width
            // and Y+Height, so Rectangle(2, 3, 4, 5) asks for columns 2 to 6 and rows 3 to 8.
            return GetAbsoluteBounds(range.Left, range.Top, range.Right, range.Bottom);
        }
        Point IDocumentLayout.GetLastNear(IDocumentLayoutPane iPane) {
            // The point is the pane's left and top edge plus, on each axis, the grid offset
            // between the pane's TopLeft and BottomRight layout positions.
            Pane pane = iPane.Pane;
            return new Point(
                pane.Bounds.Left + GridColumns.GetOffset(pane.TopLeft.PositionX, pane.BottomRight.PositionX),
                pane.Bounds.Top + GridRows.GetOffset(pane.TopLeft.PositionY, pane.BottomRight.PositionY));
        }
        IDocumentLayoutPane IDocumentLayout.GetPane(int column, int row) {
            return Panes.Find(column, row);
        }
        IDocumentLayoutPane IDocumentLayout.GetPane(Point point) {
            return ((ISheetLayout)this).GetPane(point);
        }
        int IDocumentLayout.IndexOf(IDocumentLayoutPane pane) {
            return ((ISheetLayout)this).IndexOf(pane.Pane);
        }
        bool IDocumentLayout.IsCellVisible(CellPosition position) {
            // A cell is visible only when some pane's range contains it exactly; the looser
            // matching of FindNear is not used here.
            return Panes.Find(position) != null;
        }
        #endregion

        public virtual WorksheetLayoutCalculator CreateWorksheetLayoutCalculator() {
            return new WorksheetLayoutCalculator(this);
        }
        public HeaderPage GetHeaders(Point point) {
            // Headers is returned only when it is set and contains the point.
            return Headers == null || !Headers.ContainsPoint(point) ? null : Headers;
        }
        public GroupItemsPage GetGroups(Point point) {
            return Groups == null || !Groups.ContainsPoint(point) ? null : Groups;
        }

        public Rectangle GetAbsoluteBounds(int left, int top, int right, int bottom) {
            return GetAbsoluteBounds(new CellPosition(left, top), new CellPosition(right, bottom));
        }
        public Rectangle GetAbsoluteBounds(CellPosition topLeft, CellPosition bottomRight) {
            // Panes are visited in list order. For each piece with positive size, the right and
            // bottom are clipped to the pane's bounds unless the pane carries the Right or Bottom
            // flag.
            Rectangle bounds = Rectangle.Empty;
            foreach (Pane pane in Panes) {
                Rectangle paneBounds = GetAbsoluteBounds(topLeft, bottomRight, pane);
                if (paneBounds.Width > 0 && paneBounds.Height > 0) {
                    int right = pane.Bounds.Right < paneBounds.Right && (pane.Position & PanePosition.Right) == 0 ? pane.Bounds.Right : paneBounds.Right;
                    int bottom = pane.Bounds.Bottom < paneBounds.Bottom && (pane.Position & PanePosition.Bottom) == 0 ? pane.Bounds.Bottom : paneBounds.Bottom;
                    // The first piece sets left and top, clipped unless it carries the Left or Top
                    // flag, and later pieces keep that origin but take their own right and bottom.
                    // Example after clipping: a first piece from x 10 to 50 and y 20 to 60 gives
                    // (10, 20, 40, 40), a second ending at x 90 and y 60 makes it 80 by 40, and
                    // the final step gives 81 by 41.
                    if (bounds.IsEmpty) {
                        int left = pane.Bounds.X > paneBounds.X && (pane.Position & PanePosition.Left) == 0 ? pane.Bounds.X : paneBounds.X; 
                        int top = pane.Bounds.Y > paneBounds.Y && (pane.Position & PanePosition.Top) == 0 ? pane.Bounds.Y : paneBounds.Y;
                        bounds = Rectangle.FromLTRB(left, top, right, bottom);
                    }
                    else
                        bounds = new Rectangle(bounds.X, bounds.Y, right - bounds.X, bottom - bounds.Y);
                }
            }
            if (!bounds.IsEmpty) {
                bounds.Width += 1;
                bounds.Height += 1;
            }
            return bounds;
        }
        public Rectangle GetAbsoluteBounds(int left, int top, int right, int bottom, Pane pane) {
            return GetAbsoluteBounds(new CellPosition(left, top), new CellPosition(right, bottom), pane);
        }
        public Rectangle GetAbsoluteBounds(CellRange range, Pane pane) {
            return GetAbsoluteBounds(range.TopLeft, range.BottomRight, pane);
        }
        public Rectangle GetAbsoluteBounds(CellPosition topLeft, CellPosition bottomRight, Pane pane) {
            // A range that misses this pane gives Rectangle.Empty, which the merging overload
            // skips.
            if (!pane.Intersects(topLeft, bottomRight))
                return Rectangle.Empty;

            // Rows and columns are clamped to the overall Panes.Range, not to this pane's range,
            // so the result can reach past the pane; the merging overload therefore clips to pane
            // bounds. The start uses the far grid position of the first row or column, the end
            // uses the near position of the last.
            LayoutCoordinate top = GridRows.GetFarGridPosition(Math.Max(topLeft.Row, Panes.Range.TopRowIndex));
            LayoutCoordinate bottom = GridRows.GetNearGridPosition(Math.Min(bottomRight.Row, Panes.Range.BottomRowIndex));
            LayoutCoordinate left = GridColumns.GetFarGridPosition(Math.Max(topLeft.Column, Panes.Range.LeftColumnIndex));
            LayoutCoordinate right = GridColumns.GetNearGridPosition(Math.Min(bottomRight.Column, Panes.Range.RightColumnIndex));
            return GetAbsoluteBoundsCore(left, top, right, bottom, pane);
        }
    }
}
