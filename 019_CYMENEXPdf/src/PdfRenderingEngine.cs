/*
 * Rendering backends; Default is value zero, so it is the uninitialized value.
 */
namespace CYMENEX.Pdf;

public enum PdfRenderingEngine {
    Default,
    GdiPlus,
    DirectX,
    Skia,
    DirectXSoftware,
}
