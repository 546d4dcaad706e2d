/*
 * Merges the formats of the conditional formattings that apply to one cell into a shared
 * accumulator. Update stores the list so GetConditionalFormatting can index it, then runs
 * UpdateCore over its count. Afterwards the collected borders become a cached border index, and
 * the icon set indent flag is copied from the painted info. Formula rules feed borders, fill, font
 * and number format, and each part is skipped once the accumulator marks it assigned or modified.
 * Color scale rules feed only a fill color.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
	public class ConditionalFormatUpdater : ConditionalFormatUpdaterBase {
		/// <summary>
		/// Font color index meaning the rule sets no color, so the accumulated color is kept.
		/// </summary>
		const int unassignedFontColorIndex = 0;
		/// <summary>
		/// When no bit of this mask is set in the first flags' packed value, ProcessFont returns at
		/// once.
		/// </summary>
		const int fontMask = 16678;
		/// <summary>
		/// Any bit of this mask in the second flags' packed value makes a non-gradient rule set a
		/// pattern fill.
		/// </summary>
		const int patternFillMask = 917504;
		readonly ConditionalFormattingFormatAccumulator accumulator;
		readonly BorderInfo borderInfo;
		IList<ConditionalFormatting> cfs;
		public ConditionalFormatUpdater(Worksheet worksheet, CellPosition position, VariantValue cellValue, ConditionalFormattingFormatAccumulator accumulator) {
			this.accumulator = accumulator;
			this.borderInfo = new BorderInfo();
			Init(worksheet, position, cellValue);
		}
		public void Update(IList<ConditionalFormatting> cfs) {
			this.cfs = cfs;
			UpdateCore(cfs.Count);
			FinalizeBorders();
			accumulator.HasIconIndent = GetPaintedCFInfo().HasIconSetIndent;
		}
		protected override void SetCurrentCFIndex(int index) {
			CurrentCFIndex = index;
		}
		protected override ConditionalFormatting GetConditionalFormatting(int index) {
			return cfs[index];
		}
		/// <summary>
		/// Each side takes the style and color of the first rule that applies it, and Outline only
		/// ever turns on.
		/// </summary>
		void ProcessBorders(DifferentialFormat format, ConditionalFormattingFormatAccumulator accumulator) {
			if (accumulator.BorderAssigned)
				return;
			DifferentialFormatSecondFlags flags = format.SecondFlags;
			BorderInfo formatBorder = format.BorderInfo;
			if (flags.ApplyOutline)
				borderInfo.Outline = true;
			if (!borderInfo.HasLeftBorder && flags.ApplyLeftLineStyle) {
				borderInfo.HasLeftBorder = true;
				borderInfo.LeftLineStyle = formatBorder.LeftLineStyle;
				borderInfo.LeftColorIndex = formatBorder.LeftColorIndex;
			}
			if (!borderInfo.HasRightBorder && flags.ApplyRightLineStyle) {
				borderInfo.HasRightBorder = true;
				borderInfo.RightLineStyle = formatBorder.RightLineStyle;
				borderInfo.RightColorIndex = formatBorder.RightColorIndex;
			}
			if (!borderInfo.HasTopBorder && flags.ApplyTopLineStyle) {
				borderInfo.HasTopBorder = true;
				borderInfo.TopLineStyle = formatBorder.TopLineStyle;
				borderInfo.TopColorIndex = formatBorder.TopColorIndex;
			}
			if (!borderInfo.HasBottomBorder && flags.ApplyBottomLineStyle) {
				borderInfo.HasBottomBorder = true;
				borderInfo.BottomLineStyle = formatBorder.BottomLineStyle;
				borderInfo.BottomColorIndex = formatBorder.BottomColorIndex;
			}
		}
		/// <summary>
		/// Sides claimed with style None still block later rules, so they are dropped only here.
		/// Example: left None from one rule and left Thin from a later rule leaves no left border.
		/// If any side remains, borderInfo goes to the workbook border cache, and the returned
		/// index becomes BorderIndex.
		/// </summary>
		void FinalizeBorders() {
			if (borderInfo.HasLeftBorder && borderInfo.LeftLineStyle == XlBorderLineStyle.None)
				borderInfo.HasLeftBorder = false;
			if (borderInfo.HasRightBorder && borderInfo.RightLineStyle == XlBorderLineStyle.None)
				borderInfo.HasRightBorder = false;
			if (borderInfo.HasTopBorder && borderInfo.TopLineStyle == XlBorderLineStyle.None)
				borderInfo.HasTopBorder = false;
			if (borderInfo.HasBottomBorder && borderInfo.BottomLineStyle == XlBorderLineStyle.None)
				borderInfo.HasBottomBorder = false;
			if (borderInfo.HasLeftBorder || borderInfo.HasRightBorder || borderInfo.HasTopBorder || borderInfo.HasBottomBorder)
				accumulator.BorderIndex = Workbook.Cache.BorderInfoCache.AddItem(borderInfo);
		}
		/// <summary>
		/// Gradient and pattern fills exclude each other, and the unused index is set to -1. A rule
		/// that is neither leaves the fill untouched.
		/// </summary>
		void ProcessFill(DifferentialFormat format, ConditionalFormattingFormatAccumulator accumulator) {
			DifferentialFormatSecondFlags flags = format.SecondFlags;
			if (accumulator.FillAssigned)
				return;
			if (flags.FillType == ModelFillType.Gradient) {
				accumulator.PatternFillIndex = -1;
				accumulator.GradientFillIndex = format.GradientFillInfoIndex;
				accumulator.HasVisibleFill = flags.HasVisibleFill;
			}
			else if ((flags.PackedValues & patternFillMask) != 0) {
				accumulator.PatternFillIndex = format.FillIndex;
				accumulator.GradientFillIndex = -1;
				accumulator.HasVisibleFill = flags.HasVisibleFill;
				accumulator.ApplyFillPatternType = flags.ApplyFillPatternType;
			}
		}
		void ProcessFont(DifferentialFormat format, ConditionalFormattingFormatAccumulator accumulator) {
			DifferentialFormatFirstFlags flags = format.FirstFlags;
			if ((flags.PackedValues & fontMask) == 0)
				return;
			RunFontInfo fontInfo = format.FontInfo;
			// Converted to RGB at once, using the workbook palette and theme colors.
			if (!accumulator.ColorModified && fontInfo.ColorIndex != unassignedFontColorIndex) {
				DocumentModel workbook = Workbook;
				accumulator.Color = fontInfo.GetColorModelInfo(workbook).ToRgb(workbook.StyleSheet.Palette, workbook.OfficeTheme.Colors);
			}
			if (!accumulator.StrikeThroughModified && flags.ApplyFontStrikeThrough)
				accumulator.StrikeThrough = fontInfo.StrikeThrough;
			// Bold and italic share one modified flag.
			if (!accumulator.BoldAndItalicModified) {
				if (flags.ApplyFontBold)
					accumulator.Bold = fontInfo.Bold;
				if (flags.ApplyFontItalic)
					accumulator.Italic = fontInfo.Italic;
			}
			if (!accumulator.UnderlineModified && flags.ApplyFontUnderline)
				accumulator.Underline = fontInfo.Underline;
		}
		void ProcessNumberFormat(DifferentialFormat format, ConditionalFormattingFormatAccumulator accumulator) {
			if (format.FirstFlags.ApplyNumberFormat && !accumulator.NumberFormatModified)
				accumulator.NumberFormatIndex = format.NumberFormatIndex;
		}
		/// <summary>
		/// Returns true only for a StopIfTrue rule, after its format has been applied and its
		/// priority stored.
		/// </summary>
		protected override bool ProcessFormulaCF(FormulaConditionalFormatting formatting) {
			DifferentialFormat format = formatting.DifferentialFormatInfo;
			ProcessBorders(format, accumulator);
			ProcessFill(format, accumulator);
			ProcessFont(format, accumulator);
			ProcessNumberFormat(format, accumulator);
			if (formatting.StopIfTrue) {
				accumulator.StoppedAtPriority = formatting.Priority;
				return true;
			}
			return false;
		}
		/// <summary>
		/// A transparent or empty evaluated color leaves ColorScaleFill unchanged, and this method
		/// always returns false.
		/// </summary>
		protected override bool ProcessColorScaleCF(ColorScaleConditionalFormatting formatting) {
			if (!accumulator.ColorScaleFillModified) {
				Color color = formatting.EvaluateColor(this.CellPosition, CellValue);
				if (!DXColor.IsTransparentOrEmpty(color))
					accumulator.ColorScaleFill = color;
			}
			return false;
		}
	}
}
