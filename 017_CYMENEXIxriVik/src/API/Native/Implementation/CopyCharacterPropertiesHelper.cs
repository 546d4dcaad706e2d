/*
 * Copies API character formatting onto a model CharacterProperties. Each property goes through an
 * inherited SetProperty call with a small setter delegate, and the bool results are combined to
 * report whether anything was set. API enums become model enums by cast. Point-valued measures are
 * stored as doubled, rounded integers. Superscript and subscript share the model's single Script
 * field, so the two are copied in a fixed order.
 */
using CYMENEX.Office;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	using System;

	using CYMENEX.Office.Utils;

	internal class CopyCharacterPropertiesHelper : CopyPropertiesHelper<CYMENEX.IxriVik.Model.CharacterProperties, CharacterPropertiesBase> {
		protected override bool CopyCore(CYMENEX.IxriVik.Model.CharacterProperties target, CharacterPropertiesBase source) {
			// The non-short-circuit OR lets every property be attempted even after an earlier one
			// has reported a change.
			bool result = false;
			result |= SetProperty<string>(target, SetFontName, source.FontName);
			result |= SetProperty<string>(target, SetFontNameAscii, source.FontNameAscii);
			result |= SetProperty<string>(target, SetFontNameHighAnsi, source.FontNameHighAnsi);
			result |= SetProperty<string>(target, SetFontNameComplexScript, source.FontNameComplexScript);
			result |= SetProperty<string>(target, SetFontNameEastAsia, source.FontNameEastAsia);
			result |= SetProperty<ThemeFont>(target, SetThemeFontAscii, source.ThemeFontAscii);
			result |= SetProperty<ThemeFont>(target, SetThemeFontHighAnsi, source.ThemeFontHighAnsi);
			result |= SetProperty<ThemeFont>(target, SetThemeFontComplexScript, source.ThemeFontComplexScript);
			result |= SetProperty<ThemeFont>(target, SetThemeFontEastAsia, source.ThemeFontEastAsia);
			result |= SetProperty<float>(target, SetFontSize, source.FontSize);
			result |= SetProperty<bool>(target, SetFontBold, source.Bold);
			result |= SetProperty<bool>(target, SetFontItalic, source.Italic);
			// Superscript and subscript both write Script, so subscript is applied only when this
			// superscript call returns false. When it returns true, the subscript call is skipped
			// and cannot overwrite the superscript just set.
			bool superscriptResult = SetProperty<bool>(target, source, SetSuperscript, GetSuperscript);
			if (!superscriptResult)
				result |= SetProperty<bool>(target, SetSubscript, source.Subscript);
			// The superscript result is combined after the subscript step so that it still counts
			// toward the return value.
			result |= superscriptResult;
			result |= SetProperty<bool>(target, SetAllCaps, source.AllCaps);
			result |= SetProperty<bool>(target, SetSmallCaps, source.SmallCaps);
			result |= SetProperty<int>(target, SetSpacing, source.Spacing);
			result |= SetProperty<float>(target, SetKerningThreshold, source.KerningThreshold);
			result |= SetProperty<int>(target, SetScale, source.Scale);
			result |= SetProperty<float>(target, SetVerticalOffset, source.Position);
			result |= SetProperty<bool>(target, SetSnapToGrid, source.SnapToGrid);
			result |= SetProperty<UnderlineType>(target, SetUnderline, source.Underline);
			result |= SetProperty<StrikeoutType>(target, SetStrikeout, source.Strikeout);
			result |= SetProperty<System.Drawing.Color>(target, SetUnderlineColor, source.UnderlineColor);
			result |= SetProperty<System.Drawing.Color>(target, SetForeColor, source.ForeColor);
			result |= SetProperty<System.Drawing.Color>(target, SetBackColor, source.BackColor);
			result |= SetProperty<bool>(target, SetHidden, source.Hidden);
			result |= SetProperty<CYMENEX.IxriVik.Model.LangInfo>(target, SetLanguage, source.Language);
			result |= SetProperty<bool>(target, SetNoProof, source.NoProof);
			return result;
		}
		void SetFontName(CYMENEX.IxriVik.Model.CharacterProperties properties, string value) {
			properties.FontName = value;
		}
		void SetFontNameAscii(CYMENEX.IxriVik.Model.CharacterProperties properties, string value) {
			properties.FontNameAscii = value;
		}
		void SetThemeFontAscii(CYMENEX.IxriVik.Model.CharacterProperties properties, ThemeFont value) {
			properties.ThemeFontAscii = (CYMENEX.IxriVik.Model.ThemeFontType)value;
		}
		void SetFontNameHighAnsi(CYMENEX.IxriVik.Model.CharacterProperties properties, string value) {
			properties.FontNameHighAnsi = value;
		}
		void SetThemeFontHighAnsi(CYMENEX.IxriVik.Model.CharacterProperties properties, ThemeFont value) {
			properties.ThemeFontHighAnsi = (CYMENEX.IxriVik.Model.ThemeFontType)value;
		}
		void SetFontNameComplexScript(CYMENEX.IxriVik.Model.CharacterProperties properties, string value) {
			properties.FontNameComplexScript = value;
		}
		void SetThemeFontComplexScript(CYMENEX.IxriVik.Model.CharacterProperties properties, ThemeFont value) {
			properties.ThemeFontComplexScript = (CYMENEX.IxriVik.Model.ThemeFontType)value;
		}
		void SetFontNameEastAsia(CYMENEX.IxriVik.Model.CharacterProperties properties, string value) {
			properties.FontNameEastAsia = value;
		}
		void SetThemeFontEastAsia(CYMENEX.IxriVik.Model.CharacterProperties properties, ThemeFont value) {
			properties.ThemeFontEastAsia = (CYMENEX.IxriVik.Model.ThemeFontType)value;
		}
		void SetFontSize(CYMENEX.IxriVik.Model.CharacterProperties properties, float value) {
			// The size is stored in half-points, doubled and then rounded with Math.Round's
			// default banker's rounding. For example, 10.5 becomes 21, and 10.25 doubles to 20.5,
			// which rounds to 20.
			properties.DoubleFontSize = (int)Math.Round((value * 2));
		}
		void SetFontBold(CYMENEX.IxriVik.Model.CharacterProperties properties, bool value) {
			properties.FontBold = value;
		}
		void SetFontItalic(CYMENEX.IxriVik.Model.CharacterProperties properties, bool value) {
			properties.FontItalic = value;
		}
		void SetSuperscript(CYMENEX.IxriVik.Model.CharacterProperties properties, bool value) {
			// Passing false writes Normal, which would also clear an existing subscript.
			properties.Script = value ? CYMENEX.Office.CharacterFormattingScript.Superscript : CYMENEX.Office.CharacterFormattingScript.Normal;
		}
		bool? GetSuperscript(CharacterPropertiesBase properties) {
			// Only a true value is returned. A source Superscript of false or null both yield
			// null.
			return properties.Superscript == true ? properties.Superscript : null;
		}
		void SetSubscript(CYMENEX.IxriVik.Model.CharacterProperties properties, bool value) {
			// Passing false writes Normal, the same reset that SetSuperscript performs.
			properties.Script = value ? CYMENEX.Office.CharacterFormattingScript.Subscript : CYMENEX.Office.CharacterFormattingScript.Normal;
		}
		void SetAllCaps(CYMENEX.IxriVik.Model.CharacterProperties properties, bool value) {
			properties.AllCaps = value;
		}
		void SetSmallCaps(CYMENEX.IxriVik.Model.CharacterProperties properties, bool value) {
			properties.SmallCaps = value;
		}
		void SetSpacing(CYMENEX.IxriVik.Model.CharacterProperties properties, int value) {
			properties.Spacing = value;
		}
		void SetKerningThreshold(CYMENEX.IxriVik.Model.CharacterProperties properties, float value) {
			// The kerning threshold is doubled and rounded in the same way as the font size.
			properties.KerningThreshold = (int)Math.Round((value * 2));
		}
		void SetScale(CYMENEX.IxriVik.Model.CharacterProperties properties, int value) {
			properties.Scale = value;
		}
		void SetVerticalOffset(CYMENEX.IxriVik.Model.CharacterProperties properties, float value) {
			// The source Position is doubled and rounded into VerticalOffset, so 3.0 becomes 6.
			properties.VerticalOffset = (int)Math.Round((value * 2));
		}
		void SetSnapToGrid(CYMENEX.IxriVik.Model.CharacterProperties properties, bool value) {
			properties.SnapToGrid = value;
		}
		void SetUnderline(CYMENEX.IxriVik.Model.CharacterProperties properties, UnderlineType value) {
			// The API underline enum is cast to the model enum, which relies on matching
			// underlying values. StrikeoutType below is converted the same way.
			properties.FontUnderlineType = (IxriVik.Model.UnderlineType)value;
		}
		void SetStrikeout(CYMENEX.IxriVik.Model.CharacterProperties properties, StrikeoutType value) {
			properties.FontStrikeoutType = (IxriVik.Model.StrikeoutType)value;
		}
		void SetUnderlineColor(CYMENEX.IxriVik.Model.CharacterProperties properties, System.Drawing.Color value) {
			properties.UnderlineColor = value;
		}
		void SetForeColor(CYMENEX.IxriVik.Model.CharacterProperties properties, System.Drawing.Color value) {
			properties.ForeColor = value;
		}
		void SetBackColor(CYMENEX.IxriVik.Model.CharacterProperties properties, System.Drawing.Color value) {
			properties.BackColor = value;
		}
		void SetHidden(CYMENEX.IxriVik.Model.CharacterProperties properties, bool value) {
			properties.Hidden = value;
		}
		void SetLanguage(CYMENEX.IxriVik.Model.CharacterProperties properties, CYMENEX.IxriVik.Model.LangInfo value) {
			// The LangInfo instance is assigned as it is, with no conversion.
			properties.LangInfo = value;
		}
		void SetNoProof(CYMENEX.IxriVik.Model.CharacterProperties properties, bool value) {
			properties.NoProof = value;
		}
	}
}
