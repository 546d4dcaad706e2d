/*
 * Debugger view of a layout that shows only the required size and the cell rectangles, without the
 * SVG data.
 */
using System.Linq;
using System.Drawing;

namespace CYMENEX.Utils.DirectXPaint.Svg
{
    internal sealed class SvgCacheLayoutDebugView
    {
        public SvgCacheLayoutDebugView(SvgCacheLayout owner)
        {
            Guard.ArgumentNotNull(owner, nameof(owner));

            this.owner = owner;
        }

        public Size Size
        {
            get { return this.owner.RequiredSize; }
        }

        public Rectangle[] Items
        {
            get { return this.owner.CellList.Select(x => x.Rect).ToArray(); }
        }

        private readonly SvgCacheLayout owner;
    }
}
