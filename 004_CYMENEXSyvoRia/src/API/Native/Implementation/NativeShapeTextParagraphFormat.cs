/*
 * Exposes the paragraph formatting of a shape text range. Each getter reads only the first
 * paragraph of the range. It falls back to a default (Left, 0 or LeftToRight) when there is no
 * first paragraph or when that paragraph's options do not flag the value as set. Each setter
 * converts the value to model form once and passes a lambda to the range's
 * ForEveryParagraphForChange, which writes it to each paragraph it supplies. Every accessor starts
 * with CheckValid. Indents go through the workbook's unit conversion, and spacings go through the
 * range's own point conversion.
 */
using System;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Spreadsheet;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeShapeTextParagraphFormat
	/// <summary>
	/// Wraps one NativeShapeTextRange for its whole lifetime and caches nothing, so every read goes
	/// straight to the model.
	/// </summary>
	internal class NativeShapeTextParagraphFormat : ShapeTextParagraphFormat {
		#region Fields
		#endregion
		public NativeShapeTextParagraphFormat(NativeShapeTextRange nativeShapeTextRange) {
			this.NativeShapeTextRange = nativeShapeTextRange;
		}

		#region Properties
		NativeShapeTextRange NativeShapeTextRange { get; }
		/// <summary>
		/// The workbook is reached through the range's shape text and supplies the unit conversions
		/// used by the indent and margin properties.
		/// </summary>
		NativeWorkbook NativeWorkbook { get { return NativeShapeTextRange.NativeShapeText.NativeWorkbook; } }
		#endregion

		/// <summary>
		/// This wrapper keeps no validity flag of its own, so it is usable exactly as long as the
		/// range passes its own check.
		/// </summary>
		void CheckValid() {
			NativeShapeTextRange.CheckValid();
		}

		#region ShapeTextParagraphFormat Members
		public ShapeTextParagraphAlignment Alignment {
			get {
				CheckValid();
				DrawingTextParagraph firstParagraph = NativeShapeTextRange.GetFirstParagraph();
				// A missing first paragraph, or an alignment not flagged as set, reports Left
				// rather than whatever value is stored.
				var hasTextAlignment = firstParagraph != null ? firstParagraph.ParagraphProperties.Options.HasTextAlignment : false;
				return !hasTextAlignment ? ShapeTextParagraphAlignment.Left : (ShapeTextParagraphAlignment)firstParagraph.ParagraphProperties.TextAlignment;
			}
			set {
				CheckValid();
				// The enum cast carries the integer value across, so ShapeTextParagraphAlignment
				// and DrawingTextAlignmentType must match member for member by value.
				DrawingTextAlignmentType modelValue = (DrawingTextAlignmentType)value;
				// The conversion happens once, outside the lambda; the lambda only assigns the
				// converted value to each paragraph p.
				NativeShapeTextRange.ForEveryParagraphForChange(p => p.ParagraphProperties.TextAlignment = modelValue);
			}
		}
		public float FirstLineIndent {
			get {
				CheckValid();
				DrawingTextParagraph firstParagraph = NativeShapeTextRange.GetFirstParagraph();
				var hasFirstLineIndent = firstParagraph != null ? firstParagraph.ParagraphProperties.Options.HasIndent : false;
				// Indent is stored in model units: ModelUnitsToUnitsF turns it back into API units
				// here, and the setter applies UnitsToModelUnitsF before writing.
				return !hasFirstLineIndent ? 0 : NativeWorkbook.ModelUnitsToUnitsF(firstParagraph.ParagraphProperties.Indent);
			}
			set {
				CheckValid();
				float modelValue = NativeWorkbook.UnitsToModelUnitsF(value);
				NativeShapeTextRange.ForEveryParagraphForChange(p => p.ParagraphProperties.Indent = modelValue);
			}
		}
		public int IndentLevel {
			get {
				CheckValid();
				DrawingTextParagraph firstParagraph = NativeShapeTextRange.GetFirstParagraph();
				var hasTextIndentLevel = firstParagraph != null ? firstParagraph.ParagraphProperties.Options.HasTextIndentLevel : false;
				return !hasTextIndentLevel ? 0 : firstParagraph.ParagraphProperties.TextIndentLevel;
			}
			set {
				CheckValid();
				int modelValue = value;
				NativeShapeTextRange.ForEveryParagraphForChange(p => p.ParagraphProperties.TextIndentLevel = modelValue);
			}
		}
		public float LeftIndent {
			get {
				CheckValid();
				DrawingTextParagraph firstParagraph = NativeShapeTextRange.GetFirstParagraph();
				var hasLeftMargin = firstParagraph != null ? firstParagraph.ParagraphProperties.Options.HasLeftMargin : false;
				// Same pattern as the first-line indent, but gated on HasLeftMargin and read from
				// Margin.Left.
				return !hasLeftMargin ? 0 : NativeWorkbook.ModelUnitsToUnitsF(firstParagraph.ParagraphProperties.Margin.Left);
			}
			set {
				CheckValid();
				float modelValue = NativeWorkbook.UnitsToModelUnitsF(value);
				NativeShapeTextRange.ForEveryParagraphForChange(p => p.ParagraphProperties.Margin.Left = modelValue);
			}
		}
		public float RightIndent {
			get {
				CheckValid();
				DrawingTextParagraph firstParagraph = NativeShapeTextRange.GetFirstParagraph();
				var hasRightMargin = firstParagraph != null ? firstParagraph.ParagraphProperties.Options.HasRightMargin : false;
				return !hasRightMargin ? 0 : NativeWorkbook.ModelUnitsToUnitsF(firstParagraph.ParagraphProperties.Margin.Right);
			}
			set {
				CheckValid();
				float modelValue = NativeWorkbook.UnitsToModelUnitsF(value);
				NativeShapeTextRange.ForEveryParagraphForChange(p => p.ParagraphProperties.Margin.Right = modelValue);
			}
		}
		public float SpacingBefore {
			get {
				CheckValid();
				DrawingTextParagraph firstParagraph = NativeShapeTextRange.GetFirstParagraph();
				// Spacing uses the range's point conversion rather than the workbook units used by
				// the indents; a range with no paragraph reports 0.
				return firstParagraph == null ? 0 : NativeShapeTextRange.ConvertModelPointsToPoints(firstParagraph.GetSpacingBeforePoints());
			}
			set {
				CheckValid();
				int modelValue = NativeShapeTextRange.ConvertPointsToModelPoints(value);
				// Zero is stored as a Percent spacing of 0, and any other value as Point spacing;
				// for example, setting 12 stores ConvertPointsToModelPoints(12) with type Point.
				NativeShapeTextRange.ForEveryParagraphForChange(p => {
					if (modelValue == 0) {
						p.ParagraphProperties.Spacings.SpaceBefore.Value = modelValue;
						p.ParagraphProperties.Spacings.SpaceBefore.Type = DrawingTextSpacingValueType.Percent;
					}
					else {
						p.ParagraphProperties.Spacings.SpaceBefore.Type = DrawingTextSpacingValueType.Point;
						p.ParagraphProperties.Spacings.SpaceBefore.Value = modelValue;
					}
				});
			}
		}
		public float SpacingAfter {
			get {
				CheckValid();
				DrawingTextParagraph firstParagraph = NativeShapeTextRange.GetFirstParagraph();
				return firstParagraph == null ? 0 : NativeShapeTextRange.ConvertModelPointsToPoints(firstParagraph.GetSpacingAfterPoints());
			}
			set {
				CheckValid();
				int modelValue = NativeShapeTextRange.ConvertPointsToModelPoints(value);
				NativeShapeTextRange.ForEveryParagraphForChange(p => {
					if (modelValue == 0) {
						p.ParagraphProperties.Spacings.SpaceAfter.Value = modelValue;
						p.ParagraphProperties.Spacings.SpaceAfter.Type = DrawingTextSpacingValueType.Percent;
					}
					else {
						p.ParagraphProperties.Spacings.SpaceAfter.Type = DrawingTextSpacingValueType.Point;
						p.ParagraphProperties.Spacings.SpaceAfter.Value = modelValue;
					}
				});
			}
		}
		public float LineSpacing {
			get {
				CheckValid();
				DrawingTextParagraph firstParagraph = NativeShapeTextRange.GetFirstParagraph();
				return firstParagraph == null ? 0 : NativeShapeTextRange.ConvertModelPointsToPoints(firstParagraph.GetLineSpacingPoints());
			}
			set {
				CheckValid();
				int modelValue = NativeShapeTextRange.ConvertPointsToModelPoints(value);
				// As with the paragraph spacings, a value of 0 switches line spacing to Percent
				// with value 0 instead of storing a zero point size.
				NativeShapeTextRange.ForEveryParagraphForChange(p => {
					if (modelValue == 0) {
						p.ParagraphProperties.Spacings.Line.Value = modelValue;
						p.ParagraphProperties.Spacings.Line.Type = DrawingTextSpacingValueType.Percent;
					}
					else {
						p.ParagraphProperties.Spacings.Line.Type = DrawingTextSpacingValueType.Point;
						p.ParagraphProperties.Spacings.Line.Value = modelValue;
					}
				});
			}
		}
		public ShapeTextReadingOrderType ReadingOrder {
			get {
				CheckValid();
				DrawingTextParagraph firstParagraph = NativeShapeTextRange.GetFirstParagraph();
				// Only a first paragraph with RightToLeft set yields RightToLeft; no paragraph, or
				// a false flag, gives LeftToRight.
				return firstParagraph == null ? ShapeTextReadingOrderType.LeftToRight : firstParagraph.ParagraphProperties.RightToLeft ? ShapeTextReadingOrderType.RightToLeft : ShapeTextReadingOrderType.LeftToRight;
			}
			set {
				CheckValid();
				// Every value other than RightToLeft maps to false, which means left to right.
				bool modelValue = value == ShapeTextReadingOrderType.RightToLeft;
				NativeShapeTextRange.ForEveryParagraphForChange(p => p.ParagraphProperties.RightToLeft = modelValue);
			}
		}
		#endregion
	}
	#endregion
}
