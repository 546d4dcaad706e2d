using System;

namespace CYMENEX.Pdf.Interop
{
    [Flags]
    internal enum FontCharacteristics
    {
        /// <summary>
        /// Marks a font as private to the process that registered it.
        /// </summary>
        FR_PRIVATE = 0x0010, // Registered with AddFontMemResource of GDI on which the call is made
    }
}
