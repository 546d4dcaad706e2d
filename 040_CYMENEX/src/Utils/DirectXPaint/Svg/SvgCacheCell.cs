/*
 * Pairs one item with its rectangle on the shared surface. The location is where the item is
 * drawn, and the bounds select the pixels copied out.
 */
using System.Drawing;

namespace CYMENEX.Utils.DirectXPaint.Svg
{
    public sealed class SvgCacheCell
    {
        internal SvgCacheCell(Rectangle rect, ISvgCacheItem cacheItem)
        {
            this.rect = rect;
            this.cacheItem = cacheItem;
        }

        public Rectangle Rect
        {
            get { return this.rect; }
        }

        public ISvgCacheItem SvgData
        {
            get { return this.cacheItem; }
        }

        private readonly Rectangle rect;

        private readonly ISvgCacheItem cacheItem;
    }
}
