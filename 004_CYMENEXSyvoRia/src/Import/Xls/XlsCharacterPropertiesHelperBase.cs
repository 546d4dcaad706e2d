/*
 * Builds a RunFontInfo for drawing text by layering character properties onto a default font
 * description and converting the text fill into a palette color index. GetRunFontInfo decides
 * which property sets apply and in what order. UpdateRunFontInfo copies only the attributes whose
 * option flags are set, then sets the color index from the fill. Derived classes can change the
 * index used for an empty fill.
 */
#region Using Directives

using System;
using System.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Model;

#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	public abstract class XlsCharacterPropertiesHelperBase {
		protected const int xlsBlackColorIndex = 8;
		protected const int xlsAutomaticColorIndex = 63;

		protected RunFontInfo GetRunFontInfo(DrawingTextCharacterProperties runProperties, DrawingTextParagraphProperties paragraphProperties, Palette palette, RunFontInfo defaultInfo) {
			// Paragraph default character properties are used only when this flag is on and the
			// paragraph is not default; run properties are always applied last, so their values
			// win over the paragraph defaults.
			if (paragraphProperties.ApplyDefaultCharacterProperties)
			{
				if (paragraphProperties.IsDefault)
					return runProperties.IsDefault ? defaultInfo : UpdateRunFontInfo(defaultInfo, runProperties, palette);
				else
				{
					DrawingTextCharacterProperties defaultRunProps = paragraphProperties.DefaultCharacterProperties;
					if (runProperties.IsDefault)
						return UpdateRunFontInfo(defaultInfo, defaultRunProps, palette);
					else
					{
						RunFontInfo infoFromDefaultRunProps = UpdateRunFontInfo(defaultInfo, defaultRunProps, palette);
						return UpdateRunFontInfo(infoFromDefaultRunProps, runProperties, palette);
					}
				}
			}

			return runProperties.IsDefault ? defaultInfo : UpdateRunFontInfo(defaultInfo, runProperties, palette);
		}
		protected RunFontInfo UpdateRunFontInfo(RunFontInfo info, DrawingTextCharacterProperties properties, Palette palette) {
			ITextCharacterOptions options = properties.Options;

			if (options.HasBold)
				info.Bold = properties.Bold;
			if (options.HasItalic)
				info.Italic = properties.Italic;
			if (options.HasStrikethrough)
				info.StrikeThrough = properties.Strikethrough != DrawingTextStrikeType.NoStrike;

			DrawingTextFont drawingFont = properties.Latin;
			if(!drawingFont.IsDefault) {
				info.Name = drawingFont.Typeface;
				// The high nibble of PitchFamily holds the family, e.g. 0x22 >> 4 gives 2.
				info.FontFamily = drawingFont.PitchFamily >> 4;
			}
			if (options.HasFontSize)
				info.Size = (double)properties.FontSize / 100;
			if (options.HasBaseline)
				info.Script = XlsCharacterPropertiesHelper.ConvertBaselineToModelScriptType(properties.Baseline);
			if (options.HasUnderline)
				info.Underline = ConvertDrawingTextUnderlineToModel(properties.Underline);

			// Unlike the flagged attributes above, the color index is overwritten on every call,
			// whatever the options say.
			info.ColorIndex = GetFillColorIndex(properties.Fill, palette);

			return info;
		}
		int GetFillColorIndex(IDrawingFill fill, Palette palette) {
			DrawingFillType fillType = fill.FillType;

			if (fillType == DrawingFillType.Solid)
			{
				// A Solid fill type is taken to be a DrawingSolidFill, so the cast result is used
				// without a null check.
				DrawingSolidFill solidFill = fill as DrawingSolidFill;
				DrawingColor color = solidFill.Color;
				// An Rgb color uses its untransformed value; any other color type uses its final
				// computed color. Either way, the nearest palette entry is chosen.
				Color rgbColor = color.ColorType == DrawingColorType.Rgb ? color.OriginalColor.Rgb : color.FinalColor;
				return palette.GetPaletteNearestColorIndex(rgbColor);
			}
			if (fillType == DrawingFillType.NoFill)
				return GetXlsAutomaticColorIndex();

			// Fill types other than Solid and NoFill get the fixed index 32767.
			return 32767;
		}
		protected virtual int GetXlsAutomaticColorIndex() {
			return xlsAutomaticColorIndex;
		}
		XlUnderlineType ConvertDrawingTextUnderlineToModel(DrawingTextUnderlineType underline) {
			switch (underline)
			{
				case DrawingTextUnderlineType.Single:
					return XlUnderlineType.Single;
				case DrawingTextUnderlineType.Double:
					return XlUnderlineType.Double;
				// Every underline kind other than Single and Double maps to None.
				default:
					return XlUnderlineType.None;
			}
		}
	}
}
