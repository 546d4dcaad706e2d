/*
 * GDI raster operation value, defining only SRCCOPY.
 */
namespace CYMENEX.Pdf.Interop
{
    internal enum RasterOperationCode
    {
        // Dest = Source
        SRCCOPY = 0x00CC0020,
    }
}
