/*
 * Holds the layout data for one fixed block of 128 rows by 32 columns. It keeps a two-dimensional
 * array of cells, a parallel array of format keys, and lists of ranges, drawing boxes, comment
 * boxes and range formats. Cells start as null and are created on demand by GetCellOrCreate.
 * Range-format lookups scan their list from the end, and Dispose releases each drawing box.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout {
    public class LayoutTile : IDisposable
    {
        public const short TileWidth = 32;
        public const short TileHeight = 128;

        private readonly LayoutTileCell[,] table;
        private readonly List<LayoutTileRange> ranges;
        private readonly List<DrawingBoxReference> drawingBoxes;
        private readonly List<CommentBoxReference> commentBoxes;
        private readonly List<LayoutRangeFormat> rangeFormats;
        private PrecalculatedFormattingKey[,] formatKeyTable;

        private LayoutTileState state;

        public LayoutTile()
        {
            // Indexed as [row, column], so the first dimension is TileHeight and the second is
            // TileWidth; the indexer and the format-key methods use the same order.
            this.table = new LayoutTileCell[TileHeight, TileWidth];
            this.ranges = new List<LayoutTileRange>();
            this.rangeFormats = new List<LayoutRangeFormat>();
            this.drawingBoxes = new List<DrawingBoxReference>();
            this.commentBoxes = new List<CommentBoxReference>();
            this.formatKeyTable = new PrecalculatedFormattingKey[TileHeight, TileWidth];
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1023")]
        public LayoutTileCell this[int row, int column]
        {
            get { return this.table[row, column]; }
            set { this.table[row, column] = value; }
        }

        public LayoutTileState State
        {
            get { return this.state; }
            set { this.state = value; }
        }

        public List<LayoutTileRange> Ranges { get { return this.ranges; } }
        public List<DrawingBoxReference> DrawingBoxes { get { return this.drawingBoxes; } }
        public List<CommentBoxReference> CommentBoxes { get { return this.commentBoxes; } }
        public List<LayoutRangeFormat> RangeFormats { get { return this.rangeFormats; } }

        /// <summary>
        /// Returns the existing cell or creates and stores a new one, so repeated calls for the
        /// same slot return the same instance.
        /// </summary>
        public LayoutTileCell GetCellOrCreate(int row, int column)
        {
            LayoutTileCell cell = this.table[row, column];
            if (cell == null)
            {
                cell = new LayoutTileCell();
                this.table[row, column] = cell;
            }

            return cell;
        }

        /// <summary>
        /// Searches from the last format to the first, so when several formats cover the position
        /// the one added most recently wins. The filter runs before the position test. Returns null
        /// when nothing matches.
        /// </summary>
        public LayoutRangeFormat GetRangeFormat(LayoutPosition layoutPosition, Predicate<LayoutRangeFormat> filter)
        {
            for (int i = RangeFormats.Count - 1; i >= 0; --i)
            {
                LayoutRangeFormat format = this.RangeFormats[i];
                if (filter(format) && layoutPosition >= format.TopLeft && layoutPosition <= format.BottomRight)
                    return format;
            }
            return null;
        }

        /// <summary>
        /// Yields lazily in the same newest-first order as GetRangeFormat.
        /// </summary>
        public IEnumerable<LayoutRangeFormat> GetRangeFormats(LayoutPosition layoutPosition)
        {
            for (int i = RangeFormats.Count - 1; i >= 0; --i)
            {
                LayoutRangeFormat format = this.RangeFormats[i];
                if (layoutPosition >= format.TopLeft && layoutPosition <= format.BottomRight)
                    yield return format;
            }
        }
        public PrecalculatedFormattingKey GetFormatKey(int row, int column) { return formatKeyTable[row, column]; }
        public void SetFormatKey(int row, int column, PrecalculatedFormattingKey value) { formatKeyTable[row, column] = value; }
        /// <summary>
        /// Keeps the array and sets every entry to null, unlike ClearFormatKeyTable.
        /// </summary>
        public void ClearFormatKeys()
        {
            for (int r = 0; r < TileHeight; r++)
                for (int c = 0; c < TileWidth; c++)
                    formatKeyTable[r, c] = null;
        }
        /// <summary>
        /// Drops the whole array. GetFormatKey, SetFormatKey and ClearFormatKeys index it directly
        /// and would throw NullReferenceException after this call.
        /// </summary>
        public void ClearFormatKeyTable()
        {
            formatKeyTable = null;
        }
        /// <summary>
        /// Disposes the box behind each drawing reference but leaves every list filled.
        /// </summary>
        public void Dispose()
        {
            foreach (var drawingBox in this.DrawingBoxes)
            {
                drawingBox.GetBox().Dispose();
            }
        }
    }
}
