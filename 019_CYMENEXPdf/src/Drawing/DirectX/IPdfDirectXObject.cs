/*
 * Disposable renderable item: it draws into a rendering context and reports its bounds,
 * opaque-background support and a blend count for a viewport.
 */
using System;

namespace CYMENEX.Pdf.Drawing.DirectX
{
    public interface IPdfDirectXObject : IDisposable
    {
        bool SupportsNonTransparentBackground { get; }

        PdfRectangle BoundingBox { get; }

        void Render(PdfDirectXRenderingDeviceContext deviceContext);
        int GetBlendCount(PdfRectangle viewport);
    }
}
