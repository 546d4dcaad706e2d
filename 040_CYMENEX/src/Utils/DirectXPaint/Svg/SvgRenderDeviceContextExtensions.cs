/*
 * Draws an SVG stream onto the context at its current transform. When both colors are set, a text
 * swap runs first: each "fill:#" followed by the old color's hex, in any letter case, becomes the
 * new color's hex. The edited text is re-encoded as UTF-8 in a new MemoryStream that replaces only
 * the local stream reference.
 */
using System.Drawing;
using System.IO;
using System.Text;

namespace CYMENEX.Utils.DirectXPaint.Svg
{
    internal static class SvgRenderDeviceContextExtensions
    {
        public static void Rasterize(this SvgRenderDeviceContext @this, SvgImageData svgData)
        {
            @this.Rasterize(svgData.Stream, svgData.Size, svgData.OldColor, svgData.NewColor);
        }

        public static void Rasterize(this SvgRenderDeviceContext @this, Stream stream, Size size, Color oldColor, Color newColor)
        {
            // Both colors must be non-empty, so the two-argument SvgImageData never triggers the
            // swap.
            if (!oldColor.IsEmpty && !newColor.IsEmpty)
            {
                ChangeColor(ref stream, oldColor, newColor);
            }
            // The viewport size is the target raster size, and drawing starts at the translation
            // set for the cell.
            ID2D1SvgDocument svgDocument = @this.DeviceContext.CreateSvgDocument(new ManagedIStream(stream), new D2D_SIZE_F(size));
            @this.DeviceContext.DrawSvgDocument(svgDocument);
        }

        private static void ChangeColor(ref Stream stream, Color replacedColor, Color newColor)
        {
            stream.Position = 0L;
            // Reading starts from position 0. The reader detects a byte order mark and leaves the
            // caller's stream open.
            using (StreamReader streamReader = new StreamReader(stream, Encoding.UTF8, true, 1024, true))
            {
                // Old red (255,0,0) and new green turn "fill:#ff0000" into "fill:#00FF00". Alpha
                // is ignored, and a color written any other way (fill="…", short hex, names) is
                // not matched.
                string text = streamReader.ReadToEnd().ReplaceAll(SvgRenderDeviceContextExtensions.findPrefix + replacedColor.ToHex(), SvgRenderDeviceContextExtensions.findPrefix + newColor.ToHex());
                stream = new MemoryStream(Encoding.UTF8.GetBytes(text));
            }
        }

        private static void ChangeColor(ID2D1SvgElement element, D2D_COLOR_F newColor)
        {
            if (element.IsAttributeSpecified("fill", out bool inherited))
            {
                element.GetAttributeValue("fill", out ID2D1SvgPaint paint);
                if (paint.GetPaintType() == D2D1_SVG_PAINT_TYPE.D2D1_SVG_PAINT_TYPE_COLOR)
                {
                    paint.GetColor(out D2D_COLOR_F currentColor);
                    paint.SetColor(newColor);
                }
            }
            element.GetFirstChild(out ID2D1SvgElement child);
            while (child != null)
            {
                SvgRenderDeviceContextExtensions.ChangeColor(child, newColor);
                element.GetNextChild(child, out ID2D1SvgElement nextChild);
                child = nextChild;
            }
        }

        /// <summary>
        /// Matches only CSS-style fill declarations with a # color.
        /// </summary>
        private static string findPrefix = "fill:#";
    }
}
