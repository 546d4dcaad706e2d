/*
 * Builds the object that prints one page with the DirectX renderer. It reads the saved page state
 * at the printer's current page index and the printer's calculator, then returns a grayscale or a
 * color tile page. Both are split into the tile count taken from the calculator's rectangle.
 */
namespace CYMENEX.Pdf.Drawing.Printing
{
    using CYMENEX.Pdf.Drawing.Printing;

    public class PdfDirectXPrintDocumentPageFactory : PdfPrintDocumentPageFactory
    {
        private readonly PdfDirectXDocumentRenderer renderer;

        public PdfDirectXPrintDocumentPageFactory(PdfDirectXDocumentRenderer renderer)
        {
            this.renderer = renderer;
        }

        public override PdfPrintDocumentPage Create(DocumentPrinter printer)
        {
            PdfPrintDocumentCalculator calculator = printer.Calculator;
            CYMENEX.Pdf.Native.PdfPageState state = printer.DocumentState[printer.CurrentPrintingPageIndex];
            // Only the grayscale flag picks the page type here, and the printer's legacy setting
            // is not read.
            return ((!printer.PrintInGrayscale) ? ((PdfPrintDocumentPage)new PdfColorTilePrintDocumentPage(this.renderer, state, calculator, PdfPrintDocumentPageFactory.GetDivisionCount(calculator.Rectangle))) : ((PdfPrintDocumentPage)new PdfGrayscaleTilePrintDocumentPage(this.renderer, state, calculator, PdfPrintDocumentPageFactory.GetDivisionCount(calculator.Rectangle))));
        }
    }
}
