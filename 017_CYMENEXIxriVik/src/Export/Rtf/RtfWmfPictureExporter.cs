/*
 * Exports a run's picture to RTF as a Windows metafile. It supplies the \wmetafile8 picture-type
 * keyword and converts the image to WMF bytes, leaving the rest of the writing to the base
 * metafile exporter.
 */
using System.Drawing.Imaging;
using System.IO;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Imaging;
using CYMENEX.Office.Utils.Internal;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Export.Rtf {
	public class RtfWmfPictureExporter : RtfMetafilePictureExporter {
		public RtfWmfPictureExporter(RtfBuilder rtfBuilder, IPictureContainerRun run)
			: base(rtfBuilder, run) {
		}
		protected override string RtfPictureType { get { return "\\wmetafile8"; } }
		protected internal override Stream GetImageBytesStream() {
			return InternalOfficeImageHelper.GetImageBytesStream(Image, Office.Utils.OfficeImageFormat.Wmf);
		}
	}
}
