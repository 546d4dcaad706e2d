/*
 * Records drawing into a Direct2D command list that can be closed, post-processed or sampled. A
 * closed command list can no longer be drawn into. For that reason, ApplyEffect and GetBackdrop
 * both close the current list, then call CopyContent. CopyContent starts a fresh list, draws the
 * old content into it and leaves it as the device context target, so drawing can go on.
 */
using CYMENEX.DirectX.Common.Direct2D;
using CYMENEX.DirectX.NativeInterop.Direct2D;
using CYMENEX.Pdf.Drawing.DirectX.Extensions;

namespace CYMENEX.Pdf.Drawing.DirectX;

public class PdfDirectXCommandListRenderTarget : PdfDirectXRenderTarget
{
    private D2D1CommandList targetList;
    const float dipsDPI = 96f;

    public PdfDirectXCommandListRenderTarget(D2D1DeviceContext deviceContext) : base(deviceContext)
    {
        this.targetList = deviceContext.CreateCommandList();
    }

    public D2D1CommandList Close()
    {
        this.ResetLayers();
        this.targetList.Close();
        return this.targetList;
    }

    /// <summary>
    /// A null callback does nothing. Otherwise the current list is closed and the effect's output
    /// becomes the new content. The closed list and the effect are disposed when their using scopes
    /// end.
    /// </summary>
    public void ApplyEffect(Func<D2D1DeviceContext, D2D1Image, D2D1Effect>? createPostProcessEffect)
    {
        if (createPostProcessEffect is not null)
        {
            using var backdrop = this.Close();
            using (var effect = createPostProcessEffect.Invoke(this.DeviceContext, backdrop))
            {
                using var transformedBackdrop = effect.GetOutput();
                this.CopyContent(transformedBackdrop);
            }
        }
    }

    public override D2D1Image GetBackdrop(D2D_RECT_U srcRect, double imageScaleFactor)
    {
        this.ResetLayersSoft();
        this.targetList.Close();
        using var backdrop = this.targetList;
        // The copy's pixel size is srcRect scaled by imageScaleFactor and rounded. The DPI is
        // raised by the same factor so srcRect fills it. With a factor of 2, the DPI becomes 192
        // and a 100-unit-wide rect fills a 200-pixel-wide bitmap.
        var copy = this.DeviceContext.CreateBitmap(srcRect.GetRoundedSize(imageScaleFactor), nint.Zero, 0, D2D1_BITMAP_PROPERTIES1.Default);
        this.DeviceContext.SetTarget(copy);
        this.DeviceContext.Clear(D2D1_COLOR_F.TransparentWhite);
        this.DeviceContext.SetDpi((float)(dipsDPI * imageScaleFactor), (float)(dipsDPI * imageScaleFactor));
        this.DeviceContext.SetTransform(D2D_MATRIX_3X2_F.Identity);
        this.DeviceContext.DrawImage(backdrop, default, (D2D_RECT_F)srcRect, D2D1_INTERPOLATION_MODE.NearestNeighbor, D2D1_COMPOSITE_MODE.BoundedSourceCopy);
        // DPI returns to 96 before the old content is copied into the new list, so that content is
        // recorded at the unscaled size.
        this.DeviceContext.SetDpi(dipsDPI, dipsDPI);
       
        this.CopyContent(backdrop);
        this.RestoreLayers();

        return copy;
    }

    /// <summary>
    /// Replaces the target list with a new one, clears it to transparent and draws the given image
    /// into it at identity transform.
    /// </summary>
    private void CopyContent(D2D1Image backdrop)
    {
        this.targetList = this.DeviceContext.CreateCommandList();
        this.DeviceContext.SetTarget(this.targetList);
        this.DeviceContext.Clear(D2D1_COLOR_F.TransparentWhite);
        this.DeviceContext.SetTransform(D2D_MATRIX_3X2_F.Identity);
        this.DeviceContext.DrawImage(backdrop, default, D2D1_INTERPOLATION_MODE.NearestNeighbor, D2D1_COMPOSITE_MODE.BoundedSourceCopy);
    }

    public override void SetAsCurrent()
    {
        this.DeviceContext.SetTarget(this.targetList);
    }
}
