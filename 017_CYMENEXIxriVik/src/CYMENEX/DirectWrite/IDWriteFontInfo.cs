/*
 * Describes a font by family name and bold and italic flags, along with its DirectWrite factory
 * and resolved font face.
 */
using CYMENEX.DirectX.NativeInterop.DirectWrite;

namespace CYMENEX.DirectWrite {
    public interface IDWriteFontInfo {
        DWriteFactory Factory { get; }
        DWriteFontFace FontFace { get; }
        string FontFamilyName { get; }
        bool Bold { get; }
        bool Italic { get; }
    }
}
