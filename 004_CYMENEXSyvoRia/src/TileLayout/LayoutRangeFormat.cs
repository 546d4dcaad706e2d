/*
 * Stores borders and a fill for a rectangle of layout positions. The corners are fixed at
 * construction, while Borders and Fill stay settable. LayoutTile keeps these objects in a list and
 * looks up the ones that cover a given position.
 */
namespace CYMENEX.SyvoRia.TileLayout
{
    public class LayoutRangeFormat
    {
        private readonly LayoutPosition topLeft;
        private readonly LayoutPosition bottomRight;
        private RangeBordersInfo borders;
        private LayoutCellFill fill;

        public LayoutRangeFormat(LayoutPosition topLeft, LayoutPosition bottomRight)
        {
            this.topLeft = topLeft;
            this.bottomRight = bottomRight;
        }
        public RangeBordersInfo Borders { get { return this.borders; } set { this.borders = value; } }

        public LayoutCellFill Fill { get { return this.fill; } set { this.fill = value; } }
        public LayoutPosition TopLeft { get { return this.topLeft; } }
        public LayoutPosition BottomRight { get { return this.bottomRight; } }
    }
}
