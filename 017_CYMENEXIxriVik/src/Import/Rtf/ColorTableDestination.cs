/*
 * Reads the RTF color table one entry at a time. Keywords fill red, green, blue, tint, shade and
 * theme fields, and each ';' closes an entry. A closed entry becomes a ColorModelInfo, which is
 * placed in the document model's cache, and the cache index is appended to ColorIndexes. The
 * fields are then reset for the next entry. An entry with no color keywords still adds the empty
 * color, so each ';' adds exactly one index and the list follows table order. RtfColorImportHelper
 * adds the theme value, theme index and tint to the info.
 */
using ColorModelInfo = CYMENEX.Office.Model.ColorModelInfo;
using ThemeColorIndex = CYMENEX.Office.Model.ThemeColorIndex;
using ColorModelInfoCache = CYMENEX.Office.Model.ColorModelInfoCache;
using SchemeColorValues = CYMENEX.Office.Model.SchemeColorValues;
using ThemeColorValues = CYMENEX.Office.Model.ThemeColorValues;

using ThemeColorIndexCalculator = CYMENEX.IxriVik.Internal.ThemeColorIndexCalculator;
using TintAndShadeCalculator = CYMENEX.IxriVik.Internal.TintAndShadeCalculator;

using CYMENEX.Utils;
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.IxriVik.Import.Rtf
{
	#region ColorTableDestination
	public class ColorTableDestination : DestinationBase
	{
		public ColorTableDestination(RtfImporter rtfImporter)
			: base(rtfImporter)
		{
		}

		public static Color AutoColor = DXColor.Empty;
		const int maxTintValue = 255;
		const int minTintValue = 0;

		/// <summary>
		/// Per-entry state, rebuilt by Reset after every ';'; the -1 theme value means no theme
		/// keyword has been seen.
		/// </summary>
		int r = 0, g = 0, b = 0;
		bool wasColor = false;
		ThemeColorValues themeColorValue = (ThemeColorValues)(-1);
		int tint = maxTintValue;
		int shade = maxTintValue;

		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		protected override KeywordTranslatorTable KeywordHT { get { return null; } }
		protected ColorModelInfoCache Cache { get { return Importer.DocumentModel.Cache.ColorModelInfoCache; } }

		void Reset()
		{
			r = g = b = 0;
			wasColor = false;
			themeColorValue = (ThemeColorValues)(-1);
			tint = shade = maxTintValue;
		}

		protected override bool ProcessKeywordCore(string keyword, int parameterValue, bool hasParameter)
		{
			// A keyword without a parameter counts as 0, so a bare \red sets r to 0 and still
			// marks the entry as a color.
			if (!hasParameter)
				parameterValue = 0;
			switch (keyword)
			{
				// Binary data is handed to the base class.
				case "bin":
					return base.ProcessKeywordCore(keyword, parameterValue, hasParameter);
				case "red":
					r = parameterValue;
					wasColor = true;
					break;
				case "green":
					g = parameterValue;
					wasColor = true;
					break;
				case "blue":
					b = parameterValue;
					wasColor = true;
					break;
				case "ctint":
					// Values are clamped to 0..255, so \ctint300 gives 255 and \ctint-5 gives 0.
					tint = CalculateTintOrShade(parameterValue);
					wasColor = true;
					break;
				case "cshade":
					shade = CalculateTintOrShade(parameterValue);
					wasColor = true;
					break;
				case "cmaindarkone":
					themeColorValue = ThemeColorValues.DarkOne;
					wasColor = true;
					break;
				case "cmainlightone":
					themeColorValue = ThemeColorValues.LightOne;
					wasColor = true;
					break;
				case "cmaindarktwo":
					themeColorValue = ThemeColorValues.DarkTwo;
					wasColor = true;
					break;
				case "cmainlighttwo":
					themeColorValue = ThemeColorValues.LightTwo;
					wasColor = true;
					break;
				case "caccentone":
					themeColorValue = ThemeColorValues.Accent1;
					wasColor = true;
					break;
				case "caccenttwo":
					themeColorValue = ThemeColorValues.Accent2;
					wasColor = true;
					break;
				case "caccentthree":
					themeColorValue = ThemeColorValues.Accent3;
					wasColor = true;
					break;
				case "caccentfour":
					themeColorValue = ThemeColorValues.Accent4;
					wasColor = true;
					break;
				case "caccentfive":
					themeColorValue = ThemeColorValues.Accent5;
					wasColor = true;
					break;
				case "caccentsix":
					themeColorValue = ThemeColorValues.Accent6;
					wasColor = true;
					break;
				case "chyperlink":
					themeColorValue = ThemeColorValues.Hyperlink;
					wasColor = true;
					break;
				case "cfollowedhyperlink":
					themeColorValue = ThemeColorValues.FollowedHyperlink;
					wasColor = true;
					break;
				case "cbackgroundone":
					themeColorValue = ThemeColorValues.Background1;
					wasColor = true;
					break;
				case "ctextone":
					themeColorValue = ThemeColorValues.Text1;
					wasColor = true;
					break;
				case "cbackgroundtwo":
					themeColorValue = ThemeColorValues.Background2;
					wasColor = true;
					break;
				case "ctexttwo":
					themeColorValue = ThemeColorValues.Text2;
					wasColor = true;
					break;
				// Unknown keywords are not consumed and leave the entry state unchanged.
				default:
					return false;
			}
			return true;
		}

		protected override DestinationBase CreateClone()
		{
			return new ColorTableDestination(Importer);
		}

		bool IsColorValid()
		{
			// The entry is valid if every channel lies in 0..255, or if a theme color was named,
			// whatever the channel values are.
			return !(r < minTintValue || r > maxTintValue || g < minTintValue || g > maxTintValue || b < minTintValue || b > maxTintValue) ||
				   themeColorValue != (ThemeColorValues)(-1);
		}

		int CalculateTintOrShade(int value)
		{
			if (value > maxTintValue)
				return maxTintValue;
			else if (value < minTintValue)
				return minTintValue;
			else
				return value;
		}

		protected override void ProcessCharCore(char ch)
		{
			// Any character other than ';' is ignored inside the table.
			if (ch == ';')
			{
				if (wasColor)
				{
					if (IsColorValid())
					{
						// The alpha channel is always 255, so colors read from the table are
						// opaque.
						Color color = Color.FromArgb(maxTintValue, (byte)r, (byte)g, (byte)b);
						// GetItemIndex returns the cache index of the built info, and that index
						// is appended.
						Importer.DocumentProperties.ColorIndexes.Add(Cache.GetItemIndex(RtfColorImportHelper.CreateColorModelInfo(color, tint, shade,
							themeColorValue, Importer.DocumentModel.OfficeTheme.Colors.SchemeColorValuesToThemeColorIndexTranslationTable)));
					}
					else
						RtfImporter.ThrowInvalidRtfFile();
				}
				else
					Importer.DocumentProperties.ColorIndexes.Add(Cache.GetItemIndex(ColorModelInfo.Create(DXColor.Empty)));
				// Reset runs after every ';', so values from one entry never leak into the next.
				Reset();
			}
		}
	}
	#endregion

	public class RtfColorImportHelper
	{
		public static ColorModelInfo CreateColorModelInfo(Color color, int tint, int shade, ThemeColorValues themeValue,
			Dictionary<SchemeColorValues, ThemeColorIndex> schemeColorValuesToThemeColorIndexTranslationTable)
		{
			ColorModelInfo colorModelInfo = ColorModelInfo.Create(color);
			// Plain RGB entries keep only their color; theme, index and tint are set only for
			// theme entries.
			if (themeValue != (ThemeColorValues)(-1))
			{
				colorModelInfo.ThemeValue = themeValue;
				ThemeColorIndex themeColorIndexValue = ThemeColorIndexCalculator.CalculateThemeColorIndex(themeValue, schemeColorValuesToThemeColorIndexTranslationTable);
				// If the calculator finds no index (None), Theme stays at its default while
				// ThemeValue is still set.
				if (themeColorIndexValue != ThemeColorIndex.None)
					colorModelInfo.Theme = themeColorIndexValue;
				// A tint of 255 means \ctint was absent or at its maximum, so the shade is turned
				// into a tint instead. For example, \cshade128 with no \ctint calls
				// ModifyShadeToTint(128).
				if (tint == 255)
					colorModelInfo.Tint = TintAndShadeCalculator.ModifyShadeToTint(shade);
				else
					colorModelInfo.Tint = TintAndShadeCalculator.CalculateTint(tint);
			}
			return colorModelInfo;
		}
	}

}
