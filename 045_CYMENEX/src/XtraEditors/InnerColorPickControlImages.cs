/*
 * Holds the palette image for the More button in raster and SVG form. Both are read from resources
 * embedded in the assembly that contains InnerColorPickControl when this class is first used.
 */
using System.Reflection;

namespace CYMENEX.XtraEditors {
    internal static class InnerColorPickControlImages {
        public static System.Drawing.Image MoreButtonRasterImage = CYMENEX.Utils.ResourceImageHelperCore.CreateImageFromResources("CYMENEX.XtraEditors.Popups.ColorPickEdit.palette.png", typeof(InnerColorPickControl).Assembly);
        public static CYMENEX.Utils.Svg.SvgBitmap MoreButtonSvgImage = CYMENEX.Utils.Svg.SvgBitmap.Create(CYMENEX.Utils.ResourceImageHelperCore.CreateSvgImageFromResources("CYMENEX.XtraEditors.Images.SVG.ColorPickEditPalette.svg", typeof(InnerColorPickControl).Assembly));
    }
}
