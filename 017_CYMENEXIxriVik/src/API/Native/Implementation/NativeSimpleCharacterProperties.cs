/*
 * Adapts model CharacterProperties to the public character-properties API through two variants
 * built on one per-property pattern. NativeSimpleCharacterProperties wraps one
 * CharacterProperties: each getter returns the stored value only when its Use flag is set, and
 * null otherwise. NativeDefaultCharacterProperties edits the document's DefaultCharacterProperties
 * and reads FallbackCharacterProperties where a Use flag is clear. In both, an explicit font name
 * and a theme font for the same script clear each other, and RaiseChanged does nothing.
 */
using System;
using System.Drawing;
using CYMENEX;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Utils;
using CYMENEX.Office;

namespace CYMENEX.IxriVik.API.Native.Implementation {
    [CLSCompliant(false)]
	public class NativeSimpleCharacterProperties : NativeCharacterPropertiesBase {
        /// <summary>
        /// The single target of every Core getter and setter in this class, and also the source of
        /// DocumentModel.
        /// </summary>
        readonly CharacterProperties properties;
        internal NativeSimpleCharacterProperties(CharacterProperties properties) {
			this.properties = properties;
		}
        /// <summary>
        /// No separate model is kept; the document model comes from the wrapped properties.
        /// </summary>
        protected override DocumentModel DocumentModel { get { return properties.DocumentModel; } }

        #region Font Name
        /// <summary>
        /// Null means the font name is not specified in this property set, which is different from
        /// an empty name. Every getter in this class applies the same Use-flag test to its own
        /// property.
        /// </summary>
        protected override string GetFontNameCore() {
            if (properties.UseFontName)
                return properties.FontName;
            else
                return null;
        }
        /// <summary>
        /// A null name is refused and reported as false, leaving the properties as they were. Any
        /// other string becomes a SmartFontName for this document and is passed to SetFontSmart,
        /// not written to a single per-script field.
        /// </summary>
        protected override bool SetFontNameCore(string value) {
            if (value == null)
                return false;
            properties.SetFontSmart(SmartFontName.FromFontName(properties.DocumentModel, value));
            return true;
        }
        protected override string GetFontNameAsciiCore() {
            if (properties.UseFontNameAscii)
                return properties.FontNameAscii;
            else
                return null;
        }
        /// <summary>
        /// Writing an explicit ASCII name also sets ThemeFontAscii to None. Example:
        /// SetThemeFontAsciiCore(t) followed by SetFontNameAsciiCore(n) leaves name n with theme
        /// None.
        /// </summary>
        protected override bool SetFontNameAsciiCore(string value) {
            if (value == null)
                return false;
            properties.FontNameAscii = value;
            properties.ThemeFontAscii = ThemeFontType.None;
            return true;
        }
        protected override string GetFontNameHighAnsiCore() {
            if (properties.UseFontNameHighAnsi)
                return properties.FontNameHighAnsi;
            else
                return null;
        }
        /// <summary>
        /// The high-ANSI slot follows the ASCII pairing: null is refused with false, otherwise the
        /// name is stored and its theme font is reset to None.
        /// </summary>
        protected override bool SetFontNameHighAnsiCore(string value) {
            if (value == null)
                return false;
            properties.FontNameHighAnsi = value;
            properties.ThemeFontHighAnsi = ThemeFontType.None;
            return true;
        }
        protected override string GetFontNameComplexScriptCore() {
            if (properties.UseFontNameComplexScript)
                return properties.FontNameComplexScript;
            else
                return null;
        }
        /// <summary>
        /// The complex-script name and its theme font are kept exclusive in the same way as for
        /// ASCII.
        /// </summary>
        protected override bool SetFontNameComplexScriptCore(string value) {
            if (value == null)
                return false;
            properties.FontNameComplexScript = value;
            properties.ThemeFontComplexScript = ThemeFontType.None;
            return true;
        }
        protected override string GetFontNameEastAsiaCore() {
            if (properties.UseFontNameEastAsia)
                return properties.FontNameEastAsia;
            else
                return null;
        }
        /// <summary>
        /// The East Asian slot is the last of the four per-script names, each paired with its own
        /// ThemeFont field.
        /// </summary>
        protected override bool SetFontNameEastAsiaCore(string value) {
            if (value == null)
                return false;
            properties.FontNameEastAsia = value;
            properties.ThemeFontEastAsia = ThemeFontType.None;
            return true;
        }
        /// <summary>
        /// The theme getter checks UseThemeFontAscii, not UseFontNameAscii. The two flags are read
        /// independently, so a caller may see a theme font, a name, both or neither as set.
        /// </summary>
        protected override ThemeFontType? GetThemeFontAsciiCore() {
            if (properties.UseThemeFontAscii)
                return properties.ThemeFontAscii;
            else
                return null;
        }
        /// <summary>
        /// Unlike the name setters, this accepts every ThemeFontType and returns true. It
        /// overwrites the script's explicit name with string.Empty, so an earlier name does not
        /// stay beside the theme font.
        /// </summary>
        protected override bool SetThemeFontAsciiCore(ThemeFontType value) {
            properties.ThemeFontAscii = value;
            properties.FontNameAscii = string.Empty;
            return true;
        }
        protected override ThemeFontType? GetThemeFontHighAnsiCore() {
            if (properties.UseThemeFontHighAnsi)
                return properties.ThemeFontHighAnsi;
            else
                return null;
        }
        /// <summary>
        /// This is the mirror of SetFontNameHighAnsiCore: the theme font is stored and the
        /// high-ANSI name is cleared.
        /// </summary>
        protected override bool SetThemeFontHighAnsiCore(ThemeFontType value) {
            properties.ThemeFontHighAnsi = value;
            properties.FontNameHighAnsi = string.Empty;
            return true;
        }
        protected override ThemeFontType? GetThemeFontComplexScriptCore() {
            if (properties.UseThemeFontComplexScript)
                return properties.ThemeFontComplexScript;
            else
                return null;
        }
        /// <summary>
        /// Setting the complex-script theme font clears the complex-script name, so the last of the
        /// two setters called decides the slot.
        /// </summary>
        protected override bool SetThemeFontComplexScriptCore(ThemeFontType value) {
            properties.ThemeFontComplexScript = value;
            properties.FontNameComplexScript = string.Empty;
            return true;
        }
        protected override ThemeFontType? GetThemeFontEastAsiaCore() {
            if (properties.UseThemeFontEastAsia)
                return properties.ThemeFontEastAsia;
            else
                return null;
        }
        /// <summary>
        /// The East Asian theme font and name are exclusive here too.
        /// </summary>
        protected override bool SetThemeFontEastAsiaCore(ThemeFontType value) {
            properties.ThemeFontEastAsia = value;
            properties.FontNameEastAsia = string.Empty;
            return true;
        }
        #endregion
        /// <summary>
        /// For booleans there are three outcomes: true, false, or null when UseFontBold is clear,
        /// meaning bold is not specified here.
        /// </summary>
        protected override bool? GetFontBoldCore() {
            if (properties.UseFontBold)
                return properties.FontBold;
            else
                return null;
        }
        /// <summary>
        /// Boolean and numeric setters in this class store the value with no check of their own and
        /// always report true.
        /// </summary>
        protected override bool SetFontBoldCore(bool value) {
            properties.FontBold = value;
            return true;
        }
        protected override bool? GetFontItalicCore() {
            if (properties.UseFontItalic)
                return properties.FontItalic;
            else
                return null;
        }
        protected override bool SetFontItalicCore(bool value) {
            properties.FontItalic = value;
            return true;
        }
        protected override bool? GetAllCapsCore() {
            if (properties.UseAllCaps)
                return properties.AllCaps;
            else
                return null;
        }
        protected override bool SetAllCapsCore(bool value) {
            properties.AllCaps = value;
            return true;
        }
        protected override bool? GetSmallCapsCore() {
            if (properties.UseSmallCaps)
                return properties.SmallCaps;
            else
                return null;
        }
        protected override bool SetSmallCapsCore(bool value) {
            properties.SmallCaps = value;
            return true;
        }
        /// <summary>
        /// A null result comes only from a clear UseSpacing flag; a stored Spacing of zero with the
        /// flag set is returned as 0, not null.
        /// </summary>
        protected override int? GetSpacingCore() {
            if (properties.UseSpacing)
                return properties.Spacing;
            else
                return null;
        }
        protected override bool SetSpacingCore(int value) {
            properties.Spacing = value;
            return true;
        }
        protected override int? GetKerningThresholdCore() {
            if (properties.UseKerningThreshold)
                return properties.KerningThreshold;
            else
                return null;
        }
        /// <summary>
        /// The kerning threshold is written as given, with no range check in this class.
        /// </summary>
        protected override bool SetKerningThresholdCore(int value) {
            properties.KerningThreshold = value;
            return true;
        }
        protected override int? GetScaleCore() {
            if (properties.UseScale)
                return properties.Scale;
            else
                return null;
        }
        /// <summary>
        /// Scale is stored unchanged; this class applies no limits to it.
        /// </summary>
        protected override bool SetScaleCore(int value) {
            properties.Scale = value;
            return true;
        }
        protected override int? GetVerticalOffsetCore() {
            if (properties.UseVerticalOffset)
                return properties.VerticalOffset;
            else
                return null;
        }
        /// <summary>
        /// The vertical offset is stored as given; negative values are not filtered here.
        /// </summary>
        protected override bool SetVerticalOffsetCore(int value) {
            properties.VerticalOffset = value;
            return true;
        }
        protected override bool? GetSnapToGridCore() {
            if (properties.UseSnapToGrid)
                return properties.SnapToGrid;
            else
                return null;
        }
        protected override bool SetSnapToGridCore(bool value) {
            properties.SnapToGrid = value;
            return true;
        }
        protected override bool? GetHiddenCore() {
            if (properties.UseHidden)
                return properties.Hidden;
            else
                return null;
        }
        protected override bool SetHiddenCore(bool value) {
            properties.Hidden = value;
            return true;
        }
        protected override bool? GetNoProofCore() {
            if (properties.UseNoProof)
                return properties.NoProof;
            else
                return null;
        }
        protected override bool SetNoProofCore(bool value) {
            properties.NoProof = value;
            return true;
        }
        /// <summary>
        /// The script value is reported only when UseScript is set; otherwise the result is null
        /// like the other getters.
        /// </summary>
        protected override CharacterFormattingScript? GetFontScriptCore() {
            if (properties.UseScript)
                return properties.Script;
            else
                return null;
        }
        protected override bool SetFontScriptCore(CharacterFormattingScript value) {
            properties.Script = value;
            return true;
        }
        /// <summary>
        /// Only DoubleFontSize is read back. The complex-script size written by the setter is not
        /// reported through this getter.
        /// </summary>
        protected override int? GetDoubleFontSizeCore() {
            if (properties.UseDoubleFontSize)
                return properties.DoubleFontSize;
            else
                return null;
        }
        /// <summary>
        /// The Guard check runs before either field is written. One accepted value is then stored
        /// in both DoubleFontSize and DoubleFontSizeComplexScript, so one call sizes regular and
        /// complex-script text alike.
        /// </summary>
        protected override bool SetDoubleFontSizeCore(int value) {
            Guard.ArgumentPositive(value, "FontSize");
            properties.DoubleFontSize = value;
            properties.DoubleFontSizeComplexScript = value;
            return true;
        }
        /// <summary>
        /// Whether a fore color is set is judged by UseForeColorIndex.
        /// </summary>
        protected override Color? GetForeColorCore() {
            if (properties.UseForeColorIndex)
                return properties.ForeColor;
            else
                return null;
        }
        protected override bool SetForeColorCore(Color value) {
            properties.ForeColor = value;
            return true;
        }
        /// <summary>
        /// The back color counts as set when either the shading flag or the highlight flag is on.
        /// Example: UseShadingInfoIndex false and UseHighlightColorIndex true still returns
        /// BackColor, not null.
        /// </summary>
        protected override Color? GetBackColorCore() {
            if (properties.UseShadingInfoIndex || properties.UseHighlightColorIndex)
                return properties.BackColor;
            else
                return null;
        }
        protected override bool SetBackColorCore(Color value) {
            properties.BackColor = value;
            return true;
        }
        /// <summary>
        /// The highlight color depends only on its own flag, so it can be null while the back color
        /// above is not.
        /// </summary>
        protected override Color? GetHighlightColorCore() {
            if (properties.UseHighlightColorIndex)
                return properties.HighlightColor;
            else
                return null;
        }
        protected override bool SetHighlightColorCore(Color value) {
            properties.HighlightColor = value;
            return true;
        }
        protected override Color? GetUnderlineColorCore() {
            if (properties.UseUnderlineColorIndex)
                return properties.UnderlineColor;
            else
                return null;
        }
        protected override bool SetUnderlineColorCore(Color value) {
            properties.UnderlineColor = value;
            return true;
        }
        /// <summary>
        /// The strikeout type is null when UseFontStrikeoutType is clear.
        /// </summary>
        protected override CYMENEX.IxriVik.Model.StrikeoutType? GetStrikeoutTypeCore() {
            if (properties.UseFontStrikeoutType)
                return properties.FontStrikeoutType;
            else
                return null;
        }
        protected override bool SetStrikeoutTypeCore(CYMENEX.IxriVik.Model.StrikeoutType value) {
            properties.FontStrikeoutType = value;
            return true;
        }
        /// <summary>
        /// The underline type is reported separately from UnderlineWordsOnly; combining them is
        /// done in CalculateActualUnderlineTypeForSingle.
        /// </summary>
        protected override CYMENEX.IxriVik.Model.UnderlineType? GetUnderlineTypeCore() {
            if (properties.UseFontUnderlineType)
                return properties.FontUnderlineType;
            else
                return null;
        }
        protected override bool SetUnderlineTypeCore(CYMENEX.IxriVik.Model.UnderlineType value) {
            properties.FontUnderlineType = value;
            return true;
        }
        protected override bool? GetUnderlineWordsOnlyCore() {
            if (properties.UseUnderlineWordsOnly)
                return properties.UnderlineWordsOnly;
            else
                return null;
        }
        protected override bool SetUnderlineWordsOnlyCore(bool value) {
            properties.UnderlineWordsOnly = value;
            return true;
        }
        /// <summary>
        /// The language is returned as a nullable LangInfo, null when UseLangInfo is clear.
        /// </summary>
        protected override LangInfo? GetLanguageCore() {
            if (properties.UseLangInfo)
                return properties.LangInfo;
            else
                return null;
        }
        protected override bool SetLanguageCore(LangInfo value) {
            properties.LangInfo = value;
            return true;
        }
        /// <summary>
        /// Passes the wrapped properties and the given value to a new
        /// CopyCharacterPropertiesHelper. Its Copy result is returned as the success flag, unlike
        /// the fixed true of the other setters.
        /// </summary>
        protected override bool AssignCore(CharacterPropertiesBase value) {
            CopyCharacterPropertiesHelper helper = new CopyCharacterPropertiesHelper();
            return helper.Copy(properties, value);
        }
        /// <summary>
        /// Clearing is handed to ResetAllUse on the wrapped properties; the result is always true.
        /// </summary>
        protected override bool ResetAllUseCore() {
            properties.ResetAllUse();
            return true;
        }
        /// <summary>
        /// Passes the caller's mask straight to ResetUse, so only the properties named in the mask
        /// are affected.
        /// </summary>
        protected override bool ResetUseCore(CYMENEX.IxriVik.Model.CharacterFormattingOptions.Mask value) {
            properties.ResetUse(value);
            return true;
        }
        /// <summary>
        /// Maps a plain single underline onto the words-only setting. Null gives Single, true gives
        /// Words, false gives Single.
        /// </summary>
        protected override UnderlineType? CalculateActualUnderlineTypeForSingle(bool? underlineWordsOnly) {
            if (!underlineWordsOnly.HasValue)
                return UnderlineType.Single;
            return underlineWordsOnly.Value ? UnderlineType.Words : UnderlineType.Single;
        }
        /// <summary>
        /// The body is empty, so changes made through this wrapper raise no notification from this
        /// class.
        /// </summary>
        protected internal override void RaiseChanged() {
        }
	}
    /// <summary>
    /// Edits the document-wide default character formatting. Reads fall back to
    /// FallbackCharacterProperties for anything the defaults leave unset, and writes go only to the
    /// defaults.
    /// </summary>
    [CLSCompliant(false)]
    public class NativeDefaultCharacterProperties : NativeCharacterPropertiesBase {
        /// <summary>
        /// Stored once by the constructor; both the default and fallback properties are read
        /// through it.
        /// </summary>
        readonly DocumentModel documentModel;
        internal NativeDefaultCharacterProperties(DocumentModel documentModel) {
            this.documentModel = documentModel;
        }
        protected override DocumentModel DocumentModel { get { return documentModel; } }
        /// <summary>
        /// Looked up from documentModel on every access, not cached, so the wrapper always uses the
        /// model's current default object.
        /// </summary>
        CharacterProperties DefaultProperties { get { return documentModel.DefaultCharacterProperties; } }
        /// <summary>
        /// Only the getters read this; no method in this class writes to it.
        /// </summary>
        CharacterProperties FallbackProperties { get { return documentModel.FallbackCharacterProperties; } }


        #region IClearAllUse Members
        /// <summary>
        /// Resetting the defaults is refused: the call goes to
        /// RichEditExceptions.ThrowInvalidOperationException with Msg_CantResetDefaultProperties,
        /// and nothing is cleared.
        /// </summary>
        public override void Reset() {
                RichEditExceptions.ThrowInvalidOperationException(IxriVikStringId.Msg_CantResetDefaultProperties);
        } 
        #endregion

        #region Font Name
        /// <summary>
        /// When the defaults have no font name, the fallback's name is returned instead of null.
        /// Example: UseFontName false and fallback name F gives F.
        /// </summary>
        protected override string GetFontNameCore() {
            if (DefaultProperties.UseFontName)
                return DefaultProperties.FontName;
            else
                return FallbackProperties.FontName;
        }
        /// <summary>
        /// A null name is refused with false. Any other name goes through SetFontSmart on the
        /// defaults only, and the fallback is left as it was.
        /// </summary>
        protected override bool SetFontNameCore(string value) {
            if (value == null)
                return false;
            DefaultProperties.SetFontSmart(SmartFontName.FromFontName(documentModel, value));
            return true;
        }
        protected override string GetFontNameAsciiCore() {
            if (DefaultProperties.UseFontNameAscii)
                return DefaultProperties.FontNameAscii;
            else
                return FallbackProperties.FontNameAscii;
        }
        /// <summary>
        /// The ASCII name is written to the defaults, and the defaults' ASCII theme font is set to
        /// None.
        /// </summary>
        protected override bool SetFontNameAsciiCore(string value) {
            if (value == null)
                return false;
            DefaultProperties.FontNameAscii = value;
            DefaultProperties.ThemeFontAscii = ThemeFontType.None;
            return true;
        }
        protected override string GetFontNameHighAnsiCore() {
            if (DefaultProperties.UseFontNameHighAnsi)
                return DefaultProperties.FontNameHighAnsi;
            else
                return FallbackProperties.FontNameHighAnsi;
        }
        /// <summary>
        /// The high-ANSI default name and theme font are exclusive, as in the simple wrapper.
        /// </summary>
        protected override bool SetFontNameHighAnsiCore(string value) {
            if (value == null)
                return false;
            DefaultProperties.FontNameHighAnsi = value;
            DefaultProperties.ThemeFontHighAnsi = ThemeFontType.None;
            return true;
        }
        protected override string GetFontNameComplexScriptCore() {
            if (DefaultProperties.UseFontNameComplexScript)
                return DefaultProperties.FontNameComplexScript;
            else
                return FallbackProperties.FontNameComplexScript;
        }
        /// <summary>
        /// Only the defaults' complex-script slot is changed; the fallback slot stays as it was.
        /// </summary>
        protected override bool SetFontNameComplexScriptCore(string value) {
            if (value == null)
                return false;
            DefaultProperties.FontNameComplexScript = value;
            DefaultProperties.ThemeFontComplexScript = ThemeFontType.None;
            return true;
        }
        protected override string GetFontNameEastAsiaCore() {
            if (DefaultProperties.UseFontNameEastAsia)
                return DefaultProperties.FontNameEastAsia;
            else
                return FallbackProperties.FontNameEastAsia;
        }
        protected override bool SetFontNameEastAsiaCore(string value) {
            if (value == null)
                return false;
            DefaultProperties.FontNameEastAsia = value;
            DefaultProperties.ThemeFontEastAsia = ThemeFontType.None;
            return true;
        }
        /// <summary>
        /// A clear UseThemeFontAscii on the defaults makes this return the fallback's
        /// ThemeFontAscii, whatever that value is.
        /// </summary>
        protected override ThemeFontType? GetThemeFontAsciiCore() {
            if (DefaultProperties.UseThemeFontAscii)
                return DefaultProperties.ThemeFontAscii;
            else
                return FallbackProperties.ThemeFontAscii;
        }
        /// <summary>
        /// Storing the default theme font clears the defaults' ASCII name to string.Empty; the
        /// fallback name is not touched.
        /// </summary>
        protected override bool SetThemeFontAsciiCore(ThemeFontType value) {
            DefaultProperties.ThemeFontAscii = value;
            DefaultProperties.FontNameAscii = string.Empty;
            return true;
        }
        protected override ThemeFontType? GetThemeFontHighAnsiCore() {
            if (DefaultProperties.UseThemeFontHighAnsi)
                return DefaultProperties.ThemeFontHighAnsi;
            else
                return FallbackProperties.ThemeFontHighAnsi;
        }
        protected override bool SetThemeFontHighAnsiCore(ThemeFontType value) {
            DefaultProperties.ThemeFontHighAnsi = value;
            DefaultProperties.FontNameHighAnsi = string.Empty;
            return true;
        }
        protected override ThemeFontType? GetThemeFontComplexScriptCore() {
            if (DefaultProperties.UseThemeFontComplexScript)
                return DefaultProperties.ThemeFontComplexScript;
            else
                return FallbackProperties.ThemeFontComplexScript;
        }
        protected override bool SetThemeFontComplexScriptCore(ThemeFontType value) {
            DefaultProperties.ThemeFontComplexScript = value;
            DefaultProperties.FontNameComplexScript = string.Empty;
            return true;
        }
        protected override ThemeFontType? GetThemeFontEastAsiaCore() {
            if (DefaultProperties.UseThemeFontEastAsia)
                return DefaultProperties.ThemeFontEastAsia;
            else
                return FallbackProperties.ThemeFontEastAsia;
        }
        /// <summary>
        /// The theme font is the last per-script pair written through the defaults.
        /// </summary>
        protected override bool SetThemeFontEastAsiaCore(ThemeFontType value) {
            DefaultProperties.ThemeFontEastAsia = value;
            DefaultProperties.FontNameEastAsia = string.Empty;
            return true;
        }
        #endregion
        /// <summary>
        /// The fallback's FontBold is returned when the defaults do not set bold, so this getter
        /// does not produce null from a clear flag.
        /// </summary>
        protected override bool? GetFontBoldCore() {
            if (DefaultProperties.UseFontBold)
                return DefaultProperties.FontBold;
            else
                return FallbackProperties.FontBold;
        }
        /// <summary>
        /// The value goes into the defaults and sets nothing on the fallback, so a later read
        /// returns this value only if the defaults' Use flag then reports it as set.
        /// </summary>
        protected override bool SetFontBoldCore(bool value) {
            DefaultProperties.FontBold = value;
            return true;
        }
        protected override bool? GetFontItalicCore() {
            if (DefaultProperties.UseFontItalic)
                return DefaultProperties.FontItalic;
            else
                return FallbackProperties.FontItalic;
        }
        protected override bool SetFontItalicCore(bool value) {
            DefaultProperties.FontItalic = value;
            return true;
        }
        protected override bool? GetAllCapsCore() {
            if (DefaultProperties.UseAllCaps)
                return DefaultProperties.AllCaps;
            else
                return FallbackProperties.AllCaps;
        }
        protected override bool SetAllCapsCore(bool value) {
            DefaultProperties.AllCaps = value;
            return true;
        }
        protected override bool? GetSmallCapsCore() {
            if (DefaultProperties.UseSmallCaps)
                return DefaultProperties.SmallCaps;
            else
                return FallbackProperties.SmallCaps;
        }
        protected override bool SetSmallCapsCore(bool value) {
            DefaultProperties.SmallCaps = value;
            return true;
        }
        /// <summary>
        /// Spacing follows the same lookup: defaults first, then fallback.
        /// </summary>
        protected override int? GetSpacingCore() {
            if (DefaultProperties.UseSpacing)
                return DefaultProperties.Spacing;
            else
                return FallbackProperties.Spacing;
        }
        protected override bool SetSpacingCore(int value) {
            DefaultProperties.Spacing = value;
            return true;
        }
        protected override int? GetKerningThresholdCore() {
            if (DefaultProperties.UseKerningThreshold)
                return DefaultProperties.KerningThreshold;
            else
                return FallbackProperties.KerningThreshold;
        }
        protected override bool SetKerningThresholdCore(int value) {
            DefaultProperties.KerningThreshold = value;
            return true;
        }
        protected override int? GetScaleCore() {
            if (DefaultProperties.UseScale)
                return DefaultProperties.Scale;
            else
                return FallbackProperties.Scale;
        }
        protected override bool SetScaleCore(int value) {
            DefaultProperties.Scale = value;
            return true;
        }
        protected override int? GetVerticalOffsetCore() {
            if (DefaultProperties.UseVerticalOffset)
                return DefaultProperties.VerticalOffset;
            else
                return FallbackProperties.VerticalOffset;
        }
        protected override bool SetVerticalOffsetCore(int value) {
            DefaultProperties.VerticalOffset = value;
            return true;
        }
        protected override bool? GetSnapToGridCore() {
            if (DefaultProperties.UseSnapToGrid)
                return DefaultProperties.SnapToGrid;
            else
                return FallbackProperties.SnapToGrid;
        }
        protected override bool SetSnapToGridCore(bool value) {
            DefaultProperties.SnapToGrid = value;
            return true;
        }
        protected override bool? GetHiddenCore() {
            if (DefaultProperties.UseHidden)
                return DefaultProperties.Hidden;
            else
                return FallbackProperties.Hidden;
        }
        protected override bool SetHiddenCore(bool value) {
            DefaultProperties.Hidden = value;
            return true;
        }
        protected override bool? GetNoProofCore() {
            if (DefaultProperties.UseNoProof)
                return DefaultProperties.NoProof;
            else
                return FallbackProperties.NoProof;
        }
        protected override bool SetNoProofCore(bool value) {
            DefaultProperties.NoProof = value;
            return true;
        }
        protected override CharacterFormattingScript? GetFontScriptCore() {
            if (DefaultProperties.UseScript)
                return DefaultProperties.Script;
            else
                return FallbackProperties.Script;
        }
        protected override bool SetFontScriptCore(CharacterFormattingScript value) {
            DefaultProperties.Script = value;
            return true;
        }
        protected override int? GetDoubleFontSizeCore() {
            if (DefaultProperties.UseDoubleFontSize)
                return DefaultProperties.DoubleFontSize;
            else
                return FallbackProperties.DoubleFontSize;
        }
        /// <summary>
        /// After the Guard check, the same value is written to both default sizes, just as in the
        /// simple wrapper.
        /// </summary>
        protected override bool SetDoubleFontSizeCore(int value) {
            Guard.ArgumentPositive(value, "FontSize");
            DefaultProperties.DoubleFontSize = value;
            DefaultProperties.DoubleFontSizeComplexScript = value;
            return true;
        }
        protected override Color? GetForeColorCore() {
            if (DefaultProperties.UseForeColorIndex)
                return DefaultProperties.ForeColor;
            else
                return FallbackProperties.ForeColor;
        }
        protected override bool SetForeColorCore(Color value) {
            DefaultProperties.ForeColor = value;
            return true;
        }
        /// <summary>
        /// The defaults' BackColor is used when either their shading flag or their highlight flag
        /// is set; otherwise the fallback's BackColor is returned.
        /// </summary>
        protected override Color? GetBackColorCore() {
            if (DefaultProperties.UseShadingInfoIndex || DefaultProperties.UseHighlightColorIndex)
                return DefaultProperties.BackColor;
            else
                return FallbackProperties.BackColor;
        }
        protected override bool SetBackColorCore(Color value) {
            DefaultProperties.BackColor = value;
            return true;
        }
        /// <summary>
        /// The highlight color falls back only on the highlight flag, independent of the shading
        /// flag checked for back color.
        /// </summary>
        protected override Color? GetHighlightColorCore() {
            if (DefaultProperties.UseHighlightColorIndex)
                return DefaultProperties.HighlightColor;
            else
                return FallbackProperties.HighlightColor;
        }
        protected override bool SetHighlightColorCore(Color value) {
            DefaultProperties.HighlightColor = value;
            return true;
        }
        protected override Color? GetUnderlineColorCore() {
            if (DefaultProperties.UseUnderlineColorIndex)
                return DefaultProperties.UnderlineColor;
            else
                return FallbackProperties.UnderlineColor;
        }
        protected override bool SetUnderlineColorCore(Color value) {
            DefaultProperties.UnderlineColor = value;
            return true;
        }
        protected override CYMENEX.IxriVik.Model.StrikeoutType? GetStrikeoutTypeCore() {
            if (DefaultProperties.UseFontStrikeoutType)
                return DefaultProperties.FontStrikeoutType;
            else
                return FallbackProperties.FontStrikeoutType;
        }
        protected override bool SetStrikeoutTypeCore(CYMENEX.IxriVik.Model.StrikeoutType value) {
            DefaultProperties.FontStrikeoutType = value;
            return true;
        }
        protected override CYMENEX.IxriVik.Model.UnderlineType? GetUnderlineTypeCore() {
            if (DefaultProperties.UseFontUnderlineType)
                return DefaultProperties.FontUnderlineType;
            else
                return FallbackProperties.FontUnderlineType;
        }
        protected override bool SetUnderlineTypeCore(CYMENEX.IxriVik.Model.UnderlineType value) {
            DefaultProperties.FontUnderlineType = value;
            return true;
        }
        protected override bool? GetUnderlineWordsOnlyCore() {
            if (DefaultProperties.UseUnderlineWordsOnly)
                return DefaultProperties.UnderlineWordsOnly;
            else
                return FallbackProperties.UnderlineWordsOnly;
        }
        protected override bool SetUnderlineWordsOnlyCore(bool value) {
            DefaultProperties.UnderlineWordsOnly = value;
            return true;
        }
        /// <summary>
        /// The language comes from the defaults when UseLangInfo is set, otherwise from the
        /// fallback.
        /// </summary>
        protected override LangInfo? GetLanguageCore() {
            if (DefaultProperties.UseLangInfo)
                return DefaultProperties.LangInfo;
            else
                return FallbackProperties.LangInfo;
        }
        protected override bool SetLanguageCore(LangInfo value) {
            DefaultProperties.LangInfo = value;
            return true;
        }
        /// <summary>
        /// Copying targets DefaultProperties, so Assign changes the document defaults and leaves
        /// the fallback as it was.
        /// </summary>
        protected override bool AssignCore(CharacterPropertiesBase value) {
            CopyCharacterPropertiesHelper helper = new CopyCharacterPropertiesHelper();
            return helper.Copy(DefaultProperties, value);
        }
        /// <summary>
        /// Clearing is handed to ResetAllUse on the defaults. Once a Use flag is clear, the
        /// matching getter above reads from FallbackProperties.
        /// </summary>
        protected override bool ResetAllUseCore() {
            DefaultProperties.ResetAllUse();
            return true;
        }
        /// <summary>
        /// The mask goes to ResetUse on the defaults only.
        /// </summary>
        protected override bool ResetUseCore(CYMENEX.IxriVik.Model.CharacterFormattingOptions.Mask value) {
            DefaultProperties.ResetUse(value);
            return true;
        }
        /// <summary>
        /// This mapping is the same as in NativeSimpleCharacterProperties: only an explicit true
        /// gives Words.
        /// </summary>
        protected override UnderlineType? CalculateActualUnderlineTypeForSingle(bool? underlineWordsOnly) {
            if (!underlineWordsOnly.HasValue)
                return UnderlineType.Single;
            return underlineWordsOnly.Value ? UnderlineType.Words : UnderlineType.Single;
        }
        /// <summary>
        /// The body is empty, so edits to the defaults raise no notification from this wrapper.
        /// </summary>
        protected internal override void RaiseChanged() {
        }
    }
}
