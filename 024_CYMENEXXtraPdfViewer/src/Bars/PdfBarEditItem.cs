/*
 * Abstract base class for PDF viewer bar edit items whose edited value is an int.
 */
using CYMENEX.XtraBars.Commands;
using CYMENEX.XtraBars.Commands.Internal;
using CYMENEX.XtraPdfViewer.Commands;

namespace CYMENEX.XtraPdfViewer.Bars {
    public abstract class PdfBarEditItem : ControlCommandBarEditItem<PdfViewer, PdfViewerCommandId, int> {
    }
}
