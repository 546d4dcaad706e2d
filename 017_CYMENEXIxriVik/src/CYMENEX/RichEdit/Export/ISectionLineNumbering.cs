/*
 * Declares resettable line numbering for a section: distance, restart type, starting number and
 * step.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.RichEdit.Export {

    public interface ISectionLineNumbering : IResettable {
        int Distance { get; set; }
        LineNumberingRestart NumberingRestartType { get; set; }
        int StartingLineNumber { get; set; }
        int Step { get; set; }
    }
}
