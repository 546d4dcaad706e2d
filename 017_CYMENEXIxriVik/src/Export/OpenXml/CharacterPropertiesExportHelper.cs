/*
 * Writes a model's character (run) formatting as WordprocessingML run-property XML through a
 * shared exporter, one child element or attribute per property. ExportRunPropertiesCore calls the
 * property writers in a fixed order, which sets the order of child elements in the output. Each
 * writer emits output only when its matching Use* flag is set on the properties. Font-name writers
 * pick a theme font, an explicit per-slot name or the general font name, and pass names through
 * the overridable PrepareFontName hook. The OpenXml subclass can shorten font names, the WordML
 * subclasses use hyphenated complex-script element names, and the WordML style subclass writes
 * fonts and sizes even when their flags are unset.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Export.OpenXml {
    #region CharacterPropertiesMLBaseExportHelper
    public class CharacterPropertiesMLBaseExportHelper {
        /// <summary>
        /// Background shading is skipped only when BackColor's ARGB integer equals this exact
        /// value; any other value, including other near-white colours, still produces shading.
        /// </summary>
        const int transparentClr = 0xffffff;
        /// <summary>
        /// When true, the ascii and hAnsi writers do not fall back to the general FontName if the
        /// slot-specific name is empty, so list formatting carries only the names set on the list
        /// itself.
        /// </summary>
        readonly bool isListCharacterProperties;
        /// <summary>
        /// All output goes through this exporter, so the helper keeps no writer state of its own
        /// and must be called while the exporter is positioned where run properties belong.
        /// </summary>
        readonly WordProcessingMLBaseExporter exporter;
        public CharacterPropertiesMLBaseExportHelper(WordProcessingMLBaseExporter exporter, bool isListCharacterProperties) {
            this.exporter = exporter;
            this.isListCharacterProperties = isListCharacterProperties;
        }
        public WordProcessingMLBaseExporter Exporter { get { return exporter; } }
        /// <summary>
        /// Wraps the core writers in an rPr element with isDefaultProperties false, so
        /// complex-script bold and italic are written and the font name gets no document fallback;
        /// the finally block closes rPr even if a writer throws, keeping start and end elements
        /// paired.
        /// </summary>
        protected internal virtual void ExportStyleCharacterProperties(CharacterProperties characterProperties, Action revisionExportAction = null) {
            Exporter.WriteWpStartElement("rPr");
            try {
                ExportRunPropertiesCore(characterProperties, false, revisionExportAction);
            }
            finally {
                Exporter.WriteWpEndElement();
            }
        }
        /// <summary>
        /// isDefaultProperties changes only two things here: it lets the legacy font path use the
        /// document's fallback font, and it suppresses complex-script bold and italic.
        /// </summary>
        protected internal virtual void ExportRunPropertiesCore(CharacterProperties characterProperties, bool isDefaultProperties, Action revisionExportAction = null) {
            ExportRunFontName(characterProperties, isDefaultProperties);
            ExportRunFontBold(characterProperties);
            ExportRunFontItalic(characterProperties);
            ExportRunFontBoldComplexScript(characterProperties, isDefaultProperties);
            ExportRunFontItalicComplexScript(characterProperties, isDefaultProperties);
            ExportRunAllCaps(characterProperties);
            ExportRunSmallCaps(characterProperties);
            ExportRunFontStrikeout(characterProperties);
            ExportRunNoProof(characterProperties);
            ExportRunHidden(characterProperties);
            ExportRunForeColor(characterProperties);
            ExportDoubleFontSize(characterProperties);
            ExportDoubleFontSizeComplexScript(characterProperties);
            ExportRunFontUnderline(characterProperties);
            ExportRunBackColor(characterProperties);
            ExportRunFontScript(characterProperties);
            ExportRunRightToLeft(characterProperties);
            ExportRunComplexScript(characterProperties);
            ExportRunSpacing(characterProperties);
            ExportRunKerningThreshold(characterProperties);
            ExportRunScale(characterProperties);
            ExportRunVerticalOffset(characterProperties);
            ExportRunSnapToGrid(characterProperties);
            ExportRunLangInfo(characterProperties);
            // The revision callback runs after every property writer, so whatever it writes comes
            // after all formatting children.
            if (revisionExportAction != null)
                revisionExportAction();
        }
        /// <summary>
        /// Used when the document model does not use theme fonts. With no font name set, default
        /// properties still get the document's fallback font, while ordinary properties write
        /// nothing.
        /// </summary>
        protected internal virtual void ExportRunFontNameLegacy(CharacterProperties characterProperties, bool isDefaultProperties) {
            if (!characterProperties.UseFontName) {
                if (isDefaultProperties)
                    ExportRunFontNameLegacyCore(Exporter.DocumentModel.FallbackCharacterProperties);
            }
            else
                ExportRunFontNameLegacyCore(characterProperties);
        }
        /// <summary>
        /// Checks UseFontName again because the fallback properties passed in may lack a font name
        /// too. Only the ascii and hAnsi slots get the name; complex-script and East Asian names
        /// are not written on this path.
        /// </summary>
        protected internal void ExportRunFontNameLegacyCore(CharacterProperties characterProperties) {
            if (!characterProperties.UseFontName)
                return;
            Exporter.WriteWpStartElement("rFonts");
            try {
                string fontName = PrepareFontName(characterProperties.FontName);
                Exporter.WriteWpStringAttr("ascii", fontName);
                // The hAnsi attribute name is resolved through the exporter's format mapping,
                // while ascii is passed as a literal name.
                Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("hAnsi"), fontName);
            }
            finally {
                Exporter.WriteWpEndElement();
            }
        }
        /// <summary>
        /// Theme-aware font writer. Falls back to the legacy path when the model does not use theme
        /// fonts.
        /// </summary>
        protected internal virtual void ExportRunFontName(CharacterProperties characterProperties, bool isDefaultProperties) {
            if (!Exporter.DocumentModel.UseThemeFonts) {
                ExportRunFontNameLegacy(characterProperties, isDefaultProperties);
                return;
            }
            // If none of these ten flags is set, nothing is written, so an empty rFonts element
            // never appears on this path.
            if (!characterProperties.UseFontName && !characterProperties.UseFontNameAscii && !characterProperties.UseFontNameHighAnsi && !characterProperties.UseFontNameComplexScript && !characterProperties.UseFontNameEastAsia && !characterProperties.UseThemeFontAscii && !characterProperties.UseThemeFontHighAnsi && !characterProperties.UseThemeFontComplexScript && !characterProperties.UseThemeFontEastAsia && !characterProperties.UseThemeFontHint)
                return;
            Exporter.WriteWpStartElement("rFonts");
            try {
                ExportRunFontAscii(characterProperties);
                ExportRunFontHighAnsi(characterProperties);
                ExportRunFontComplexScript(characterProperties);
                ExportRunFontEastAsia(characterProperties);
                // The hint attribute is written only when the output format supports themes and
                // the hint flag is set.
                if (Exporter.FormatSupportsThemes && characterProperties.UseThemeFontHint)
                    Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("hint"), Exporter.ConvertThemeFontTypeHint(characterProperties.ThemeFontHint));
            }
            finally {
                Exporter.WriteWpEndElement();
            }
        }
        /// <summary>
        /// Theme font wins over an explicit name. When the format lacks themes, the theme is
        /// resolved through FontSlotAccessor into an actual font name and written as a plain ascii
        /// attribute. Otherwise the ascii-specific name is used, falling back to FontName for
        /// non-list properties. A name is written only if UseFontName or UseFontNameAscii is set
        /// and the prepared name is not null or empty.
        /// </summary>
        protected internal virtual void ExportRunFontAscii(CharacterProperties characterProperties) {
            string fontNameAscii = PrepareFontName(characterProperties.FontNameAscii);
            // The fallback is prepared as well, so truncation in a subclass applies to it too.
            if (string.IsNullOrEmpty(fontNameAscii) && !isListCharacterProperties)
                fontNameAscii = PrepareFontName(characterProperties.FontName);
            bool asciiThemeCondition = characterProperties.UseThemeFontAscii && characterProperties.ThemeFontAscii != ThemeFontType.None;
            bool asciiFontNameCondition = (characterProperties.UseFontName || characterProperties.UseFontNameAscii) && !string.IsNullOrEmpty(fontNameAscii);
            if (asciiThemeCondition)
                if (Exporter.FormatSupportsThemes)
                    Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("asciiTheme"), Exporter.ConvertThemeFontType(characterProperties.ThemeFontAscii));
                else
                    Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("ascii"), PrepareFontName(FontSlotAccessor.Ascii.GetActualFontName(characterProperties)));
            else if (asciiFontNameCondition)
                Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("ascii"), fontNameAscii);
        }
        /// <summary>
        /// Same precedence and fallback rules as the ascii writer, applied to the high-ANSI slot
        /// and its own flags.
        /// </summary>
        protected internal virtual void ExportRunFontHighAnsi(CharacterProperties characterProperties) {
            string fontNameHighAnsi = PrepareFontName(characterProperties.FontNameHighAnsi);
            if (string.IsNullOrEmpty(fontNameHighAnsi) && !isListCharacterProperties)
                fontNameHighAnsi = PrepareFontName(characterProperties.FontName);
            bool highAnsiThemeCondition = characterProperties.UseThemeFontHighAnsi && characterProperties.ThemeFontHighAnsi != ThemeFontType.None;
            bool highAnsiFontNameCondition = (characterProperties.UseFontName || characterProperties.UseFontNameHighAnsi) && !string.IsNullOrEmpty(fontNameHighAnsi);
            if (highAnsiThemeCondition)
                if (Exporter.FormatSupportsThemes)
                    Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("hAnsiTheme"), Exporter.ConvertThemeFontType(characterProperties.ThemeFontHighAnsi));
                else
                    Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("hAnsi"), PrepareFontName(FontSlotAccessor.HighAnsi.GetActualFontName(characterProperties)));
            else if (highAnsiFontNameCondition)
                Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("hAnsi"), fontNameHighAnsi);
        }
        /// <summary>
        /// Unlike ascii and hAnsi, there is no fallback to FontName here, and only
        /// UseFontNameComplexScript enables an explicit name.
        /// </summary>
        protected internal virtual void ExportRunFontComplexScript(CharacterProperties characterProperties) {
            string fontNameComplexScript = PrepareFontName(characterProperties.FontNameComplexScript);
            bool csThemeCondition = characterProperties.UseThemeFontComplexScript && characterProperties.ThemeFontComplexScript != ThemeFontType.None;
            bool csFontNameCondition = characterProperties.UseFontNameComplexScript && !string.IsNullOrEmpty(fontNameComplexScript);
            if (csThemeCondition)
                if (Exporter.FormatSupportsThemes)
                    Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("cstheme"), Exporter.ConvertThemeFontType(characterProperties.ThemeFontComplexScript));
                else
                    Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("cs"), PrepareFontName(FontSlotAccessor.ComplexScript.GetActualFontName(characterProperties)));
            else if (csFontNameCondition)
                Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("cs"), PrepareFontName(characterProperties.FontNameComplexScript));
        }
        /// <summary>
        /// Follows the complex-script rules. The attribute name comes from a value with two
        /// spellings, and the exporter chooses the one its format uses.
        /// </summary>
        protected internal virtual void ExportRunFontEastAsia(CharacterProperties characterProperties) {
            string fontNameEastAsia = PrepareFontName(characterProperties.FontNameEastAsia);
            bool eastAsiaThemeCondition = characterProperties.UseThemeFontEastAsia && characterProperties.ThemeFontEastAsia != ThemeFontType.None;
            bool eastAsiaFontNameCondition = characterProperties.UseFontNameEastAsia && !string.IsNullOrEmpty(fontNameEastAsia);
            if (eastAsiaThemeCondition)
                if (Exporter.FormatSupportsThemes)
                    Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("eastAsiaTheme"), Exporter.ConvertThemeFontType(characterProperties.ThemeFontEastAsia));
                else
                    Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue(
                        new WordProcessingMLValue("eastAsia", "fareast")),
                        PrepareFontName(FontSlotAccessor.EastAsia.GetActualFontName(characterProperties)));
            else if (eastAsiaFontNameCondition)
                Exporter.WriteWpStringAttr(
                     Exporter.GetWordProcessingMLValue(new WordProcessingMLValue("eastAsia", "fareast")),
                     PrepareFontName(characterProperties.FontNameEastAsia));
        }
        /// <summary>
        /// Hook for subclasses to adjust every font name before it is written. The base returns the
        /// input unchanged, including null.
        /// </summary>
        protected virtual string PrepareFontName(string name) {
            return name;
        }
        /// <summary>
        /// Bold and italic write an explicit true or false, so a false value overrides inherited
        /// formatting.
        /// </summary>
        void ExportRunFontBold(CharacterProperties characterProperties) {
            if (characterProperties.UseFontBold)
                Exporter.WriteWpBoolValue("b", characterProperties.FontBold);
        }
        void ExportRunFontItalic(CharacterProperties characterProperties) {
            if (characterProperties.UseFontItalic)
                Exporter.WriteWpBoolValue("i", characterProperties.FontItalic);
        }
        /// <summary>
        /// Skipped for default properties even when the flag is set. The WordML subclass overrides
        /// this to use a hyphenated element name.
        /// </summary>
        protected virtual void ExportRunFontBoldComplexScript(CharacterProperties characterProperties, bool isDefaultProperties) {
            if (characterProperties.UseFontBoldComplexScript && !isDefaultProperties)
                Exporter.WriteWpBoolValue("bCs", characterProperties.FontBoldComplexScript);
        }
        protected virtual void ExportRunFontItalicComplexScript(CharacterProperties characterProperties, bool isDefaultProperties) {
            if (characterProperties.UseFontItalicComplexScript && !isDefaultProperties)
                Exporter.WriteWpBoolValue("iCs", characterProperties.FontItalicComplexScript);
        }
        void ExportRunAllCaps(CharacterProperties characterProperties) {
            if (characterProperties.UseAllCaps)
                Exporter.WriteWpBoolValue("caps", characterProperties.AllCaps);
        }
        void ExportRunSmallCaps(CharacterProperties characterProperties) {
            if (characterProperties.UseSmallCaps)
                Exporter.WriteWpBoolValue("smallCaps", characterProperties.SmallCaps);
        }
        void ExportRunHidden(CharacterProperties characterProperties) {
            if (characterProperties.UseHidden)
                Exporter.WriteWpBoolValue("vanish", characterProperties.Hidden);
        }
        /// <summary>
        /// The colour index is looked up in the document's colour cache, and ExportColorInfo writes
        /// the result as the val attribute inside a color element.
        /// </summary>
        void ExportRunForeColor(CharacterProperties characterProperties) {
            if (!characterProperties.UseForeColorIndex)
                return;
            Exporter.WriteWpStartElement("color");
            try {
                Exporter.ExportColorInfo(Exporter.DocumentModel.Cache.ColorModelInfoCache[characterProperties.ForeColorIndex], "val", true);
            }
            finally {
                Exporter.WriteWpEndElement();
            }
        }
        /// <summary>
        /// DoubleFontSize is written as stored, with no unit conversion.
        /// </summary>
        protected virtual void ExportDoubleFontSize(CharacterProperties characterProperties) {
            if (characterProperties.UseDoubleFontSize)
                Exporter.WriteWpIntValue("sz", characterProperties.DoubleFontSize);
        }
        protected virtual void ExportDoubleFontSizeComplexScript(CharacterProperties characterProperties) {
            if (characterProperties.UseDoubleFontSizeComplexScript)
                Exporter.WriteWpIntValue("szCs", characterProperties.DoubleFontSizeComplexScript);
        }
        /// <summary>
        /// Nothing is written unless an underline type is set, a visible (not transparent or empty)
        /// underline colour is set, or the words-only flag is used. The "words" value is chosen
        /// only when words-only is true and the type is Single. For example, words-only with a
        /// Double type writes Double's converted name instead.
        /// </summary>
        protected internal virtual void ExportRunFontUnderline(CharacterProperties characterProperties) {
            if (!characterProperties.UseFontUnderlineType &&
                (!characterProperties.UseUnderlineColorIndex || DXColor.IsTransparentOrEmpty(characterProperties.GetUnderlineColor())) &&
                !characterProperties.UseUnderlineWordsOnly)
                return;
            Exporter.WriteWpStartElement("u");
            try {
                if (characterProperties.UseUnderlineWordsOnly && characterProperties.UnderlineWordsOnly && characterProperties.UseFontUnderlineType && characterProperties.FontUnderlineType == UnderlineType.Single)
                    Exporter.WriteWpStringAttr("val", "words");
                else if (characterProperties.UseFontUnderlineType)
                    Exporter.WriteWpStringAttr("val", Exporter.ConvertUnderlineType(characterProperties.FontUnderlineType));
                // A colour that is transparent or empty is left out, so an element written only
                // for words-only can end up with no colour attribute.
                if (characterProperties.UseUnderlineColorIndex && !DXColor.IsTransparentOrEmpty(characterProperties.GetUnderlineColor()))
                    Exporter.ExportColorInfo(Exporter.DocumentModel.Cache.ColorModelInfoCache[characterProperties.UnderlineColorIndex], "color", false);
            }
            finally {
                Exporter.WriteWpEndElement();
            }
        }
        /// <summary>
        /// Maps three cases: Double writes dstrike true, None writes strike false, and any other
        /// type writes strike true.
        /// </summary>
        protected internal virtual void ExportRunFontStrikeout(CharacterProperties characterProperties) {
            if (!characterProperties.UseFontStrikeoutType)
                return;
            if (characterProperties.FontStrikeoutType == StrikeoutType.Double)
                Exporter.WriteWpBoolValue("dstrike", true);
            else
                if (characterProperties.FontStrikeoutType == StrikeoutType.None)
                Exporter.WriteWpBoolValue("strike", false);
            else
                Exporter.WriteWpBoolValue("strike", true);
        }
        protected internal virtual void ExportRunFontScript(CharacterProperties characterProperties) {
            if (characterProperties.UseScript)
                Exporter.WriteWpStringValue("vertAlign", Exporter.ConvertScript(characterProperties.Script));
        }
        /// <summary>
        /// A true value is written as a bare rtl element, where presence means on. A false value is
        /// written as an explicit boolean so it can override inherited formatting.
        /// </summary>
        protected internal virtual void ExportRunRightToLeft(CharacterProperties characterProperties) {
            if (!characterProperties.UseRightToLeft)
                return;
            if (!characterProperties.RightToLeft)
                Exporter.WriteWpBoolValue("rtl", false);
            else
                Exporter.WriteWpEmptyElement("rtl");
        }
        /// <summary>
        /// Uses the same bare-element convention as rtl.
        /// </summary>
        protected internal virtual void ExportRunComplexScript(CharacterProperties characterProperties) {
            if (!characterProperties.UseComplexScript)
                return;
            if (!characterProperties.ComplexScript)
                Exporter.WriteWpBoolValue("cs", false);
            else
                Exporter.WriteWpEmptyElement("cs");
        }
        /// <summary>
        /// Spacing is the only value in this group converted from model units to twips. kern, w and
        /// position are written as stored.
        /// </summary>
        void ExportRunSpacing(CharacterProperties characterProperties) {
            if (characterProperties.UseSpacing)
                Exporter.WriteWpIntValue("spacing", Exporter.UnitConverter.ModelUnitsToTwips(characterProperties.Spacing));
        }
        /// <summary>
        /// A threshold of zero or below writes nothing even when the flag is set.
        /// </summary>
        void ExportRunKerningThreshold(CharacterProperties characterProperties) {
            if (characterProperties.UseKerningThreshold && characterProperties.KerningThreshold > 0)
                Exporter.WriteWpIntValue("kern", characterProperties.KerningThreshold);
        }
        void ExportRunScale(CharacterProperties characterProperties) {
            if (characterProperties.UseScale)
                Exporter.WriteWpIntValue("w", characterProperties.Scale);
        }
        void ExportRunVerticalOffset(CharacterProperties characterProperties) {
            if (characterProperties.UseVerticalOffset)
                Exporter.WriteWpIntValue("position", characterProperties.VerticalOffset);
        }
        protected internal virtual void ExportRunSnapToGrid(CharacterProperties characterProperties) {
            if (!characterProperties.UseSnapToGrid)
                return;
            Exporter.WriteWpBoolValue("snapToGrid", characterProperties.SnapToGrid);
        }
        /// <summary>
        /// Each of the three language attributes is written only for a non-null culture. If all
        /// three are null, an empty lang element is still written.
        /// </summary>
        protected internal virtual void ExportRunLangInfo(CharacterProperties characterProperties) {
            if (!characterProperties.UseLangInfo)
                return;
            Exporter.WriteWpStartElement("lang");
            try {
                if (characterProperties.LangInfo.Latin != null)
                    Exporter.WriteWpStringAttr("val", characterProperties.LangInfo.Latin.Name);
                if (characterProperties.LangInfo.Bidi != null)
                    Exporter.WriteWpStringAttr("bidi", characterProperties.LangInfo.Bidi.Name);
                if (characterProperties.LangInfo.EastAsia != null)
                    Exporter.WriteWpStringAttr("eastAsia", characterProperties.LangInfo.EastAsia.Name);
            }
            finally {
                Exporter.WriteWpEndElement();
            }
        }
        /// <summary>
        /// noProof is written with start, attribute and end calls directly, without the try/finally
        /// used elsewhere.
        /// </summary>
        protected internal virtual void ExportRunNoProof(CharacterProperties characterProperties) {
            if (!characterProperties.UseNoProof)
                return;
            Exporter.WriteWpStartElement("noProof");
            Exporter.WriteWpBoolAttr("val", characterProperties.NoProof);
            Exporter.WriteWpEndElement();
        }
        /// <summary>
        /// Highlight and shading are independent, so a run can get both a highlight element and
        /// shading.
        /// </summary>
        void ExportRunBackColor(CharacterProperties characterProperties) {
            if (characterProperties.UseHighlightColorIndex)
                ExportHighlightColor(characterProperties.HighlightColor);
            if (characterProperties.UseShadingInfoIndex && characterProperties.BackColor.ToArgb() != transparentClr)
                Exporter.ExportRunShading(characterProperties.ShadingInfoIndex);
        }
        /// <summary>
        /// A transparent or empty highlight writes no element, so the converter's transparent
        /// branch is not reached from here.
        /// </summary>
        void ExportHighlightColor(Color color) {
            if (!DXColor.IsTransparentOrEmpty(color))
                Exporter.WriteWpStringValue("highlight", ConvertHighlightColorToString(color));
        }
        /// <summary>
        /// Returns the format name for a highlight colour. Transparent or empty colours map to the
        /// table's entry for the empty colour. An exact table match returns that entry, and any
        /// other colour is snapped to the nearest table colour.
        /// </summary>
        protected internal virtual string ConvertHighlightColorToString(Color value) {
            if (DXColor.IsTransparentOrEmpty(value))
                return Exporter.GetWordProcessingMLValue(WordProcessingMLBaseExporter.predefinedBackgroundColors.Value[DXColor.Empty]);
            WordProcessingMLValue suitableColor;
            if (WordProcessingMLBaseExporter.predefinedBackgroundColors.Value.TryGetValue(value, out suitableColor))
                return Exporter.GetWordProcessingMLValue(suitableColor);
            Color sourceColor = DXColor.CalculateNearestColor(WordProcessingMLBaseExporter.predefinedBackgroundColors.Value.Keys, value);
            Color tableBackgroundColor = Exporter.CurrentTableBackgroundColor;
            // A colour that has no exact table entry and equals the current table's background
            // gives an empty string rather than a snapped name.
            if (!DXColor.IsTransparentOrEmpty(tableBackgroundColor) && tableBackgroundColor == value && sourceColor != value)
                return String.Empty;
            return Exporter.GetWordProcessingMLValue(WordProcessingMLBaseExporter.predefinedBackgroundColors.Value[sourceColor]);
        }
    }
    #endregion
    #region CharacterPropertiesExportHelper
    /// <summary>
    /// Adds optional font-name truncation for Open XML output. All other behaviour comes from the
    /// base helper.
    /// </summary>
    public class OpenXmlCharacterPropertiesExportHelper : CharacterPropertiesMLBaseExportHelper {
        const int maxFontNameLength = 31;
        public OpenXmlCharacterPropertiesExportHelper(WordProcessingMLBaseExporter exporter, bool isListCharacterProperties)
            : base(exporter, isListCharacterProperties) {
        }
        /// <summary>
        /// When the LimitFontNameTo31Chars option is on, a 40-character name becomes its first 31
        /// characters. Null names and names up to 31 characters pass through unchanged.
        /// </summary>
        protected override string PrepareFontName(string name) {
            if (!Exporter.DocumentModel.DocumentExportOptions.OpenXml.LimitFontNameTo31Chars || name == null || name.Length <= maxFontNameLength)
                return name;
            return name.Substring(0, maxFontNameLength);
        }
    }
    #endregion
    #region WordMLCharacterPropertiesExportHelper
    /// <summary>
    /// Same writers as the base, but the complex-script size, bold and italic use hyphenated
    /// element names (sz-cs, b-cs, i-cs).
    /// </summary>
    public class WordMLCharacterPropertiesExportHelper : CharacterPropertiesMLBaseExportHelper {
        public WordMLCharacterPropertiesExportHelper(WordProcessingMLBaseExporter exporter, bool isListCharacterProperties)
            : base(exporter, isListCharacterProperties) {
        }
        protected override void ExportDoubleFontSizeComplexScript(CharacterProperties characterProperties) {
            if (characterProperties.UseDoubleFontSizeComplexScript)
                Exporter.WriteWpIntValue("sz-cs", characterProperties.DoubleFontSizeComplexScript);
        }
        protected override void ExportRunFontBoldComplexScript(CharacterProperties characterProperties, bool isDefaultProperties) {
            if (characterProperties.UseFontBoldComplexScript && !isDefaultProperties)
                Exporter.WriteWpBoolValue("b-cs", characterProperties.FontBoldComplexScript);
        }
        protected override void ExportRunFontItalicComplexScript(CharacterProperties characterProperties, bool isDefaultProperties) {
            if (characterProperties.UseFontItalicComplexScript && !isDefaultProperties)
                Exporter.WriteWpBoolValue("i-cs", characterProperties.FontItalicComplexScript);
        }
    }
    #endregion
    #region WordMLStyleCharacterPropertiesExportHelper
    /// <summary>
    /// Style variant that is never list formatting (isList is false). It writes font and size
    /// elements whether or not their Use flags are set.
    /// </summary>
    public class WordMLStyleCharacterPropertiesExportHelper : WordMLCharacterPropertiesExportHelper {
        public WordMLStyleCharacterPropertiesExportHelper(WordProcessingMLBaseExporter exporter)
            : base(exporter, false) {
        }
        /// <summary>
        /// Unlike the base, there is no check of the font flags, so rFonts is always written on the
        /// theme path, even for properties that set no font.
        /// </summary>
        protected internal override void ExportRunFontName(CharacterProperties characterProperties, bool isDefaultProperties) {
            if (!Exporter.DocumentModel.UseThemeFonts) {
                ExportRunFontNameLegacy(characterProperties, isDefaultProperties);
                return;
            }
            Exporter.WriteWpStartElement("rFonts");
            try {
                ExportRunFontAscii(characterProperties);
                ExportRunFontHighAnsi(characterProperties);
                ExportRunFontComplexScript(characterProperties);
                ExportRunFontEastAsia(characterProperties);
                if (Exporter.FormatSupportsThemes && characterProperties.UseThemeFontHint)
                    Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("hint"), Exporter.ConvertThemeFontTypeHint(characterProperties.ThemeFontHint));
            }
            finally {
                Exporter.WriteWpEndElement();
            }
        }
        /// <summary>
        /// Theme still takes precedence. Otherwise the ascii attribute is written regardless of Use
        /// flags, using FontName when the ascii-specific name is null or empty.
        /// </summary>
        protected internal override void ExportRunFontAscii(CharacterProperties characterProperties) {
            string fontNameAscii = PrepareFontName(characterProperties.FontNameAscii);
            if (string.IsNullOrEmpty(fontNameAscii))
                fontNameAscii = PrepareFontName(characterProperties.FontName);
            bool asciiThemeCondition = characterProperties.UseThemeFontAscii && characterProperties.ThemeFontAscii != ThemeFontType.None;
            if (asciiThemeCondition)
                if (Exporter.FormatSupportsThemes)
                    Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("asciiTheme"), Exporter.ConvertThemeFontType(characterProperties.ThemeFontAscii));
                else
                    Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("ascii"), PrepareFontName(FontSlotAccessor.Ascii.GetActualFontName(characterProperties)));
            else
                Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("ascii"), fontNameAscii);
        }
        /// <summary>
        /// Same unconditional rules as the ascii override, applied to the high-ANSI slot.
        /// </summary>
        protected internal override void ExportRunFontHighAnsi(CharacterProperties characterProperties) {
            string fontNameHighAnsi = PrepareFontName(characterProperties.FontNameHighAnsi);
            if (string.IsNullOrEmpty(fontNameHighAnsi))
                fontNameHighAnsi = PrepareFontName(characterProperties.FontName);
            bool highAnsiThemeCondition = characterProperties.UseThemeFontHighAnsi && characterProperties.ThemeFontHighAnsi != ThemeFontType.None;
            if (highAnsiThemeCondition)
                if (Exporter.FormatSupportsThemes)
                    Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("hAnsiTheme"), Exporter.ConvertThemeFontType(characterProperties.ThemeFontHighAnsi));
                else
                    Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("hAnsi"), PrepareFontName(FontSlotAccessor.HighAnsi.GetActualFontName(characterProperties)));
            else
                Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("hAnsi"), fontNameHighAnsi);
        }
        /// <summary>
        /// Writes the cs attribute unconditionally from the complex-script name, with no FontName
        /// fallback.
        /// </summary>
        protected internal override void ExportRunFontComplexScript(CharacterProperties characterProperties) {
            string fontNameComplexScript = PrepareFontName(characterProperties.FontNameComplexScript);
            bool csThemeCondition = characterProperties.UseThemeFontComplexScript && characterProperties.ThemeFontComplexScript != ThemeFontType.None;
            if (csThemeCondition)
                if (Exporter.FormatSupportsThemes)
                    Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("cstheme"), Exporter.ConvertThemeFontType(characterProperties.ThemeFontComplexScript));
                else
                    Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("cs"), PrepareFontName(FontSlotAccessor.ComplexScript.GetActualFontName(characterProperties)));
            else
                Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("cs"), PrepareFontName(characterProperties.FontNameComplexScript));
        }
        /// <summary>
        /// Writes the East Asian attribute unconditionally from its own name, with the attribute
        /// spelling chosen by the exporter.
        /// </summary>
        protected internal override void ExportRunFontEastAsia(CharacterProperties characterProperties) {
            string fontNameEastAsia = PrepareFontName(characterProperties.FontNameEastAsia);
            bool eastAsiaThemeCondition = characterProperties.UseThemeFontEastAsia && characterProperties.ThemeFontEastAsia != ThemeFontType.None;
            if (eastAsiaThemeCondition)
                if (Exporter.FormatSupportsThemes)
                    Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue("eastAsiaTheme"), Exporter.ConvertThemeFontType(characterProperties.ThemeFontEastAsia));
                else
                    Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue(new WordProcessingMLValue("eastAsia", "fareast")), PrepareFontName(FontSlotAccessor.EastAsia.GetActualFontName(characterProperties)));
            else
                Exporter.WriteWpStringAttr(Exporter.GetWordProcessingMLValue(new WordProcessingMLValue("eastAsia", "fareast")), PrepareFontName(characterProperties.FontNameEastAsia));
        }
        /// <summary>
        /// Both sizes are written without checking their Use flags, so a style always carries sz
        /// and sz-cs values.
        /// </summary>
        protected override void ExportDoubleFontSizeComplexScript(CharacterProperties characterProperties) {
            Exporter.WriteWpIntValue("sz-cs", characterProperties.DoubleFontSizeComplexScript);
        }
        protected override void ExportDoubleFontSize(CharacterProperties characterProperties) {
            Exporter.WriteWpIntValue("sz", characterProperties.DoubleFontSize);
        }
        /// <summary>
        /// Ignores isDefaultProperties: any properties without a font name take the document's
        /// fallback font.
        /// </summary>
        protected internal override void ExportRunFontNameLegacy(CharacterProperties characterProperties, bool isDefaultProperties) {
            if (!characterProperties.UseFontName)
                ExportRunFontNameLegacyCore(Exporter.DocumentModel.FallbackCharacterProperties);
            else
                ExportRunFontNameLegacyCore(characterProperties);
        }
    }
    #endregion
}
