/*
 * Printer contracts: a disposable whole-document printer that can start and stop, and a per-page
 * printer given a more-pages flag.
 */
using System;

namespace CYMENEX.Pdf.Drawing.Printing
{
    public interface INativeDocumentPrinter : IDisposable
    {
        void Print();
        void StopPrinting();
    }

    public interface IPagePrinter
    {
        PrintPageResult PrintPage(bool hasMorePages);
    }
}
