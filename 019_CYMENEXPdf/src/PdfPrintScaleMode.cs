/*
 * How printed pages are scaled: fit, actual size or a custom scale.
 */
namespace CYMENEX.Pdf;

public enum PdfPrintScaleMode {
    Fit,
    ActualSize,
    CustomScale
}
