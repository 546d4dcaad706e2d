/*
 * Applies imported RTF effect properties to a DrawingEffectStyle. It hands the style's
 * ContainerEffect to a new RtfContainerEffectHelper built from the same importer and
 * ShapePropertiesInfo, so any effect produced is the shadow that helper reads.
 */
using CYMENEX.Office.Drawing;

namespace CYMENEX.IxriVik.Import.Rtf {
	class RtfEffectStyleHelper : RtfPropertyImportHelperBase<DrawingEffectStyle> {
		public RtfEffectStyleHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo) : base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(DrawingEffectStyle effectStyle) {
			ProcessContainerEffect(effectStyle.ContainerEffect);
		}
		void ProcessContainerEffect(ContainerEffect containerEffect) {
			RtfContainerEffectHelper helper = new RtfContainerEffectHelper(Importer, ShapePropertiesInfo);
			helper.ApplyProperties(containerEffect);
		}
	}
}
