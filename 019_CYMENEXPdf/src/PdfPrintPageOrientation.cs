/*
 * Print orientation; Auto is value zero and so the default.
 */
namespace CYMENEX.Pdf;

public enum PdfPrintPageOrientation {
    Auto,
    Portrait,
    Landscape
}
