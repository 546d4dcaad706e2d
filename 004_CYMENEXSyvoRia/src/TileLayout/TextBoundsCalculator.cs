/*
 * Computes the rectangle a worksheet cell's text is drawn in, chooses a cached string format for
 * drawing it, and measures text widths. CreateTextBounds reads the cell's display format and turns
 * its indent into layout units. ApplyHorizontalAlignment then shrinks the rectangle for an
 * icon-set or pivot indent, the indent itself and the column gaps, and CreateTextBounds shifts Y
 * for subscript or superscript. Nearly every conversion goes through the behaviour stored by
 * UpdateBehaviour, so that must be set first; only GetTextIndentType tolerates null.
 */
namespace CYMENEX.SyvoRia.TileLayout {
	#region using

	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Drawing;
	using CYMENEX.Drawing;
	using CYMENEX.Drawing.Internal;
	using CYMENEX.Export.Xl;
	using CYMENEX.Office.Drawing;
	using CYMENEX.Office.Layout;
	using CYMENEX.SyvoRia.Layout;
	using CYMENEX.SyvoRia.Model;

	#endregion

	public class TextBoundsCalculator {
		/// <summary>
		/// Built once during type initialization and shared by all instances; holds one format per
		/// horizontal and vertical alignment from 0 through Distributed, with and without wrapping.
		/// </summary>
		static readonly Dictionary<int, DXStringFormat> stringFormats = PopulateStringFormats();

		static Dictionary<int, DXStringFormat> PopulateStringFormats() {
			var result = new Dictionary<int, DXStringFormat>();
			// Pass 0 builds the no-wrap formats and pass 1 the wrapping ones.
			for(int i = 0; i <= 1; i++) {
				for(XlHorizontalAlignment horizontalAlignment = 0; horizontalAlignment <= XlHorizontalAlignment.Distributed; horizontalAlignment++) {
					for(XlVerticalAlignment verticalAlignment = 0; verticalAlignment <= XlVerticalAlignment.Distributed; verticalAlignment++) {
						int hash = CalculateAlignmentHash(horizontalAlignment, verticalAlignment, i != 0);
						DXStringFormat stringFormat = CreateStringFormat(horizontalAlignment, verticalAlignment, i != 0);
						result.Add(hash, stringFormat);
					}
				}
			}
			return result;
		}

		static int CalculateAlignmentHash(XlHorizontalAlignment horizontalAlignment, XlVerticalAlignment verticalAlignment, bool wrapText) {
			// Horizontal goes into bits 3 and up, vertical into the low bits, and 0x40 marks no
			// wrap; e.g. horizontal 2, vertical 1, no wrap gives 16 | 1 | 64 = 81. Keys stay
			// distinct only while vertical fits in three bits and horizontal stays below 8;
			// otherwise Add throws during static initialization.
			return (int)horizontalAlignment << 3 | (int)verticalAlignment | (wrapText ? 0 : 0x40);
		}

		static DXStringFormat CreateStringFormat(XlHorizontalAlignment horizontalAlignment, XlVerticalAlignment verticalAlignment, bool wrapText) {
			DXStringFormat stringFormat = DXStringFormat.Create(DXStringFormatPrototypeKind.GenericTypographic);
			stringFormat.FormatFlags |= DXStringFormatFlags.NoClip;
			stringFormat.FormatFlags &= ~DXStringFormatFlags.LineLimit;
			stringFormat.Alignment = ConvertHorizontalAlignment(horizontalAlignment);
			stringFormat.LineAlignment = ConvertVerticalAlignment(verticalAlignment);
			if(!wrapText)
				stringFormat.FormatFlags |= DXStringFormatFlags.NoWrap;
			else
				stringFormat.FormatFlags &= ~DXStringFormatFlags.NoWrap;
			return stringFormat;
		}

		/// <summary>
		/// Center, CenterAcrossSelection and Distributed map to Center, Right to Far, and every
		/// other value to Near.
		/// </summary>
		static DXStringAlignment ConvertHorizontalAlignment(XlHorizontalAlignment horizontalAlignment) {
			switch(horizontalAlignment) {
				case XlHorizontalAlignment.Center:
				case XlHorizontalAlignment.CenterAcrossSelection:
				case XlHorizontalAlignment.Distributed:
					return DXStringAlignment.Center;
				case XlHorizontalAlignment.Right:
					return DXStringAlignment.Far;
				default:
					return DXStringAlignment.Near;
			}
		}

		/// <summary>
		/// Top and Justify map to Near, Center and Distributed to Center, and any other value to
		/// Far.
		/// </summary>
		static DXStringAlignment ConvertVerticalAlignment(XlVerticalAlignment verticalAlignment) {
			switch(verticalAlignment) {
				case XlVerticalAlignment.Top:
				case XlVerticalAlignment.Justify:
					return DXStringAlignment.Near;
				case XlVerticalAlignment.Center:
				case XlVerticalAlignment.Distributed:
					return DXStringAlignment.Center;
				default:
					return DXStringAlignment.Far;
			}
		}

		public TextBoundsCalculator(Worksheet sheet) {
			Sheet = sheet;
		}

		Worksheet Sheet { get; }
		DocumentModel DocumentModel { get { return Sheet.Workbook; } }
		/// <summary>
		/// Null until UpdateBehaviour is called; most methods below dereference it directly.
		/// </summary>
		ILayoutCalculatorBehaviour LayoutCalculatorBehaviour { get; set; }
		DocumentLayoutUnitConverter LayoutUnitConverter { get { return DocumentModel.LayoutUnitConverter; } }

		public void UpdateBehaviour(ILayoutCalculatorBehaviour behaviour) {
			LayoutCalculatorBehaviour = behaviour;
		}

		public Rectangle CreateTextBounds(Rectangle bounds, LayoutTileCell cell) {
			return CreateTextBounds(bounds, cell, false);
		}

		/// <summary>
		/// ignoreSmallWidth only disables the narrow-cell adjustments in AdjustNarrowWidth; the
		/// final clamp to non-negative width still happens.
		/// </summary>
		public Rectangle CreateTextBounds(Rectangle bounds, LayoutTileCell cell, bool ignoreSmallWidth) {
			PrecalculatedFormatting format = cell.DisplayFormat;
			LayoutCellAlignment alignment = format.Alignment;
			int indent = Math.Max((byte)0, alignment.Indent); 
			int layoutIndent = 0;
			// The indent is sized with the workbook's default font rather than the cell's font; a
			// zero indent skips both conversions and stays 0.
			if(indent != 0) {
				layoutIndent = CellIndentValueBuilder.CreateIndent(LayoutUnitConverter, DocumentModel.GetDefaultFontInfo(), indent, DisplayTextIndentType.Normal);
				layoutIndent = LayoutCalculatorBehaviour.ConvertUnit(layoutIndent);
			}
			DisplayTextIndentType indentType = GetTextIndentType(cell);
			int gap = CalcColumnGap(format);
			int gapWithBorder = CalcColumnGapWithBorder(format.FontInfo);
			Rectangle result = ApplyHorizontalAlignment(cell, bounds, alignment.Horizontal, indent, layoutIndent, indentType, gap, gapWithBorder, ignoreSmallWidth);
			// The script offset depends on the vertical alignment and is applied after all
			// horizontal work, so it moves only Y.
			int scriptOffset = SubscriptSuperscriptOffsetCalculator.CalculateSubscriptOrSuperScriptOffset(format.FontInfo, format.Font.Script, alignment.Vertical);
			scriptOffset = LayoutCalculatorBehaviour.ConvertUnit(scriptOffset);
			result.Y += scriptOffset;
			return result;
		}

		/// <summary>
		/// An icon-set indent takes precedence over a pivot indent, and a set behaviour may replace
		/// the chosen type.
		/// </summary>
		DisplayTextIndentType GetTextIndentType(LayoutTileCell cell) {
			DisplayTextIndentType indentType = DisplayTextIndentType.Normal;
			if(cell.PaintedCFInfo != null && cell.PaintedCFInfo.HasIconSetIndent)
				indentType = DisplayTextIndentType.Icon;
			else if(cell.PivotLayoutCellInfo != null && cell.PivotLayoutCellInfo.Indent)
				indentType = DisplayTextIndentType.Pivot;
			return LayoutCalculatorBehaviour == null ? indentType : LayoutCalculatorBehaviour.PrepareDisplayTextIndent(indentType);
		}

		public int CalcColumnGap(PrecalculatedFormatting format) {
			return LayoutCalculatorBehaviour.ConvertUnit(DocumentModel.ColumnWidthCalculator.GetLayoutGap(format.FontInfo));
		}
		int CalcColumnGap(FontInfo fontInfo) {
			return LayoutCalculatorBehaviour.ConvertUnit(DocumentModel.ColumnWidthCalculator.GetLayoutGap(fontInfo));
		}
		int CalcColumnGapWithBorder(FontInfo fontInfo) {
			return LayoutCalculatorBehaviour.ConvertUnit(DocumentModel.ColumnWidthCalculator.GetLayoutGapWithBorder(fontInfo, DocumentModel.LayoutUnitManager));
		}

		/// <summary>
		/// The total horizontal space ApplyGaps removes from a cell.
		/// </summary>
		public int CalcTwoColumnGaps(FontInfo fontInfo) {
			return CalcColumnGap(fontInfo) + CalcColumnGapWithBorder(fontInfo);
		}

		Rectangle ApplyHorizontalAlignment(LayoutTileCell cell, Rectangle bounds, XlHorizontalAlignment horizontalAlignment, int indent, int layoutIndent, DisplayTextIndentType indentType, int gap, int gapWithBorder, bool ignoreSmallWidth) {
			// Kept unmodified so AdjustNarrowWidth can recenter against the full cell width.
			Rectangle initialBounds = bounds;
			if(indentType == DisplayTextIndentType.Icon)
				bounds = ApplyIconIndent(bounds, horizontalAlignment, 16, 0, false);
			if(indentType == DisplayTextIndentType.Pivot) {
				// Pivot cells get a doubled gap unless initially aligned Right, Center or
				// CenterAcrossSelection; with gap 3 a left-aligned cell reserves the 9-pixel
				// button plus 6.
				int finalGap = gap;
				if((cell.DisplayFormat.Alignment.InitialHorizontal != XlHorizontalAlignment.Right)
					&& (cell.DisplayFormat.Alignment.InitialHorizontal != XlHorizontalAlignment.Center)
					&& (cell.DisplayFormat.Alignment.InitialHorizontal != XlHorizontalAlignment.CenterAcrossSelection))
					finalGap += gap;
				bounds = ApplyIconIndent(bounds, horizontalAlignment, 9, finalGap, true);
				// For right alignment the indent is taken from the right edge first; the
				// pivot-adjusted indent is then applied again from the left.
				if(horizontalAlignment == XlHorizontalAlignment.Right)
					bounds = ApplyIndent(bounds, XlHorizontalAlignment.Right, layoutIndent);
				layoutIndent = GetPivotIndent(cell, horizontalAlignment, indent, layoutIndent);
				bounds = ApplyIndent(bounds, horizontalAlignment == XlHorizontalAlignment.Distributed ? XlHorizontalAlignment.Distributed : XlHorizontalAlignment.Left, layoutIndent);
			}
			else
				bounds = ApplyIndent(bounds, horizontalAlignment, layoutIndent);
			// Single-gap cells skip the narrow-width handling entirely.
			if(OneGapOnly(cell))
				bounds = ApplyOneGap(bounds, horizontalAlignment, gap, gapWithBorder);
			else {
				bounds = ApplyGaps(bounds, gap, gapWithBorder);
				bounds = AdjustNarrowWidth(horizontalAlignment, bounds, initialBounds, gap, gapWithBorder, cell, ignoreSmallWidth);
			}
			return bounds;
		}

		/// <summary>
		/// Check order matters: ShrinkToFit wins over rotation, rotation over ShowFormulas, and
		/// Fill over the text checks. True remains for rotated text, Fill, and unwrapped text
		/// values except indented pivot cells aligned Center, Right or CenterAcrossSelection.
		/// </summary>
		internal bool OneGapOnly(LayoutTileCell cell) {
			LayoutCellAlignment alignment = cell.DisplayFormat.Alignment;
			if(alignment.ShrinkToFit)
				return false;
			if(alignment.TextRotation != 0)
				return true;
			if(this.Sheet.ActiveView.ShowFormulas)
				return false;
			if(alignment.Horizontal == XlHorizontalAlignment.Fill)
				return true;
			if(!cell.Value.IsText)
				return false;
			if(alignment.WrapText)
				return false;
			if(cell.PivotLayoutCellInfo != null && cell.PivotLayoutCellInfo.Indent && ((alignment.Horizontal == XlHorizontalAlignment.Center) ||
				(alignment.Horizontal == XlHorizontalAlignment.Right) || (alignment.Horizontal == XlHorizontalAlignment.CenterAcrossSelection)))
				return false;
			return true;
		}

		Rectangle ApplyGaps(Rectangle bounds, int gap, int gapWithBorder) {
			// The left side loses gapWithBorder and the right side gap; X 0, width 64,
			// gapWithBorder 3 and gap 2 give X 3, width 59.
			bounds.X += gapWithBorder;
			bounds.Width -= gapWithBorder + gap;
			return bounds;
		}

		Rectangle AdjustNarrowWidth(XlHorizontalAlignment horizontalAlignment, Rectangle bounds, Rectangle initialBounds, int gap, int gapWithBorder, LayoutTileCell cell, bool ignoreSmallWidth) {
			// Skipped for ShrinkToFit cells and when ignoreSmallWidth is set.
			if(!cell.DisplayFormat.Alignment.ShrinkToFit && !ignoreSmallWidth) {
				float onePixelInLayoutUnit = LayoutCalculatorBehaviour.ConvertUnit(LayoutUnitConverter.PixelsToLayoutUnitsF(1));
				switch(horizontalAlignment) {
					case XlHorizontalAlignment.Center:
					case XlHorizontalAlignment.CenterAcrossSelection:
					case XlHorizontalAlignment.Distributed:
						// Minimum width is the widest digit plus one pixel per side; if the
						// remaining width is not larger, the content is recentered in the original
						// width.
						float width = CreateMinimumContentWidth(cell.DisplayFormat.FontInfo, onePixelInLayoutUnit);
						if(bounds.Width <= width) {
							// The cast applies to the float difference before integer division;
							// initial width 20 and minimum 12.0 give (int)8.0 / 2 = 4.
							int newBoundsLeft = (int)(initialBounds.Width - width) / 2;
							if(newBoundsLeft >= gapWithBorder) {
								bounds.X = newBoundsLeft;
								if(bounds.Width <= 0)
									bounds.Width = (int)onePixelInLayoutUnit;
							}
							else {
								// When centering would overlap the left gap, the cell's own
								// alignment is changed to Left, so this method modifies the cell
								// as well as the rectangle.
								cell.SetHorizontalAlignment(XlHorizontalAlignment.Left);
								bounds.X = gapWithBorder;
								if(bounds.Width <= 0 && gapWithBorder < initialBounds.Width)
									bounds.Width = (int)onePixelInLayoutUnit;
							}
						}
						break;
					case XlHorizontalAlignment.Left:
					case XlHorizontalAlignment.Justify:
						// A collapsed width is restored to one pixel only when the shortfall fits
						// inside the gap; width -1 with a one-unit pixel gives diff 2, accepted
						// when gap is at least 2.
						if(bounds.Width <= 0) {
							var diff = -bounds.Width + (int)onePixelInLayoutUnit;
							if(diff <= gap)
								bounds.Width = (int)onePixelInLayoutUnit;
						}
						break;
					case XlHorizontalAlignment.Right:
						if(bounds.Width <= 0) {
							// Moving X left by diff keeps the right edge fixed: X + W becomes (X +
							// W - pixel) + pixel.
							int diff = -bounds.Width + (int)onePixelInLayoutUnit;
							if(diff <= gap) {
								bounds.X -= diff;
								bounds.Width = (int)onePixelInLayoutUnit;
							}
						}
						break;
				}
			}
			// Every path ends with a non-negative width.
			bounds.Width = Math.Max(0, bounds.Width);
			return bounds;
		}

		float CreateMinimumContentWidth(FontInfo fontInfo, float onePixelInLayoutUnit) {
			return fontInfo.MaxDigitWidth + onePixelInLayoutUnit * 2;
		}

		Rectangle ApplyOneGap(Rectangle bounds, XlHorizontalAlignment horizontalAlignment, int gap, int gapWithBorder) {
			// Right-aligned text loses gapWithBorder in width and moves right by gapWithBorder -
			// gap; X 0, width 64, gaps 3 and 2 give X 1, width 61.
			if(horizontalAlignment == XlHorizontalAlignment.Right) {
				bounds.Width = Math.Max(0, bounds.Width - gapWithBorder);
				bounds.X += gapWithBorder - gap;
			}
			else {
				Debug.Assert(horizontalAlignment == XlHorizontalAlignment.Center || horizontalAlignment == XlHorizontalAlignment.Left || horizontalAlignment == XlHorizontalAlignment.CenterAcrossSelection || horizontalAlignment == XlHorizontalAlignment.Fill, $"Long text can't be created for {horizontalAlignment}"); 
				// Other alignments lose only the left gap, keeping the full right side.
				bounds.X += gapWithBorder;
				bounds.Width -= gapWithBorder;
			}
			return bounds;
		}

		/// <summary>
		/// Left shifts and narrows, Right only narrows, Distributed indents both sides, and any
		/// other alignment is unchanged.
		/// </summary>
		Rectangle ApplyIndent(Rectangle bounds, XlHorizontalAlignment horizontalAlignment, int layoutIndent) {
			if(horizontalAlignment == XlHorizontalAlignment.Left) {
				bounds.X += layoutIndent;
				bounds.Width -= layoutIndent;
			}
			else if(horizontalAlignment == XlHorizontalAlignment.Right)
				bounds.Width -= layoutIndent;
			else if(horizontalAlignment == XlHorizontalAlignment.Distributed) {
				bounds.X += layoutIndent;
				bounds.Width -= 2 * layoutIndent;
			}
			return bounds;
		}

		/// <summary>
		/// Only Left and Right initial alignments with a nonzero indent are adjusted.
		/// </summary>
		int GetPivotIndent(LayoutTileCell cell, XlHorizontalAlignment horizontalAlignment, int indent, int layoutIndent) {
			if(indent != 0) {
				XlHorizontalAlignment initialHorizontal = cell.DisplayFormat.Alignment.InitialHorizontal;
#pragma warning disable SG0001
				switch(initialHorizontal) {
					case XlHorizontalAlignment.Left:
						if(!cell.PivotLayoutCellInfo.FirstCollapseButton) {
							// Integer division: indent 2 and layoutIndent 20 give 2 * (10 / 2) =
							// 10, so the result is 30.
							int hidedLevelsCount = indent * ((layoutIndent / indent) / 2);
							layoutIndent += hidedLevelsCount;
						}
						break;
					case XlHorizontalAlignment.Right:
						if(cell.PivotLayoutCellInfo.CollapseButton)
							layoutIndent = 0;
						else {
							// Rounds up: layoutIndent 20 with indent 2 subtracts 2 * 5 = 10, while
							// 21 gives ceil(5.25) = 6 and subtracts 12, leaving 9.
							int hidedLevelsCount = indent * (int)Math.Ceiling((double)(layoutIndent / (double)indent) / 2);
							layoutIndent -= hidedLevelsCount;
						}
						break;
				}
			}
#pragma warning restore SG0001
			return layoutIndent;
		}

		Rectangle ApplyIconIndent(Rectangle bounds, XlHorizontalAlignment horizontalAlignment, int iconSize, int iconGaps, bool pivot) {
			// The icon size is scaled from 96 DPI to layout units at screen DPI, then through the
			// behaviour, before the gap is added.
			int size = LayoutUnitConverter.Pixels96DPIToLayoutUnits(iconSize, LayoutUnitConverter.ScreenDpi);
			size = LayoutCalculatorBehaviour.ConvertUnit(size); 
			int iconTotalSize = size + iconGaps;
			// Centered text moves by half the total but loses the whole total in width, keeping it
			// centered; pivot cells double the total first, so X moves by the full amount and
			// width loses twice it.
			if(horizontalAlignment == XlHorizontalAlignment.Center || horizontalAlignment == XlHorizontalAlignment.CenterAcrossSelection || horizontalAlignment == XlHorizontalAlignment.Distributed) {
				if(pivot)
					iconTotalSize *= 2;
				bounds.X += iconTotalSize / 2;
			}
			else
				bounds.X += iconTotalSize;
			bounds.Width -= iconTotalSize;
			return bounds;
		}

		public DXStringFormat PrepareStringFormat(LayoutTileCell cell) {
			LayoutCellAlignment alignment = cell.DisplayFormat.Alignment;
			// The wrapping format is chosen only for text values or number-to-text replacements;
			// other values always get the no-wrap format.
			int hash = CalculateAlignmentHash(alignment.Horizontal, alignment.Vertical, alignment.WrapText && (cell.Value.IsText || cell.TextFormat.IsNumberToTextReplacement));
			return stringFormats[hash];
		}

		public int CalculateTextWidth(string text, FontInfo fontInfo, FontCache fontCache) {
			Size contentSize = fontCache.Measurer.MeasureString(text, fontInfo);
			// Rotation uses the font's own TextRotation, unlike CalculateTextSize, which takes the
			// angle as an argument.
			contentSize = CYMENEX.Office.Utils.RotatedTextUtils.ApplyRotationRelativeHorizon(contentSize, fontInfo.TextRotation);
			return LayoutCalculatorBehaviour.ConvertUnit(contentSize.Width);
		}

		public Size CalculateTextSize(string text, FontInfo fontInfo, FontCache fontCache, int angleRelativeHorizon) {
			Size contentSize = fontCache.Measurer.MeasureString(text, fontInfo);
			contentSize = CYMENEX.Office.Utils.RotatedTextUtils.ApplyRotationRelativeHorizon(contentSize, angleRelativeHorizon);
			return new Size(LayoutCalculatorBehaviour.ConvertUnit(contentSize.Width), 
				LayoutCalculatorBehaviour.ConvertUnit(contentSize.Height));
		}

		public int CalculateTextWidth(LayoutTileCell cell, FontCache fontCache) {
			Size contentSize;
			// Rich text uses its stored unscaled size without applying rotation; plain text is
			// measured with the cell font and rotated.
			if(cell.HasRichText)
				contentSize = cell.TextFormat.RichTextContent.UnscaledSize;
			else {
				contentSize = fontCache.Measurer.MeasureString(cell.TextFormat.Text, cell.DisplayFormat.FontInfo);
				contentSize = CYMENEX.Office.Utils.RotatedTextUtils.ApplyRotationRelativeHorizon(contentSize, cell.DisplayFormat.FontInfo.TextRotation);
			}
			return LayoutCalculatorBehaviour.ConvertUnit(contentSize.Width);
		}
	}
}
