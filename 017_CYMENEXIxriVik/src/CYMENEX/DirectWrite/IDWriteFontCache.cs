/*
 * Declares a font cache that resolves DirectWrite font faces from font info and exposes its
 * factory and face provider, with a callback named for font-info disposal.
 */
using CYMENEX.DirectX.NativeInterop.DirectWrite;

namespace CYMENEX.DirectWrite {
    public interface IDWriteFontCache {
        DWriteFactory Factory { get; }
        IDWriteFontFaceProvider FontFaceProvider { get; }

        DWriteFontFace GetDWriteFontFace(IDWriteFontInfo info);
        void OnDisposeFontInfo(IDWriteFontInfo info);
    }
}
