/*
 * Exports a picture run's image to RTF as a JPEG blip by setting the keyword and image format that
 * the bitmap base class uses.
 */
using CYMENEX.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.RichEdit.Core;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.RichEdit.Internal;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Services.Implementation;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Utils.Drawing;

namespace CYMENEX.IxriVik.Export.Rtf {
	public class RtfJpegPictureExporter : RtfBitmapPictureExporter {
		protected override string RtfPictureType { get { return @"\jpegblip"; } }
		/// <summary>
		/// The image format the base class uses to encode the run's picture.
		/// </summary>
		protected override OfficeImageFormat ImageFormat { get { return OfficeImageFormat.Jpg; } }
		protected internal RtfJpegPictureExporter(RtfBuilder rtfBuilder, IPictureContainerRun run)
			: base(rtfBuilder, run) {
		}
	}
}
