/*
 * Writes shadow effects into a shape's art properties through the binary drawing helper, skipping
 * shapes that have no art properties.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Export.Binary;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xls;

namespace CYMENEX.SyvoRia.Export.Xls;

static class ShadowPropertiesExportHelper {
	public static void CreateShadowProperties(DrawingEffectCollection drawingEffects, OfficeArtShapeContainer shape) {
		OfficeArtProperties artProperties = shape.ArtProperties;
		if (artProperties == null)
			return;

		BinaryDrawingExportHelper.CreateShadowProperties(drawingEffects, shape);
	}
}
