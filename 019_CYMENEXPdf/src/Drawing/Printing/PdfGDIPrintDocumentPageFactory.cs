/*
 * Picks how one page is printed with the GDI renderer and returns one of four page types. It uses
 * the state of the page at the printer's current index and the printer's calculator, and checks
 * grayscale first, then legacy printing, then whether the calculator draws onto graphics.
 */
namespace CYMENEX.Pdf.Drawing.Printing
{
    public class PdfGDIPrintDocumentPageFactory : PdfPrintDocumentPageFactory
    {
        private readonly PdfGDIDocumentRenderer renderer;

        public PdfGDIPrintDocumentPageFactory(PdfGDIDocumentRenderer renderer)
        {
            this.renderer = renderer;
        }

        public override PdfPrintDocumentPage Create(DocumentPrinter printer)
        {
            PdfPrintDocumentCalculator calculator = printer.Calculator;
            CYMENEX.Pdf.Native.PdfPageState state = printer.DocumentState[printer.CurrentPrintingPageIndex];
#pragma warning disable CS0618
            // Grayscale wins over every other setting and is always printed as tiles.
            if (printer.PrintInGrayscale)
            {
                return new PdfGrayscaleTilePrintDocumentPage(this.renderer, state, calculator, PdfPrintDocumentPageFactory.GetDivisionCount(calculator.Rectangle));
            }
            if (printer.PrinterSettings.EnableLegacyPrinting)
            {
                // In legacy mode, drawing straight onto graphics uses a buffered page, and
                // anything else is tiled in color.
                if (calculator.IsDrawOnGraphics)
                {
                    return new PdfBufferedPrintDocumentPage(this.renderer, state, calculator);
                }
                return new PdfColorTilePrintDocumentPage(this.renderer, state, calculator, PdfPrintDocumentPageFactory.GetDivisionCount(calculator.Rectangle));
            }
            // With neither grayscale nor legacy printing set, the page is printed natively.
            return new PdfNativePrintDocumentPage(this.renderer, state, calculator);
#pragma warning restore CS0618
        }
    }
}
