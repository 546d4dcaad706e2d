/*
 * Turns the fill settings in a binary drawing's property tables into a fill on a model
 * ShapeProperties object. Both public entry points first decide whether the shape is filled. They
 * then delegate to one core that builds the fill from the palette, the blip store and the primary
 * and tertiary property sets. The form-control path can also set Automatic or None directly.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	using CYMENEX.Drawing;
	using CYMENEX.Office;
	using CYMENEX.Office.Drawing;
	using CYMENEX.Office.Import.Binary;
	using CYMENEX.Office.Import.OpenXml;
	using CYMENEX.Office.Model;
	using CYMENEX.Office.Services;
	using CYMENEX.Office.Utils;
	public static class ModelShapeImportFillHelper {
		#region SetupShapeProperties
		public static void SetupShapeProperties(OfficeArtBlipStoreContainer blipContainer, Palette palette, ShapeProperties properties, OfficeArtProperties artProperties, OfficeArtTertiaryProperties tertiaryArtProperties, bool defaultFilled) {
			// The fill-style boolean block is looked up by type; when it is absent, defaultFilled
			// decides.
			if (UseFilled(OfficeArtPropertiesHelper.GetPropertyByType(artProperties, typeof(DrawingFillStyleBooleanProperties)) as DrawingFillStyleBooleanProperties, defaultFilled))
				SetupShapePropertiesCore(properties, palette, blipContainer, artProperties, tertiaryArtProperties);
		}
		/// <summary>
		/// Filled only when both flags are set; for example, UseFilled true with Filled false gives
		/// false, and the fill is left untouched.
		/// </summary>
		static bool UseFilled(DrawingFillStyleBooleanProperties properties, bool defaultFilled) {
			if (properties == null)
				return defaultFilled;
			return properties.UseFilled && properties.Filled;
		}
		public static void SetupFormControlFillProperties(OfficeArtBlipStoreContainer blipContainer, Palette palette, ShapeProperties properties, OfficeArtProperties artProperties, OfficeArtTertiaryProperties tertiaryArtProperties) {
			if (artProperties == null)
				return;
			DrawingGeometryBooleanProperties geometryProperties = (DrawingGeometryBooleanProperties)OfficeArtPropertiesHelper.GetPropertyByType(artProperties, typeof(DrawingGeometryBooleanProperties));
			// Order matters: a missing or disabled geometry fill flag yields Automatic before the
			// fill-style flags are looked at.
			if (geometryProperties == null || !geometryProperties.UseFill || !geometryProperties.Fill)
				properties.Fill = DrawingFill.Automatic;
			else if ((!artProperties.UseFilled || !artProperties.Filled) && OfficeArtPropertiesHelper.GetPropertyByType(artProperties, typeof(DrawingFillStyleBooleanProperties)) as DrawingFillStyleBooleanProperties != null)
				properties.Fill = DrawingFill.None;
			else {
				SetupShapePropertiesCore(properties, palette, blipContainer, artProperties, tertiaryArtProperties);
			}
		}
		static void SetupShapePropertiesCore(ShapeProperties properties, Palette palette, OfficeArtBlipStoreContainer blipContainer, OfficeArtPropertiesBase artProperties, OfficeArtTertiaryProperties tertiaryArtProperties) {
			IDrawingFill fill = BinaryDrawingImportHelper.CreateDrawingFill(properties.DocumentModel, palette, blipContainer, artProperties, tertiaryArtProperties);
			// Only a non-null result replaces the fill, so when no fill can be built the shape
			// keeps its current fill.
			if (fill != null)
				properties.Fill = fill;
		}
		#endregion
	}
}
