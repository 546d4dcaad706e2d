/*
 * Reads a VML polyline: the comma-separated points attribute becomes a list of model-unit points,
 * whose bounding box sets the shape's size and offset and whose order becomes a custom geometry
 * path. VMLPolylineDestination plugs the polyline shape and its attribute helper into the line
 * destination's import flow, and the helper's cast to WordVMLPolyline holds because
 * CreateVMLShapeCore builds that type. GetSize, GetOffset and SetupCustomGeometry reflect the
 * parsed points only after ProcessAttributes has run ProcessPoints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;
using System.Drawing;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Import.OpenXml;

namespace CYMENEX.IxriVik.Import.OpenXml
{
	public class WordVMLPolyline : WordVMLShape
	{
		List<PointF> points;

		public WordVMLPolyline(DocumentModel documentModel)
			: base(documentModel)
		{
			this.points = new List<PointF>() { new PointF(0, 0), new PointF(10, 10) };
		}

		public List<PointF> Points { get { return this.points; } }
		public float Cx { get; private set; }
		public float Cy { get; private set; }

		public float OffsetX { get; private set; }
		public float OffsetY { get; private set; }

		/// <summary>
		/// Keeps the list and derives its bounding box: for (5,10) and (25,40), OffsetX is 5, Cx is
		/// 20, OffsetY is 10 and Cy is 30. A null list or one with fewer than two points asserts in
		/// debug builds and leaves the previous points and bounds unchanged.
		/// </summary>
		public void SetPoints(List<PointF> points) {
			if (points == null || points.Count() < 2) {
				System.Diagnostics.Debug.Assert(false);
				return;
			}

			this.points = points;
			this.OffsetX = points.Min(point => point.X);
			this.Cx = points.Max(point => point.X) - this.OffsetX;

			this.OffsetY = points.Min(point => point.Y);
			this.Cy = points.Max(point => point.Y) - this.OffsetY;
		}
	}

	public class VMLPolylineAttributeImportHelper : VMLAttributeImportHelper
	{
		public VMLPolylineAttributeImportHelper(WordVMLShape vmlShape, DrawingObjectContainerProperties containerProperties, NonVisualDrawingObjectProperties nonVisualDrawingProperties, VmlShapeTypeTable shapeTypeTable, ShapePreset predefinedPreset)
			: base(vmlShape, containerProperties, nonVisualDrawingProperties, shapeTypeTable, predefinedPreset)
		{
		}

		protected WordVMLPolyline VmlShape { get { return (WordVMLPolyline)base.VmlShape; } }

		public override System.Drawing.SizeF GetSize() {
			return new System.Drawing.SizeF(VmlShape.Cx, VmlShape.Cy);
		}

		public override System.Drawing.PointF GetOffset() {
			return new System.Drawing.PointF(VmlShape.OffsetX, VmlShape.OffsetY);
		}

		public override void ProcessAttributes(WordProcessingMLBaseImporter importer, XmlReader reader)
		{
			base.ProcessAttributes(importer, reader);
			ProcessPoints(importer, reader);
		}

		/// <summary>
		/// The transform takes the shape's coordinate size and origin, while the path's width and
		/// height are the rounded point spans. The path moves to the first point and draws a line
		/// to each later one; Points[0] exists because the shape always holds at least two points.
		/// </summary>
		protected override void SetupCustomGeometry(ShapeProperties shapeProperties) {
			Transform2D transform2D = shapeProperties.Transform2D;
			transform2D.SetCxCore(VmlShape.CoordSize.X);
			transform2D.SetCyCore(VmlShape.CoordSize.Y);
			transform2D.SetOffsetXCore(VmlShape.CoordOrigin.X);
			transform2D.SetOffsetYCore(VmlShape.CoordOrigin.Y);

			ModelShapePath path = new ModelShapePath(PieceTable);
			path.Width = GetRoundedValue(VmlShape.Cx);
			path.Height = GetRoundedValue(VmlShape.Cy);

			PathMove pathMove = CreatePathMove(VmlShape.Points[0]);
			path.Instructions.Add(pathMove);
			for (int i = 1; i < VmlShape.Points.Count; i++) {
				PathLine pathLine = CreatePathLine(VmlShape.Points[i]);
				path.Instructions.Add(pathLine);
			}

			shapeProperties.CustomGeometry.Paths.Add(path);
		}

		PathMove CreatePathMove(PointF source)
		{
			PointF correctedPoint = GetActualPointF(source);
			return new PathMove(correctedPoint.X, correctedPoint.Y);
		}

		PathLine CreatePathLine(PointF source)
		{
			PointF correctedPoint = GetActualPointF(source);
			return new PathLine(correctedPoint.X, correctedPoint.Y);
		}

		/// <summary>
		/// Shifts a point by the bounding-box offset so the path starts at zero: with OffsetX 5 and
		/// OffsetY 10, (25,40) becomes (20,30).
		/// </summary>
		PointF GetActualPointF(PointF source)
		{
			float x = source.X - VmlShape.OffsetX;
			float y = source.Y - VmlShape.OffsetY;

			return new PointF(x, y);
		}

		/// <summary>
		/// Math.Round rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
		/// </summary>
		long GetRoundedValue(float value)
		{
			return (long)Math.Round(value);
		}

		/// <summary>
		/// Values alternate x and y and are each converted to model units. A missing or empty
		/// attribute leaves the points untouched, and a trailing odd value gets y 0, so five values
		/// yield three points.
		/// </summary>
		void ProcessPoints(WordProcessingMLBaseImporter importer, XmlReader reader)
		{
			string strPoints = importer.ReadAttribute(reader, "points");
			if (string.IsNullOrEmpty(strPoints))
				return;
			List<PointF> points = new List<PointF>();
			string[] strValues = strPoints.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

			VmlUnitConverter conveter = new VmlUnitConverter(importer.DocumentModel.UnitConverter);
			int count = strValues.Length;
			for (int i = 0; i < count; i = i + 2) {
				int x = conveter.ToModelUnits(new DXVmlUnit(strValues[i]));
				int y = (i + 1 < count) ? conveter.ToModelUnits(new DXVmlUnit(strValues[i + 1])) : 0;
				points.Add(new PointF(x, y));
			}

			VmlShape.SetPoints(points);
		}
	}

	public class VMLPolylineDestination : VMLLineDestination
	{
		public VMLPolylineDestination(WordProcessingMLBaseImporter importer, VMLContainerDestinationBase vmlContainerDestinationBase)
			: base(importer, vmlContainerDestinationBase)
		{
		}

		protected override ShapePreset ShapePreset { get { return ShapePreset.Custom; } }

		protected override VMLAttributeImportHelper CreateVMLAttributeImportHelper()
		{
			return new VMLPolylineAttributeImportHelper(VmlShape, ContainerProperties, DrawingObjectProperties, ShapeTypeTable, ShapePreset);
		}

		protected override WordVMLShape CreateVMLShapeCore(DocumentModel documentModel)
		{
			return new WordVMLPolyline(documentModel);
		}
	}
}
