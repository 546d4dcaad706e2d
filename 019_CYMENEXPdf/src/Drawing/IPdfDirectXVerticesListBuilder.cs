/*
 * Collects triangles of surface points, each tagged with its patch id.
 */
namespace CYMENEX.Pdf.Drawing;

public interface IPdfDirectXVerticesListBuilder {
    void AppendTriangle(PdfTensorProductBezierSurfacePoint p1, PdfTensorProductBezierSurfacePoint p2, PdfTensorProductBezierSurfacePoint p3, int patchId);
}
