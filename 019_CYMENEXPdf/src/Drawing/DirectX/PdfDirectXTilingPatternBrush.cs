/*
 * Tiling-pattern brush that double-dispatches each drawable object back to the device context's
 * Render overload that takes this brush type, so the context chooses the tiling-pattern drawing
 * path. Disposing the brush releases the pattern's recorded command list.
 */
using System;
using CYMENEX.Pdf.Drawing.DirectX.Extensions;

namespace CYMENEX.Pdf.Drawing.DirectX;

public class PdfDirectXTilingPatternBrush : PdfDirectXPatternBrush<PdfDirectXTilingPattern>, IPdfDirectXBrush, IDisposable
{
    public PdfDirectXTilingPatternBrush(PdfDirectXTilingPattern pattern, float alpha) : base(pattern, alpha)
    {
    }

    /// <summary>
    /// These are explicit interface implementations, so they can be reached only through an
    /// IPdfDirectXBrush reference.
    /// </summary>
    void IPdfDirectXBrush.Render(PdfDirectXRenderingDeviceContext deviceContext, PdfDirectXFillPathObject obj)
    {
        deviceContext.Render(this, obj);
    }

    void IPdfDirectXBrush.Render(PdfDirectXRenderingDeviceContext deviceContext, PdfDirectXStrokePathObject obj)
    {
        deviceContext.Render(this, obj);
    }

    void IPdfDirectXBrush.Render(PdfDirectXRenderingDeviceContext deviceContext, PdfDirectXGlyphRunObject obj)
    {
        deviceContext.Render(this, obj);
    }

    void IPdfDirectXBrush.Render(PdfDirectXRenderingDeviceContext deviceContext, PdfDirectXThinLineObject obj)
    {
        deviceContext.Render(this, obj);
    }

    void IPdfDirectXBrush.Render(PdfDirectXRenderingDeviceContext deviceContext, PdfDirectXMaskImageObject obj)
    {
        deviceContext.Render(this, obj);
    }

    /// <summary>
    /// Disposal releases the pattern's PatternCommands, so the pattern must not be rendered after
    /// this brush has been disposed.
    /// </summary>
    void IDisposable.Dispose()
    {
        Pattern.PatternCommands.Dispose();
    }
}
