/*
 * Builds an image list and an item image rectangle for image combo boxes, both starting from a
 * 16-pixel square scaled by a DPI factor.
 */
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.DPI;
using System.Drawing;
using System.Windows.Forms;
namespace CYMENEX.XtraScheduler.Native {
    public static class RepositoryImageComboBoxFillHelperBase {
        const int size = 16;
        public static ImageList CreateSmallImageList(ScaleHelper scaleDPI) {
            // With no scale helper, or with the no-scale one, the default DPI factor applies;
            // otherwise only the horizontal factor is used.
            float scaleFactor = scaleDPI == null || scaleDPI == ScaleHelper.NoScale ? DpiProvider.Default.DpiScaleFactor : scaleDPI.ScaleFactorHorz;
            return new ImageList {
                ColorDepth = ColorDepth.Depth24Bit,
                ImageSize = ScaleUtils.ScaleSize(new Size(size, size), scaleFactor),
                TransparentColor = Color.Transparent
            };
        }
        public static Rectangle CreateItemImageRectangle(ScaleHelper scaleDPI) {
            float scaleFactor = scaleDPI == null || scaleDPI == ScaleHelper.NoScale ? DpiProvider.Default.DpiScaleFactor : scaleDPI.ScaleFactorHorz;
            // The single factor is applied to both width and height, so the rectangle stays square
            // and at the origin.
            return ScaleUtils.ScaleRectangle(new Rectangle(0, 0, size, size), new SizeF(scaleFactor, scaleFactor));
        }
    }
}
