/*
 * Parses header and footer format strings into left, center and right parts made of formatted text
 * runs, builds printable boxes for drawing objects, and gives chart sheets a layout object.
 * HeaderFooterParser walks the string one character at a time. Plain text collects in a buffer,
 * and each ampersand tag either changes the pending font, switches section or appends replacement
 * text. The buffer is flushed into a run before any formatting change. DrawingBoxFactory is a
 * visitor: Create stores the rounded bounds, the drawing calls back the matching Visit method, and
 * Create returns whatever box that method stored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CYMENEX.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Chart;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.SyvoRia.Drawings;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Services;
using CYMENEX.SyvoRia.Utils;

using RunFontInfo = CYMENEX.SyvoRia.Model.RunFontInfo;
using static CYMENEX.Data.Utils.PlatformHelpers;

namespace CYMENEX.SyvoRia.TileLayout.Print {
    #region HeaderFooterParser
    public class HeaderFooterParser {
        /// <summary>
        /// Shared by every parser instance and built on first use; maps the upper-cased tag letter
        /// to the section that the following text goes into.
        /// </summary>
        static readonly LazyDictionary<char, HeaderFooterSection> sectionTagTable = new LazyDictionary<char, HeaderFooterSection>(CreateSectionTagTable);
        /// <summary>
        /// Only ever matched against one-character strings, so it tests whether a single character
        /// is an ASCII digit.
        /// </summary>
        const string numberPattern = @"[0-9]";
        /// <summary>
        /// Number of characters after K that a color tag uses: either two theme digits, a sign and
        /// three tint digits, or three two-digit hex pairs.
        /// </summary>
        const int colorCharsCount = 6;
        const int minFontSize = 1;
        /// <summary>
        /// Sizes from font size tags are clamped to the range 1..409.
        /// </summary>
        const int maxFontSize = 400 + 9;
        /// <summary>
        /// A theme index above 11 falls back to 0, and a tint above 100 falls back to 0.
        /// </summary>
        const int maxThemeIndex = 11;
        const int maxTint = 100;
        
        /// <summary>
        /// Maps a tag letter to its replacement text. The date and time strings are read from the
        /// provider once, when the parser is constructed, and every Parse call reuses them.
        /// </summary>
        readonly Dictionary<char, string> textTagTable;
        /// <summary>
        /// Keyed by the lower-cased style name that follows the comma in a quoted font tag.
        /// </summary>
        readonly Dictionary<string, Action> fontStyleTagTable;
        /// <summary>
        /// Tags that change formatting. ProcessCommand flushes the pending text before running one,
        /// so the change applies only to later text.
        /// </summary>
        readonly Dictionary<char, Action> commandTagTable;
        /// <summary>
        /// Signed offsets from page-number tags in the pending text, in the order they appear; they
        /// move into the run built from that text.
        /// </summary>
        readonly List<int> pageModifiers;
        readonly IHeaderFooterFormatTagProvider tagProvider;
        readonly DocumentModel documentModel;
        readonly StringBuilder stringBuilder;
        readonly SubstituteFontBuilder substituteFontBuilder;

        /// <summary>
        /// Font state for the pending run. It is reset to the Normal cell style's font at the start
        /// of each parse and at each section tag.
        /// </summary>
        string fontName; Color color; bool bold, italic, strikethrough; XlScriptType script; XlUnderlineType underline; int fontSize;
        HeaderFooterLayoutItemPart currentPart;
        /// <summary>
        /// The input, whether the previous character was an ampersand, and the current position.
        /// Several helpers read ahead and advance index so the main loop skips the characters they
        /// consumed.
        /// </summary>
        string fullString; bool isCommand; int index;

        static Dictionary<char, HeaderFooterSection> CreateSectionTagTable() {
            return new Dictionary<char, HeaderFooterSection>() {
                { 'C', HeaderFooterSection.Center },
                { 'L', HeaderFooterSection.Left },
                { 'R', HeaderFooterSection.Right }
            };
        }
        /// <summary>
        /// All parse state lives in instance fields, so each Parse call overwrites the state left
        /// by the previous one.
        /// </summary>
        public HeaderFooterParser(DocumentModel documentModel, IHeaderFooterFormatTagProvider tagProvider, SubstituteFontBuilder substituteFontBuilder) {
            this.documentModel = documentModel;
            this.stringBuilder = new StringBuilder();
            this.pageModifiers = new List<int>();
            this.tagProvider = tagProvider;
            this.textTagTable = CreateTextTagTable();
            this.fontStyleTagTable = CreateFontStyleTagTable();
            this.commandTagTable = CreateCommandTagTable();
            this.substituteFontBuilder = substituteFontBuilder;
        }

        /// <summary>
        /// Set by a picture tag in the matching section and cleared by each Parse, so these flags
        /// describe the most recent parse only.
        /// </summary>
        public bool RightPartHasPicture { get; private set; }
        public bool LeftPartHasPicture { get; private set; }
        public bool CenterPartHasPicture { get; private set; }

        Dictionary<char, Action> CreateCommandTagTable() {
            Dictionary<char, Action> result = new Dictionary<char, Action>();
            result.Add('K', ParseColor);
            result.Add('S', () => strikethrough = !strikethrough);
            result.Add('X', () => SetScript(XlScriptType.Superscript));
            result.Add('Y', () => SetScript(XlScriptType.Subscript));
            result.Add('U', () => SetUnderline(XlUnderlineType.SingleUnderline)); 
            result.Add('E', () => SetUnderline(XlUnderlineType.DoubleUnderline)); 
            result.Add('B', () => bold = !bold);
            result.Add('I', () => italic = !italic);
            // A double quote starts a font name and an optional style, which are read up to the
            // end of the quoted spec.
            result.Add('"', ParseContentInQuotes);
            return result;
        }
        Dictionary<string, Action> CreateFontStyleTagTable() {
            Dictionary<string, Action> result = new Dictionary<string, Action>();
            result.Add("regular", () => { bold = false; italic = false; });
            result.Add("bold", () => { bold = true; italic = false; });
            result.Add("italic", () => { bold = false; italic = true; });
            result.Add("bold italic", () => { bold = true; italic = true; });
            return result;
        }
        Dictionary<char, string> CreateTextTagTable() {
            Dictionary<char, string> result = new Dictionary<char, string>();
            // D and T become the provider's date and time. The sign, O, H and comma tags listed
            // below produce no text.
            result.Add('D', tagProvider.CurrentDate);
            result.Add('T', tagProvider.CurrentTime);
            result.Add('+', string.Empty);
            result.Add('-', string.Empty);
            result.Add('O', string.Empty);
            result.Add('H', string.Empty);
            result.Add(',', string.Empty);
            return result;
        }

        /// <summary>
        /// Null or empty input yields null rather than an empty item.
        /// </summary>
        public HeaderFooterLayoutItem Parse(string value) {
            if (string.IsNullOrEmpty(value))
                return null;
            this.fullString = value;
            Reset();
            return ParseCore();
        }
        void Reset() {
            index = 0;
            isCommand = false;
            stringBuilder.Clear();
            LeftPartHasPicture = false;
            CenterPartHasPicture = false;
            RightPartHasPicture = false;
            ResetRunToDefaults();
        }
        void ResetRunToDefaults() {
            // The size is truncated to an int, so a Normal font of 10.5 gives 10.
            IRunFontInfo runFont = documentModel.StyleSheet.CellStyles.Normal.Font;
            this.bold = runFont.Bold;
            this.italic = runFont.Italic;
            this.fontName = runFont.Name;
            this.strikethrough = runFont.StrikeThrough;
            this.script = runFont.Script;
            this.underline = runFont.Underline;
            this.fontSize = (int)runFont.Size;
            this.color = runFont.Color;
            // Offsets are cleared together with the font, so none carry over into the next
            // section.
            this.pageModifiers.Clear();
        }

        HeaderFooterLayoutItem ParseCore() {
            HeaderFooterLayoutItem headerFooterItem = new HeaderFooterLayoutItem();
            // Text that comes before any section tag goes to the center part.
            currentPart = headerFooterItem.Center;
            for (; index < fullString.Length; index++) {
                char ch = fullString[index];
                // The character after an ampersand is always taken as a tag, even another
                // ampersand: "&&" reaches the default branch and appends "&&".
                if (isCommand)
                    ProcessCommand(headerFooterItem, ch.ToString());
                else
                    if (ch == '&')
                    isCommand = true;
                else
                    stringBuilder.Append(ch);
            }
            // Flushes the text after the last tag. A trailing lone ampersand leaves isCommand set
            // and adds nothing.
            FinalizeRun();
            return headerFooterItem;
        }
        void ProcessCommand(HeaderFooterLayoutItem headerFooterItem, string ch) {
            // Tags are case-insensitive, so "&b" acts like "&B".
            char key = ch.ToString().ToUpper()[0];
            if (sectionTagTable.Value.ContainsKey(key)) {
                // Pending text is closed under the old section and font before the switch, and the
                // new section starts from the default font settings.
                FinalizeRun();
                currentPart = headerFooterItem[sectionTagTable.Value[key]];
                ResetRunToDefaults();
            } else
                if (commandTagTable.ContainsKey(key)) {
                FinalizeRun();
                commandTagTable[key]();
            } else
                    if (IsNumber(ch)) {
                FinalizeRun();
                ParseFontSize(ch);
            } else
                        if (key == 'G') {
                // ProcessPicture flushes around the picture only when it inserts one, and a
                // repeated G in the same section is ignored.
                ProcessPicture();
            } else
                            if (key == 'N') {
                // Page tags append the provider's placeholder text. An offset from a following +n
                // or -n is kept with the run rather than folded into the text.
                stringBuilder.Append(tagProvider.TotalPages);
                pageModifiers.Add(GetPageModifier());
                currentPart.HasTotalPages = true;
            } else
                                if (key == 'P') {
                stringBuilder.Append(tagProvider.CurrentPage);
                pageModifiers.Add(GetPageModifier());
            } else
                                    if (key == 'A') {
                // A, Z and F stay in the run text as literal tags.
                stringBuilder.Append("&A");
            } else
                                        if (key == 'Z') {
                stringBuilder.Append("&Z");
            } else
                                            if (key == 'F') {
                stringBuilder.Append("&F");
            } else {
                // Any other key is replaced from the text table or kept with its ampersand; for
                // example, "&Q" stays "&Q".
                string value = textTagTable.ContainsKey(key) ? textTagTable[key] : "&" + ch;
                stringBuilder.Append(value);
            }
            isCommand = false;
        }
        void FinalizeRun() {
            // Empty pending text makes no run, so back-to-back format tags create no empty runs.
            int stringLength = stringBuilder.Length;
            if (stringLength > 0) {
                string text = stringBuilder.ToString();
                currentPart.TextRuns.Add(CreateTextRun(text));
                stringBuilder.Clear();
                // The offsets now belong to the run just created, and clearing them keeps them off
                // the next run.
                pageModifiers.Clear();
            }
        }
        HeaderFooterTextRun CreateTextRun(string text) {
            // A run whose whole text is "&G" carries no font: its font index is -1 and its font
            // info is null.
            if (text == "&G")
                return new HeaderFooterTextRun(text, -1, null);
            RunFontInfo runFontInfo = GetRunFont();
            // The cache index and the FontInfo after substitution for this text together decide
            // whether this run merges with the previous one.
            int fontIndex = documentModel.Cache.FontInfoCache.AddItem(runFontInfo);
            FontInfo fontInfo = runFontInfo.GetFontInfo(documentModel);
            fontInfo = substituteFontBuilder.SubstituteFont(fontInfo, text);
            HeaderFooterTextRun lastRunWithSameFormat = TryGetLastRunWithSameFormat(fontInfo, fontIndex);
            bool hasLast = lastRunWithSameFormat != null;
            // Merging replaces the last run. For example, runs "Page " and "1" with matching fonts
            // become one run "Page 1", and the old run is removed.
            HeaderFooterTextRun result = new HeaderFooterTextRun(hasLast ? lastRunWithSameFormat.Text + text : text, fontIndex, fontInfo);
            if (hasLast) {
                // Offsets from the earlier run are added first, so the list stays in the order of
                // the merged text.
                result.PageModifiers.AddRange(lastRunWithSameFormat.PageModifiers);
                currentPart.TextRuns.Remove(lastRunWithSameFormat);
            }
            result.PageModifiers.AddRange(pageModifiers);
            return result;
        }
        RunFontInfo GetRunFont() {
            RunFontInfo runFont = RunFontInfo.CreateDefault();
            runFont.Name = fontName;
            runFont.Size = fontSize;
            runFont.Bold = bold;
            runFont.Italic = italic;
            runFont.Script = script;
            runFont.Underline = underline;
            runFont.StrikeThrough = strikethrough;
            // The color is stored as an index into the document's color cache.
            runFont.ColorIndex = ColorModelInfo.GetColorIndex(documentModel.Cache.ColorModelInfoCache, color);
            return runFont;
        }
        HeaderFooterTextRun TryGetLastRunWithSameFormat(FontInfo fontInfo, int fontIndex) {
            List<HeaderFooterTextRun> runs = currentPart.TextRuns;
            int count = runs.Count;
            if (count > 0) {
                HeaderFooterTextRun last = runs[count - 1];
                // Only the immediately preceding run is considered, and both its cache index and
                // its FontInfo must match.
                if (last.FontIndex == fontIndex && object.Equals(last.FontInfo, fontInfo))
                    return last;
            }
            return null;
        }
        void ParseFontSize(string number) {
            // Called with index on the first digit; collects the digits that follow it.
            for (int i = index + 1; i < fullString.Length; i++) {
                string ch = fullString[i].ToString();
                if (!IsNumber(ch))
                    break;
                number += ch;
            }
            int? result = TryParseInt(number, NumberStyles.None);
            if (result.HasValue) {
                // Leaves index on the last digit, so the main loop's increment moves past it; for
                // "&14" index moves one place forward. If the digits overflow an int, only the
                // first digit is consumed, the rest appear as text, and the size stays unchanged.
                index += number.Length - 1;
                SetFontSize(result.Value);
            }
        }
        bool IsNumber(string number) {
            Regex rgx = new Regex(numberPattern);
            return rgx.IsMatch(number);
        }
        int? TryParseInt(string number, NumberStyles numberStyles) {
            int result;
            if (int.TryParse(number, numberStyles, CultureInfo.InvariantCulture, out result))
                return result;
            return null;
        }
        /// <summary>
        /// For example, "&amp;0" gives size 1 and "&amp;999" gives 409.
        /// </summary>
        void SetFontSize(int value) {
            if (value < minFontSize)
                value = minFontSize;
            else if (value > maxFontSize)
                value = maxFontSize;
            this.fontSize = value;
        }
        void ParseColor() {
            // Six characters must follow the K. With a shorter tail only the K is consumed, and
            // the following characters are parsed normally.
            if (index + colorCharsCount >= fullString.Length)
                return;
            Color? result;
            char c = fullString[index + 3];
            // A sign in the third position after K marks a theme color, as in "&K05-025".
            // Otherwise the six characters are read as hex digits, as in "&KFF0000".
            bool isTheme = c == '+' || c == '-';
            if (isTheme)
                result = TryCreateThemeColor(c == '+');
            else
                result = TryCreateRGBColor();
            if (result.HasValue) {
                color = result.Value;
                // Skips the six color characters. If parsing fails, index stays put and those
                // characters are read as ordinary input.
                index += colorCharsCount;
            }
        }
        Color? TryCreateThemeColor(bool positiveTint) {
            // NumberStyles.None accepts digits only. In "&K05-025" the theme index is 05 and the
            // tint is 025.
            int? themeColorIndex = TryParseInt(fullString.Substring(index + 1, 2), NumberStyles.None);
            int? tint = TryParseInt(fullString.Substring(index + 4, 3), NumberStyles.None);
            if (themeColorIndex != null && tint != null) {
                int themeColorIndexValue = themeColorIndex.Value;
                if (themeColorIndexValue > maxThemeIndex)
                    themeColorIndexValue = 0;
                double tintValue = tint.Value;
                if (tintValue > maxTint)
                    tintValue = 0;
                else
                    tintValue = (positiveTint ? tintValue : -tintValue) / 100;
                ThemeColorIndex index = new ThemeColorIndex(themeColorIndexValue);
                ColorModelInfo info = ColorModelInfo.Create(index, tintValue);
                // Resolved to RGB at once, using the document's palette and theme colors.
                return info.ToRgb(documentModel.StyleSheet.Palette, documentModel.OfficeTheme.Colors);
            }
            return null;
        }
        Color? TryCreateRGBColor() {
            // Hex pairs sit at offsets 1, 3 and 5 after K, so "FF0000" gives (255, 0, 0).
            int? r = TryParseInt(fullString.Substring(index + 1, 2), NumberStyles.HexNumber);
            int? g = TryParseInt(fullString.Substring(index + 3, 2), NumberStyles.HexNumber);
            int? b = TryParseInt(fullString.Substring(index + 5, 2), NumberStyles.HexNumber);
            if (r.HasValue && g.HasValue && b.HasValue)
                return Color.FromArgb(r.Value, g.Value, b.Value);
            return null;
        }
        void ParseContentInQuotes() {
            int commaIndex = -1;
            // The end index is the closing quote, a second comma, or the length of the string.
            int endQuotesIndex = GetEndQuotesIndex(out commaIndex);
            string fontName = null;
            string fontStyle = null;
            // With a comma, the text before it is the font name and the text after it is the
            // style; &"Arial,Bold Italic" gives the name Arial with both bold and italic.
            if (commaIndex > 0) {
                fontName = fullString.Substring(index + 1, commaIndex - index - 1);
                fontStyle = fullString.Substring(commaIndex + 1, endQuotesIndex - commaIndex - 1);
            }
            else
                fontName = fullString.Substring(index + 1, endQuotesIndex - index - 1);
            fontName = ParseFontName(fontName);
            // An empty or unresolved name keeps the current font.
            if (!string.IsNullOrEmpty(fontName))
                this.fontName = fontName;
            if (!string.IsNullOrEmpty(fontStyle)) {
                fontStyle = fontStyle.ToLower();
                // Unknown style names are ignored.
                if (fontStyleTagTable.ContainsKey(fontStyle))
                    fontStyleTagTable[fontStyle]();
            }
            // The next loop step resumes just after the end index. With no closing quote and no
            // second comma, this ends the parse.
            index = endQuotesIndex;
        }
        string ParseFontName(string fontName) {
            ThemeFontScheme scheme = this.documentModel.OfficeTheme.FontScheme;
            // "-" and "+" select the theme's minor and major typefaces for the document culture.
            if (fontName == "-")
                return scheme.GetTypeface(XlFontSchemeStyles.Minor, documentModel.Culture);
            else
                if (fontName == "+")
                return scheme.GetTypeface(XlFontSchemeStyles.Major, documentModel.Culture);
            else {
                Func<FontFamily, bool> predicate = (x) => string.Compare(x.Name, fontName, true) == 0;
                // When IsLinux and IsNet6OrGreater both hold, no installed-font lookup runs and
                // null is returned, so the current font name is kept.
                if (IsLinux && IsNet6OrGreater)
                    return null;
                // Matches installed families case-insensitively and returns the installed
                // spelling; "arial" becomes "Arial" if that family is installed.
                FontFamily fontFamily = FontFamily.Families.Where(predicate).FirstOrDefault();
                return fontFamily?.Name;
            }
        }
        int GetEndQuotesIndex(out int firstCommaInQuotesIndex) {
            // The comma search starts just after the opening quote and can land past the closing
            // quote; the checks below discard such a comma.
            firstCommaInQuotesIndex = fullString.IndexOf(',', index + 1);
            int endQuotesIndex = fullString.IndexOf('"', index + 1);
            // With no closing quote, a second comma ends the spec if there is one; otherwise the
            // spec runs to the end of the string.
            if (endQuotesIndex < 0) {
                if (firstCommaInQuotesIndex > 0) {
                    int secondCommaInQuotesIndex = fullString.IndexOf(',', firstCommaInQuotesIndex + 1);
                    if (secondCommaInQuotesIndex > 0)
                        return secondCommaInQuotesIndex;
                }
                endQuotesIndex = fullString.Length;
            }
            else {
                if (firstCommaInQuotesIndex > 0) {
                    if (firstCommaInQuotesIndex > endQuotesIndex)
                        firstCommaInQuotesIndex = -1;
                    else {
                        int secondCommaInQuotesIndex = fullString.IndexOf(',', firstCommaInQuotesIndex + 1);
                        // A second comma inside the quotes ends the spec early, so the style is
                        // only the text between the two commas, and parsing resumes after the
                        // second comma.
                        if (secondCommaInQuotesIndex > 0 && secondCommaInQuotesIndex < endQuotesIndex)
                            return secondCommaInQuotesIndex;
                    }
                }
            }
            return endQuotesIndex;
        }
        void ProcessPicture() {
            HeaderFooterSection section = currentPart.Section;
            // Only the first picture tag in each section inserts picture text. Flushing before and
            // after keeps that text in a run of its own.
            if (!HasPicture(section)) {
                FinalizeRun();
                stringBuilder.Append(tagProvider.Picture);
                SetHasPicture(section);
                FinalizeRun();
            }
        }
        bool HasPicture(HeaderFooterSection section) {
            switch (section) {
                case HeaderFooterSection.Left:
                    return LeftPartHasPicture;
                case HeaderFooterSection.Center:
                    return CenterPartHasPicture;
                default:
                    // Any section other than Left and Center is treated as Right.
                    return RightPartHasPicture;
            }
        }
        void SetHasPicture(HeaderFooterSection section) {
            switch (section) {
                case HeaderFooterSection.Left:
                    LeftPartHasPicture = true;
                    break;
                case HeaderFooterSection.Center:
                    CenterPartHasPicture = true;
                    break;
                case HeaderFooterSection.Right:
                    RightPartHasPicture = true;
                    break;
            }
        }
        void SetUnderline(XlUnderlineType newUnderline) {
            // Uses the enum's numeric order. A tag that is not above the current underline clears
            // it, so repeating U or E turns underline off; otherwise the new type is set.
            if (newUnderline <= underline)
                this.underline = XlUnderlineType.None;
            else
                this.underline = newUnderline;
        }
        void SetScript(XlScriptType newScript) {
            // Giving the same script tag twice turns script off; giving the other tag switches to
            // it.
            if (script == newScript)
                script = XlScriptType.None;
            else
                script = newScript;
        }

        /// <summary>
        /// Called with index on N or P, and reads an optional sign followed by digits. "&amp;P+2"
        /// returns 2 and leaves index on the 2; "&amp;P-10" returns -10.
        /// </summary>
        int GetPageModifier() {
            int strLength = fullString.Length;
            if (index == strLength - 1)
                return 0;
            char firstSign = fullString[index + 1];
            if (firstSign != '+' && firstSign != '-')
                return 0;
            // The sign is consumed even when no digits follow, so "&P+" returns 0 and the +
            // produces no text.
            index++;
            string number = string.Empty;
            for (int i = index + 1; i < strLength; i++) {
                string ch = fullString[i].ToString();
                if (!IsNumber(ch))
                    break;
                number += ch;
            }
            // The minus sign is prefixed so that NumberStyles.Integer parses a negative value.
            int? offset = TryParseInt(firstSign == '+' ? number : firstSign + number, NumberStyles.Integer);
            if (offset.HasValue) {
                index += number.Length;
                return offset.Value;
            }
            return 0;
        }
    }
    #endregion

    #region DrawingBoxFactory

    /// <summary>
    /// Create must run first: it sets the bounds that the Visit methods read, and it returns the
    /// result they set.
    /// </summary>
    public class DrawingBoxFactory: IDrawingBoxFactory, IDrawingObjectVisitor {
        Rectangle bounds;
        DrawingBox result;

        public IDrawingBox Create(IDrawingObject drawingObject, RectangleF bounds) {
            // Cleared first, so a drawing that cannot print, or whose Visit builds nothing,
            // returns null.
            result = null;
            if (!CanCreate(drawingObject.DrawingObject))
                return null;
            // Bounds are rounded to whole units before any Visit method reads them.
            this.bounds = Rectangle.Round(bounds);
            drawingObject.Visit(this);
            return result;
        }

        /// <summary>
        /// Only drawings marked to print with the sheet get a box; subclasses can change this rule.
        /// </summary>
        protected virtual bool CanCreate(DrawingObject drawing) {
            return drawing.PrintsWithSheet;
        }

        public void Visit(Picture picture) {
            // Pictures and shapes use the bounds returned by the image service, not the requested
            // ones.
            ImageResult imageResult = GetImage(picture, (service) => service.GetImage(picture, this.bounds));
            if (imageResult != null) {
                // A stream from the service takes precedence over an image.
                if (imageResult.ImageStream != null)
                    result = new PictureBox(picture, imageResult.ActualBounds, imageResult.ImageStream);
                else
                    result = new PictureBox(picture, imageResult.ActualBounds, imageResult.Image);
            }
        }
        public void Visit(Chart chart) {
            VisitChart(chart);
        }
        void VisitChart(IChartBase chart) {
            // A supported chart needs an image, and without one no box is made. An unsupported
            // chart gets a placeholder only when the document's print options enable placeholders.
            if (chart.IsSupported) {
                var image = GetImage(chart);
                if (image != null)
                    this.result = new ChartBox(chart, this.bounds, image);
            }
            else if (ShouldPrintPlaceholder(chart))
                this.result = new UnsupportedChartBox(chart, this.bounds);
        }
        public void Visit(ModelShape shape) {
            ImageResult imageResult = GetImage(shape, (service) => service.GetImage(shape, this.bounds));
            if (imageResult != null)
                result = new ShapeBox(shape, imageResult.ActualBounds, imageResult.Image);
        }
        public void Visit(GroupShape groupShape) {
            ImageResult imageResult = GetImage(groupShape, (service) => service.GetImage(groupShape, this.bounds));
            if (imageResult != null)
                result = new GroupShapeBox(groupShape, imageResult.ActualBounds, imageResult.Image);
        }
        public void Visit(ConnectionShape connectionShape) {
            ImageResult imageResult = GetImage(connectionShape, (service) => service.GetImage(connectionShape, this.bounds));
            if (imageResult != null)
                result = new ShapeBox(connectionShape, imageResult.ActualBounds, imageResult.Image);
        }
        public void Visit(FormControlBase formControl) {
            // A form control with no image falls back to a placeholder box when placeholders are
            // enabled.
            var image = GetImage(formControl);
            if (image != null)
                this.result = new FormControlBox(formControl, this.bounds, image);
            else if (ShouldPrintPlaceholder(formControl))
                this.result = new ActiveXFormControlBox(formControl, this.bounds);
        }
        /// <summary>
        /// SmartArt, slicers and timelines never get images here, only placeholders.
        /// </summary>
        public void Visit(SmartArtDiagram smartArt) {
            if (ShouldPrintPlaceholder(smartArt))
                this.result = new SmartArtGraphicBox(smartArt, this.bounds);
        }
        public void Visit(SlicerFloatingObject slicerFloatingObject) {
            if (ShouldPrintPlaceholder(slicerFloatingObject))
                this.result = new SlicerBox(slicerFloatingObject, this.bounds);
        }
        public void Visit(TimelineFloatingObject timelineFloatingObject) {
            if (ShouldPrintPlaceholder(timelineFloatingObject))
                this.result = new TimelineBox(timelineFloatingObject, this.bounds);
        }
        public void Visit(ChartEx chartEx) {
            VisitChart(chartEx);
        }
        /// <summary>
        /// Simple text boxes produce no box, so Create returns null for them.
        /// </summary>
        public void Visit(SimpleTextBox simpleTextBox) {
        }

        bool ShouldPrintPlaceholder(IDrawingObject drawing) {
            return drawing.DrawingObject.DocumentModel.PrintOptions.PrintPlaceholders;
        }
        /// <summary>
        /// Returns null when the workbook offers no shape image service.
        /// </summary>
        ImageResult GetImage(IDrawingObject drawing, Func<IShapeImageService, ImageResult> getImage) {
            IShapeImageService service = drawing.Worksheet.Workbook.GetService<IShapeImageService>();
            if (service == null)
                return null;
            return getImage(service);
        }
        DXImage GetImage(IChartBase chart) {
            // The chart service comes from the document model, while the shape and form control
            // services come from the workbook.
            IChartImageService service = chart.DocumentModel.GetService<IChartImageService>();
            if (service == null)
                return null;
            return service.GetImage(chart, this.bounds);
        }
        DXImage GetImage(FormControlBase formControl) {
            IFormControlImageService service = formControl.Worksheet.Workbook.GetService<IFormControlImageService>();
            return service?.GetImage(formControl, this.bounds);
        }
    }
    #endregion

#region ChartsheetLayout
/// <summary>
/// Page info and the header/footer layout are set from outside, units go through a converter built
/// on the workbook's layout unit converter, and the scale factor is fixed at 1.
/// </summary>
public class ChartsheetLayout : ChartsheetLayoutBase, ISheetLayout {
    PageInfo pageInfo;
    HeaderFooterLayout headerFooter;
    readonly ChartSheetConverter converter;
    
    public ChartsheetLayout(Chartsheet chartsheet)
        : base(chartsheet) {
        converter = new ChartSheetConverter(chartsheet.Workbook.LayoutUnitConverter);
        }
        #region ISheetLayout Members
        public PageInfo PageInfo {
            get { return pageInfo; }
            set { pageInfo = value; }
        }
        public HeaderFooterLayout HeaderFooter {
            get { return headerFooter; }
            set { headerFooter = value; }
        }
        public IConverter Converter { get { return converter; } }
        InternalSheetBase ISheetLayout.Sheet { get { return Chartsheet; } }
        /// <summary>
        /// Yields exactly one element, and that element is null.
        /// </summary>
        IEnumerable<Page> ISheetLayout.Pages { get { 
            yield return null; } }
        float ISheetLayout.ScaleFactor { get { return 1; } }
        #endregion
    }
    #endregion

    #region DrawingBoxes

    /// <summary>
    /// Holds a drawing, its bounds and an optional image; the z-order and drawing type are read
    /// from the drawing.
    /// </summary>
    public abstract class DrawingBox : IDrawingBox, IShiftableBox<IDrawingObject>, System.IDisposable {
        readonly IDrawingObject drawing;
        Rectangle bounds;
        readonly DXImage image;

        #region Properties
        public Rectangle Bounds { get { return bounds; } set { bounds = value; } }
        public DrawingObjectType DrawingType { get { return drawing.DrawingType; } }
        public DXImage Image { get { return image; } }
        public int ZOrder { get { return drawing.ZOrder; } }

        internal string DrawingDescription { get { return drawing.DrawingObject.DrawingInfo.Description; } }

        IDrawingObject IShiftableBox<IDrawingObject>.InnerObject {
            get { return drawing; }
            }
        #endregion

        protected DrawingBox(IDrawingObject drawing, Rectangle bounds) {
            this.drawing = drawing;
            this.bounds = bounds;
            }
        protected DrawingBox(IDrawingObject drawing, Rectangle bounds, DXImage image) {
            this.drawing = drawing;
            this.bounds = bounds;
            this.image = image;
            }

        public abstract void Visit(IDrawingBoxVisitor visitor);

        /// <summary>
        /// MemberwiseClone copies the fields. Rectangle is a struct, so offsetting the clone's
        /// bounds leaves this box unchanged, while the drawing and image references are shared.
        /// </summary>
        IShiftableBox<IDrawingObject> IShiftableBox<IDrawingObject>.CreateShifted(int offsetX, int offsetY) {
            DrawingBox result = this.MemberwiseClone() as DrawingBox;
            result.bounds.Offset(offsetX, offsetY);
            return result;
            }

        /// <summary>
        /// Does nothing in the base class; subclasses can override it.
        /// </summary>
        public virtual void Dispose() {
            }
        }

   
    /// <summary>
    /// Holds either an image or a stream, and the stream constructor passes a null image to the
    /// base.
    /// </summary>
    public class PictureBox : DrawingBox {
        readonly Stream imageStream;
        #region Properties
        public Stream ImageStream => imageStream;
        #endregion
        public PictureBox(Picture picture, Rectangle bounds, DXImage image) : base(picture, bounds, image) {
            }
        public PictureBox(Picture picture, Rectangle bounds, Stream imageStream) : base(picture, bounds, null) {
            this.imageStream = imageStream;
        }


        public override void Visit(IDrawingBoxVisitor visitor) {
            visitor.Visit(this);
            }
        }
    
    public class ChartBox : DrawingBox {
        public ChartBox(IChartBase chart, Rectangle bounds, DXImage image) : base(chart, bounds, image) {
            }
        public override void Visit(IDrawingBoxVisitor visitor) {
            visitor.Visit(this);
            }
        }

    /// <summary>
    /// Placeholder box for charts that cannot be drawn; it carries no image.
    /// </summary>
    public class UnsupportedChartBox : DrawingBox {
        public UnsupportedChartBox(IChartBase chart, Rectangle bounds) : base(chart, bounds) {
            }
        public override void Visit(IDrawingBoxVisitor visitor) {
            visitor.Visit(this);
            }
        }
    #endregion
    }
