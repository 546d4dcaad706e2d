/*
 * Lets printing code raise print-page and page-settings query events through a provider.
 */
namespace CYMENEX.Pdf.Drawing;

public interface IPdfPrintingCallbackProvider {
    void RaisePrintPageEvent(PdfPrintPageEventArgs e);
    void RaiseQueryPageSettingsEvent(PdfQueryPageSettingsEventArgs e);
}
