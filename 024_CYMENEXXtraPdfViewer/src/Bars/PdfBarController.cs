/*
 * Controller component for PdfViewer command bars, hidden from the toolbox. When a container is
 * given, the controller registers itself in it so the container can manage and dispose it.
 */
using CYMENEX.XtraBars.Commands;
using CYMENEX.XtraPdfViewer.Commands;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace CYMENEX.XtraPdfViewer.Bars {
    [DXToolboxItem(false)]
    [SuppressMessage("DXCorrectness", "E1001:Inherit from IContainerControl interface", Justification = "Applicable only for 'UserControl', 'ContainerControl', 'Form' base classes and their descendants")]
    [ToolboxBitmap(typeof(ResFinder), "Bitmaps256.PdfBarController.bmp")]
    public class PdfBarController : ControlCommandBarControllerBase<PdfViewer, PdfViewerCommandId> {
        public PdfBarController() : this(null) { }
        public PdfBarController(IContainer container) {
            // A null container, which the parameterless constructor passes, leaves the controller
            // unregistered.
            if(container != null)
                container.Add(this);
        }
    }
}
