/*
 * Skinned filter element that draws each of its wrapped text lines through a painter chosen by
 * element type, and measures its width through that same painter. The painter is created on first
 * use and then reused. DrawContent builds one argument object per line through the overridable
 * CreateInfoArgs, which subclasses extend. When HTML drawing is allowed, the text is not split
 * into words.
 */
using System.Drawing;

using CYMENEX.Skins;
using CYMENEX.Utils.Frames;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.Filtering {
    public class FilterElementViewInfo : BaseFilterElementViewInfo {
        /// <summary>
        /// Filled on the first read of ElementPainter; a null result is looked up again on the next
        /// read.
        /// </summary>
        private NodeElementPainter elementPainter;
        private readonly NodeElementType elementType;
        private readonly ISkinProvider skinProvider;
        
        public FilterElementViewInfo(FilterLabelInfoViewInfo viewInfo, LabelInfoText infoText, NodeElementType elementType, ISkinProvider skinProvider, int width, Point location) : base(viewInfo, infoText, width, location) {
            this.elementType = elementType;
            this.skinProvider = skinProvider;
        }

        public NodeElementType ElementType {
            get { return elementType; }
        }

        public NodeElementPainter ElementPainter {
            get {
                if(elementPainter == null) {
                    elementPainter = LabelInfoHelper.GetPainterByType(ElementType, skinProvider);
                }
                return elementPainter;
            }
        }

        public virtual bool AllowHtmlDraw { get { return false; } }

        protected override void DrawContent(GraphicsCache cache, Font font, Color foreColor, StringFormat format) {
            for(int i = 0; i < Count; i++) {
                FilterLabelInfoTextLineViewInfo line = this[i];
                Rectangle bounds = line.Bounds;
                // Line bounds are in content coordinates, and subtracting the scroll offset gives
                // the drawn position: a line at Y 40 with ScrollTop 15 is drawn at 25.
                bounds.Y -= ScrollTop;
                NodeElementInfoArgs args = CreateInfoArgs(cache, bounds, line.Text, format);
                args.ApplyForeColorAndFont(foreColor, font);
                ElementPainter.DrawObject(args);
            }
        }

        protected virtual NodeElementInfoArgs CreateInfoArgs(GraphicsCache cache, Rectangle bounds, string text, StringFormat format) {
            return NodeElementInfoArgs.Create(this, cache, bounds, text, format);
        }

        public override int GetElementWidth(GraphicsCache cache, string text, Font font) {
            // The graphics object is registered at the owner control's DPI only for this
            // measurement, and the finally block releases it even if measuring throws.
            GInfo.AddGraphics(cache.Graphics, OwnerControl.ScaleDPI);
            try { 
                using(StringFormat format = CreateStringFormat()) {
                    // Trailing spaces are counted, so text that ends in a space is measured at its
                    // full width.
                    format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                    return LabelInfoHelper.GetElementWidth(ElementType, ElementPainter, false, text, GInfo.Cache, font, format, AllowHtmlDraw);
                } 
            }finally { GInfo.ReleaseGraphics(); }
        }

        protected override string GetNextWords(GraphicsCache cache, string drawText, Font font, int wordsWidth, bool isStartLine) {
            if(AllowHtmlDraw)
                return drawText;
            return base.GetNextWords(cache, drawText, font, wordsWidth, isStartLine);
        }
    }
}
