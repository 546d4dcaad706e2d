/*
 * Supplies the info, error and warning icons for data validation as bitmaps rendered from SVG
 * images. Each public getter names one SVG image and goes through GetSvgImageCore, and the DXImage
 * variants wrap that same bitmap for drawing code. The result is null when no loading service is
 * given or when the service finds no image of that name.
 */
using CYMENEX.SyvoRia.Services;
using CYMENEX.Utils;
using CYMENEX.Utils.Svg;
using CYMENEX.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Drawing.GdiPlus.Internal;

namespace CYMENEX.SyvoRia.Forms {
	public static class DataValidationImages {
		const string svgInfoImage = "Actions_Info";
		const string svgErrorImage = "Actions_DeleteCircled";
		const string svgWarningImage = "Warning";
		public static DXImage GetSvgErrorDXImage(IExternalImageLoadingService service) {
			return GdiPlusImage.Wrap(GetSvgErrorImage(service));
		}
		public static DXImage GetSvgWarningDXImage(IExternalImageLoadingService service) {
			return GdiPlusImage.Wrap(GetSvgWarningImage(service));
		}
		public static DXImage GetSvgInfoDXImage(IExternalImageLoadingService service) {
			return GdiPlusImage.Wrap(GetSvgInfoImage(service));
		}
		public static System.Drawing.Image GetSvgErrorImage(IExternalImageLoadingService service) {
			return GetSvgImageCore(svgErrorImage, service);
		}
		public static System.Drawing.Image GetSvgWarningImage(IExternalImageLoadingService service) {
			return GetSvgImageCore(svgWarningImage, service);
		}
		public static System.Drawing.Image GetSvgInfoImage(IExternalImageLoadingService service) {
			return GetSvgImageCore(svgInfoImage, service);
		}
		static System.Drawing.Image GetSvgImageCore(string imageName, IExternalImageLoadingService service) {
			SvgImage svgInfo = (service != null) ? service.LoadSvgImage(imageName) : null;
			if (svgInfo == null)
				return null;
			SvgBitmap svgBitmap = new SvgBitmap(svgInfo);
			// The bitmap is scaled by a factor derived from the document model's DPI, so the icon
			// size follows that setting rather than a fixed pixel size.
			return svgBitmap.Render(null, HighDpiUnitCalculator.GetScaleFactor(DocumentModel.Dpi), DefaultBoolean.Default, DefaultBoolean.Default);
		}
	}
}
