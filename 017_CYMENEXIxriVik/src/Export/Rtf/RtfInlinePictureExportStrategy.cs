/*
 * Wraps each picture, shape or non-shape, in its own RTF group: the prefix opens a group and
 * writes the matching RtfExportSR command, the postfix closes it, so the two must be called in
 * pairs.
 */
namespace CYMENEX.IxriVik.Export.Rtf {
	#region RtfInlinePictureExportStrategy
	public class RtfInlinePictureExportStrategy : RtfPictureExportStrategy {
		protected override void ExportShapePicturePrefix(RtfBuilder rtfBuilder) {
			rtfBuilder.OpenGroup();
			rtfBuilder.WriteCommand(RtfExportSR.ShapePicture);
		}
		protected override void ExportShapePicturePostfix(RtfBuilder rtfBuilder) {
			rtfBuilder.CloseGroup();
		}
		protected override void ExportNonShapePicturePrefix(RtfBuilder rtfBuilder) {
			rtfBuilder.OpenGroup();
			rtfBuilder.WriteCommand(RtfExportSR.NonShapePicture);
		}
		protected override void ExportNonShapePicturePostfix(RtfBuilder rtfBuilder) {
			rtfBuilder.CloseGroup();
		}
	}
	#endregion
}
