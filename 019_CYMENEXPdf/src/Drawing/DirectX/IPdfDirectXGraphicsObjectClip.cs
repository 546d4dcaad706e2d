/*
 * Disposable clip that is applied to a Direct2D device context under a device transform,
 * optionally seeded from the background, and removed with ResetClip.
 */
using System;

using CYMENEX.DirectX.NativeInterop.Direct2D;

namespace CYMENEX.Pdf.Drawing.DirectX
{
    public interface IPdfDirectXGraphicsObjectClip : IDisposable
    {
        void ApplyClip(D2D1DeviceContext deviceContext, PdfTransformationMatrix deviceTransform, bool initializeFromBackground);
        void ResetClip(D2D1DeviceContext deviceContext);
    }
}
