/*
 * Exposes the shape properties used as the inverted solid fill format.
 */
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Model
{
    public interface ISupportsInvertSolidFillFormat
    {
        ShapeProperties InvertSolidFillFormat { get; }
    }
}
