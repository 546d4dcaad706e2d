/*
 * Describes cell text for the client. TextCellTextInfo carries the text to measure plus a fill
 * position and a fill symbol. TextCell adds size, style, a digital flag and that text info, and
 * writes only the non-default parts under short keys. LinkCell extends TextCell with HTML-encoded
 * link data.
 */
using System;
using System.Collections;
using System.Web;
namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    [Serializable]
    public class TextCellTextInfo {
        public char SymbolToFill { get; private set; }
        public int PositionToFill { get; private set; }
        public string TextToMeasure { get; private set; }
        public TextCellTextInfo(string textToMeasure, int positionToFill, char symbolToFill) {
            this.TextToMeasure = textToMeasure;
            this.PositionToFill = positionToFill;
            this.SymbolToFill = symbolToFill;
        }
        public Hashtable GetSerializedValue() {
            // The text is HTML-encoded here, at serialization time, while the property keeps the
            // raw string.
            return new Hashtable() { 
                { "T", HttpUtility.HtmlEncode(TextToMeasure) }, 
                { "PF", PositionToFill }, 
                { "SF", SymbolToFill }
            };
        }
    }
    [Serializable]
    public class TextCell {
        SpreadsheetRenderHelper RenderHelper { get; set; }
        public int[] S { get; private set; }
        public Hashtable ST { get; private set; }
        /// <summary>
        /// SetCellIsDigital stores 0 or 1, and D is serialized only when it equals 1.
        /// </summary>
        public int D { get; set; }
        public TextCellTextInfo TI { get; private set; }
        public TextCell(SpreadsheetRenderHelper renderHelper, TextCellTextInfo textInfo, int width, int height) {
            this.RenderHelper = renderHelper;
            this.TI = textInfo;
            this.S = new int[] { width, height };
        }
        public TextCell(SpreadsheetRenderHelper renderHelper, TextCellTextInfo textInfo, System.Drawing.Rectangle rect) {
            this.RenderHelper = renderHelper;
            this.TI = textInfo;
            this.S = new int[] { rect.Width, rect.Height };
        }
        public void SetCellStyle(CellStyle style) {
            // Replaces any earlier style; an empty result is later left out of serialization.
            ST = style.GetNonDefaultProperties();
        }
        public void SetCellIsDigital(bool isDigital) {
            D = isDigital ? 1 : 0;
        }
        public bool ShouldSerializeS() {
            // The default width is the column width minus 4. For example, with a default column
            // width of 64 and a row height of 20, a 60 by 20 cell omits S.
            return S[0] != RenderHelper.DefaultColumnWidth - 4
                || S[1] != RenderHelper.DefaultRowHeight;
        }
        public bool ShouldSerializeTI() {
            return TI != null;
        }
        public bool ShouldSerializeD() {
             return D == 1;
        }
        public bool ShouldSerializeST() {
            return ST != null && ST.Count > 0;
        }
        public virtual Hashtable GetNonDefaultProperties() {
            Hashtable hash = new Hashtable();
            if (ShouldSerializeS())
                hash.Add("S", this.S);
            if (ShouldSerializeD())
                hash.Add("D", this.D);
            if (ShouldSerializeST())
                hash.Add("ST", this.ST);
            if (ShouldSerializeTI())
                hash.Add("TI", this.TI.GetSerializedValue());
            return hash;
        }
    }
    [Serializable]
    public class LinkCell : TextCell {
        public string[] L { get; private set; }
        public LinkCell(SpreadsheetRenderHelper renderHelper, TextCellTextInfo textInfo, System.Drawing.Rectangle rect ) 
            : base(renderHelper, textInfo, rect) { }
        public void SetLinkProperties(string uri, string title, bool isBookmark) {
            // The order is: encoded uri, bookmark flag as "1" or "0", encoded title.
            L = new string[] { HttpUtility.HtmlEncode(uri), isBookmark ? "1" : "0", HttpUtility.HtmlEncode(title) };
        }
        public override Hashtable GetNonDefaultProperties() {
            Hashtable hash = base.GetNonDefaultProperties();
            // L is always added, and it is null if SetLinkProperties was never called.
            hash.Add("L", L);
            return hash;
        }
    }
}
