/*
 * Declares read-only checkbox state: the current and default state, plus size and size mode.
 */
using CYMENEX.IxriVik.API.Native;

namespace CYMENEX.RichEdit.Export {
    public interface ICheckBoxProperties {
        CheckBoxState State { get; }
        bool DefaultState { get; }
        int Size { get; }
        CheckBoxSizeMode SizeMode { get; }
    }
}
