/*
 * Declares a tab stop with a fixed position and settable alignment and leader.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.RichEdit.Export {
    public interface ITabStop {
        int Position { get; }
        TabAlignmentType Alignment { get; set; }
        TabLeaderType Leader { get; set; }
    }
}
