/*
 * Reads the line keywords of an imported RTF shape into ShapeProperties.Outline. ApplyProperties
 * first decides whether the shape has an outline at all. When it does, it sets width, compound
 * type, dashing, join, end cap and both arrowheads from keywords with fixed defaults, and builds
 * the outline fill from the LineType keyword last. Line colors go through ProcessFillColorCore
 * with the line color, back color and opacity keywords.
 */
using System.Collections.Generic;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.Binary;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Export.Rtf;
using System.Diagnostics;

namespace CYMENEX.IxriVik.Import.Rtf {
	class RtfOutlinePropertiesHelper : RtfFillPropertiesHelperBase<ShapeProperties> {
		public RtfOutlinePropertiesHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo) : base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(ShapeProperties shapeProperties) {
			bool? lineExists = ShapePropertiesInfo.GetNullableBoolProperty(RtfDrawingKeywords.Line);
			// An explicit Line false removes the outline at once and skips every other line
			// keyword.
			if (lineExists != null && !lineExists.Value) {
				shapeProperties.Outline.Fill = DrawingFill.None;
				return;
			}
			int? shapeType = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.ShapeType);
			// Shape type 75 gets no outline unless a Line keyword is present. Because a false Line
			// has already returned, reaching the else branch with type 75 means Line is true.
			if (shapeType != null && shapeType.Value == 75 && lineExists == null)
				shapeProperties.Outline.Fill = DrawingFill.None;
			else {
				ProcessOutlineWidth(shapeProperties);
				ProcessCompoundType(shapeProperties);
				ProcessLineDashing(shapeProperties);
				ProcessJoinStyle(shapeProperties);
				ProcessEndCapStyle(shapeProperties);
				ProcessHeadType(shapeProperties);
				ProcessHeadWidth(shapeProperties);
				ProcessHeadLength(shapeProperties);
				ProcessTailType(shapeProperties);
				ProcessTailWidth(shapeProperties);
				ProcessTailLength(shapeProperties);
				ProcessOutlineFill(shapeProperties);
			}
		}
		void ProcessOutlineWidth(ShapeProperties shapeProperties) {
			// Width defaults to 9525 EMU and is converted to model units.
			shapeProperties.Outline.Width = Importer.UnitConverter.EmuToModelUnits(ShapePropertiesInfo.GetProperty(RtfDrawingKeywords.LineWidth, 9525));
		}
		void ProcessCompoundType(ShapeProperties shapeProperties) {
			// This and the following enum properties take the keyword integer directly as the enum
			// value, or the listed default when the keyword is missing.
			shapeProperties.Outline.CompoundType = (OutlineCompoundType)ShapePropertiesInfo.GetProperty(RtfDrawingKeywords.LineStyle, 0);
		}
		void ProcessLineDashing(ShapeProperties shapeProperties) {
			shapeProperties.Outline.Dashing = (OutlineDashing)ShapePropertiesInfo.GetProperty(RtfDrawingKeywords.LineDashing, 0);
		}
		void ProcessJoinStyle(ShapeProperties shapeProperties) {
			shapeProperties.Outline.JoinStyle = (LineJoinStyle)ShapePropertiesInfo.GetProperty(RtfDrawingKeywords.LineJoinStyle, 2);
		}
		void ProcessEndCapStyle(ShapeProperties shapeProperties) {
			shapeProperties.Outline.EndCapStyle = (OutlineEndCapStyle)ShapePropertiesInfo.GetProperty(RtfDrawingKeywords.LineEndCapStyle, 2);
		}
		void ProcessHeadType(ShapeProperties shapeProperties) {
			shapeProperties.Outline.HeadType = GetOutlineHeadTailType((RtfHeadTailType)ShapePropertiesInfo.GetProperty(RtfDrawingKeywords.LineStartArrowhead, 0));
		}
		void ProcessHeadWidth(ShapeProperties shapeProperties) {
			shapeProperties.Outline.HeadWidth = (OutlineHeadTailSize)ShapePropertiesInfo.GetProperty(RtfDrawingKeywords.LineStartArrowWidth, 1);
		}
		void ProcessHeadLength(ShapeProperties shapeProperties) {
			shapeProperties.Outline.HeadLength = (OutlineHeadTailSize)ShapePropertiesInfo.GetProperty(RtfDrawingKeywords.LineStartArrowLength, 1);
		}
		void ProcessTailType(ShapeProperties shapeProperties) {
			shapeProperties.Outline.TailType = GetOutlineHeadTailType((RtfHeadTailType)ShapePropertiesInfo.GetProperty(RtfDrawingKeywords.LineEndArrowhead, 0));
		}
		void ProcessTailWidth(ShapeProperties shapeProperties) {
			shapeProperties.Outline.TailWidth = (OutlineHeadTailSize)ShapePropertiesInfo.GetProperty(RtfDrawingKeywords.LineEndArrowWidth, 1);
		}
		void ProcessTailLength(ShapeProperties shapeProperties) {
			shapeProperties.Outline.TailLength = (OutlineHeadTailSize)ShapePropertiesInfo.GetProperty(RtfDrawingKeywords.LineEndArrowLength, 1);
		}
		void ProcessOutlineFill(ShapeProperties shapeProperties) {
			// A missing LineType is read as 0 and cast to RtfLineFillType.
			RtfLineFillType lineFillType = (RtfLineFillType)ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.LineType).GetValueOrDefault();
			shapeProperties.Outline.Fill = CreateOutlineFill(lineFillType);
		}
		/// <summary>
		/// Only solid and pattern line fills are built. Texture, picture and any unlisted value
		/// assert in debug builds and return null, and that null is stored as the outline fill.
		/// </summary>
		IDrawingFill CreateOutlineFill(RtfLineFillType lineFillType) {
			switch (lineFillType) {
				case RtfLineFillType.Solid:
					return CreateLineSolidFill();
				case RtfLineFillType.Pattern:
					return CreateLinePatternedFill();
				case RtfLineFillType.Texture:
				case RtfLineFillType.Picture:
					Debug.Assert(false);
					break;
			}
			Debug.Assert(false);
			return null;
		}
		IDrawingFill CreateLinePatternedFill() {
			DrawingPatternFill patternFill = new DrawingPatternFill(PieceTable.DocumentModel);
			// The background uses LineBackColor with no default color, and the foreground uses
			// LineColor with black as the default. Both use LineOpacity.
			ProcessLineFillBackColor(patternFill.BackgroundColor);
			ProcessLineFillColor(patternFill.ForegroundColor);
			ShapePropertiesInfo.TrySetProperty<RtfImageInfo>(RtfDrawingKeywords.LineFillBlip, value => patternFill.PatternType = BinaryDrawingImportHelper.GetDrawingPatternType(value.BlipTag));
			return patternFill;
		}
		bool ProcessLineFillColor(DrawingColor drawingColor) {
			return ProcessFillColorCore(drawingColor, RtfDrawingKeywords.LineColor, RtfDrawingKeywords.LineOpacity, System.Drawing.Color.Black);
		}
		bool ProcessLineFillBackColor(DrawingColor drawingColor) {
			return ProcessFillColorCore(drawingColor, RtfDrawingKeywords.LineBackColor, RtfDrawingKeywords.LineOpacity);
		}
		IDrawingFill CreateLineSolidFill() {
			DrawingSolidFill solidFill = new DrawingSolidFill(PieceTable.DocumentModel);
			// Solid line fills use LineColor and LineOpacity with black as the default color, and
			// the returned bool is ignored.
			ProcessFillColorCore(solidFill.Color, RtfDrawingKeywords.LineColor, RtfDrawingKeywords.LineOpacity, System.Drawing.Color.Black);
			return solidFill;
		}
		/// <summary>
		/// Maps RTF arrowhead kinds to outline head and tail types. Chevron and double chevron
		/// arrows become None here, as do unknown values.
		/// </summary>
		OutlineHeadTailType GetOutlineHeadTailType(RtfHeadTailType headTailType) {
			switch (headTailType) {
				case RtfHeadTailType.Nothing:
					return OutlineHeadTailType.None;
				case RtfHeadTailType.Arrow:
					return OutlineHeadTailType.Triangle;
				case RtfHeadTailType.StealthArrow:
					return OutlineHeadTailType.StealthArrow;
				case RtfHeadTailType.Diamond:
					return OutlineHeadTailType.Diamond;
				case RtfHeadTailType.Oval:
					return OutlineHeadTailType.Oval;
				case RtfHeadTailType.OpenArrow:
					return OutlineHeadTailType.OpenArrow;
				case RtfHeadTailType.ChevronArrow:
				case RtfHeadTailType.DoubleChevronArrow:
					return OutlineHeadTailType.None;
				default:
					return OutlineHeadTailType.None;
			}
		}
	}
}
