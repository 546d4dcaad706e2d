/*
 * Rewrites the colors of chart appearance objects to gray in place, walking from the chart, legend
 * and diagram down to titles and axes. Series, markers, labels, palettes and single fill styles
 * are handled by separate public entry points. Every nested object is checked for null before use,
 * so absent parts are skipped. For fill styles only Options.Color2 is rewritten here. Each color
 * passes through ConvertToGrayScale, which keeps alpha and leaves empty or transparent colors as
 * they are.
 */
using CYMENEX.Charts.Model;
using System;

namespace CYMENEX.SyvoRia.Model {
	internal static class ChartAppearanceConverter {
		/// <summary>
		/// The three parts may each be null, since every callee checks its argument.
		/// </summary>
		public static void ConvertChartAppearance(ChartAppearanceOptions appearance) {
			ConvertChartAppearance(appearance.ChartAppearance);
			ConvertLegendAppearance(appearance.LegendAppearance);
			ConvertDiagramApperance(appearance.DiagramAppearance);
		}
		public static void ConvertChartAppearance(ChartAppearance appearance) {
			if (appearance == null)
				return;
			// The result must be assigned back because ConvertToGrayScale returns a new color
			// rather than altering its argument.
			appearance.BackColor = ConvertToGrayScale(appearance.BackColor);
			if (appearance.Border != null)
				appearance.Border.Color = ConvertToGrayScale(appearance.Border.Color);
			if (appearance.FillStyle != null && appearance.FillStyle.Options != null)
				appearance.FillStyle.Options.Color2 = ConvertToGrayScale(appearance.FillStyle.Options.Color2);
			// The title goes through its own method, which also checks for null.
			ConvertChartTitleAppearance(appearance.TitleAppearance);
		}
		public static void ConvertChartTitleAppearance(ChartTitleAppearance appearance) {
			if (appearance != null)
				appearance.TextColor = ConvertToGrayScale(appearance.TextColor);
		}
		public static void ConvertLegendAppearance(LegendAppearance appearance) {
			if (appearance == null)
				return;
			appearance.BackColor = ConvertToGrayScale(appearance.BackColor);
			appearance.TextColor = ConvertToGrayScale(appearance.TextColor);
			if (appearance.Border != null)
				appearance.Border.Color = ConvertToGrayScale(appearance.Border.Color);
			if (appearance.FillStyle != null && appearance.FillStyle.Options != null)
				appearance.FillStyle.Options.Color2 = ConvertToGrayScale(appearance.FillStyle.Options.Color2);
			if (appearance.Shadow != null)
				appearance.Shadow.Color = ConvertToGrayScale(appearance.Shadow.Color);
		}
		static void ConvertDiagramApperance(DiagramAppearance appearance) {
			if (appearance == null)
				return;
			appearance.BackColor = ConvertToGrayScale(appearance.BackColor);
			appearance.BorderColor = ConvertToGrayScale(appearance.BorderColor);
			if (appearance.FillStyle != null && appearance.FillStyle.Options != null)
				appearance.FillStyle.Options.Color2 = ConvertToGrayScale(appearance.FillStyle.Options.Color2);
			if (appearance.Shadow != null)
				appearance.Shadow.Color = ConvertToGrayScale(appearance.Shadow.Color);
			// Axes are reached only through the diagram; the method is also public for direct
			// calls.
			ConvertAxisAppearance(appearance.AxesAppearance);
		}
		public static void ConvertAxisAppearance(AxisAppearance appearance) {
			if (appearance == null)
				return;
			appearance.Color = ConvertToGrayScale(appearance.Color);
			if (appearance.InterlacedFillStyle != null && appearance.InterlacedFillStyle.Options != null)
				appearance.InterlacedFillStyle.Options.Color2 = ConvertToGrayScale(appearance.InterlacedFillStyle.Options.Color2);
			// The plain interlaced color is converted in addition to the Color2 of the interlaced
			// fill style.
			appearance.InterlacedColor = ConvertToGrayScale(appearance.InterlacedColor);
			appearance.GridLinesColor = ConvertToGrayScale(appearance.GridLinesColor);
			appearance.GridLinesMinorColor = ConvertToGrayScale(appearance.GridLinesMinorColor);
			appearance.LabelTextColor = ConvertToGrayScale(appearance.LabelTextColor);
			if (appearance.TitleAppearance != null)
				appearance.TitleAppearance.TextColor = ConvertToGrayScale(appearance.TitleAppearance.TextColor);
		}
		public static void ConvertSeriesAppearance(SeriesAppearance appearance) {
			if (appearance == null)
				return;
			appearance.Color = ConvertToGrayScale(appearance.Color);
			if (appearance.Border != null)
				appearance.Border.Color = ConvertToGrayScale(appearance.Border.Color);
			if (appearance.FillStyle != null && appearance.FillStyle.Options != null)
				appearance.FillStyle.Options.Color2 = ConvertToGrayScale(appearance.FillStyle.Options.Color2);
			if (appearance.Shadow != null)
				appearance.Shadow.Color = ConvertToGrayScale(appearance.Shadow.Color);
			// Markers and labels of the series are converted in the same pass.
			ConvertMarkerAppearance(appearance.MarkerAppearance);
			ConvertSeriesLabelAppearance(appearance.LabelAppearance);
		}
		static void ConvertMarkerAppearance(MarkerAppearance appearance) {
			if (appearance == null)
				return;
			appearance.BorderColor = ConvertToGrayScale(appearance.BorderColor);
			if (appearance.FillStyle != null && appearance.FillStyle.Options != null)
				appearance.FillStyle.Options.Color2 = ConvertToGrayScale(appearance.FillStyle.Options.Color2);
		}
		public static void ConvertSeriesLabelAppearance(SeriesLabelAppearance appearance) {
			if (appearance == null)
				return;
			appearance.BackColor = ConvertToGrayScale(appearance.BackColor);
			appearance.LineColor = ConvertToGrayScale(appearance.LineColor);
			appearance.TextColor = ConvertToGrayScale(appearance.TextColor);
			if (appearance.Border != null)
				appearance.Border.Color = ConvertToGrayScale(appearance.Border.Color);
			if (appearance.FillStyle != null && appearance.FillStyle.Options != null)
				appearance.FillStyle.Options.Color2 = ConvertToGrayScale(appearance.FillStyle.Options.Color2);
			if (appearance.Shadow != null)
				appearance.Shadow.Color = ConvertToGrayScale(appearance.Shadow.Color);
		}
		public static void ConvertPalette(Palette palette) {
			// An index loop is used because each entry is replaced by a new PaletteEntry built
			// from both converted colors, which foreach could not assign.
			for (int i = 0; i < palette.Entries.Count; i++) {
				PaletteEntry entry = palette.Entries[i];
				palette.Entries[i] = new PaletteEntry(ConvertToGrayScale(entry.Color), ConvertToGrayScale(entry.Color2));
			}
		}
		public static ColorARGB ConvertToGrayScale(ColorARGB color) {
			if (color.IsEmpty || color.IsTransparent)
				return color;
			else {
				// Weighted sum 0.3 R + 0.59 G + 0.11 B. Pure red (255,0,0) gives 76.5, which
				// Math.Round rounds to even, 76. The Min clamp keeps the byte cast in range.
				byte gray = (byte)Math.Min(Math.Round(0.3 * color.R + 0.59 * color.G + 0.11 * color.B), 255);
				return new ColorARGB(color.A, gray, gray, gray);
			}
		}
		public static void ConvertFullStyle(FillStyle fillStyle) {
			// The null-conditional covers both a null fill style and null options.
			if(fillStyle?.Options != null)
				fillStyle.Options.Color2 = ConvertToGrayScale(fillStyle.Options.Color2);
		}
	}
}
