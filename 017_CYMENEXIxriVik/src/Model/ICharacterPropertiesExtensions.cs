/*
 * Extension methods that assign a font across several character-property slots at once, keeping
 * FontName, the per-slot names and the per-slot theme references consistent. The TextRunBase and
 * CharacterProperties overloads wrap the work in BeginUpdate/EndUpdate and forward to the
 * ICharacterProperties overloads applied to Info. SetFontSmart uses a parsed SmartFontName to
 * choose between assigning a theme and assigning a plain name. It starts from the ASCII and high
 * ANSI slots and adds the complex-script or East Asian slots when the theme or font calls for
 * them. Both mask helpers batch their writes when the target implements IBatchUpdateable.
 */
using System.Text;

using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Model {
    #region ICharacterPropertiesExtensions
    public static class ICharacterPropertiesExtensions {
        public static void SetFontNameAll(this TextRunBase run, string fontName) {
            SetFontNameAll(run.CharacterProperties, fontName);
        }
        public static void SetFontNameAll(this CharacterProperties properties, string fontName) {
            // The finally block keeps EndUpdate paired with BeginUpdate even if a setter throws.
            properties.BeginUpdate();
            try {
                // The cast makes overload resolution pick the ICharacterProperties version instead
                // of re-entering this method.
                SetFontNameAll((ICharacterProperties)properties.Info, fontName);
            } finally {
                properties.EndUpdate();
            }
        }
        public static void SetFontSmart(this CharacterProperties properties, SmartFontName fontName) {
            properties.BeginUpdate();
            try {
                SetFontSmart((ICharacterProperties)properties.Info, fontName);
            } finally {
                properties.EndUpdate();
            }
        }
        public static void SetFontNameAll(this ICharacterProperties properties, string fontName) {
            // All four slots receive the name, and any theme reference on them is cleared.
            SetFontNameMask(properties, fontName, FontSlotMask.Ascii | FontSlotMask.HighAnsi | FontSlotMask.ComplexScript | FontSlotMask.EastAsia);
        }
        public static void SetFontSmart(this ICharacterProperties properties, SmartFontName fontName) {
            if (fontName.IsThemeFont)
                SetThemeFontSmart(properties, fontName);
            else
                SetFontNameSmart(properties, fontName);
        }
        static void SetThemeFontSmart(ICharacterProperties properties, SmartFontName fontName) {
            ThemeFontType theme = fontName.ThemeFont;
            // ASCII and high ANSI always take the theme. Bidi themes also take the complex-script
            // slot, and EastAsia themes the East Asian slot. For example, "+Body" (MinorHAnsi)
            // touches only the first two.
            FontSlotMask mask = FontSlotMask.Ascii | FontSlotMask.HighAnsi;
            if (theme == ThemeFontType.MinorBidi || theme == ThemeFontType.MajorBidi)
                mask |= FontSlotMask.ComplexScript;
            else
                if (theme == ThemeFontType.MinorEastAsia || theme == ThemeFontType.MajorEastAsia)
                    mask |= FontSlotMask.EastAsia;
            // ActualFontName, the resolved typeface, goes into FontName, while the slots
            // themselves store only the theme reference.
            SetThemeFontMask(properties, theme, fontName.ActualFontName, mask);
        }
        static void SetFontNameSmart(ICharacterProperties properties, SmartFontName fontName) {
            FontSlotMask mask = FontSlotMask.Ascii | FontSlotMask.HighAnsi;
            // Both checks can succeed, so a font that is both CJK and complex-script covers all
            // four slots.
            if (fontName.IsCjk)
                mask |= FontSlotMask.EastAsia;
            if (fontName.IsComplexScript)
                mask |= FontSlotMask.ComplexScript;
            SetFontNameMask(properties, fontName.FontName, mask);
        }
        static void SetFontNameMask(ICharacterProperties properties, string fontName, FontSlotMask fontSlotMask) {
            // A target that is not batchable gets the same writes, just without
            // BeginUpdate/EndUpdate around them.
            IBatchUpdateable batchProperties = properties as IBatchUpdateable;
            if (batchProperties != null)
                batchProperties.BeginUpdate();
            try {
                // FontName is written whatever the mask, while the slots outside the mask keep
                // their old values.
                properties.FontName = fontName;
                if ((fontSlotMask & FontSlotMask.Ascii) != 0) {
                    properties.FontNameAscii = fontName;
                    // The theme must be cleared, because FontSlotAccessor.GetActualFontName gives
                    // a set theme priority over the explicit name.
                    properties.ThemeFontAscii = ThemeFontType.None;
                }
                if ((fontSlotMask & FontSlotMask.HighAnsi) != 0) {
                    properties.FontNameHighAnsi = fontName;
                    properties.ThemeFontHighAnsi = ThemeFontType.None;
                }
                if ((fontSlotMask & FontSlotMask.ComplexScript) != 0) {
                    properties.FontNameComplexScript = fontName;
                    properties.ThemeFontComplexScript = ThemeFontType.None;
                }
                if ((fontSlotMask & FontSlotMask.EastAsia) != 0) {
                    properties.FontNameEastAsia = fontName;
                    properties.ThemeFontEastAsia = ThemeFontType.None;
                }      
            }
            finally {
                if (batchProperties != null)
                    batchProperties.EndUpdate();
            }
        }

        static void SetThemeFontMask(ICharacterProperties properties, ThemeFontType themeFont, string fontName, FontSlotMask fontSlotMask) {
            IBatchUpdateable batchProperties = properties as IBatchUpdateable;
            if (batchProperties != null)
                batchProperties.BeginUpdate();
            try {
                properties.FontName = fontName;
                if ((fontSlotMask & FontSlotMask.Ascii) != 0) {
                    // The name is emptied so the theme is the slot's only source; if the theme
                    // lookup comes back empty, the accessor's fallback applies.
                    properties.FontNameAscii = string.Empty;
                    properties.ThemeFontAscii = themeFont;
                }
                if ((fontSlotMask & FontSlotMask.HighAnsi) != 0) {
                    properties.FontNameHighAnsi = string.Empty;
                    properties.ThemeFontHighAnsi = themeFont;
                }
                if ((fontSlotMask & FontSlotMask.ComplexScript) != 0) {
                    properties.FontNameComplexScript = string.Empty;
                    properties.ThemeFontComplexScript = themeFont;
                }
                if ((fontSlotMask & FontSlotMask.EastAsia) != 0) {
                    properties.FontNameEastAsia = string.Empty;
                    properties.ThemeFontEastAsia = themeFont;
                }
            } finally {
                if (batchProperties != null)
                    batchProperties.EndUpdate();
            }

        }
    }
    #endregion
}
