/*
 * Builds the rich-text content for one header or footer part. The part's section sets horizontal
 * alignment, headers align to the top and footers to the bottom, and the calculator's layout is
 * then corrected within a rectangle at the origin with the given size.
 */
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.SyvoRia.Drawing;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.FloatingObjects;
using CYMENEX.SyvoRia.TileLayout.Print;

namespace CYMENEX.SyvoRia.Printing;

public static class HeaderFooterPrintingUtils
{
    public static RichTextContent CreateRichTextContent(PrintingHeaderFooterRichTextCalculator calculator, HeaderFooterLayoutItemPart item, Size boundsSize, int pageIndex, int totalPagesCount, bool isHeader, float scaleFactor, InternalSheetBase sheet)
    {
        XlHorizontalAlignment horizontalAlignment = GetHorizontalAlignment(item.Section);
        XlVerticalAlignment verticalAlignment = isHeader ? XlVerticalAlignment.Top : XlVerticalAlignment.Bottom;
        RichTextContent content = calculator.CreateRichTextContent(item, boundsSize, pageIndex, totalPagesCount, horizontalAlignment, verticalAlignment, scaleFactor, sheet);
        // Placement is corrected against a rectangle starting at (0,0), so the resulting part
        // bounds are relative to the header/footer area.
        calculator.CorrectRichTextPlacement(content, new Rectangle(Point.Empty, boundsSize), 0, horizontalAlignment);
        return content;
    }

    /// <summary>
    /// Left and Center map to the same alignment. Any other section, including Right, aligns right.
    /// </summary>
    private static XlHorizontalAlignment GetHorizontalAlignment(HeaderFooterSection section)
    {
        if (section == HeaderFooterSection.Left)
            return XlHorizontalAlignment.Left;
        else if (section == HeaderFooterSection.Center)
            return XlHorizontalAlignment.Center;
        else
            return XlHorizontalAlignment.Right;
    }

}
