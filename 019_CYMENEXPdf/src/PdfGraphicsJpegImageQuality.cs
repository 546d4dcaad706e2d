/*
 * Maps named JPEG quality presets to numeric levels from 10 to 100.
 */
namespace CYMENEX.Pdf;

public enum PdfGraphicsJpegImageQuality {
    Lowest = 10,
    Low = 25,
    Medium = 50,
    High = 75,
    Highest = 100,
}
