/*
 * Event data raised before a page is painted, exposing the page, the canvas owner type and the
 * current painter, whose canvas is what Canvas returns. A handler may assign another painter,
 * which is initialized from the old painter's measurer and page renderer and has its canvas
 * synchronized with the old one.
 */
using System;
using CYMENEX.IxriVik.API.Layout;
using CYMENEX.IxriVik.Layout.Export;

namespace CYMENEX.IxriVik {
    #region BeforePagePaintEventArgs
    public class BeforePagePaintEventArgs : EventArgs {
        PagePainter painter;
        readonly LayoutPage page;
        readonly DocumentLayoutExporter exporter;
        readonly CanvasOwnerType canvasOwnerType;
        internal BeforePagePaintEventArgs(PagePainter painter, LayoutPage page, DocumentLayoutExporter exporter, CanvasOwnerType canvasOwnerType) {
            this.painter = painter;
            this.page = page;
            this.exporter = exporter;
            this.canvasOwnerType = canvasOwnerType;
        }
        public PagePainter Painter {
            get { return painter; }
            set {
                // Reference comparison, so assigning the same instance does nothing; any other
                // value must not be null because Initialize is called on it.
                if ((object)painter == (object)value)
                    return;
                PagePainter oldPainter = painter;
                painter = value;
                painter.Initialize(exporter, Page, oldPainter.Canvas.Measurer, oldPainter.PageRenderer);
                painter.Canvas.Synchronize(oldPainter.Canvas);
            }
        }
        public PageCanvas Canvas { get { return painter.Canvas; } }
        public LayoutPage Page { get { return page; } }
        public CanvasOwnerType CanvasOwnerType { get { return canvasOwnerType; } }
    }
    #endregion
}
