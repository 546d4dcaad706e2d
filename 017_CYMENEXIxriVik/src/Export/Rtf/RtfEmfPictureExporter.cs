/*
 * Exports a picture run's image to RTF as an EMF blip. The base class drives the export; this
 * subclass supplies the \emfblip keyword and the image bytes.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using CYMENEX.Drawing;
using CYMENEX.Office.Utils.Internal;
using CYMENEX.RichEdit.Core;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.RichEdit.Internal;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Services.Implementation;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Utils.Drawing;

namespace CYMENEX.IxriVik.Export.Rtf {
	public class RtfEmfPictureExporter : RtfMetafilePictureExporter {
		protected internal RtfEmfPictureExporter(RtfBuilder rtfBuilder, IPictureContainerRun run)
			: base(rtfBuilder, run) {
		}
		protected override string RtfPictureType { get { return @"\emfblip"; } }
		/// <summary>
		/// Returns the run's image encoded in EMF format through the shared office image helper.
		/// </summary>
		protected internal override Stream GetImageBytesStream() {
			return InternalOfficeImageHelper.GetImageBytesStream(this.Image, Office.Utils.OfficeImageFormat.Emf);
		}
	}
}
