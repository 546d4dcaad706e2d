/*
 * Converts an image's pixel size into document layout units, scaled by the ratio of screen DPI to
 * the image's own DPI, and finds the image behind a text run. Every image-typed overload passes
 * its resolution and pixel size to the float-DPI overload.
 */
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Native;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Layout {
	internal class ImageHelper {
		/// <summary>
		/// Example: with a screen DPI of 96 and an image DPI of 192, the scale is 0.5, so a
		/// 200-pixel width becomes half the layout-unit value of 200 pixels. The int casts truncate
		/// toward zero.
		/// </summary>
		public static Size GetImageActualSize(float dpiX, float dpiY, int width, int height, DocumentLayoutUnitConverter converter) {
			float imageScaleX = ((DpiSupport)converter).ScreenDpiX / dpiX;
			float imageScaleY = ((DpiSupport)converter).ScreenDpiY / dpiY;
			int actualWidth = (int)(converter.PixelsToLayoutUnits(width) * imageScaleX);
			int actualHeight = (int)(converter.PixelsToLayoutUnits(height) * imageScaleY);
			return new Size(actualWidth, actualHeight);
		}
		public static Size GetImageActualSize(OfficeImage image, DocumentLayoutUnitConverter converter) {
			return GetImageActualSize(image.DXImage, converter);
		}
		public static Size GetImageActualSize(DXImage image, DocumentLayoutUnitConverter converter) {
			return GetImageActualSize(image.HorizontalResolution, image.VerticalResolution, image.Width, image.Height, converter);
		}
		public static Size GetImageActualSize(Image image, DocumentLayoutUnitConverter converter) {
			return GetImageActualSize(image.HorizontalResolution, image.VerticalResolution, image.Width, image.Height, converter);
		}
		/// <summary>
		/// Other run types, including runs that do carry pictures in some other form, give null.
		/// </summary>
		public static OfficeImage GetImage(TextRunBase run) {
			InlinePictureRun inlinePictureRun = run as InlinePictureRun;
			if (inlinePictureRun != null)
				return inlinePictureRun.Image;
			DrawingObjectContainerRun containerRun = run as DrawingObjectContainerRun;
			if (containerRun != null)
				return new DrawingObjectPropertiesAccessor(containerRun.DrawingObject).Image;
			return null;
		}
	}
}
