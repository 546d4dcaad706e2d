/*
 * Supplies the image bytes, natural size, target size and scale that the RTF picture exporter base
 * needs for bitmap pictures, with each subclass choosing the encoding through ImageFormat.
 */
using System.Drawing;
using System.Drawing.Imaging;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Office.Utils;
using System.IO;

namespace CYMENEX.IxriVik.Export.Rtf {
	#region RtfBitmapPictureExporter
	public abstract class RtfBitmapPictureExporter : RtfPictureExporter {
		/// <summary>
		/// Format the image bytes are encoded in when the stream is produced.
		/// </summary>
		protected abstract OfficeImageFormat ImageFormat { get; }
		protected RtfBitmapPictureExporter(RtfBuilder rtfBuilder, IPictureContainerRun run)
			: base(rtfBuilder, run) {
		}
		protected internal override System.IO.Stream GetImageBytesStream() {
			return this.Image.GetImageBytesStreamSafe(ImageFormat);
		}
		protected override Size GetPictureSize() {
			// Natural size is reported in hundredths of a millimetre, while the desired size below
			// is in twips.
			return this.Image.SizeInHundredthsOfMillimeter;
		}
		protected override Size GetDesiredPictureSize() {
			return this.Image.SizeInTwips;
		}
		protected override SizeF GetPictureScale() {
			SizeF scale = ScalableObjectUtils.CalculateRunScale(Run);
			// Multiplies the run's scale by 100, turning a factor such as 0.5 into 50.
			return new SizeF(scale.Width * 100, scale.Height * 100);
		}
	}
	#endregion
}
