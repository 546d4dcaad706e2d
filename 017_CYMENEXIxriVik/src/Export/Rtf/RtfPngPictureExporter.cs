/*
 * Marks a bitmap picture as PNG: RtfPictureType supplies the \pngblip control word and ImageFormat
 * selects OfficeImageFormat.Png, with all other behaviour inherited.
 */
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.Rtf {
	public class RtfPngPictureExporter : RtfBitmapPictureExporter {
		protected override string RtfPictureType { get { return "\\pngblip"; } }
		protected override OfficeImageFormat ImageFormat { get { return OfficeImageFormat.Png; } }
   protected internal RtfPngPictureExporter(RtfBuilder rtfBuilder, IPictureContainerRun run)
			: base(rtfBuilder, run) {
		}
	}
}
