/*
 * Maps a drawing shape's outline onto VML line stroke settings: whether it is stroked, its weight,
 * dash and compound line style, and, for solid or pattern outlines, its colors, opacity and
 * pattern image. SetupVmlOutlineProperties is the entry point; it copies the common values first
 * and then branches on the outline type into the fill-specific setup. Pattern images come from the
 * fill helper's shared table of pattern bitmaps and are turned into images through the stroke
 * settings' document model.
 */
using System;
using System.IO;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Export.Xls {
	static class ModelShapeExportOutlineHelper {
		public static void SetupVmlOutlineProperties(ShapeProperties shapeProperties, VmlLineStrokeSettings strokeSettings) {
			// Only OutlineType.None disables the stroke; the width, dash and line style below are
			// still copied in that case.
			strokeSettings.Stroked = shapeProperties.OutlineType != OutlineType.None;
			Outline outline = shapeProperties.Outline;
			strokeSettings.StrokeWeight = outline.Width;
			strokeSettings.DashStyle = GetVmlDashStyle(outline.Dashing);
			strokeSettings.LineStyle = GetVmlLineStyle(outline.CompoundType);
			// Outline types other than Solid and Pattern leave FillType, colors and opacity
			// untouched; if the fill is not of the expected class, the as cast yields null and the
			// setup method returns without changes.
			switch (shapeProperties.OutlineType)
			{
				case OutlineType.Solid:
					SetupSolidFill(outline.Fill as DrawingSolidFill, strokeSettings);
					break;
				case OutlineType.Pattern:
					SetupPatternFill(outline.Fill as DrawingPatternFill, strokeSettings);
					break;
			}
		}
		static void SetupSolidFill(DrawingSolidFill solidFill, VmlLineStrokeSettings strokeSettings) {
			if (solidFill == null)
				return;
			strokeSettings.FillType = VmlFillType.Solid;
			// Only the base RGB of the color is written; of its transforms, only alpha is carried
			// over, as opacity.
			strokeSettings.Color = solidFill.Color.OriginalColor.Rgb;
			ColorTransformCollection colorTransforms = solidFill.Color.Transforms;
			SetupOpacity(strokeSettings, colorTransforms);
		}
		static void SetupPatternFill(DrawingPatternFill patternFill, VmlLineStrokeSettings strokeSettings) {
			if (patternFill == null)
				return;
			strokeSettings.FillType = VmlFillType.Pattern;
			strokeSettings.Color = patternFill.ForegroundColor.OriginalColor.Rgb;
			SetupOpacity(strokeSettings, patternFill.ForegroundColor.Transforms);
			strokeSettings.Color2 = patternFill.BackgroundColor.OriginalColor.Rgb;
			// Pct75 is the fallback image when the pattern type has no entry in the pattern image
			// table.
			SetupPatternImage(strokeSettings.DocumentModel, strokeSettings, patternFill.PatternType, DrawingPatternType.Pct75);
		}
		static void SetupPatternImage(IDocumentModel documentModel, VmlLineStrokeSettings strokeSettings, DrawingPatternType patternType, DrawingPatternType defaultPatternType) {
			byte[] buffer;
			if (!ModelShapeExportFillHelper.VmlPatternImages.Value.TryGetValue(patternType, out buffer))
				buffer = ModelShapeExportFillHelper.VmlPatternImages.Value[defaultPatternType];
			using (MemoryStream stream = new MemoryStream(buffer))
				strokeSettings.EmbeddedImage = documentModel.CreateImage(stream);
		}
		public static void SetupOpacity(VmlLineStrokeSettings strokeSettings, ColorTransformCollection colorTransforms) {
			foreach (ColorTransformBase colorTransform in colorTransforms) {
				AlphaColorTransform alphaColorTransform = colorTransform as AlphaColorTransform;
				if (alphaColorTransform != null) {
					// Alpha is held in thousandths of a percent, so 75000 becomes 0.75 after
					// division and rounding to two decimals; only the first alpha transform
					// counts, and without one Opacity keeps its previous value.
					strokeSettings.Opacity = (float)Math.Round(alphaColorTransform.Value / 100000f, 2);
					break;
				}
			}
		}
		static VmlLineStyle GetVmlLineStyle(OutlineCompoundType compoundType) {
			switch (compoundType) {
				case OutlineCompoundType.Simple:
					return VmlLineStyle.Single;
				case OutlineCompoundType.Double:
					return VmlLineStyle.ThinThin;
				case OutlineCompoundType.ThickThin:
					return VmlLineStyle.ThickThin;
				case OutlineCompoundType.ThinThick:
					return VmlLineStyle.ThinThick;
				case OutlineCompoundType.Triple:
					return VmlLineStyle.ThinThinThin;
				default:
					// Compound types not listed fall back to a single line.
					return VmlLineStyle.Single;
			}
		}
		static VmlDashStyle GetVmlDashStyle(OutlineDashing outlineDashing) {
			switch (outlineDashing) {
				case OutlineDashing.Dash:
					return VmlDashStyle.Dash;
				case OutlineDashing.DashDot:
					return VmlDashStyle.DashDotStyle;
				case OutlineDashing.Dot:
					return VmlDashStyle.Dot;
				case OutlineDashing.LargeDash:
					return VmlDashStyle.LongDash;
				case OutlineDashing.LargeDashDot:
					return VmlDashStyle.LongDashDotStyle;
				case OutlineDashing.LargeDashDotDot:
					return VmlDashStyle.LongDashDotDotStyle;
				case OutlineDashing.SystemDash:
					return VmlDashStyle.ShortDash;
				case OutlineDashing.SystemDot:
					return VmlDashStyle.ShortDot;
				case OutlineDashing.SystemDashDot:
					return VmlDashStyle.ShortDashDotStyle;
				case OutlineDashing.SystemDashDotDot:
					return VmlDashStyle.ShortDashDotDotStyle;
				case OutlineDashing.Solid:
				// Solid and any unlisted dashing share the solid style.
				default:
					return VmlDashStyle.Solid;
			}
		}
	}
}
