/*
 * SVG palette that paints every element in one color. Every color lookup returns the constructor's
 * color whatever default or style name is asked for. Opacity reads as 1 and ignores writes. Clones
 * and equality are based on that single color.
 */
using CYMENEX.Utils.Design;
using System.Drawing;

namespace CYMENEX.XtraSplashScreen
{
    internal class OverlayLoadingColorPalette : ISvgPaletteProvider
    {
        public OverlayLoadingColorPalette(Color color)
        {
            this.color = color;
        }

        public Color Color => color;

        double ISvgPaletteProvider.Opacity
        {
            get { return 1; }
            set { }
        }

        Color ISvgPaletteProvider.GetColor(Color defaultColor)
        {
            return Color;
        }

        Color ISvgPaletteProvider.GetColor(string defaultColor)
        {
            return Color;
        }

        Color ISvgPaletteProvider.GetColorByStyleName(string style, string defaultColor, object tag)
        {
            return Color;
        }

        ISvgPaletteProvider ISvgPaletteProvider.Clone()
        {
            return new OverlayLoadingColorPalette(Color);
        }

        /// <summary>
        /// Only another OverlayLoadingColorPalette with the same color counts as equal. Any other
        /// type, or null, gives false.
        /// </summary>
        bool ISvgPaletteProvider.Equals(ISvgPaletteProvider obj)
        {
            return (obj as OverlayLoadingColorPalette)?.Color.Equals(Color) == true;
        }

        int ISvgPaletteProvider.GetHashCode()
        {
            return Color.GetHashCode();
        }

        private readonly Color color;
    }
}
