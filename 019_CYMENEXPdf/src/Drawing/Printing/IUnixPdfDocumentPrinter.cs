/*
 * CUPS printing hooks: document and printer names, printer settings, page size, stream output, and
 * start, end and printer-end notifications carrying CUPS job details.
 */
using CYMENEX.Drawing.Printing;
using CYMENEX.Drawing.Printing.Internal;
using System.Drawing;
using System.IO;

namespace CYMENEX.Pdf.Drawing.Printing
{
    public interface IUnixPdfDocumentPrinter
    {
        string DocumentName { get; }
        string PrinterName { get; }
        DXPrinterSettings PrinterSettings { get; }
        void OnStartPrint();
        void OnEndPrint();
        void OnPrinterEnd(LibCupsInterop libCupsInterop, CupsPrinterInfo printerInfo, CupsJobInfo printerJob);
        void WriteToStream(Stream stream);
        SizeF GetPageSize();
    }
}
