using System;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.TileLayout
{
    // We could have optimized these methods to cope with boxes which only partially occupy cells.
    // Some boxes (like zoomed comments) could occupy only small number of cells, but have significant size.
    // Taking into account these boxes we can conclude that every box should even partially occupy query tile index.
    // But we do not optimize these methods on purpose, because every cell has the least width of several pixels
    // and nobody will notice the behavior, since it is highly unlikely to draw such boxes.
    public static class VisibleBoxes
    {

        public static IEnumerable<global::CYMENEX.SyvoRia.Layout.CommentBox> GetCommentBoxes(TileLayout layout, IPane pane)
        {
            return GetBoxes<CommentBoxReference, global::CYMENEX.SyvoRia.Layout.CommentBox, Comment>(layout, pane, tile => tile.CommentBoxes, new ShiftableBoxesOrderComparer<Comment>());
        }

        public static IEnumerable<IDrawingBox> GetDrawingBoxes(TileLayout layout, IPane pane)
        {
            return GetBoxes<DrawingBoxReference, IDrawingBox, IDrawingObject>(layout, pane, tile => tile.DrawingBoxes, new ShiftableBoxesOrderComparer<IDrawingObject>());
        }

        /// <summary>
        /// Gathers each box once, however many tiles it spans, kept sorted by the comparer so the
        /// result is in stacking order. The first tile that holds a box decides its shift.
        /// </summary>
        static IEnumerable<boxT> GetBoxes<boxRefT, boxT, T>(TileLayout layout, IPane pane, Func<LayoutTile, List<boxRefT>> getBoxes, IComparer<boxT> comparer) where boxT : IShiftableBox<T> where boxRefT : BoxReference<boxT, T>
        {
            List<boxT> boxes = new List<boxT>();

            CellRange visibleRange = pane.Range;
            LayoutPosition hostTile = layout.GetFarLayoutPosition(visibleRange.TopLeft);
            int bottomRowTile = layout.GridRows.GetTileIndex(visibleRange.BottomRowIndex);
            int rightColumnTile = layout.GridColumns.GetTileIndex(visibleRange.RightColumnIndex);

            // Offset of the host tile's origin relative to the pane: the pane origin minus the
            // extent of the cells above the first visible row in that tile. If TileCellY is 0, the
            // extent is taken over an empty span.
            int hostTileOffsetY = pane.Bounds.Y - layout.GridRows[hostTile.TileY].GetExtent(0, hostTile.TileCellY - 1);
            int hostTileOffsetX = pane.Bounds.X - layout.GridColumns[hostTile.TileX].GetExtent(0, hostTile.TileCellX - 1);

            for (int tileY = hostTile.TileY; tileY <= bottomRowTile; tileY++)
            {
                TileGridItems rowTile = layout.GridRows[tileY];

                // Each tile row starts again at the left edge. The vertical offset carries over
                // between rows and grows by each row tile's extent.
                int tileOffsetX = hostTileOffsetX;
                for (int tileX = hostTile.TileX; tileX <= rightColumnTile; tileX++)
                {

                    TileGridItems columnTile = layout.GridColumns[tileX];

                    LayoutTile tile = layout.GetTile(tileY, tileX);

                    // Tiles that are not built yet are skipped, but their column extent still
                    // counts, so tiles to their right in the same row keep their own offset.
                    if (tile == null)
                    {
                        tileOffsetX += columnTile.Extent;
                        continue;
                    }

                    foreach (boxRefT newBox in getBoxes(tile))
                    {
                        boxT existingBox = newBox.GetBox();
                        // The binary search compares only ZOrder. Two distinct boxes with the same
                        // ZOrder count as duplicates, and the second one is dropped.
                        int index = Algorithms.BinarySearch<boxT>(boxes, existingBox, comparer);
                        if (index < 0) // searchObject was not already found in the collection
                        {
                            boxT box = newBox.CreateShiftedBox(tileOffsetX, hostTileOffsetY);
                            // Inserting at the complement of the negative result keeps the list
                            // sorted, so later searches stay valid.
                            boxes.Insert(~index, box);
                        }
                    }

                    tileOffsetX += columnTile.Extent;
                }
                hostTileOffsetY += rowTile.Extent;
            }
            return boxes;
        }
    }

    class ShiftableBoxesOrderComparer<T> : IComparer<IShiftableBox<T>>
    {
        public int Compare(IShiftableBox<T> x, IShiftableBox<T> y)
        {
            // Subtraction overflows if ZOrder values lie more than int range apart, which would
            // flip the sign of the result.
            return x.ZOrder - y.ZOrder;
        }
    }
}
