/*
 * Service contract that turns a PdfViewerCommandId into a PdfViewerCommand instance through
 * CreateCommand.
 */
using CYMENEX.XtraBars.Commands;
using CYMENEX.XtraPdfViewer.Commands;
using System.Diagnostics.CodeAnalysis;

namespace CYMENEX.XtraPdfViewer {
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
    public interface IPdfViewerCommandFactoryService {
        PdfViewerCommand CreateCommand(PdfViewerCommandId commandId);
    }
}
