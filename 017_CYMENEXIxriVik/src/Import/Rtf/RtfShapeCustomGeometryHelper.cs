/*
 * Rebuilds a custom shape geometry from RTF shape properties. ApplyProperties collects limo
 * values, vertices, connection sites and their directions, segment info, geometry bounds and
 * adjust values into one untyped list. It then passes the list, the transform's width and height,
 * and the shape type to ModelShapePathImportHelper.SetupShapeGeometry. The array, bound and adjust
 * steps add an object only when their keyword is present and parses, and entries appear in the
 * same order as the calls.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.Binary;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Export.Rtf;
using System;
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Import.Rtf {
	class RtfShapeCustomGeometryHelper : RtfBoundsPropertyHelperBase<ShapeProperties> {
		public RtfShapeCustomGeometryHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(ShapeProperties shapeProperties) {
			// The transform's Cx and Cy are used only as the extent passed to SetupShapeGeometry.
			Transform2D transform2D = GetShapeTransform2D();
			List<object> officeProperties = new List<object>();
			ProcessLimos(officeProperties);
			ProcessVerticies(officeProperties);
			ProcessConnectionSites(officeProperties);
			ProcessConnectionSitesDir(officeProperties);
			ProcessSegmentInfo(officeProperties);
			ProcessGeo(officeProperties);
			ProcessAdjustValues(shapeProperties, officeProperties);
			// A missing shape type becomes 0.
			int shapeType = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.ShapeType).GetValueOrDefault();
			ModelShapePathImportHelper.SetupShapeGeometry(shapeProperties, officeProperties, transform2D.Cx, transform2D.Cy, shapeType);
		}
		void ProcessAdjustValues(ShapeProperties shapeProperties, List<object> officeProperties) {
			// There are ten slots. Slot 0 reads the plain AdjustValue keyword, and slots 1 to 9
			// read the formatted keyword with numbers 2 to 10; for example, i = 1 formats with 2.
			int?[] adjusts = new int?[10];
			adjusts[0] = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.AdjustValue);
			for (int i = 1; i < 10; i++) {
				string keyWord = string.Format(RtfDrawingKeywords.AdjustFormatStringValue, i + 1);
				adjusts[i] = ShapePropertiesInfo.GetNullableIntProperty(keyWord);
			}
			for (int i = 0; i < adjusts.Length; i++) {
				if (adjusts[i].HasValue) {
					// The factory is keyed by slot index, and a null result drops that value.
					// Because missing values leave no entry either, the list holds only the
					// adjustments actually present.
					DrawingGeometryAdjustValue adjustValue = DrawingGeometryAdjustValueFactory.CreateAdjustValue(i);
					if (adjustValue != null) {
						adjustValue.Value = adjusts[i].Value;
						officeProperties.Add(adjustValue);
					}
				}
			}
		}
		void ProcessLimos(List<object> officeProperties) {
			// The X and Y limo values are stored as separate objects, each set through its own
			// keyword.
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.XLimo,
														 value => officeProperties.Add(new RtfDrawingGeometryLimoX(value)));
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.YLimo,
														 value => officeProperties.Add(new RtfDrawingGeometryLimoY(value)));
		}
		void ProcessVerticies(List<object> officeProperties) {
			// An empty or absent string and a string that fails pair parsing both leave the list
			// unchanged.
			string coordinateListData = ShapePropertiesInfo.GetPropertyOrNull<string>(RtfDrawingKeywords.Verticies);
			if (string.IsNullOrEmpty(coordinateListData))
				return;
			List<Tuple<int, int>> parsedValues;
			if (!TryGetValuePairsFromArrayString(coordinateListData, out parsedValues))
				return;
			RtfDrawingGeometryVerticies geometryProperty = new RtfDrawingGeometryVerticies(parsedValues);
			officeProperties.Add(geometryProperty);
		}
		void ProcessConnectionSites(List<object> officeProperties) {
			string coordinateListData = ShapePropertiesInfo.GetPropertyOrNull<string>(RtfDrawingKeywords.ConnectionSites);
			if (string.IsNullOrEmpty(coordinateListData))
				return;
			List<Tuple<int, int>> parsedValues;
			if (!TryGetValuePairsFromArrayString(coordinateListData, out parsedValues))
				return;
			RtfDrawingGeometryConnectionSites geometryProperty = new RtfDrawingGeometryConnectionSites(parsedValues);
			officeProperties.Add(geometryProperty);
		}
		void ProcessConnectionSitesDir(List<object> officeProperties) {
			// Directions and segment info are flat integer arrays, so they are parsed by
			// TryGetValuesFromArrayString rather than the pair parser used for vertices and
			// connection sites.
			string arrayData = ShapePropertiesInfo.GetPropertyOrNull<string>(RtfDrawingKeywords.ConnectionSitesDir);
			if (string.IsNullOrEmpty(arrayData))
				return;
			List<int> parsedValues;
			if (!TryGetValuesFromArrayString(arrayData, out parsedValues))
				return;
			RtfDrawingGeometryConnectionSitesDir geometryProperty = new RtfDrawingGeometryConnectionSitesDir(parsedValues);
			officeProperties.Add(geometryProperty);
		}
		void ProcessSegmentInfo(List<object> officeProperties) {
			string arrayData = ShapePropertiesInfo.GetPropertyOrNull<string>(RtfDrawingKeywords.SegmentInfo);
			if (string.IsNullOrEmpty(arrayData))
				return;
			List<int> parsedValues;
			if (!TryGetValuesFromArrayString(arrayData, out parsedValues))
				return;
			RtfDrawingGeometrySegmentInfo geometryProperty = new RtfDrawingGeometrySegmentInfo(parsedValues);
			officeProperties.Add(geometryProperty);
		}
		void ProcessGeo(List<object> officeProperties) {
			// Each bound is added independently, so a shape may carry any subset of left, right,
			// top and bottom.
			int? geoLeft = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.GeoLeft);
			if (geoLeft.HasValue)
				officeProperties.Add(new DrawingGeometryLeft() { Value = geoLeft.Value });
			int? geoRight = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.GeoRight);
			if (geoRight.HasValue)
				officeProperties.Add(new DrawingGeometryRight() { Value = geoRight.Value });
			int? geoTop = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.GeoTop);
			if (geoTop.HasValue)
				officeProperties.Add(new DrawingGeometryTop() { Value = geoTop.Value });
			int? geoBottom = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.GeoBottom);
			if (geoBottom.HasValue)
				officeProperties.Add(new DrawingGeometryBottom() { Value = geoBottom.Value });
		}
	}
}
