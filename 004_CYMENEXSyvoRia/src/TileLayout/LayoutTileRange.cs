/*
 * Extends a layout cell with a host position, top-left and bottom-right corners, a bounds
 * Rectangle and a text center, describing a cell area that spans several positions. Instances are
 * kept in LayoutTile.Ranges.
 */
using System;
using System.Drawing;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.TileLayout
{
    public class LayoutTileRange : LayoutTileCell
    {
        private readonly LayoutPosition hostCell;
        private LayoutPosition topLeft;
        private LayoutPosition bottomRight;

        private Rectangle bounds;

        private int textCenterX;

        public LayoutTileRange(LayoutPosition hostCell, LayoutPosition topLeft, LayoutPosition bottomRight)
        {
            this.hostCell = hostCell;
            this.topLeft = topLeft;
            this.bottomRight = bottomRight;
        }

        public Rectangle Bounds { get { return this.bounds; } internal set { bounds = value; } }
        public LayoutPosition HostCell { get { return hostCell; } }
        public LayoutPosition TopLeft { get { return this.topLeft; } set { this.topLeft = value; } }
        public LayoutPosition BottomRight { get { return this.bottomRight; } set { this.bottomRight = value; } }

        public int TextCenterX { get { return textCenterX; } set { textCenterX = value; } }

        /// <summary>
        /// Equality looks only at the two corners and the host position, not at the inherited cell
        /// data.
        /// </summary>
        public override bool Equals(object obj)
        {
            LayoutTileRange otherTileRange = obj as LayoutTileRange;
            if (otherTileRange == null)
                return false;
            return EqualsCore(otherTileRange);
        }

        private bool EqualsCore(LayoutTileRange other)
        {
            return (TopLeft.Equals(other.TopLeft) && BottomRight.Equals(other.BottomRight)) && HostCell.Equals(other.HostCell);
        }

        /// <summary>
        /// Hashes only the corners, which stays consistent with Equals because equal ranges have
        /// equal corners. TopLeft and BottomRight are settable, so changing them on a range stored
        /// in a hashed collection changes its hash.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCodeHelper.Calculate(TopLeft.GetHashCode(), BottomRight.GetHashCode());
        }
    }
}
