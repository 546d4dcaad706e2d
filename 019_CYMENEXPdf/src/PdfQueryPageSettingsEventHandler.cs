/*
 * Handler signature for page-settings query events carrying PdfQueryPageSettingsEventArgs.
 */
namespace CYMENEX.Pdf;

public delegate void PdfQueryPageSettingsEventHandler(object sender, PdfQueryPageSettingsEventArgs e);
