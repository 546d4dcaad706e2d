/*
 * Sets a shape's outline from VML stroke data. A shape with no path, or a path that allows
 * stroking, gets outline properties built from its stroke settings, colour and weight when it is
 * stroked. The stroke settings must not explicitly say unstroked. Every other case sets
 * OutlineType to None.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Import;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Utils.Diagnostics;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Import.Xls {
	internal static class ModelShapeImportOutlineHelper {
		public static void SetupOutlineFromVmlProperties(ShapeProperties shapeProperties, VmlShape vmlShape) {
			if (!vmlShape.HasPath || vmlShape.Path.StrokeOk) { 
				// An absent stroke-settings element, or an unset Stroked value in it, does not
				// block the outline. Only an explicit false does.
				if (vmlShape.Stroked && (!vmlShape.HasStrokeSettings || !vmlShape.StrokeSettings.Stroked.HasValue || vmlShape.StrokeSettings.Stroked.Value))
					CYMENEX.Office.Import.OpenXml.VmlDrawingImportHelper.SetupOutlineProperties(shapeProperties, vmlShape.StrokeSettings, vmlShape.StrokeColor, vmlShape.StrokeWeight, false);
				else
					shapeProperties.OutlineType = OutlineType.None;
			}
			else
				shapeProperties.OutlineType = OutlineType.None;
		}
	}
}
