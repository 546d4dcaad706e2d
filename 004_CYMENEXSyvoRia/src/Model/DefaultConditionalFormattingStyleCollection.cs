/*
 * Builds the fixed list of six preset conditional formatting styles once, when the class is first
 * used. Display names are looked up from the localizer only at that moment. Styles returns that
 * same list instance on every call.
 */
using System.Collections.Generic;
using System.Text;
using DXColor = System.Drawing.Color;
using CYMENEX.Export.Xl;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Forms;
namespace CYMENEX.SyvoRia.Model {
	public static class DefaultConditionalFormattingStyleCollection {
		const XlBorderLineStyle DefaultBorderLineStyle = CYMENEX.Export.Xl.XlBorderLineStyle.None;
		public static List<ConditionalFormattingStyle> Styles { get { return styles; } }
		static readonly List<ConditionalFormattingStyle> styles = PopulateStyles();
		static List<ConditionalFormattingStyle> PopulateStyles() {
			List<ConditionalFormattingStyle> result = new List<ConditionalFormattingStyle>();
			// Parts a style does not set get Color.Empty. Only the border style uses a thin border
			// line; all the others use XlBorderLineStyle.None.
			ConditionalFormattingStyle lightRedFillWithDarkRedText = GetStyle(CYMENEX.SyvoRia.Localization.SyvoRiaLocalizer.GetString(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.ConditionalFormattingStyle_LightRedFillWithDarkRedText), DXColor.FromArgb(255, 0x9c, 0x00, 0x06), DXColor.FromArgb(255, 0xff, 0xc7, 0xce), DXColor.Empty, XlBorderLineStyle.None);
			ConditionalFormattingStyle yellowFillWithDarkYellowText = GetStyle(CYMENEX.SyvoRia.Localization.SyvoRiaLocalizer.GetString(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.ConditionalFormattingStyle_YellowFillWithDarkYellowText), DXColor.FromArgb(255, 0x9c, 0x65, 0x00), DXColor.FromArgb(255, 0xff, 0xeb, 0x9c), DXColor.Empty, XlBorderLineStyle.None);
			ConditionalFormattingStyle greenFillWithDarkGreenText = GetStyle(CYMENEX.SyvoRia.Localization.SyvoRiaLocalizer.GetString(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.ConditionalFormattingStyle_GreenFillWithDarkGreenText), DXColor.FromArgb(255, 0x00, 0x61, 0x00), DXColor.FromArgb(255, 0xc6, 0xef, 0xce), DXColor.Empty, XlBorderLineStyle.None);
			ConditionalFormattingStyle lightRedFill = GetStyle(CYMENEX.SyvoRia.Localization.SyvoRiaLocalizer.GetString(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.ConditionalFormattingStyle_LightRedFill), DXColor.Empty, DXColor.FromArgb(255, 0xff, 0xc7, 0xce), DXColor.Empty, XlBorderLineStyle.None);
			ConditionalFormattingStyle redText = GetStyle(CYMENEX.SyvoRia.Localization.SyvoRiaLocalizer.GetString(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.ConditionalFormattingStyle_RedText), DXColor.FromArgb(255, 0x9c, 0x00, 0x06), DXColor.Empty, DXColor.Empty, XlBorderLineStyle.None);
			ConditionalFormattingStyle redBorder = GetStyle(CYMENEX.SyvoRia.Localization.SyvoRiaLocalizer.GetString(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.ConditionalFormattingStyle_RedBorder), DXColor.Empty, DXColor.Empty, DXColor.FromArgb(255, 0x9c, 0x00, 0x06), XlBorderLineStyle.Thin);
			// The order of these additions is the order of Styles.
			result.Add(lightRedFillWithDarkRedText);
			result.Add(yellowFillWithDarkYellowText);
			result.Add(greenFillWithDarkGreenText);
			result.Add(lightRedFill);
			result.Add(redText);
			result.Add(redBorder);
			return result;
		}
		/// <summary>
		/// Every style gets a solid pattern type, even one whose fill color is empty; font, fill
		/// and border colors and the border line style are taken as given.
		/// </summary>
		static ConditionalFormattingStyle GetStyle(string displayName, DXColor fontColor, DXColor fillColor, DXColor borderColor, XlBorderLineStyle borderLineStyle) {
			ConditionalFormattingStyle result = new ConditionalFormattingStyle();
			result.DisplayName = displayName;
			result.FontColor = fontColor;
			result.FillBackColor = fillColor;
			result.FillPatternType = XlPatternType.Solid;
			result.BorderColor = borderColor;
			result.BorderLineStyle = borderLineStyle;
			return result;
		}
	}
}
