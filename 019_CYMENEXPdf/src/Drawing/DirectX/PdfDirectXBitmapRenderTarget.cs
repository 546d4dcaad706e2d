/*
 * Uses a Direct2D bitmap as the drawing target. The bitmap is either one the caller supplies or a
 * new bitmap of a given size. SetAsCurrent points the device context at that bitmap, and Close
 * resets the layers and returns it. GetBackdrop copies a region into a separate bitmap of the same
 * size as the region.
 */
using CYMENEX.DirectX.Common.Direct2D;
using CYMENEX.DirectX.NativeInterop.Direct2D;

namespace CYMENEX.Pdf.Drawing.DirectX;

public class PdfDirectXBitmapRenderTarget : PdfDirectXRenderTarget
{
    readonly D2D1Bitmap bitmap;

    public PdfDirectXBitmapRenderTarget(D2D1DeviceContext deviceContext, D2D1Bitmap bitmap, bool supportsClearType) : base(deviceContext, supportsClearType)
    {
        this.bitmap = bitmap;
    }

    public PdfDirectXBitmapRenderTarget(D2D1DeviceContext deviceContext, D2D_SIZE_U bmpSize, IEnumerable<PdfDirectXRenderTargetObjectLayer> parentLayers) : base(deviceContext, false, parentLayers)
    {
        this.bitmap = this.DeviceContext.CreateBitmap(bmpSize, IntPtr.Zero, 0, D2D1_BITMAP_PROPERTIES1.Default);
    }

    public D2D1Bitmap Close()
    {
        this.ResetLayers();
        return this.bitmap;
    }

    public override void SetAsCurrent()
    {
        this.DeviceContext.SetTarget(this.bitmap);
    }

    public override D2D1Image GetBackdrop(D2D_RECT_U srcRect, double imageScaleFactor)
    {
        var copy = this.DeviceContext.CreateBitmap(new D2D_SIZE_U(srcRect.Width, srcRect.Height), nint.Zero, 0, D2D1_BITMAP_PROPERTIES1.Default);
        // Layers are reset before the copy and restored in the finally block, so they come back
        // even if the copy throws.
        this.ResetLayersSoft();
        try { copy.CopyFromRenderTarget(default, this.DeviceContext, srcRect); }
        finally { this.RestoreLayers(); }
        return copy;
    }
}
