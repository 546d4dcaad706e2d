/*
 * Holds layout data for one rendered cell box and turns it into a short-keyed hashtable that
 * leaves out values matching defaults. TextCellContainer carries size, tile offset, cell position
 * and fill color. It also takes optional nested parts set after construction: the text cell's
 * properties, a fill box and a text wrapper. The two smaller classes pack a rectangle into an int
 * array.
 */
using System;
using System.Collections;
using System.Drawing;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    [Serializable]
    public class TextCellContainer {
        SpreadsheetRenderHelper RenderHelper;
        public int[] Size { get; private set; }
        public int[] TilePosition { get; private set; }
        public int[] Position { get; private set; }
        public string FillColor { get; private set; }
        public Hashtable CE { get; private set; }
        public FillBoxContainer FB { get; private set; }
        public TextBoxWrapperContainer TW { get; private set; }
        public TextCellContainer(SpreadsheetRenderHelper renderHelper, Rectangle rect, int colIndex, int rowIndex, string color) {
            this.RenderHelper = renderHelper;
            this.Size = new int[] { rect.Width, rect.Height };
            // Stored top first, then left, which reverses the x/y order of Rectangle.
            this.TilePosition = new int[] { rect.Top, rect.Left };
            // Position is row first, then column, even though the constructor takes the column
            // first.
            this.Position = new int[] { rowIndex, colIndex };
            this.FillColor = color;
        }
        public TextCellContainer(SpreadsheetRenderHelper renderHelper, Rectangle rect, CellPosition cellPosition, string color) :
            this(renderHelper, rect, cellPosition.Column, cellPosition.Row, color) { }
        public void SetCellPosition(int colIndex, int rowIndex) {
            Position = new int[] { rowIndex, colIndex };
        }
        public void SetBackColor(string color) {
            FillColor = color;
        }
        public void SetTextCell(TextCell textCell) {
            // Stores the text cell's properties as they are at call time; later changes to that
            // text cell are not picked up.
            CE = textCell.GetNonDefaultProperties();
        }
        public void SetFillBox(FillBoxContainer fillBoxContainer) {
            FB = fillBoxContainer;
        }
        public void SetTextBoxWrapper(TextBoxWrapperContainer textBoxWrapper) {
            TW = textBoxWrapper;
        }
        public bool ShouldSerializeS() {
            // Size is left out only when both width and height equal the render helper's defaults.
            return Size[0] != RenderHelper.DefaultColumnWidth || Size[1] != RenderHelper.DefaultRowHeight;
        }
        public Hashtable GetNonDefaultProperties() {
            Hashtable hash = new Hashtable();
            // P and C are always written; S, BC, CE, FB and TW are written only when non-default
            // or set.
            hash.Add("P", Position);
            if (ShouldSerializeS())
                hash.Add("S", Size);
            hash.Add("C", TilePosition);
            if (!string.IsNullOrEmpty(FillColor))
                hash.Add("BC", FillColor);
            if (CE != null)
                hash.Add("CE", CE);
            if (FB != null)
                hash.Add("FB", FB);
            if (TW != null)
                hash.Add("TW", TW);
            return hash;
        }
    }
    [Serializable]
    public class FillBoxContainer {
        public int[] S { get; private set; }
        public FillBoxContainer(Rectangle rect) {
            S = new int[] { rect.Width, rect.Height, rect.Top, rect.Left };
        }
    }
    [Serializable]
    public class TextBoxWrapperContainer {
        public int[] S { get; private set; }
        protected bool ShouldSerializeLeftPositon(int left) {
            return left != 2;
        }
        protected bool ShouldSerializeTopPositon(int top) {
            return top != 0;
        }
        public TextBoxWrapperContainer(Rectangle rect) {
            // Trailing defaults are trimmed. Top 0 with left 2 gives only width and height. Top 0
            // with any other left adds left. A non-zero top writes all four values; for example,
            // left 2 and top 5 gives width, height, 2, 5.
            if (ShouldSerializeTopPositon(rect.Top))
                S = new int[] { rect.Width, rect.Height, rect.Left, rect.Top };
            else if (ShouldSerializeLeftPositon(rect.Left))
                S = new int[] { rect.Width, rect.Height, rect.Left };
            else
                S = new int[] { rect.Width, rect.Height };
        }
    }
}
