/*
 * Turns a semicolon-separated list of "name: value" style properties into a DifferentialFormat for
 * the workbook. CreateDifferentialFormat edits clones of the new format's border, font and fill
 * infos and its two flag sets. It sends border, pattern and colour values to helpers that write
 * into those clones. At the end, each info that differs from the format's own is registered in the
 * document cache and its index is assigned. Border widths are parsed to model units by
 * ParseLength, then turned back into points by GetLineStyleByWidth to pick a light, medium or
 * heavy line style. The lazy static tables map line styles and pattern types to and from their
 * text names.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Export.Xl;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;
using System.Globalization;

namespace CYMENEX.SyvoRia.Import.XmlSpreadsheet2003 {
	class DifferentialFormatBuilder {
		#region Fields
		/// <summary>
		/// Several enum values share one name here (Dashed and DashedHeavy both give "dashed";
		/// Thin, Medium and Thick all give "solid"), so this table loses the line weight, which
		/// parsing recovers from the width.
		/// </summary>
		internal static LazyDictionary<XlBorderLineStyle, string> LineStyleTable = new LazyDictionary<XlBorderLineStyle, string>(CreateLineStyleTable);
		static readonly LazyDictionary<string, XlBorderLineStyle> BackTranslationLineStyleTable = new LazyDictionary<string, XlBorderLineStyle>(CreateBackTranslationLineStyleTable);
		internal static LazyDictionary<XlPatternType, string> PatternTypeTable = new LazyDictionary<XlPatternType, string>(CreatePatternTypeTable);
		/// <summary>
		/// Built from the same forward table as PatternTypeTable, so both directions keep the same
		/// names.
		/// </summary>
		internal static LazyDictionary<string, XlPatternType> BackTranslationPatternTypeTable = new LazyDictionary<string, XlPatternType>(() => DictionaryUtils.CreateBackTranslationTable<XlPatternType>(CreatePatternTypeTable()));
		readonly DocumentModel workbook;
		#endregion
		#region Properties
		DocumentCache Cache { get { return workbook.Cache; } }
		#endregion
		#region Creation LineStyle
		static Dictionary<XlBorderLineStyle, string> CreateLineStyleTable() {
			return new Dictionary<XlBorderLineStyle, string>() {
				{ XlBorderLineStyle.Dashed, "dashed" },
				{ XlBorderLineStyle.DashedHeavy, "dashed" },
				{ XlBorderLineStyle.Dotted, "dotted" },
				{ XlBorderLineStyle.Double, "double" },
				{ XlBorderLineStyle.DotDotDash, "dot-dot-dash" },
				{ XlBorderLineStyle.DotDotDashHeavy, "dot-dot-dash" },
				{ XlBorderLineStyle.DotDash, "dot-dash" },
				{ XlBorderLineStyle.DotDashHeavy, "dot-dash" },
				{ XlBorderLineStyle.Hairline, "hairline" },
				{ XlBorderLineStyle.Thin, "solid" },
				{ XlBorderLineStyle.Medium, "solid" },
				{ XlBorderLineStyle.Thick, "solid" },
			};
		}
		/// <summary>
		/// Each name maps only to its light variant ("solid" to Thin); GetProperLineStyle later
		/// swaps in the heavier variant from the parsed width.
		/// </summary>
		static Dictionary<string, XlBorderLineStyle> CreateBackTranslationLineStyleTable() {
			return new Dictionary<string, XlBorderLineStyle>() {
				{ "dashed", XlBorderLineStyle.Dashed },
				{ "dotted", XlBorderLineStyle.Dotted },
				{ "double", XlBorderLineStyle.Double },
				{ "dot-dot-dash", XlBorderLineStyle.DotDotDash },
				{ "dot-dash", XlBorderLineStyle.DotDash },
				{ "hairline", XlBorderLineStyle.Hairline },
				{ "solid", XlBorderLineStyle.Thin },
			};
		}
		#endregion
		#region Creation PatternType
		static Dictionary<XlPatternType, string> CreatePatternTypeTable() {
			return new Dictionary<XlPatternType, string>() {
				{ XlPatternType.ThinDiagonalCrosshatch, "thin-diag-cross" },
				{ XlPatternType.ThinHorizontalCrosshatch, "thin-horz-cross" },
				{ XlPatternType.ThinDiagonalStripe, "thin-diag-stripe" },
				{ XlPatternType.ThinReverseDiagonalStripe, "thin-reverse-diag-stripe" },
				{ XlPatternType.ThinVerticalStripe, "thin-vert-stripe" },
				{ XlPatternType.ThinHorizontalStripe, "thin-horz-stripe" },
				{ XlPatternType.ThickDiagonalCrosshatch, "thick-diag-cross" },
				{ XlPatternType.HeavyDiagonalCrosshatch, "diag-cross" },
				{ XlPatternType.HeavyDiagonalStripe, "diag-stripe" },
				{ XlPatternType.HeavyReverseDiagonalStripe, "reverse-diag-stripe" },
				{ XlPatternType.HeavyVerticalStripe, "vert-stripe" },
				{ XlPatternType.HeavyHorizontalStripe, "horz-stripe" },
				{ XlPatternType.GrayPattern0625, "gray-0625" },
				{ XlPatternType.GrayPattern125, "gray-125" },
				{ XlPatternType.GrayPattern25, "gray-25" },
				{ XlPatternType.GrayPattern50, "gray-50" },
				{ XlPatternType.GrayPattern75, "gray-75" },
				{ XlPatternType.None, "none" },
			};
		}
		#endregion
		public DifferentialFormatBuilder(DocumentModel workbook) {
			this.workbook = workbook;
		}
		public DifferentialFormat CreateDifferentialFormat(string text) {
			// Serves as the "no colour change" baseline for the fill fore colour flag and the four
			// border colour flags below.
			int defaultColorIndex = Cache.BorderInfoCache.DefaultItem.BottomColorIndex;
			DifferentialFormat dxfFormat = new DifferentialFormat(workbook);
			// The clones take all edits, so the originals on dxfFormat stay as they were and the
			// Equals checks after the loop can tell which infos changed.
			BorderInfo borderInfo = dxfFormat.BorderInfo.Clone();
			RunFontInfo fontInfo = dxfFormat.FontInfo.Clone();
			FillInfo fillInfo = dxfFormat.FillInfo.Clone();
			DifferentialFormatFirstFlags firstFlags = dxfFormat.FirstFlags.Clone();
			DifferentialFormatSecondFlags secondFlags = dxfFormat.SecondFlags.Clone();
			// Lowercasing the whole text makes names and keywords match regardless of case, and
			// colour strings reach DXColor.FromHtml in lowercase.
			string preparedText = text.ToLowerInvariant();
			string[] propertiesText = preparedText.Split(';');
			foreach (string propertyText in propertiesText) {
				// Only the first two pieces are used, e.g. "color: #FF0000" gives "color" and
				// "#ff0000". A part with no colon, such as the empty text after a trailing ';', is
				// skipped.
				string[] pair = propertyText.Split(':');
				if (pair.Length < 2)
					continue;
				string propertyName = pair[0].Trim();
				string value = pair[1].Trim();
				switch (propertyName) {
					case "color":
						fontInfo.ColorIndex = GetColorIndex(value);
						firstFlags.ApplyFontColor = true;
						break;
					case "font-style":
						// Any value other than "italic" or "oblique" (e.g. "normal") sets Italic
						// to false, and the flag is still set.
						fontInfo.Italic = ("italic".Equals(value) || "oblique".Equals(value));
						firstFlags.ApplyFontItalic = true;
						break;
					case "text-line-through":
						fontInfo.StrikeThrough = !("none".Equals(value));
						firstFlags.ApplyFontStrikeThrough = true;
						break;
					case "font-weight":
						double fontWeight;
						// A numeric weight is bold only above 500, so 700 is bold while 400 and
						// 500 are not; non-numeric values are bold only for "bold".
						if (double.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out fontWeight))
							fontInfo.Bold = fontWeight > 500;
						else
							fontInfo.Bold = ("bold".Equals(value));
						firstFlags.ApplyFontBold = true;
						break;
					case "text-underline-style":
						// Values other than "double" or "single" leave Underline as cloned, yet
						// the underline flag is still set.
						if ("double".Equals(value))
							fontInfo.Underline = XlUnderlineType.Double;
						else if ("single".Equals(value))
							fontInfo.Underline = XlUnderlineType.Single;
						firstFlags.ApplyFontUnderline = true;
						break;
					case "border":
						ReadBorderCore(value, borderInfo);
						secondFlags.ApplyLeftLineStyle = true;
						secondFlags.ApplyRightLineStyle = true;
						secondFlags.ApplyTopLineStyle = true;
						secondFlags.ApplyBottomLineStyle = true;
						break;
					case "border-left":
						ReadBorderCore(value, borderInfo, BorderInfo.LeftBorderAccessor);
						secondFlags.ApplyLeftLineStyle = true;
						break;
					case "border-right":
						ReadBorderCore(value, borderInfo, BorderInfo.RightBorderAccessor);
						secondFlags.ApplyRightLineStyle = true;
						break;
					case "border-bottom":
						ReadBorderCore(value, borderInfo, BorderInfo.BottomBorderAccessor);
						secondFlags.ApplyBottomLineStyle = true;
						break;
					case "border-top":
						ReadBorderCore(value, borderInfo, BorderInfo.TopBorderAccessor);
						secondFlags.ApplyTopLineStyle = true;
						break;
					case "background":
						fillInfo.BackColorIndex = GetColorIndex(value);
						secondFlags.ApplyFillBackColor = true;
						// HasVisibleFill is OR-accumulated, so a later property can set it but
						// never clear it.
						secondFlags.HasVisibleFill |= fillInfo.CheckDifferentialHasVisibleFill(false, true);
						break;
					case "mso-pattern":
						ReadPatternFill(value, fillInfo);
						// The fore colour flag is set only when the pattern colour differs from
						// the default border colour index, and the pattern flag only when the
						// pattern is not None.
						secondFlags.ApplyFillForeColor = fillInfo.ForeColorIndex == defaultColorIndex ? false : true;
						secondFlags.ApplyFillPatternType = fillInfo.PatternType == XlPatternType.None ? false : true;
						secondFlags.HasVisibleFill |= fillInfo.CheckDifferentialHasVisibleFill(secondFlags.ApplyFillForeColor, false);
						break;
					case "mso-background-source":
						// The colour is resolved before the check, so for any value other than
						// "auto", DXColor.FromHtml runs first and the ArgumentException follows.
						fillInfo.BackColorIndex = GetColorIndex(value);
						if (value != "auto")
							throw new ArgumentException($@"it can be something else: {value}");
						secondFlags.ApplyFillBackColor = true;
						secondFlags.HasVisibleFill |= fillInfo.CheckDifferentialHasVisibleFill(false, true);
						break;
				}
			}
			// A border is cached only when parsing changed it. The per-side colour flags are then
			// set only for sides whose colour differs from the default index.
			if (!borderInfo.Equals(dxfFormat.BorderInfo)) {
				int borderInfoIndex = Cache.BorderInfoCache.GetItemIndex(borderInfo);
				dxfFormat.AssignBorderIndex(borderInfoIndex);
				secondFlags.ApplyLeftColor = borderInfo.LeftColorIndex == defaultColorIndex ? false : true;
				secondFlags.ApplyRightColor = borderInfo.RightColorIndex == defaultColorIndex ? false : true;
				secondFlags.ApplyTopColor = borderInfo.TopColorIndex == defaultColorIndex ? false : true;
				secondFlags.ApplyBottomColor = borderInfo.BottomColorIndex == defaultColorIndex ? false : true;
			}
			if (!fontInfo.Equals(dxfFormat.FontInfo)) {
				int fontInfoIndex = Cache.FontInfoCache.GetItemIndex(fontInfo);
				dxfFormat.AssignFontIndex(fontInfoIndex);
			}
			if (!fillInfo.Equals(dxfFormat.FillInfo)) {
				int fillInfoIndex = Cache.FillInfoCache.GetItemIndex(fillInfo);
				dxfFormat.AssignFillIndex(fillInfoIndex);
			}
			// The flags are written last, after the index assignments above.
			dxfFormat.SecondFlags = secondFlags;
			dxfFormat.FirstFlags = firstFlags;
			return dxfFormat;
		}
		void ReadBorderCore(string border, BorderInfo borderInfo) {
			ReadBorderCore(border, borderInfo, null);
		}
		/// <summary>
		/// The value is expected as "width style colour", e.g. ".5pt solid #000000". Any other
		/// token count throws. An unknown style name returns without touching borderInfo, though
		/// the caller still sets its apply flags. A null accessor applies the style and colour to
		/// all four sides.
		/// </summary>
		void ReadBorderCore(string border, BorderInfo borderInfo, BorderInfoBorderAccessor borderInfoAccessor) {
			if (string.IsNullOrEmpty(border) || border.Equals("none", System.StringComparison.OrdinalIgnoreCase))
				return;
			string[] arrays = border.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (arrays.Length != 3)
				throw new ArgumentNullException(null, "There is must be three parameters");
			string lineStyle = arrays[1].ToLowerInvariant();
			if (!BackTranslationLineStyleTable.Value.ContainsKey(lineStyle))
				return;
			// A width that cannot be parsed falls back to 0, which selects the light variant.
			double lineWidth = ParseLength(arrays[0], 0);
			XlBorderLineStyle parsingLineStyle = GetProperLineStyle(BackTranslationLineStyleTable.Value[lineStyle], lineWidth);
			int colorIndex = GetColorIndex(arrays[2]);
			if (borderInfoAccessor != null) {
				borderInfoAccessor.SetLineStyle(borderInfo, parsingLineStyle);
				borderInfoAccessor.SetColorIndex(borderInfo, colorIndex);
			} else {
				BorderInfo.TopBorderAccessor.SetLineStyle(borderInfo, parsingLineStyle);
				BorderInfo.LeftBorderAccessor.SetLineStyle(borderInfo, parsingLineStyle);
				BorderInfo.RightBorderAccessor.SetLineStyle(borderInfo, parsingLineStyle);
				BorderInfo.BottomBorderAccessor.SetLineStyle(borderInfo, parsingLineStyle);
				BorderInfo.TopBorderAccessor.SetColorIndex(borderInfo, colorIndex);
				BorderInfo.LeftBorderAccessor.SetColorIndex(borderInfo, colorIndex);
				BorderInfo.RightBorderAccessor.SetColorIndex(borderInfo, colorIndex);
				BorderInfo.BottomBorderAccessor.SetColorIndex(borderInfo, colorIndex);
			}
		}
		/// <summary>
		/// Only dot-dash, dot-dot-dash, dashed and solid have width-based variants. Double, dotted
		/// and hairline are returned unchanged. The dashed kinds have one heavy form, used for both
		/// medium and thick widths.
		/// </summary>
		XlBorderLineStyle GetProperLineStyle(XlBorderLineStyle lineStyle, double lineWidth) {
			switch (lineStyle) {
				case XlBorderLineStyle.DotDash:
					return GetLineStyleByWidth(lineWidth, XlBorderLineStyle.DotDash, XlBorderLineStyle.DotDashHeavy, XlBorderLineStyle.DotDashHeavy);
				case XlBorderLineStyle.DotDotDash:
					return GetLineStyleByWidth(lineWidth, XlBorderLineStyle.DotDotDash, XlBorderLineStyle.DotDotDashHeavy, XlBorderLineStyle.DotDotDashHeavy);
				case XlBorderLineStyle.Dashed:
					return GetLineStyleByWidth(lineWidth, XlBorderLineStyle.Dashed, XlBorderLineStyle.DashedHeavy, XlBorderLineStyle.DashedHeavy);
				case XlBorderLineStyle.Thin:
					return GetLineStyleByWidth(lineWidth, XlBorderLineStyle.Thin, XlBorderLineStyle.Medium, XlBorderLineStyle.Thick);
			}
			return lineStyle;
		}
		/// <summary>
		/// The width is turned back into points before the thresholds: below 1 is thin, from 1 up
		/// to 1.5 is medium, and 1.5 or more is thick. For example, 0.5pt gives ifThin and 2pt
		/// gives ifThick.
		/// </summary>
		XlBorderLineStyle GetLineStyleByWidth(double lineWidth, XlBorderLineStyle ifThin, XlBorderLineStyle ifMedium, XlBorderLineStyle ifThick) {
			lineWidth = workbook.UnitConverter.ModelUnitsToPointsF((float)lineWidth);
			if (lineWidth < 1)
				return ifThin;
			else if (lineWidth < 1.5)
				return ifMedium;
			return ifThick;
		}
		/// <summary>
		/// "auto" becomes an automatic colour; any other value is parsed as an HTML colour. Either
		/// way, the result is the colour's index in the workbook's colour cache.
		/// </summary>
		int GetColorIndex(string value) {
			var colorInfo = value.Equals("auto")
				? new ColorModelInfo() {
					Auto = true
				}
				: ColorModelInfo.Create(DXColor.FromHtml(value));
			return workbook.Cache.ColorModelInfoCache.GetItemIndex(colorInfo);
		}
		/// <summary>
		/// The last two characters are the unit, e.g. "0.5pt" splits into "0.5" and "pt". An
		/// unknown unit returns defaultValue. If the number fails to parse, the keywords thin,
		/// medium and thick give 1, 2 and 3 points. For example, "thin" splits into "th" and "in",
		/// fails to parse and hits the keyword branch.
		/// </summary>
		float ParseLength(string value, float defaultValue) {
			if (string.IsNullOrEmpty(value))
				return defaultValue;
			value = value.ToLower();
			DocumentModelUnitConverter unitConverter = workbook.UnitConverter;
			string suffix = value.Substring(value.Length - 2);
			string len = value.Remove(value.Length - 2, 2);
			float result;
			if (float.TryParse(len, System.Globalization.NumberStyles.Number, CultureInfo.InvariantCulture, out result))
				switch (suffix) {
					case "in":
						return unitConverter.InchesToModelUnitsF(result);
					case "pt":
						return unitConverter.PointsToModelUnitsF(result);
					case "cm":
						return unitConverter.CentimetersToModelUnitsF(result);
					case "mm":
						return unitConverter.MillimetersToModelUnitsF(result);
					case "pc":
						return unitConverter.PicasToModelUnitsF(result);
					default:
						return defaultValue;
				}
			else {
				if (value.Equals("thin"))
					return unitConverter.PointsToModelUnitsF(1f);
				else if (value.Equals("thick"))
					return unitConverter.PointsToModelUnitsF(3f);
				else if (value.Equals("medium"))
					return unitConverter.PointsToModelUnitsF(2f);
			}
			return defaultValue;
		}
		/// <summary>
		/// The value is either "pattern" or "colour pattern". If the first token is a pattern name,
		/// the fore colour is left alone. Otherwise it is taken as a colour and, with exactly two
		/// tokens, the second is looked up as the pattern. Exceptions from colour parsing are
		/// swallowed.
		/// </summary>
		void ReadPatternFill(string value, FillInfo fillInfo) {
			if (string.IsNullOrEmpty(value))
				return;
			string[] arrays = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string startsWith = arrays[0];
			string key = startsWith;
			XlPatternType patternType;
			Dictionary<string, XlPatternType> dictionary = BackTranslationPatternTypeTable.Value;
			if (!dictionary.TryGetValue(key, out patternType)) {
				try {
					fillInfo.ForeColorIndex = GetColorIndex(startsWith);
					if (arrays.Length == 2) {
						key = arrays[1];
						dictionary.TryGetValue(key, out patternType);
					}
				} catch {
				}
			}
			// PatternType is always overwritten. When no name matched, TryGetValue has left
			// patternType at the enum's default value.
			fillInfo.PatternType = patternType;
		}
	}
}
