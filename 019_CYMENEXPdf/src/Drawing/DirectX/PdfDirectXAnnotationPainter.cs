/*
 * Forwards annotation drawing from the base painter to a shared DirectX object factory, passing
 * each override's arguments through unchanged.
 */
using CYMENEX.DirectX.Common.Direct2D;
using CYMENEX.DirectX.NativeInterop.Direct2D;
using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing.DirectX;

public class PdfDirectXAnnotationPainter : PdfAnnotationPainter
{
    readonly PdfDirectXObjectFactory builder;

    public PdfDirectXAnnotationPainter(PdfRenderMode renderMode, PdfDirectXObjectFactory builder, PdfOptionalContentVisibility viewState) : base(renderMode, viewState)
    {
        this.builder = builder;
    }

    /// <summary>
    /// Delegates to the factory's combo-box routine with the same matrix, settings, controller and
    /// annotation rectangle.
    /// </summary>
    protected override void DrawBitmap(PdfTransformationMatrix matrix, PdfEditorSettings settings, IPdfViewerController controller, PdfRectangle annotationRect)
    {
        builder.DrawComboBox(matrix, settings, controller, annotationRect);
    }

    protected override void DrawForm(PdfTransformationMatrix matrix, PdfForm form)
    {
        builder.DrawForm(matrix, form);
    }
}
