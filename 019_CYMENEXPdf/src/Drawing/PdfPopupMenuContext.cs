/*
 * Combinable popup menu contexts; for example, Selection | TextMarkup gives 0x3.
 */
using System;

namespace CYMENEX.Pdf.Drawing
{
    [Flags]
    public enum PdfPopupMenuContext
    {
        None = 0x0,

        Selection = 0x1,
        TextMarkup = 0x2,
        AnnotationProperties = 0x4
    }
}
