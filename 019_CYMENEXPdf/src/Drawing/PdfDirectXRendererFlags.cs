/*
 * Combinable renderer options; None is zero, and caching and forced software rendering are
 * separate bits.
 */
using System;

namespace CYMENEX.Pdf.Drawing
{
    [Flags]
    public enum PdfDirectXRendererFlags
    {
        None = 0x0000,

        SupportsCaching = 0x0001,
        ForceSoftwareRendering = 0x0002,
    }
}
