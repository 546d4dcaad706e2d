/*
 * Declares a resettable border description for export: color index, line style, width, offset,
 * frame and shadow flags.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.RichEdit.Export {
    public interface IBorderInfo : IResettable {
        int ColorIndex { get; set; }
        bool Frame { get; set; }
        int Offset { get; set; }
        bool Shadow { get; set; }
        BorderLineStyle Style { get; set; }
        int Width { get; set; }
    }
}
