/*
 * Exports an effect style by passing the effects of its container effect to a new
 * effect-collection helper that shares this helper's piece table and RTF builder.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Drawing;

namespace CYMENEX.IxriVik.Export.Rtf {
	public class RtfEffectStyleExportHelper : RtfShapeExportHelperBase<DrawingEffectStyle> {
		#region Constructors
		public RtfEffectStyleExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder)
			: base(pieceTable, rtfBuilder) {
		}
		#endregion
		public override void Export(DrawingEffectStyle effectStyle) {
			// Only the container effect is exported; no other member of the style is read.
			ProcessContainerEffect(effectStyle.ContainerEffect);
		}
		void ProcessContainerEffect(ContainerEffect containerEffect) {
			RtfDrawingEffectCollectionExportHelper exportHelper = new RtfDrawingEffectCollectionExportHelper(PieceTable, RtfBuilder);
			exportHelper.Export(containerEffect.Effects);
		}
	}
}
