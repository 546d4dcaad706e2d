/*
 * Writes a custom shape's geometry as a VML path: coordsize from the shape size in twips, and a
 * path attribute built from the binary custom-geometry properties. ProcessPath walks the segment
 * list and consumes the vertex array in step, emitting m, c, l, x and e commands. Shapes that are
 * not custom get no attributes from ExportPathAttributes.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Export.Binary;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Export.OpenXml;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Collections.Generic;
using System.Text;

namespace CYMENEX.IxriVik.Export.WordML {
	#region PathExporter
	public class PathExporter : TagExporterBase {
		public PathExporter(WordProcessingMLBaseExporter exporter)
			: base(exporter) {
		}
		protected override string RootTag { get { return "path"; } }
		public void ExportPathAttributes(ShapeProperties shapeProperties, SizeF size) {
			if (shapeProperties.ShapeType != OfficeShapeType.Custom)
				return;
			ProcessCoordSize(size);
			ProcessPath(shapeProperties);
		}
		public void ExportPathTag(ShapeProperties shapeProperties) {
			try {
			}
			finally {
				EnsureTagClosed();
			}
		}
		void ProcessCoordSize(SizeF size) {
			Exporter.WriteAttributeString("coordsize", string.Format(CultureInfo.InvariantCulture, "{0},{1}", UnitConverter.ModelUnitsToTwipsF(size.Width), UnitConverter.ModelUnitsToTwipsF(size.Height)));
		}
		void ProcessPath(ShapeProperties shapeProperties) {
			List<IOfficeDrawingProperty> properties = new List<IOfficeDrawingProperty>();
			// Builds the binary custom-geometry properties into a local list, from which vertex
			// points and segment descriptors are pulled as two sequences consumed together.
			BinaryDrawingExportHelper.CreateCustomGeometryProperties(shapeProperties, shapeProperties.Transform2D.Cy, shapeProperties.Transform2D.Cx, properties);
			DrawingGeometryPoint[] points = OfficeArtPropertiesHelper.GetArrayOfElements<DrawingGeometryPoint,
					   DrawingGeometryVertices>(properties);
			MsoPathInfo[] pathInfo = OfficeArtPropertiesHelper.GetArrayOfElements<MsoPathInfo,
				DrawingGeometrySegmentInfo>(properties);
			StringBuilder pathBuilder = new StringBuilder();
			int currentPointIndex = 0;
			MsoPathType? previousType = null;
			// Example: Moveto, a Lineto with 2 segments, Close and End over the points (0,0),
			// (100,0) and (100,50) give "m0,0l100,,100,50xe". Zeros after the moveto vanish
			// through GetPathValue.
			for (int i = 0; i < pathInfo.Length; i++) {
				switch (pathInfo[i].PathType) {
					case MsoPathType.Moveto:
						// If the segments need more points than exist, the method returns without
						// writing the path attribute at all.
						if (currentPointIndex >= points.Length) {
							Debug.Assert(false);
							return;
						}
						pathBuilder.Append($"m{points[currentPointIndex].X.Value},{points[currentPointIndex].Y.Value}");
						currentPointIndex++;
						break;
					case MsoPathType.Curveto:
						// Consecutive curves share one 'c'. Each segment consumes three points,
						// and every coordinate pair ends with a comma, which a following End
						// removes.
						if (previousType != MsoPathType.Curveto)
							pathBuilder.Append('c');
						for (int j = 0; j < pathInfo[i].Segments * 3; j++) {
							if (currentPointIndex >= points.Length) {
								Debug.Assert(false);
								return;
							}
							pathBuilder.Append(GetPathValue(points[currentPointIndex].X.Value) + "," + GetPathValue(points[currentPointIndex].Y.Value) + ",");
							currentPointIndex++;
						}
						break;
					case MsoPathType.Lineto:
						// A repeated Lineto continues the previous command with a comma instead of
						// starting a new 'l'.
						if (previousType != MsoPathType.Lineto)
							pathBuilder.Append('l');
						else
							pathBuilder.Append(',');
						for (int j = 0; j < pathInfo[i].Segments; j++) {
							if (currentPointIndex >= points.Length) {
								Debug.Assert(false);
								return;
							}
							pathBuilder.Append((j > 0 ? "," : "") + GetPathValue(points[currentPointIndex].X.Value) + "," + GetPathValue(points[currentPointIndex].Y.Value));
							currentPointIndex++;
						}
						break;
					case MsoPathType.Close:
						pathBuilder.Append('x');
						break;
					case MsoPathType.End:
						if (pathBuilder.Length > 0 && pathBuilder[pathBuilder.Length - 1] == ',')
							pathBuilder.Remove(pathBuilder.Length - 1, 1);
						pathBuilder.Append('e');
						break;
					default:
						Debug.Assert(false);
						break;
				}
				previousType = pathInfo[i].PathType;
			}
			Exporter.WriteAttributeString("path", pathBuilder.ToString());
		}
		/// <summary>
		/// Zero coordinates become an empty string, so "0,50" is written ",50". Moveto points
		/// bypass this and keep their zeros.
		/// </summary>
		string GetPathValue(int value) {
			if (value == 0)
				return "";
			else
				return value.ToString(CultureInfo.InvariantCulture);
		}
		protected override void WriteRootTag() {
			Exporter.WriteVMLStartElement(RootTag);
		}
	}
	#endregion
}
