/*
 * Base class for checkable PDF viewer bar items. After the base class updates the item's UI state,
 * it refreshes the super tip and shortcut only when ShouldRefreshSuperTip is true.
 */
using CYMENEX.XtraBars.Commands;
using CYMENEX.XtraPdfViewer.Commands;

namespace CYMENEX.XtraPdfViewer.Bars {
    public abstract class PdfBarCheckItem : ControlCommandBarCheckItem<PdfViewer, PdfViewerCommandId> {
        protected bool ShouldRefreshSuperTip { get { return false; } }
        protected override void OnControlUpdateUI(object sender, System.EventArgs e) {
            base.OnControlUpdateUI(sender, e);
            if(ShouldRefreshSuperTip)
                UpdateSuperTipAndShortCut();
        }
    }
}
