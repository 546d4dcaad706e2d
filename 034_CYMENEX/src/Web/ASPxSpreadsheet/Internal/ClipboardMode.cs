/*
 * Declares the clipboard mode choice and the short keys used for cell data in clipboard content.
 * Each constant maps one cell attribute, such as position, value, span, alignment, fill,
 * hyperlink, font or border, to a string key of one to three letters.
 */
using System.Drawing;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Services;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    /// <summary>
    /// The two modes are Native and SpreadsheetClipboardStorage.
    /// </summary>
    public enum ClipboardMode { Native, SpreadsheetClipboardStorage }
    /// <summary>
    /// The keys are written and read as literal strings, so changing a value changes the format of
    /// the clipboard data.
    /// </summary>
    static class ClipboardStringKeys {
        public const string ColumnIndex = "c";
        public const string RowIndex = "r";
        public const string Value = "v";
        public const string ColumnSpan = "cs";
        public const string RowSpan = "rs";
        public const string VerticalAlign = "va";
        public const string HorizontalAlign = "ha";
        public const string TextWrap = "w";
        public const string BackgroundColor = "bc";
        public const string ImageUrl = "url";
        public const string HyperLinkNavigationUrl = "lu";
        public const string HyperlinkToolTip = "lt";
        public const string FontFamily = "fn";
        public const string FontColor = "fc";
        public const string FontSize = "fs";
        public const string FontBold = "fb";
        public const string FontDecoration = "fd";
        public const string FontStyle = "fi";
        /// <summary>
        /// A shared style and color pair comes first, followed by one style and color pair for each
        /// side.
        /// </summary>
        public const string BorderLineStyle = "bs";
        public const string BorderColor = "bsc";
        public const string BorderLeftStyle = "bls";
        public const string BorderLeftColor = "blc";
        public const string BorderRightStyle = "brs";
        public const string BorderRightColor = "brc";
        public const string BorderTopStyle = "bts";
        public const string BorderTopColor = "btc";
        public const string BorderBottomStyle = "bbs";
        public const string BorderBottomColor = "bbc";
    }
}
