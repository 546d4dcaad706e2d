/*
 * Declares resettable section margins: the four sides, header and footer offsets, and gutter size
 * and alignment.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.RichEdit.Export {

    public interface ISectionMargins : IResettable {
        int Bottom { get; set; }
        int FooterOffset { get; set; }
        int Gutter { get; set; }
        SectionGutterAlignment GutterAlignment { get; set; }
        int HeaderOffset { get; set; }
        int Left { get; set; }
        int Right { get; set; }
        int Top { get; set; }
    }
}
