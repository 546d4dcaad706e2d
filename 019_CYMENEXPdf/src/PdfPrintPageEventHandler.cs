/*
 * Handler signature for print-page events carrying PdfPrintPageEventArgs.
 */
namespace CYMENEX.Pdf;

public delegate void PdfPrintPageEventHandler(object sender, PdfPrintPageEventArgs e);
