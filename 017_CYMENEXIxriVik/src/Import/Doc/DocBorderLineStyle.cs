/*
 * Border line styles for Doc import, with numeric values that skip some codes.
 */
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
    // Border line style
    // http://search.microsoft.com/search/results.aspx?View=en-US&st=m&qu=wwUsr_Table&qsc=0&form=DRVSML
    // http://support.microsoft.com/kb/300802/
    public enum DocBorderLineStyle {
        None,
        Single,
        /// <summary>
        /// The explicit 3 skips 2. An incoming 2 or 4 still casts to this enum without error but
        /// matches no member.
        /// </summary>
        Double = 3,
        /// <summary>
        /// From 5, the members that follow count up implicitly, from Dotted at 6 to DoubleWave at
        /// 21.
        /// </summary>
        ThinSingle = 5,
        Dotted,
        Dashed,
        DotDash,
        DotDotDash,
        Triple,
        ThinThickSmallGap,
        ThickThinSmallGap,
        ThinThickThinSmallGap,
        ThinThickMediumGap,
        ThickThinMediumGap,
        ThinThickThinMediumGap,
        ThinThickLargeGap,
        ThickThinLargeGap,
        ThinThickThinLargeGap,
        Wave,
        DoubleWave,
    }
}
