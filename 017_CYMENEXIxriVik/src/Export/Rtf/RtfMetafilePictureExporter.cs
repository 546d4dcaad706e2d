/*
 * Sizes metafile pictures from the run's original picture size: the picture size in hundredths of
 * a millimetre, the desired size in twips, and the scale as a percentage.
 */
using System.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Export.Rtf {
	#region RtfMetafilePictureExporter (abstract class)
	public abstract class RtfMetafilePictureExporter : RtfPictureExporter {
		protected RtfMetafilePictureExporter(RtfBuilder rtfBuilder, IPictureContainerRun run)
			: base(rtfBuilder, run) {
		}
		protected override Size GetPictureSize() {
			return UnitConverter.ModelUnitsToHundredthsOfMillimeter(Run.PictureContent.OriginalSize);
		}
		protected override Size GetDesiredPictureSize() {
			return UnitConverter.ModelUnitsToTwips(Run.PictureContent.OriginalSize);
		}
		protected override SizeF GetPictureScale() {
			SizeF scale = ScalableObjectUtils.CalculateRunScale(Run);
			// CalculateRunScale returns a factor, which is multiplied by 100 into a percentage,
			// e.g. 0.5 by 1.25 becomes 50 by 125.
			return new SizeF(scale.Width * 100.0f, scale.Height * 100.0f);
		}
	}
	#endregion
}
