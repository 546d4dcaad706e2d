/*
 * Brush contract for DirectX rendering. It has one Render overload per drawable kind: filled
 * paths, stroked paths, thin lines, glyph runs and mask images. Each overload draws into the
 * shared rendering device context, and implementers are disposable.
 */
using System;

namespace CYMENEX.Pdf.Drawing.DirectX
{
    public interface IPdfDirectXBrush : IDisposable
    {
        void Render(PdfDirectXRenderingDeviceContext deviceContext, PdfDirectXFillPathObject obj);
        void Render(PdfDirectXRenderingDeviceContext deviceContext, PdfDirectXStrokePathObject obj);
        void Render(PdfDirectXRenderingDeviceContext deviceContext, PdfDirectXThinLineObject obj);
        void Render(PdfDirectXRenderingDeviceContext deviceContext, PdfDirectXGlyphRunObject obj);
        void Render(PdfDirectXRenderingDeviceContext deviceContext, PdfDirectXMaskImageObject obj);
    }
}
