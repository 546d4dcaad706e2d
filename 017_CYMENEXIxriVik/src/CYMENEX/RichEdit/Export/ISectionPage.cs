/*
 * Declares resettable page size and orientation for a section: width, height, landscape and paper
 * kind.
 */
using CYMENEX.Drawing.Printing;

namespace CYMENEX.RichEdit.Export {
    public interface ISectionPage : IResettable {
        int Height { get; set; }
        bool Landscape { get; set; }
        DXPaperKind PaperKind { get; set; }
        int Width { get; set; }
    }
}
