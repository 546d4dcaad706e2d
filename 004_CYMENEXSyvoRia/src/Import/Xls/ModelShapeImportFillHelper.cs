/*
 * Turns the fill settings of an imported shape into the Fill of a ShapeProperties object, reading
 * either binary OfficeArt property sets or a VML shape. The two binary entry points first check
 * whether the shape is marked as unfilled. They then take the blip store from the content
 * builder's drawing group and pass the property sets to SetupShapePropertiesCore, which leaves
 * fill creation to BinaryDrawingImportHelper. The form-control variant also reads the geometry
 * flags and sets Automatic or None where the shape should not get a built fill. The VML method
 * chooses Automatic, None or a fill built from the VML fill settings.
 */
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.XtraExport;
using CYMENEX.XtraExport.Xls;
using CYMENEX.Office.Import.OpenXml.Drawings;
using CYMENEX.Office.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Drawing.ArtEffects;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Office.Import.Binary;

namespace CYMENEX.SyvoRia.Import.Xls {
	public static class ModelShapeImportFillHelper {
		public static void SetupShapeProperties(XlsContentBuilder contentBuilder, ShapeProperties properties, OfficeArtProperties artProperties, OfficeArtTertiaryProperties tertiaryArtProperties) {
			if (artProperties == null)
				return;
			// This returns early, keeping the existing fill, only when the fill boolean set is
			// present and either its use flag or its filled flag is off. If that set is absent, a
			// fill is built even though both flags read as off.
			if ((!artProperties.UseFilled || !artProperties.Filled) && artProperties.GetDrawingFillBooleanProperties() != null)
				return;
			// Without a drawing group, the blip container is passed on as null.
			OfficeArtBlipStoreContainer storeContainer = contentBuilder.DrawingGroup != null ? contentBuilder.DrawingGroup.BlipContainer : null;
			SetupShapePropertiesCore(properties, contentBuilder.DocumentModel.StyleSheet.Palette, storeContainer, artProperties, tertiaryArtProperties);
		}
		public static void SetupFormControlFillProperties(XlsContentBuilder contentBuilder, ShapeProperties properties, OfficeArtProperties artProperties, OfficeArtTertiaryProperties tertiaryArtProperties) {
			if (artProperties == null)
				return;
			DrawingGeometryBooleanProperties geometryProperties = artProperties.GetPropertyByType(typeof(DrawingGeometryBooleanProperties)) as DrawingGeometryBooleanProperties;
			// A missing geometry boolean set, or a Fill flag that is unused or false, gives
			// Automatic instead of keeping the previous fill.
			if (geometryProperties == null || !geometryProperties.UseFill || !geometryProperties.Fill)
				properties.Fill = DrawingFill.Automatic;
			else {
				// This is the same unfilled test as in SetupShapeProperties, but here it sets None
				// explicitly instead of returning.
				if ((!artProperties.UseFilled || !artProperties.Filled) && artProperties.GetDrawingFillBooleanProperties() != null)
					properties.Fill = DrawingFill.None;
				else {
					OfficeArtBlipStoreContainer storeContainer = contentBuilder.DrawingGroup != null ? contentBuilder.DrawingGroup.BlipContainer : null;
					SetupShapePropertiesCore(properties, contentBuilder.DocumentModel.StyleSheet.Palette, storeContainer, artProperties, tertiaryArtProperties);
				}
			}
		}		
		static void SetupShapePropertiesCore(ShapeProperties properties, Palette palette, OfficeArtBlipStoreContainer blipContainer, OfficeArtPropertiesBase artProperties, OfficeArtTertiaryProperties tertiaryArtProperties) {
			IDrawingFill fill = BinaryDrawingImportHelper.CreateDrawingFill(properties.DocumentModel, palette, blipContainer, artProperties, tertiaryArtProperties);
			// When the helper returns null, the fill already on the properties is kept.
			if (fill != null)
				properties.Fill = fill;
		}
		public static void SetupDrawingFillFromVmlProperties(ShapeProperties shapeProperties, VmlShape vmlShape) {
			// A path that disallows fill means Automatic. The filled flags are checked only after
			// this test.
			if (!vmlShape.Path.FillOk)
				shapeProperties.Fill = DrawingFill.Automatic;
			else if ((vmlShape.Filled.HasValue && !vmlShape.Filled.Value) || (vmlShape.HasFillProperties && vmlShape.Fill.Filled.HasValue && !vmlShape.Fill.Filled.Value)) 
				shapeProperties.Fill = DrawingFill.None;
			else {
				CYMENEX.Office.Import.OpenXml.VmlDrawingImportHelper.SetupDrawingFill(shapeProperties, vmlShape.Fill, vmlShape.FillColor);
			}
		}
	}
}
