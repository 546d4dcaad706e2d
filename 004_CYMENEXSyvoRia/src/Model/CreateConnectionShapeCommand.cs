/*
 * Creates a connector-style shape from two end points. The shape is set up as the bounding box of
 * the points. Flip flags record which way the line runs inside that box. The base class drives
 * creation, and the two overrides fill in geometry and style.
 */
using System;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model
{
    public class CreateConnectionShapeCommand : CreateShapeCommandBase
	{
		readonly float startX;
		readonly float startY;
		readonly float endX;
		readonly float endY;

		public CreateConnectionShapeCommand(Worksheet worksheet, ShapePreset shapePreset, float startX, float startY, float endX, float endY)
			: base(worksheet, shapePreset)
		{
			Guard.ArgumentPositive(startX, "startX");
			Guard.ArgumentPositive(startY, "startY");
			Guard.ArgumentPositive(endX, "endX");
			Guard.ArgumentPositive(endY, "endY");
			// The points are stored as given; their order only matters later, when the flip flags
			// are set.
			this.startX = startX;
			this.startY = startY;
			this.endX = endX;
			this.endY = endY;
		}

		protected override void SetupShape(ModelShapeBase shape)
		{
			base.SetupShape(shape);
			// For a start of (100, 50) and an end of (40, 80), this gives X=40, Y=50, Width=60,
			// Height=30, FlipH=true and FlipV=false.
			shape.CoordinateX = Math.Min(startX, endX);
			shape.CoordinateY = Math.Min(startY, endY);
			shape.Width = Math.Abs(startX - endX);
			shape.Height = Math.Abs(startY - endY);
			// Flipping keeps the box size positive while still marking a start point that lies
			// right of, or below, the end point.
			shape.ShapeProperties.Transform2D.FlipH = startX > endX;
			shape.ShapeProperties.Transform2D.FlipV = startY > endY;
		}

		protected override void SetupShapeStyleCore(ShapeStyle shapeStyle)
		{
			shapeStyle.LineReferenceIdx = 1;
			shapeStyle.FillReferenceIdx = 1;
			shapeStyle.EffectReferenceIdx = 0;
			shapeStyle.FontReferenceIdx = XlFontSchemeStyles.Minor;
			// Line, fill and effect colors all refer to the Accent1 scheme color, and the font
			// uses Text1, so the shape follows the document theme rather than fixed colors.
			shapeStyle.LineColor = DrawingColor.Create(DocumentModel, DrawingColorModelInfo.CreateScheme(SchemeColorValues.Accent1));
			shapeStyle.FillColor = DrawingColor.Create(DocumentModel, DrawingColorModelInfo.CreateScheme(SchemeColorValues.Accent1));
			shapeStyle.EffectColor = DrawingColor.Create(DocumentModel, DrawingColorModelInfo.CreateScheme(SchemeColorValues.Accent1));
			shapeStyle.FontColor = DrawingColor.Create(DocumentModel, DrawingColorModelInfo.CreateScheme(SchemeColorValues.Text1));
		}
    }
}
