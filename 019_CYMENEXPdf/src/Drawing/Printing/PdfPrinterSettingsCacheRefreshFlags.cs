/*
 * Selects which printer settings caches to refresh; All combines both bits into 0x03.
 */
using System;

namespace CYMENEX.Pdf.Drawing.Printing
{
    [Flags]
    public enum PdfPrinterSettingsCacheRefreshFlags
    {
        None = 0x0,

        PageSettings = 0x01,
        PrinterSettings = 0x02,

        All = PageSettings | PrinterSettings
    }
}
