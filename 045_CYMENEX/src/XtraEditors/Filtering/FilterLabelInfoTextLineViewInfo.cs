/*
 * Read-only holder for one line of label text with its position and size. Bounds builds a new
 * Rectangle from these values on each read.
 */
using System.Drawing;

namespace CYMENEX.XtraEditors.Filtering {
    /// <summary>
    /// EditorBrowsable Never hides the type from IntelliSense; it stays public and usable.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public class FilterLabelInfoTextLineViewInfo {
        readonly string text;
        readonly int x;
        readonly int y;
        readonly int width;
        readonly int height;
        public FilterLabelInfoTextLineViewInfo(string text, int x, int y, int width, int height) {
            this.text = text;
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
        public string Text { get { return this.text; } }
        public int X { get { return this.x; } }
        public int Y { get { return this.y; } }
        public int Width { get { return this.width; } }
        public int Height { get { return this.height; } }
        public Rectangle Bounds { get { return new Rectangle(X, Y, Width, Height); } }
    }
}
