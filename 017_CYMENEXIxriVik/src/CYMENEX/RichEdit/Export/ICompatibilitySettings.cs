/*
 * Declares resettable compatibility settings: a Word compatibility mode and a justification flag
 * for soft-break lines.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.RichEdit.Export {

    public interface ICompatibilitySettings : IResettable {
        bool DontJustifyLinesEndingInSoftLineBreak { get; set; }
        WordCompatibilityMode CompatibilityMode { get; set; }
    }
}
