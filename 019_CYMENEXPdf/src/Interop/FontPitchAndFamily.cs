using System;

namespace CYMENEX.Pdf.Interop
{
    [Flags]
    public enum FontPitchAndFamily
    {
        /// <summary>
        /// The low bits hold the pitch and bits 4-7 the family; combine one of each, e.g.
        /// VARIABLE_PITCH | FF_ROMAN = 0x12.
        /// </summary>
        DEFAULT_PITCH = 0,
        FIXED_PITCH = 1,
        VARIABLE_PITCH = 2,

        /// <summary>
        /// The family is 0, so this value adds nothing when ORed in.
        /// </summary>
        FF_DONTCARE = (0 << 4),  //Don't care or don't know.
        FF_ROMAN = (1 << 4),  // Variable stroke width, serifed. 
                              // Times Roman, Century Schoolbook,
                              // etc.
        FF_SCRIPT = (4 << 4),  // Cursive, etc

    }
}
