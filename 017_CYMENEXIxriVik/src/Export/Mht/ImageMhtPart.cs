/*
 * Encodes an image as base64 text lines for an MHT part, using PNG when the image's own format has
 * no content type.
 */
using System;
using System.IO;
using CYMENEX.Utils;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Export.Mht {
	#region ImageMhtPart
	public class ImageMhtPart : MhtPart {
		readonly OfficeImage image;
		public ImageMhtPart(OfficeImage image) {
			Guard.ArgumentNotNull(image, "image");
			this.image = image;
		}
		public override void WriteContent(TextWriter writer) {
			OfficeImageFormat imageFormat = image.RawFormat;
			string contentType = OfficeImage.GetContentType(imageFormat);
			if (String.IsNullOrEmpty(contentType))
				imageFormat = OfficeImageFormat.Png;
			// Each full 60-byte chunk encodes to exactly 80 base64 characters, giving one
			// fixed-width line.
			byte[] bytes = new byte[60];
			Stream imageStream = image.GetImageBytesStreamSafe(imageFormat);
			for(;;) {
				int count = imageStream.Read(bytes, 0, bytes.Length);
				writer.WriteLine(Convert.ToBase64String(bytes, 0, count));
				// A short read ends the loop, so when the length is a multiple of 60 the final
				// pass writes an empty line.
				if(count < bytes.Length)
					break;
			}
		}
	}
	#endregion
}
