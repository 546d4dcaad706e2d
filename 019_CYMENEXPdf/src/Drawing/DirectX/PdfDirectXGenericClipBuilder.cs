/*
 * Holds one clip geometry with its bounds and combines it with further geometries or rectangles
 * through the base class. It also lazily wraps the geometry in a single object clip. Dispose frees
 * the geometry only while no object clip has been made from it.
 */
using CYMENEX.DirectX.Common.Direct2D;
using CYMENEX.DirectX.NativeInterop.Direct2D;

namespace CYMENEX.Pdf.Drawing.DirectX;

public class PdfDirectXGenericClipBuilder : PdfDirectXClipBuilder
{
    readonly D2D1Geometry clipGeometry;
    PdfDirectXObjectGeometricMaskClip? clipObject;

    public PdfDirectXGenericClipBuilder(PdfDirectXPageContext context, D2D1Geometry geometry) : base(context, GetBounds(geometry))
    {
        this.clipGeometry = geometry;
    }

    public override void Dispose()
    {
        if (this.clipObject is null)
            this.clipGeometry.Dispose();
    }

    public override PdfDirectXClipBuilder Combine(D2D1Geometry geometry, D2D_MATRIX_3X2_F geometryTransform)
        => this.CombineGeometries(this.clipGeometry, geometry, geometryTransform);

    public override PdfDirectXClipBuilder Combine(PdfRectangle rectangle)
    {
        using var geometry = this.Context.CreateGeometry(rectangle);
        return this.Combine(geometry,  D2D_MATRIX_3X2_F.Identity);
    }

    /// <summary>
    /// Each call returns the same clip object. A text request sets it to initialize from the
    /// background, and later non-text calls leave that flag set.
    /// </summary>
    public override IPdfDirectXGraphicsObjectClip CreateObjectClip(bool isText)
    {
        if (this.clipObject is null)
            this.clipObject = new(this.clipGeometry);
        if (isText)
            this.clipObject.InitializeFromBackground = true;


        return this.clipObject;
    }
}
