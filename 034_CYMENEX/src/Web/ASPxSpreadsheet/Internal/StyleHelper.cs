/*
 * Converts spreadsheet formatting into CellStyle objects or hashtables for the web client, and
 * maps border line styles to numeric class-name indexes. CreateStyle starts from a display format,
 * reads the text colour from the font and skin provider (and, in one overload, from the cell's
 * number format result), then runs ApplyFont and ApplyAlignment. SerializeDefaultDocumentStyle
 * does the same for the work session document's default style and returns only the non-default
 * properties, plus a background colour. A property is set only when its source differs from a
 * baseline such as not bold, no colour or General alignment.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Collections;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Export.Xl;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
	public static class StyleHelper {
        public const string WorkbookCssClass = "dxss-md";
        public const string TabSelectorCssClass = "dxss-sts";

        static Dictionary<XlBorderLineStyle, int> borderStyleTypes;
        static Dictionary<XlBorderLineStyle, int> BorderStyleTypes {
            get {
                // Built lazily with double-checked locking. The outer null test skips the lock
                // once the table exists. The inner test stops a thread that waited on the lock
                // from building the table a second time. Indexes run from 0 to 12.
                if (borderStyleTypes == null) {
                    lock (locker) {
                        if (borderStyleTypes == null)
                            borderStyleTypes = new Dictionary<XlBorderLineStyle, int>() {
                                { XlBorderLineStyle.Thin, 0 },
                                { XlBorderLineStyle.Hair, 1 },
                                { XlBorderLineStyle.Dotted, 2 },
                                { XlBorderLineStyle.Dashed, 3 },
                                { XlBorderLineStyle.DashDot, 4 },
                                { XlBorderLineStyle.DashDotDot, 5 },
                                { XlBorderLineStyle.Double, 6 },
                                { XlBorderLineStyle.Medium, 7 },
                                { XlBorderLineStyle.MediumDashed, 8 },
                                { XlBorderLineStyle.MediumDashDot, 9 },
                                { XlBorderLineStyle.MediumDashDotDot, 10 },
                                { XlBorderLineStyle.SlantDashDot, 11 },
                                { XlBorderLineStyle.Thick, 12 },
                            };
                    }
                }
                return borderStyleTypes;
            }
        }
        static readonly object locker = new object();
        /// <summary>
        /// A size of 0 counts as unset, so FS is written for any nonzero size.
        /// </summary>
        const double defaultFontSize = 0;

		static string prepareFontName(string fontName) {
			return fontName.Replace("\"", String.Empty).Replace("'", String.Empty);
		}

		/// <summary>
		/// For example, Dashed gives 3. A style with no entry in the table makes the dictionary
		/// indexer throw KeyNotFoundException.
		/// </summary>
		public static int GetBorderTypeClassNameIndex(XlBorderLineStyle XlBorderLineStyle) {
			return BorderStyleTypes[XlBorderLineStyle];
		}

		const string wrappedTextDivClassName = " dxss-wrap";
		/// <summary>
		/// For example, rect Y 25 and parent Y 20 give top 5, and rect X 30 and parent X 10 give
		/// left 20: "5px 0px 0px 20px".
		/// </summary>
		public static void ApplyPaddings(CellStyle cellStyle, Rectangle rect, Rectangle parentRect) {
            // Offsets are not clamped, so a rect lying above or to the left of its parent gives a
            // negative value in the string.
            int top = rect.Y - parentRect.Y;
            int left = rect.X - parentRect.X;
			cellStyle.P = String.Format("{0}px 0px 0px {1}px", top, left);
		}
		public static CellStyle CreateStyle(IDocumentModelSkinColorProvider skinColorProvider, DisplayFormat displayFormat, ICell cell) {
			CellStyle result = new CellStyle();
			// The number format result is computed with empty parameters, and its colour is passed
			// to GetTextColor along with the skin provider, so the text colour is chosen with the
			// format's colour available.
			NumberFormatResult formatResult = cell.GetFormatResult(NumberFormatParameters.Empty);
			DisplayFont displayFont = displayFormat.Font;
            Color textColor = displayFont.GetTextColor(skinColorProvider, formatResult.Color);
			ApplyDisplayFormat(result, displayFont, textColor, displayFormat.Alignment);
			return result;
		}
		public static CellStyle CreateStyle(IDocumentModelSkinColorProvider skinColorProvider, DisplayFormat displayFormat) {
			CellStyle result = new CellStyle();
			DisplayFont displayFont = displayFormat.Font;
			// There is no cell here, so the text colour comes from the font and skin provider
			// alone.
			Color textColor = displayFont.GetTextColor(skinColorProvider);
			ApplyDisplayFormat(result, displayFont, textColor, displayFormat.Alignment);
			return result;
		}
		public static Hashtable SerializeDefaultDocumentStyle(SpreadsheetWorkSession workSession) {
			CYMENEX.Spreadsheet.Style defaultStyle = workSession.Document.Styles.DefaultStyle;
			CellStyle cellStyle = new CellStyle();
			CYMENEX.Spreadsheet.SpreadsheetFont spreadsheetFont = defaultStyle.Font;
			CYMENEX.Spreadsheet.Alignment alignment = defaultStyle.Alignment;
			if (spreadsheetFont.Bold)
				cellStyle.B = 1;
            if (!spreadsheetFont.Color.IsEmpty)
                cellStyle.FC = ColorTranslator.ToHtml(Color.FromArgb(spreadsheetFont.Color.ToArgb()));
            if (spreadsheetFont.Italic)
				cellStyle.I = 1;
			if (!String.IsNullOrEmpty(spreadsheetFont.Name))
				cellStyle.FN = spreadsheetFont.Name;
			if (spreadsheetFont.Size != defaultFontSize)
				cellStyle.FS = spreadsheetFont.Size;
			if (spreadsheetFont.UnderlineType != CYMENEX.Spreadsheet.UnderlineType.None)
				cellStyle.U = 1;
			if (spreadsheetFont.Strikethrough)
				cellStyle.S = 1;
			if (alignment.Horizontal != CYMENEX.Spreadsheet.SpreadsheetHorizontalAlignment.General)
				cellStyle.TA = alignment.Horizontal.ToString().ToLower();
            CYMENEX.Spreadsheet.SpreadsheetVerticalAlignment verticalAlignment = alignment.Vertical;
            // Bottom is the baseline here, while ApplyAlignment uses Top and also sets D, so the
            // two paths leave out different vertical values. The name center is changed to middle
            // to match the CSS vertical-align keyword.
            if (verticalAlignment != CYMENEX.Spreadsheet.SpreadsheetVerticalAlignment.Bottom) {
                string tmp = verticalAlignment.ToString().ToLower();
                if (tmp == "center")
                    tmp = "middle";
                cellStyle.VA = tmp;
            }
            if (alignment.WrapText)
				cellStyle.W = 1;

			// BC goes straight into the hashtable after GetNonDefaultProperties, so it is present
			// only when the fill has a background colour.
			Hashtable style = cellStyle.GetNonDefaultProperties();
			if (!defaultStyle.Fill.BackgroundColor.IsEmpty)
				style["BC"] = ColorTranslator.ToHtml(Color.FromArgb(defaultStyle.Fill.BackgroundColor.ToArgb()));
			return style;
		}
        static void ApplyDisplayFormat(CellStyle style, DisplayFont font, Color textColor, DisplayAlignment alignment)
        {
            ApplyFont(style, font, textColor);
            ApplyAlignment(style, alignment);
        }
        static void ApplyFont(CellStyle cellStyle, DisplayFont font, Color textColor) {
            if (font.Bold)
                cellStyle.B = 1;
            // textColor is the colour already resolved by the caller, not one read from the font.
            // If it is empty, FC is not written.
            if (!textColor.IsEmpty)
                cellStyle.FC = ColorTranslator.ToHtml(Color.FromArgb(textColor.ToArgb()));
            if (font.Italic)
                cellStyle.I = 1;
            if (!String.IsNullOrEmpty(font.Name))
                cellStyle.FN = font.Name;
            if (font.Size != defaultFontSize)
                cellStyle.FS = font.Size;
            if (font.Underline != XlUnderlineType.None)
                cellStyle.U = 1;
            if (font.StrikeThrough)
                cellStyle.S = 1;
        }
        static void ApplyAlignment(CellStyle cellStyle, DisplayAlignment alignment) {
            XlHorizontalAlignment horizontal = alignment.Horizontal;
            if (horizontal != XlHorizontalAlignment.General)
                cellStyle.TA = horizontal.ToString().ToLower();
            XlVerticalAlignment xlVerticalAlignment = alignment.Vertical;
            // Any vertical alignment other than Top sets D to "table-cell" as well as VA; a value
            // named Center gives D "table-cell" and VA "middle".
            if (xlVerticalAlignment != XlVerticalAlignment.Top) {
                cellStyle.D = "table-cell";
                string tmp = xlVerticalAlignment.ToString().ToLower();
                if (tmp == "center")
                    tmp = "middle";
                cellStyle.VA = tmp;
            }
            if (alignment.WrapText)
                cellStyle.W = 1;
        }
    }
}
