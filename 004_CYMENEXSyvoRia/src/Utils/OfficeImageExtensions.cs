/*
 * Returns the stream behind an Office image's Windows native image, rewound to the start, or null
 * when the image has no such native image.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Utils {
	static class OfficeImageExtensions {
		public static Stream GetImageStream(this OfficeImage image) {
			OfficeImageWin encapsulatedImage = image.EncapsulatedOfficeNativeImage as OfficeImageWin;
			if (encapsulatedImage != null) {
				Stream result = encapsulatedImage.ImageStream;
				// Rewinding lets the caller read the whole image from the beginning.
				if (result != null)
					result.Position = 0;
				return result;
			}
			return null;
		}
	}
}
