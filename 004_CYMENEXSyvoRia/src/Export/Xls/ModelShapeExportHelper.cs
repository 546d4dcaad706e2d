/*
 * Forwards spreadsheet shape export requests for custom geometry, adjust values and WordArt adjust
 * values to the shared binary drawing helper, which writes them into the given
 * OfficeArtProperties.
 */
using CYMENEX.Office.Export.Binary;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Export.Xls
{
	class ModelShapeExportHelper
	{
		public static void CreateCustomGeometryProperties(ModelShapeBase modelShape, OfficeArtProperties artProperties) {
			BinaryDrawingExportHelper.CreateCustomGeometryProperties(modelShape, artProperties);
		}

		public static void CreateAdjustValues(ModelShapeBase modelShape, OfficeArtProperties artProperties) {
			BinaryDrawingExportHelper.CreateAdjustValues(modelShape, artProperties);
		}

		public static void CreateWordArtAdjustValues(ModelShape modelShape, OfficeArtProperties artProperties) {
			// The WordArt warp preset and its adjust values are read from the text body
			// properties, so TextProperties and its BodyProperties must be non-null here.
			var textProperties = modelShape.TextProperties.BodyProperties;
			BinaryDrawingExportHelper.CreateWordArtAdjustValues(modelShape, textProperties.PresetTextWarp, textProperties.PresetAdjustValues, artProperties);
		}
	}
}
