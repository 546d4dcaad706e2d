/*
 * Allows exporting an image's raw stream only when the service supports image streams and the
 * format is JPEG.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Services;

namespace CYMENEX.SyvoRia.Utils {
	static class ShapeImageServiceExtensions {
		public static bool AllowedToExportImageStream(this IShapeImageService shapeImageService, OfficeImageFormat officeImageFormat) {
			return (shapeImageService.SupportsImageStream) && (officeImageFormat == OfficeImageFormat.Jpeg);
		}
	}
}
