/*
 * Builds the fill of an imported RTF shape from its keywords and stores it in
 * ShapeProperties.Fill. CreateFill picks a solid, pattern, texture, picture, gradient or group
 * fill from the FillType keyword. Every path that yields null ends as DrawingFill.None: Filled set
 * to false, a missing blip, or unparsable shade colors. Fill and back colors come through
 * ProcessFillColor and ProcessFillBackColor, which wrap ProcessFillColorCore with the fill color
 * and opacity keywords.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Import.Binary;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Import.Rtf {
	class RtfFillPropertiesHelper : RtfFillPropertiesHelperBase<ShapeProperties> {
		public RtfFillPropertiesHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo) : base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(ShapeProperties shapeProperties) {
			ProcessFillColor(shapeProperties);
		}
		void ProcessFillColor(ShapeProperties shapeProperties) {
			shapeProperties.Fill = CreateFill() ?? DrawingFill.None;
		}
		IDrawingFill CreateFill() {
			bool? filledPropertyExists = ShapePropertiesInfo.GetNullableBoolProperty(RtfDrawingKeywords.Filled);
			// Only an explicit false disables the fill. A missing Filled keyword falls through to
			// the fill type.
			if (filledPropertyExists != null && !filledPropertyExists.Value)
				return null;
			int? fillTypeNullable = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.FillType);
			// With no FillType keyword, the shape gets a solid fill.
			if (fillTypeNullable == null)
				return CreateSolidFill();
			switch ((RtfFillType)fillTypeNullable.Value) {
				case RtfFillType.SolidColor:
					return CreateSolidFill();
				case RtfFillType.Pattern:
					return CreatePatternFill();
				case RtfFillType.Texture:
					return CreateTextureFill();
				case RtfFillType.PictureCenteredInTheShape:
					return CreateBlipFill();
				case RtfFillType.ShadeFromStartToEndPoints:
				case RtfFillType.ShadeUsingTheFillAngle:
					return CreateComplexGradientFill(GradientType.Linear);
				case RtfFillType.ShadeFromBoundingRectangleToEndpoint:
				case RtfFillType.ShadeFromShapeOutlineToEndpoint:
					return CreateComplexGradientFill(GradientType.Radial);
				case RtfFillType.BackgroundFillColorOrPattern:
					return DrawingFill.Group;
			}
			// An unlisted FillType value reaches this point and yields null, so the shape ends
			// with no fill.
			Debug.Assert(false);
			return null;
		}
		DrawingSolidFill CreateSolidFill() {
			DrawingSolidFill solidFill = DrawingSolidFill.Create(PieceTable.DocumentModel, DXColor.White);
			// The white fill is kept when ProcessFillColor returns true or when the shape type's
			// default says the shape is filled. Otherwise null leaves the shape unfilled.
			if (ProcessFillColor(solidFill.Color) || GetFilledDefaultValue())
				return solidFill;
			else
				return null;
		}
		bool GetFilledDefaultValue() {
			// A missing ShapeType is looked up as 0.
			int shapeType = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.ShapeType).GetValueOrDefault();
			return BinaryDrawingObjectImportHelper.GetFilledDefaultValue(shapeType);
		}
		DrawingBlipFill CreateBlipFill() {
			RtfImageInfo blip = ShapePropertiesInfo.GetPropertyOrNull<RtfImageInfo>(RtfDrawingKeywords.FillBlip);
			// Without a FillBlip picture there is nothing to fill with, so the caller falls back
			// to no fill. The texture fill below follows the same rule.
			if (blip == null)
				return null;
			return DrawingBlipFill.Create(PieceTable.DocumentModel, blip.RtfImage);
		}
		DrawingBlipFill CreateTextureFill() {
			RtfImageInfo blip = ShapePropertiesInfo.GetPropertyOrNull<RtfImageInfo>(RtfDrawingKeywords.FillBlip);
			if (blip == null)
				return null;
			return (DrawingBlipFill)BinaryDrawingImportHelper.CreateTextureBlipFill(PieceTable.DocumentModel, blip.RtfImage);
		}
		DrawingGradientFill CreateComplexGradientFill(GradientType gradientType) {
			DrawingGradientFill gradientFill = new DrawingGradientFill(PieceTable.DocumentModel);
			gradientFill.GradientType = gradientType;
			string fillShadeColors = ShapePropertiesInfo.GetPropertyOrNull<string>(RtfDrawingKeywords.FillShadeColors);
			if (!string.IsNullOrEmpty(fillShadeColors)) {
				List<Tuple<int, int>> pairs;
				// A shade-color string that fails to parse drops the whole gradient, not just the
				// bad entries.
				if (!TryGetValuePairsFromArrayString(fillShadeColors, out pairs))
					return null;
				for (int i = 0; i < pairs.Count; ++i) {
					DrawingGradientStop stop = new DrawingGradientStop(PieceTable.DocumentModel);
					// Item1 of each pair is the color value and Item2 is the stop position.
					System.Drawing.Color color = DrawingEffectsImportHelper.GetColorProperty(pairs[i].Item1);
					// The position is 16.16 fixed point, rescaled to the 0..100000 range.
					stop.Position = MathUtils.MulDivRoundChecked(pairs[i].Item2, 100000, denominator);
					stop.Color.AssignInfo(new DrawingColorModelInfo() { Rgb = color });
					gradientFill.AddGradientStop(stop);
				}
			}
			else {
				SetGradientStops(gradientFill);
			}
			ProcessAngle(gradientFill);
			// The fill rectangle starts at the full-shape defaults. FillToLeft and FillToTop are
			// scaled directly, while FillToBottom and FillToRight are subtracted from 100000, so a
			// FillToRight equal to denominator gives right = 0.
			int bottom = 100000;
			int left = 0;
			int right = 100000;
			int top = 0;
			ShapePropertiesInfo.TrySetProperty<int>(RtfDrawingKeywords.FillToBottom, value => {
				bottom = 100000 - MathUtils.MulDivRoundChecked(value, 100000, denominator);
			});
			ShapePropertiesInfo.TrySetProperty<int>(RtfDrawingKeywords.FillToLeft, value => {
				left = MathUtils.MulDivRoundChecked(value, 100000, denominator);
			});
			ShapePropertiesInfo.TrySetProperty<int>(RtfDrawingKeywords.FillToRight, value => {
				right = 100000 - MathUtils.MulDivRoundChecked(value, 100000, denominator);
			});
			ShapePropertiesInfo.TrySetProperty<int>(RtfDrawingKeywords.FillToTop, value => {
				top = MathUtils.MulDivRoundChecked(value, 100000, denominator);
			});
			gradientFill.FillRect = new RectangleOffset(bottom, left, right, top);
			return gradientFill;
		}
		/// <summary>
		/// With no shade colors, two or three stops are built from the fill color and the back
		/// color and laid out by FillFocus. A value of 100 puts fill at 0 and back at 100000. A
		/// value of 50 gives fill, back, fill at 0, 50000, 100000, and -50 gives back, fill, back
		/// at the same positions. Any other value, including a missing one, puts back at 0 and fill
		/// at 100000. Stops are always added in ascending position order.
		/// </summary>
		void SetGradientStops(DrawingGradientFill gradientFill) {
			int? fillFocus = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.FillFocus);
			DrawingGradientStop stop1 = new DrawingGradientStop(PieceTable.DocumentModel);
			ProcessFillColor(stop1.Color);
			DrawingGradientStop stop2 = new DrawingGradientStop(PieceTable.DocumentModel);
			ProcessFillBackColor(stop2.Color);
			switch (fillFocus) {
				case 100:
					stop1.Position = 0;
					stop2.Position = 100000;
					gradientFill.AddGradientStop(stop1);
					gradientFill.AddGradientStop(stop2);
					break;
				case 50:
					DrawingGradientStop stop3 = new DrawingGradientStop(PieceTable.DocumentModel);
					ProcessFillColor(stop3.Color);
					stop1.Position = 0;
					stop2.Position = 50000;
					stop3.Position = 100000;
					gradientFill.AddGradientStop(stop1);
					gradientFill.AddGradientStop(stop2);
					gradientFill.AddGradientStop(stop3);
					break;
				case -50:
					DrawingGradientStop stop4 = new DrawingGradientStop(PieceTable.DocumentModel);
					ProcessFillBackColor(stop4.Color);
					stop1.Position = 50000;
					stop2.Position = 0;
					stop4.Position = 100000;
					gradientFill.AddGradientStop(stop2);
					gradientFill.AddGradientStop(stop1);
					gradientFill.AddGradientStop(stop4);
					break;
				default:
					stop1.Position = 100000;
					stop2.Position = 0;
					gradientFill.AddGradientStop(stop2);
					gradientFill.AddGradientStop(stop1);
					break;
			}
		}
		DrawingPatternFill CreatePatternFill() {
			DrawingPatternFill patternFill = new DrawingPatternFill(PieceTable.DocumentModel);
			// The background uses the fill back keywords and the foreground uses the fill
			// keywords. PatternType is set from the FillBlip tag only when TrySetProperty invokes
			// the callback.
			ProcessFillBackColor(patternFill.BackgroundColor);
			ProcessFillColor(patternFill.ForegroundColor);
			ShapePropertiesInfo.TrySetProperty<RtfImageInfo>(RtfDrawingKeywords.FillBlip, value => patternFill.PatternType = BinaryDrawingImportHelper.GetDrawingPatternType(value.BlipTag));
			return patternFill;
		}
		void ProcessAngle(DrawingGradientFill gradientFill) {
			// A missing FillAngle uses 5400000. A present one is 16.16 fixed point, so 2949120 is
			// passed as 45.0 to SetupGradientAngleCore.
			int? fillAngle = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.FillAngle);
			if (fillAngle == null)
				gradientFill.Angle = 5400000;
			else
				gradientFill.Angle = BinaryDrawingImportHelper.SetupGradientAngleCore(fillAngle.Value / 65536d);
		}
		bool ProcessFillColor(DrawingColor drawingColor) {
			return ProcessFillColorCore(drawingColor, RtfDrawingKeywords.FillColor, RtfDrawingKeywords.FillOpacity);
		}
		bool ProcessFillBackColor(DrawingColor drawingColor) {
			return ProcessFillColorCore(drawingColor, RtfDrawingKeywords.FillBackColor, RtfDrawingKeywords.FillBackOpacity);
		}
	}
}
