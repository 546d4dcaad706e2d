/*
 * Quality choice for rendering SVG images: default, favor speed, or favor quality.
 */
using System.Drawing.Drawing2D;

namespace CYMENEX.Utils.Svg {
    public enum SvgImageRenderingMode {
        Default,
        HighSpeed,
        HighQuality
    }

}
