/*
 * Declares a disposable source of DirectWrite font faces looked up by font info, with a call to
 * drop the cached face for one info.
 */
using System;
using CYMENEX.DirectX.NativeInterop.DirectWrite;

namespace CYMENEX.DirectWrite {
    public interface IDWriteFontFaceProvider : IDisposable {
        DWriteFactory Factory { get; }

        DWriteFontFace GetDWriteFontFace(IDWriteFontInfo info);
        void RemoveCachedFontFace(IDWriteFontInfo info);
    }
}
