/*
 * Walks a tiled grid layout from a first to a last layout position and hands each cell, each tile
 * or each tile range to a caller's callback, together with its pixel rectangle on the page.
 * SetVisibleArea can first narrow FirstCell and LastCell to a clip rectangle, shifting PageBounds
 * so that the new first cell keeps the pixel position it had. ForEachTileCell and ForEachTile keep
 * their loop state in shared instance fields: current tile indices, running offsets and the
 * current grid row and column. Starting one of them from inside another's callback would overwrite
 * that state. Offsets build up left to right and top to bottom, starting at PageBounds.
 */
namespace CYMENEX.SyvoRia.TileLayout {
    using System;
    using System.Drawing;
    using System.Collections.Generic;
    using CYMENEX.SyvoRia.Model;

    public class LayoutTileCellPainterEnumerator {
        private readonly TileLayout layout;
        private TileGridItems tileGridRows;
        private TileGridItems tileGridColumns;
        private GridItem gridRow;
        private GridItem gridColumn;
        /// <summary>
        /// tileOffsetY/X are the page pixels where the current tile's visible part begins.
        /// inTileOffsetY/X run inside the tile. After ForTile returns, inTileOffsetX holds the
        /// tile's visible width and inTileOffsetY its visible height, so callers add them to move
        /// on to the next tile.
        /// </summary>
        private int tileOffsetY, tileOffsetX, inTileOffsetY, inTileOffsetX;
        private int tileY, tileX;
        /// <summary>
        /// Kept in a field because ForTile has no action parameter and calls this one.
        /// </summary>
        private Action<LayoutTileCell, CellPosition, Rectangle, LayoutTile, LayoutPosition> action;

        public LayoutTileCellPainterEnumerator(Rectangle pageBounds, TileLayout tileLayout, LayoutPosition firstLayoutCell, LayoutPosition lastLayoutCell) {
            this.PageBounds = pageBounds;
            this.layout = tileLayout;
            this.FirstCell = firstLayoutCell;
            this.LastCell = lastLayoutCell;
        }

        protected TileLayout Layout { get { return layout; } }
        protected Rectangle PageBounds { get; set; }
        protected LayoutPosition FirstCell { get; set; }
        protected LayoutPosition LastCell { get; set; }
        /// <summary>
        /// An empty clip leaves the range as it is. A negative model index means the clip edge was
        /// not found on that axis, and that axis keeps its current coordinate.
        /// </summary>
        public void SetVisibleArea(Rectangle clipBounds) {
            if (clipBounds.IsEmpty)
                return;
            int firstModelColumnIndex = this.Layout.GridColumns.GetModelIndexByPoint(clipBounds.Left, this.FirstCell.PositionX, this.LastCell.PositionX,  this.PageBounds.Left, this.PageBounds.Right);
            int firstModelRowIndex = this.Layout.GridRows.GetModelIndexByPoint(clipBounds.Top, this.FirstCell.PositionY, this.LastCell.PositionY,  this.PageBounds.Top, this.PageBounds.Bottom);
            int lastModelColumnIndex, lastModelRowIndex;
            if (firstModelColumnIndex >= 0 || firstModelRowIndex >= 0) {
                LayoutCoordinate x = this.FirstCell.PositionX;
                if (firstModelColumnIndex >= 0)
                    x = this.Layout.GridColumns.GetNearGridPosition(firstModelColumnIndex);
                LayoutCoordinate y = this.FirstCell.PositionY;
                if (firstModelRowIndex >= 0)
                    y = this.Layout.GridRows.GetNearGridPosition(firstModelRowIndex);

                // The new first cell is applied only when both axes give a non-empty coordinate.
                if (!x.IsEmpty && !y.IsEmpty) {
                    // The offsets are the extents between the old and new first rows and columns.
                    // Adding them to PageBounds puts the origin where the new first cell is drawn.
                    // For example, skipping one 20-pixel column moves X from 100 to 120.
                    int offsetY = this.Layout.GridRows.GetOffset(this.FirstCell.PositionY, y);
                    int offsetX = this.Layout.GridColumns.GetOffset(this.FirstCell.PositionX, x);

                    PageBounds = new Rectangle(PageBounds.X + offsetX, PageBounds.Y + offsetY, PageBounds.Width, PageBounds.Height);

                    this.FirstCell = new LayoutPosition(y, x);
                }
            }
            // This runs after FirstCell and PageBounds are updated, so the right and bottom edges
            // are mapped from the new origin. Doing it before would measure from the old first
            // cell.
            lastModelColumnIndex = this.Layout.GridColumns.GetModelIndexByPoint(clipBounds.Right, this.FirstCell.PositionX, this.LastCell.PositionX, this.PageBounds.Left, this.PageBounds.Right);
            lastModelRowIndex = this.Layout.GridRows.GetModelIndexByPoint(clipBounds.Bottom, this.FirstCell.PositionY, this.LastCell.PositionY, this.PageBounds.Top, this.PageBounds.Bottom);
            if (lastModelColumnIndex >= 0 || lastModelRowIndex >= 0) {
                LayoutCoordinate x = this.LastCell.PositionX;
                if (lastModelColumnIndex >= 0)
                    x = this.Layout.GridColumns.GetFarGridPosition(lastModelColumnIndex);
                LayoutCoordinate y = this.LastCell.PositionY;
                if (lastModelRowIndex >= 0)
                    y = this.Layout.GridRows.GetFarGridPosition(lastModelRowIndex);

                if (!x.IsEmpty && !y.IsEmpty)
                    this.LastCell = new LayoutPosition(y, x);
            }
        }

        public void ForEachTileCell(Action<LayoutTileCell, CellPosition, Rectangle, LayoutTile, LayoutPosition> action) {
            ForEachTileCell(action, true);
        }

        /// <summary>
        /// When skipEmptyCells is true, null cells get no callback, but their extents still advance
        /// the offsets. Later cells therefore keep their true positions.
        /// </summary>
        public void ForEachTileCell(Action<LayoutTileCell, CellPosition, Rectangle, LayoutTile, LayoutPosition> action, bool skipEmptyCells) {
            if (this.FirstCell.IsEmpty || this.LastCell.IsEmpty)
                return;
            this.action = action;
            this.tileOffsetY = this.PageBounds.Y;
            // The X offset is reset for every tile row. The Y offset grows by the height of the
            // last tile handled in that row.
            for (this.tileY = this.FirstCell.TileY; this.tileY <= this.LastCell.TileY; this.tileY++) {
                this.tileGridRows = this.Layout.GridRows[this.tileY];
                this.inTileOffsetY = 0;
                this.tileOffsetX = this.PageBounds.X;
                for (this.tileX = this.FirstCell.TileX; this.tileX <= this.LastCell.TileX; this.tileX++) {
                    tileGridColumns = Layout.GridColumns[tileX];
                    this.inTileOffsetX = 0;
                    ForTile(skipEmptyCells);
                    this.tileOffsetX += this.inTileOffsetX;
                }
                this.tileOffsetY += this.inTileOffsetY;
            }
        }

        void ForTile(bool skipEmptyCells) {
            // Only the first tile row and column start at FirstCell's in-tile index. Only the last
            // ones end at LastCell's, and inner tiles span all their grid items. For example, with
            // FirstCell (tile 0, cell 2), LastCell (tile 1, cell 1) and 5 rows in tile 0, tile 0
            // covers rows 2..4 and tile 1 covers rows 0..1.
            int startCellY = this.tileY == this.FirstCell.TileY ? this.FirstCell.TileCellY : 0;
            int startCellX = this.tileX == this.FirstCell.TileX ? this.FirstCell.TileCellX : 0;
            int endCellY = this.tileY == this.LastCell.TileY ? this.LastCell.TileCellY : this.tileGridRows.Count - 1;
            int endCellX = this.tileX == this.LastCell.TileX ? this.LastCell.TileCellX : tileGridColumns.Count - 1;
            var tile = this.Layout.GetTile(tileY, tileX);
            // A missing tile reports nothing, but it sets both in-tile offsets to its visible
            // extent so that the caller still steps past its area.
            if (tile == null) {
                this.inTileOffsetX = this.tileGridColumns.GetExtent(startCellX, endCellX);
                this.inTileOffsetY = this.tileGridRows.GetExtent(startCellY, endCellY);
                return;
            }
            this.inTileOffsetY = 0;
            for (int gridY = startCellY; gridY <= endCellY; gridY++) {
                this.gridRow = this.tileGridRows[gridY];
                this.inTileOffsetX = 0;
                for (int gridX = startCellX; gridX <= endCellX; gridX++) {
                    this.gridColumn = this.tileGridColumns[gridX];
                    var cell = tile[gridY, gridX];
                    if (skipEmptyCells == false || cell != null) {
                        // The rectangle is the tile origin plus the running in-tile offset, sized
                        // by the grid item extents. For example, tileOffsetX 100 and a previous
                        // column of 30 give X 130.
                        Rectangle bounds = new Rectangle(this.inTileOffsetX + this.tileOffsetX, this.inTileOffsetY + this.tileOffsetY, this.gridColumn.Extent, this.gridRow.Extent);
                        CellPosition position = new CellPosition(this.gridColumn.ModelIndex, this.gridRow.ModelIndex);
                        // Indices here are per tile. The CellPosition above carries the model
                        // indices instead.
                        LayoutPosition layoutPosition = new LayoutPosition(this.tileY, this.tileX, gridY, gridX);
                        action((LayoutTileCell)cell, position, bounds, tile, layoutPosition);
                    }
                    this.inTileOffsetX += this.gridColumn.Extent;
                }
                this.inTileOffsetY += this.gridRow.Extent;
            }
        }

        /// <summary>
        /// The callback gets the tile, which may be null, then the first and the last visible
        /// row/column inside it, then the tile's top offset followed by its left offset.
        /// </summary>
        public void ForEachTile(Action<LayoutTile, LayoutPosition, LayoutPosition, int, int> action) {
            if (this.FirstCell.IsEmpty || this.LastCell.IsEmpty)
                return;
            tileOffsetY = this.PageBounds.Y;
            for (this.tileY = this.FirstCell.TileY; this.tileY <= this.LastCell.TileY; this.tileY++) {
                tileGridRows = this.Layout.GridRows[this.tileY];
                tileOffsetX = this.PageBounds.X;
                int tileFirstRowIndex = this.tileY == this.FirstCell.TileY ? this.FirstCell.TileCellY : 0;
                int tileLastRowIndex = this.tileY == this.LastCell.TileY ? this.LastCell.TileCellY : this.tileGridRows.Count - 1;
                for (this.tileX = this.FirstCell.TileX; this.tileX <= this.LastCell.TileX; this.tileX++) {
                    tileGridColumns = Layout.GridColumns[tileX];
                    int tileFirstColumnIndex = this.tileX == this.FirstCell.TileX ? this.FirstCell.TileCellX : 0;
                    int tileLastColumnIndex = this.tileX == this.LastCell.TileX ? this.LastCell.TileCellX : this.tileGridColumns.Count - 1;
                    var tile = this.Layout.GetTile(tileY, tileX);
                    LayoutPosition toppLeft = new LayoutPosition(
                        new LayoutCoordinate(this.tileY, tileFirstRowIndex),
                        new LayoutCoordinate(this.tileX, tileFirstColumnIndex));
                    // Despite its name, this position holds the last visible row and the last
                    // visible column of the tile.
                    LayoutPosition topRight = new LayoutPosition(
                        new LayoutCoordinate(this.tileY, tileLastRowIndex),
                        new LayoutCoordinate(this.tileX, tileLastColumnIndex));
                    action(tile, toppLeft, topRight, this.tileOffsetY, this.tileOffsetX);
                    // Offsets move by the visible extent only, just as ForEachTileCell does.
                    this.tileOffsetX += this.tileGridColumns.GetExtent(tileFirstColumnIndex, tileLastColumnIndex);
                }
                this.tileOffsetY += this.tileGridRows.GetExtent(tileFirstRowIndex, tileLastRowIndex);
            }
        }



        /// <summary>
        /// Range bounds are offset from a tile origin, so the start is pulled back by the extent of
        /// the grid items hidden before the first cell. Each later tile then advances by its full
        /// Extent, not its visible part. Locals shadow the fields, so this method leaves the shared
        /// cell-walk state untouched.
        /// </summary>
        public void ForEachTileRange(Action<LayoutTileRange, CellRange, CellPosition, Rectangle, LayoutTile> action) {
            if (this.FirstCell.IsEmpty || this.LastCell.IsEmpty)
                return;
            // A range can be listed by more than one tile. The set makes sure each range is
            // reported once, at the first tile in row-major order that lists it.
            HashSet<LayoutTileRange> processedRanges = new HashSet<LayoutTileRange>();
            int tileOffsetY = this.PageBounds.Y - Layout.GridRows[this.FirstCell.TileY].GetExtent(0, this.FirstCell.TileCellY - 1);
            int tileOffsetX = this.PageBounds.X - Layout.GridColumns[this.FirstCell.TileX].GetExtent(0, this.FirstCell.TileCellX - 1);
            for (int tileY = this.FirstCell.TileY; tileY <= this.LastCell.TileY; tileY++) {
                int offsetX = tileOffsetX;
                for (int tileX = this.FirstCell.TileX; tileX <= this.LastCell.TileX; tileX++) {
                    var tile = Layout.GetTile(tileY, tileX);
                    ForEachTileRange(tileX, tileY, tileOffsetY, offsetX, tile, processedRanges, action);
                    offsetX += Layout.GridColumns[tileX].Extent;
                }
                tileOffsetY += Layout.GridRows[tileY].Extent;
            }
        }

        /// <summary>
        /// A null tile yields nothing, and the caller still advances the offset past it.
        /// </summary>
        void ForEachTileRange(int tileX, int tileY, int tileOffsetY, int tileOffsetX, LayoutTile tile, HashSet<LayoutTileRange> processedRanges, Action<LayoutTileRange, CellRange, CellPosition, Rectangle, LayoutTile> action) {
            if (tile == null)
                return;
            foreach (LayoutTileRange tileRange in tile.Ranges) {
                if (processedRanges.Contains(tileRange))
                    continue;
                Rectangle bounds = tileRange.Bounds;
                // Rectangle is a struct, so Offset changes only this local copy and not
                // tileRange.Bounds.
                bounds.Offset(tileOffsetX, tileOffsetY);
                CellRange cellRange = this.Layout.GetCellRange(tileRange.TopLeft, tileRange.BottomRight);
                CellPosition position = this.Layout.GetCellPosition(tileRange.HostCell);
                action(tileRange, cellRange, position, bounds, tile);
                // The range is marked only after its callback, so the set blocks repeats from
                // later tiles only.
                processedRanges.Add(tileRange);
            }
        }

    }
}
