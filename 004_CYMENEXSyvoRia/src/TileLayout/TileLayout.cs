/*
 * Base class for a worksheet layout that splits the grid into tiles. Row and column GridItems map
 * model indices to layout coordinates (a tile plus an index inside it) and supply offsets and
 * extents. LayoutTileCollection stores the tiles, which are indexed by in-tile row and column to
 * reach layout cells. The methods translate between CellPosition, LayoutPosition and tile indices,
 * compute pane-relative rectangles, and look up cells, replacing merged or long-text cells with
 * their covering range. Clear resets tiles and grids, Clear(range) passes only the tile block
 * covering a range to the collection, and Dispose disposes the tiles.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.TileLayout {
    #region TileLayout
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724")]
    public abstract class TileLayout {
        #region Fields
        readonly Worksheet worksheet;
        readonly LayoutTileCollection tiles;
        readonly GridItems gridRows, gridColumns;
        readonly Dictionary<XlBorderLineStyle, float> lineThicknessTable;
        readonly TextBoundsCalculator textBoundsCalculator;
        LayoutTileCell emptyCell;
        readonly Converter converter;
        float scaleFactor = 1f;
        #endregion
        protected TileLayout(Worksheet worksheet) {
            // Both GridItems are created with capacities derived from the sheet limits, divided by
            // 128 for rows and 32 for columns.
            int totalRowCount = IndicesChecker.MaxRowCount / 128;
            int totalColumnCount = IndicesChecker.MaxColumnCount / 32;
            this.worksheet = worksheet;
            tiles = new LayoutTileCollection();
            gridRows = new GridItems(totalRowCount);
            gridColumns = new GridItems(totalColumnCount);
            lineThicknessTable = new Dictionary<XlBorderLineStyle, float>();
            textBoundsCalculator = new TextBoundsCalculator(worksheet);
            // The converter receives this layout and the workbook's unit converter; every other
            // field is already assigned by the time it is created.
            converter = new Converter(this, worksheet.Workbook.LayoutUnitConverter);
        }
        #region Properties
        /// <summary>
        /// A separate scale from ScaleFactor; both start at 1.
        /// </summary>
        public float DpiScaleFactor { get; set; } = 1f;
        public Worksheet Worksheet { get { return worksheet; } }
        public LayoutTileCollection Tiles { get { return tiles; } }
        public GridItems GridRows { get { return gridRows; } }
        public GridItems GridColumns { get { return gridColumns; } }
        public Dictionary<XlBorderLineStyle, float> LineThicknessTable { get { return lineThicknessTable; } }
        public TextBoundsCalculator TextBoundsCalculator { get { return textBoundsCalculator; } }
        public float ScaleFactor { get { return scaleFactor; } set { scaleFactor = value; } }
        public LayoutTileCell EmptyCell { get { return emptyCell; } set { emptyCell = value; } }
        public IConverter Converter { get { return converter; } }
        #endregion
        public Rectangle GetAbsoluteBounds(LayoutPosition topLeft, LayoutPosition bottomRight, IPane pane) {
            return GetAbsoluteBoundsCore(topLeft.PositionX, topLeft.PositionY, bottomRight.PositionX, bottomRight.PositionY, pane);
        }
        /// <summary>
        /// Converts a block of layout coordinates into pane coordinates, with the pane's TopLeft
        /// cell placed at pane.Bounds' origin. Example: if the pane's top is row coordinate 10 and
        /// Bounds.Y is 20, a top of 12 gives Y = 20 + GridRows.GetOffset(10, 12), while a top of 8
        /// subtracts GetOffset(8, 10). A negative extent returns Rectangle.Empty.
        /// </summary>
        protected Rectangle GetAbsoluteBoundsCore(LayoutCoordinate left, LayoutCoordinate top, LayoutCoordinate right, LayoutCoordinate bottom, IPane pane) {
            LayoutPosition offsetPosition = pane.TopLeft;
            int offsetY = pane.Bounds.Y;
            // GetOffset is always called with the smaller or equal coordinate first; the sign is
            // applied here.
            if (offsetPosition.PositionY < top)
                offsetY += GridRows.GetOffset(offsetPosition.PositionY, top);
            else
                offsetY -= GridRows.GetOffset(top, offsetPosition.PositionY);
            int height = GridRows.GetExtent(top, bottom);
            if (height < 0)
                return Rectangle.Empty;
            int offsetX = pane.Bounds.X;
            if (offsetPosition.PositionX < left)
                offsetX += GridColumns.GetOffset(offsetPosition.PositionX, left);
            else
                offsetX -= GridColumns.GetOffset(left, offsetPosition.PositionX);
            int width = GridColumns.GetExtent(left, right);
            if (width < 0)
                return Rectangle.Empty;
            return new Rectangle(offsetX, offsetY, width, height);
        }
        public LayoutTile GetTile(int tileY, int tileX) {
            return Tiles[tileY, tileX];
        }
        public LayoutTile GetTile(LayoutPosition cellPosition) {
            return GetTile(cellPosition.TileY, cellPosition.TileX);
        }
        /// <summary>
        /// Row and column are mapped to tile indices separately, one axis at a time.
        /// </summary>
        public LayoutTile GetTile(CellPosition position) {
            int tileY = GridRows.GetTileIndex(position.Row);
            int tileX = GridColumns.GetTileIndex(position.Column);
            return GetTile(tileY, tileX);
        }
        /// <summary>
        /// Returns null for an empty position or a missing tile. The tile's indexer can also return
        /// null when no cell is stored there, which GetTileCellOrRange checks for.
        /// </summary>
        public LayoutTileCell GetTileCell(LayoutPosition cellPosition) {
            if (cellPosition.IsEmpty)
                return null;
            LayoutTile layoutTile = GetTile(cellPosition);
            if (layoutTile == null)
                return null;
            return layoutTile[cellPosition.TileCellY, cellPosition.TileCellX];
        }
        public LayoutTileCell GetTileCellOrRange(CellPosition position) {
            LayoutPosition positionToRange = GetLayoutPosition(position);
            if (positionToRange.IsEmpty)
                return null;
            return GetTileCellOrRange(positionToRange);
        }
        /// <summary>
        /// Unlike the CellPosition overload, this one does not check position.IsEmpty. For a merged
        /// cell or a cell covered by long text, it returns instead the range in this tile whose
        /// TopLeft to BottomRight span contains the position.
        /// </summary>
        public LayoutTileCell GetTileCellOrRange(LayoutPosition position) {
            LayoutTile layoutTile = GetTile(position);
            if (layoutTile == null)
                return null;
            LayoutTileCell cell = layoutTile[position.TileCellY, position.TileCellX];
            if (cell == null)
                return null;
            if (cell.IsMergedCell || cell.CoveredByLongText)
                cell = layoutTile.Ranges.Find(x => x.TopLeft <= position && x.BottomRight >= position);
            return cell;
        }
        public void SetTile(LayoutTile tile, int tileY, int tileX) {
            Tiles[tileY, tileX] = tile;
        }
        public CellRange GetTileCellRange(Worksheet sheet, int tileY, int tileX) {
            return GetTileCellRange(sheet, tileY, tileX, tileY, tileX);
        }
        /// <summary>
        /// Builds an absolute range from the first model index of the first tile to the last model
        /// index of the last tile on each axis. CellPosition takes the column before the row here.
        /// </summary>
        public CellRange GetTileCellRange(Worksheet sheet, int tileY1, int tileX1, int tileY2, int tileX2) {
            int top = gridRows[tileY1].FirstModelIndex;
            int bottom = gridRows[tileY2].LastModelIndex;
            int left = gridColumns[tileX1].FirstModelIndex;
            int right = gridColumns[tileX2].LastModelIndex;
            CellPosition topLeft = new CellPosition(left, top, PositionType.Absolute, PositionType.Absolute);
            CellPosition bottomRight = new CellPosition(right, bottom, PositionType.Absolute, PositionType.Absolute);
            return new CellRange(sheet, topLeft, bottomRight);
        }
        /// <summary>
        /// The bounds are local to the cell: the origin is (0,0) and the size comes from the column
        /// and row extents.
        /// </summary>
        public Rectangle GetTileCellBounds(int tileY, int tileX, int inTileRowIndex, int inTileColumnIndex) {
            GridItem row = gridRows[tileY][inTileRowIndex];
            GridItem column = gridColumns[tileX][inTileColumnIndex];
            return new Rectangle(0, 0, column.Extent, row.Extent);
        }
        public Rectangle GetCellRangeBounds(LayoutPosition topLeft, LayoutPosition bottomRight) {
            Size size = GetCellRangeSize(topLeft, bottomRight);
            return new Rectangle(new Point(), size);
        }
        public Size GetCellRangeSize(LayoutPosition topLeft, LayoutPosition bottomRight) {
            int height = GridRows.GetExtent(topLeft.PositionY, bottomRight.PositionY);
            int width = GridColumns.GetExtent(topLeft.PositionX, bottomRight.PositionX);
            return new Size(width, height);
        }
        public CellRange GetCellRange(LayoutPosition topLeft, LayoutPosition bottomRight) {
            CellPosition start = GetCellPosition(topLeft);
            CellPosition end = GetCellPosition(bottomRight);
            return new CellRange(Worksheet, start, end);
        }
        /// <summary>
        /// Each coordinate is resolved through its grid item's ModelIndex, with the column passed
        /// first to the CellPosition constructor.
        /// </summary>
        public CellPosition GetCellPosition(LayoutPosition layoutPosition) {
            return new CellPosition(GridColumns[layoutPosition.PositionX].ModelIndex, GridRows[layoutPosition.PositionY].ModelIndex);
        }
        /// <summary>
        /// LayoutPosition takes the row before the column, which is the reverse of CellPosition.
        /// </summary>
        public LayoutPosition GetLayoutPosition(CellPosition position) {
            LayoutCoordinate row = GridRows.GetGridPosition(position.Row);
            LayoutCoordinate column = GridColumns.GetGridPosition(position.Column);
            return new LayoutPosition(row, column);
        }
        public LayoutPosition GetFarLayoutPosition(CellPosition position) {
            return GetFarLayoutPosition(position.Row, position.Column);
        }
        public LayoutPosition GetNearLayoutPosition(CellPosition position) {
            return GetNearLayoutPosition(position.Row, position.Column);
        }
        /// <summary>
        /// The far and near variants ask each grid for its far or near coordinate. Clear(range)
        /// uses far for the top and left edges and near for the bottom and right edges.
        /// </summary>
        public LayoutPosition GetFarLayoutPosition(int row, int column) {
            LayoutCoordinate rowIndex = GridRows.GetFarGridPosition(row);
            LayoutCoordinate columnIndex = GridColumns.GetFarGridPosition(column);
            return new LayoutPosition(rowIndex, columnIndex);
        }
        public LayoutPosition GetNearLayoutPosition(int row, int column) {
            LayoutCoordinate rowIndex = GridRows.GetNearGridPosition(row);
            LayoutCoordinate columnIndex = GridColumns.GetNearGridPosition(column);
            return new LayoutPosition(rowIndex, columnIndex);
        }
        /// <summary>
        /// Like GetTileCell, but the tile creates the cell if it is missing. It still returns null
        /// for an empty position or a missing tile, because tiles are not created here.
        /// </summary>
        public LayoutTileCell GetTileCellOrCreate(LayoutPosition cellPosition) {
            if (cellPosition.IsEmpty)
                return null;
            LayoutTile layoutTile = GetTile(cellPosition);
            if (layoutTile == null)
                return null;
            return layoutTile.GetCellOrCreate(cellPosition.TileCellY, cellPosition.TileCellX);
        }
        /// <summary>
        /// Clears the tiles and both grids, but keeps lineThicknessTable, emptyCell and both scale
        /// factors.
        /// </summary>
        public void Clear() {
            tiles.Clear();
            gridRows.Clear();
            gridColumns.Clear();
        }
        /// <summary>
        /// Works only with tile indices: it takes the far position of the top and left edges and
        /// the near position of the bottom and right edges, then passes the resulting tile block to
        /// Tiles.Clear.
        /// </summary>
        public void Clear(ISheetPosition range) {
            int firstTileRowIndex = gridRows.GetFarGridPosition(range.TopRowIndex).Tile;
            int lastTileRowIndex = gridRows.GetNearGridPosition(range.BottomRowIndex).Tile;
            int firstTileColumnIndex = gridColumns.GetFarGridPosition(range.LeftColumnIndex).Tile;
            int lastTileColumnIndex = gridColumns.GetNearGridPosition(range.RightColumnIndex).Tile;
            Tiles.Clear(firstTileRowIndex, firstTileColumnIndex, lastTileRowIndex, lastTileColumnIndex);
        }
        /// <summary>
        /// Disposes only the tile collection; the grids are not cleared here.
        /// </summary>
        public void Dispose() {
            tiles.Dispose();
        }
    }
    #endregion
}
