/*
 * Describes one SVG to rasterize: the source stream, the pixel size it is drawn at, and an
 * optional fill-color swap. The two-argument constructor passes Color.Empty for both colors, which
 * turns the swap off, since rasterization swaps only when both colors are set. The stream is
 * stored as given, and a swap rewinds and reads it.
 */
using System.Diagnostics;
using System.Drawing;
using System.IO;

namespace CYMENEX.Utils.DirectXPaint.Svg
{
    [DebuggerDisplay("SvgImageData(Size={Size})")]
    public sealed class SvgImageData : ISvgCacheItem
    {
        public SvgImageData(Stream stream, Size size) : this(stream, size, Color.Empty, Color.Empty)
        {
        }

        public SvgImageData(Stream stream, Size size, Color oldColor, Color newColor)
        {
            this.stream = stream;
            this.size = size;
            this.oldColor = oldColor;
            this.newColor = newColor;
        }

        public Stream Stream
        {
            get { return this.stream; }
        }

        public Size Size
        {
            get { return this.size; }
        }

        public Color OldColor
        {
            get { return this.oldColor; }
        }

        public Color NewColor
        {
            get { return this.newColor; }
        }

        private readonly Stream stream;

        private readonly Size size;

        private readonly Color oldColor;

        private readonly Color newColor;
    }
}
