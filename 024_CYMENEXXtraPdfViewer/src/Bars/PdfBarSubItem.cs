/*
 * Abstract base class for PDF viewer submenu items, which default to the None command and show
 * their caption in menus.
 */
using CYMENEX.XtraBars.Commands;
using CYMENEX.XtraPdfViewer.Commands;

namespace CYMENEX.XtraPdfViewer.Bars {
    using CYMENEX.XtraBars;

    public abstract class PdfBarSubItem : ControlCommandBarSubItem<PdfViewer, PdfViewerCommandId> {
        /// <summary>
        /// Subclasses override this property to bind a real command.
        /// </summary>
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.None; } }
        protected PdfBarSubItem() : base() {
            this.PaintStyle = BarItemPaintStyle.CaptionInMenu;
        }
    }
}
